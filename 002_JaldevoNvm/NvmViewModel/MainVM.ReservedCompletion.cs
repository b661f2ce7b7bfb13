using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    public partial class MainVM
    {
        /// <summary>
        /// Completes, as the folder menu's Complete does, the loaded voyages whose automatic
        /// completion time (set in a voyage manager) has passed, and stores them.
        /// </summary>
        private void CompleteReservedVoyages(IEnumerable<Voyage> voyages)
        {
            DateTime now = DateTime.UtcNow;
            foreach (Voyage voyage in voyages.Where(v => v.ReservedCompleteDate <= now && !v.EndDate.HasValue))
            {
                voyage.Status = VoyageStatus.Completed;
                voyage.VoyageStep = VoyageStep.Completed;
                voyage.CompletedDate = voyage.ReservedCompleteDate;
                voyage.EndDate = voyage.ReservedCompleteDate;
                voyage.ReservedCompleteDate = null;
                client.Save(voyage);
            }
        }
    }
}
