/*
 * A DevExpress combo box filled with a fixed list of unit choices. Each choice pairs a short label
 * with a UnitType value.
 */
using System.Collections.Generic;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Controls
{
    public class QuantityUnitTypeComboBoxEdit : DevExpress.Xpf.Editors.ComboBoxEdit
    {
        public QuantityUnitTypeComboBoxEdit()
            : base()
        {
            this.ItemsSource = new KeyValuePair<string, UnitType>[] 
            { 
                new KeyValuePair<string, UnitType>("ft", UnitType.Feet),
                new KeyValuePair<string, UnitType>("m", UnitType.Meters),
                new KeyValuePair<string, UnitType>("sec", UnitType.Seconds),
                new KeyValuePair<string, UnitType>("inch", UnitType.Inches),
                new KeyValuePair<string, UnitType>("btu", UnitType.BTU),
                new KeyValuePair<string, UnitType>("dega", UnitType.DegreesAngular),
                new KeyValuePair<string, UnitType>("units", UnitType.Units),
                new KeyValuePair<string, UnitType>("wt%", UnitType.WtPcnt),
                new KeyValuePair<string, UnitType>("vol%", UnitType.VolPcnt),
            };
            // The items are KeyValuePair entries, so "Key" makes the editor show the short label
            // while the whole pair remains the item.
            this.DisplayMember = "Key";
            // The editor starts with the text "btu", which matches one of the labels above.
            this.Text = "btu";
        }
    }
}
