/*
 * Three DevExpress combo boxes, each filling its list in its constructor with two fixed string
 * choices: length units, weight units, and TPI/TPC.
 */
using System.Collections.Generic;

namespace Jaldevo.Nvm.Controls
{
    public class MeterFeetUnitTypeComboBoxEdit : DevExpress.Xpf.Editors.ComboBoxEdit
    {
        public MeterFeetUnitTypeComboBoxEdit()
            : base()
        {
            List<string> selections = new List<string>();
            selections.Add("ft");
            selections.Add("m");
            // The items are the strings themselves, so the chosen value is the label text, unlike
            // the key/value pairs in QuantityUnitTypeComboBoxEdit.
            ItemsSource = selections;
        }
    }

    public class GrainUnitTypeComboBoxEdit : DevExpress.Xpf.Editors.ComboBoxEdit
    {
        public GrainUnitTypeComboBoxEdit()
            : base()
        {
            List<string> selections = new List<string>();
            selections.Add("lb");
            selections.Add("tonnes");
            ItemsSource = selections;
        }
    }

    public class TpcTpiComboBoxEdit : DevExpress.Xpf.Editors.ComboBoxEdit
    {
        public TpcTpiComboBoxEdit()
            : base()
        {
            List<string> selections = new List<string>();
            selections.Add("TPI");
            selections.Add("TPC");
            ItemsSource = selections;
        }
    }

}
