using DevExpress.Xpf.Editors;
using System.Collections.Generic;

namespace Jaldevo.Nvm.Controls.Vessel
{
    /// <summary>
    /// A combo box whose items are always a fixed list of three vessel type names, filled on
    /// construction.
    /// </summary>
    public class VesselTypeComboBoxEdit : ComboBoxEdit
    {
        public VesselTypeComboBoxEdit() : base()
        {
            List<string> items = new List<string>();
            items.Add("Bulk Carrier");
            items.Add("Container");
            items.Add("Tank");

            ItemsSource = items;
        }
    }
}
