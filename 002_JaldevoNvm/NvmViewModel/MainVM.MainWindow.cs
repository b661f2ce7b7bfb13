using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;
using Jaldevo.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>Vessel and commencement criteria of the search tab; the "Selected Voyage Only" map switch.</summary>
    public partial class MainVM
    {
        private string searchVesselName;
        private DateTime? searchCommenced;
        private bool isSelectedVoyageOnly;

        /// <summary>The map tracks only the current voyage (when there is one); a change redraws the vessels.</summary>
        public bool IsSelectedVoyageOnly
        {
            get => isSelectedVoyageOnly;
            set
            {
                if (SetProperty(ref isSelectedVoyageOnly, value))
                {
                    CurrentSailingVoyageListChanged?.Invoke();
                }
            }
        }

        /// <summary>Part of the vessel name (case ignored).</summary>
        public string SearchVesselName
        {
            get => searchVesselName;
            set => SetProperty(ref searchVesselName, value);
        }

        /// <summary>Voyages commenced on or after this time (UTC).</summary>
        public DateTime? SearchCommenced
        {
            get => searchCommenced;
            set => SetProperty(ref searchCommenced, value);
        }

        /// <summary>
        /// The running typhoons from the server, each with its track oldest first; the last list stays when the
        /// server cannot be read.
        /// </summary>
        private void LoadTyphoonsFromServer()
        {
            List<ServerTyphoonPoint> points;
            try
            {
                points = client.Server.GetTyphoons();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ServerException)
            {
                LastError = ex.Message;
                return;
            }
            GlobalVariables.TyphoonDataListFromServer = new TyphoonDataList
            {
                Typhoons = points.GroupBy(p => p.Id).Select(g => new Typhoon
                {
                    Id = g.Key,
                    TyphoonPoints = g.OrderBy(p => p.Time).Select(p => new TyphoonPoint
                    {
                        Name = p.Name,
                        Level = p.Level,
                        Latitude = p.Lat,
                        Longitude = p.Lon,
                        MetocDateTime = p.Time,
                        IsForecast = p.IsForecast,
                        IsHistory = !p.IsForecast,
                        MoveSpeed = p.MoveSpeed,
                        WindSpeed = p.WindSpeed,
                    }).ToList(),
                }).ToList(),
            };
        }

        private bool MatchesVesselAndCommenced(Voyage voyage)
        {
            if (!string.IsNullOrWhiteSpace(SearchVesselName)
                && (voyage.VesselName ?? string.Empty).IndexOf(SearchVesselName.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
            {
                return false;
            }
            return !SearchCommenced.HasValue || GetCommenced(voyage) >= SearchCommenced.Value;
        }

        /// <summary>The departure from the start port, else the creation of the voyage.</summary>
        private static DateTime GetCommenced(Voyage voyage)
        {
            return voyage.StartPortRotation?.DepartureDate ?? voyage.CreatedDate;
        }
    }
}
