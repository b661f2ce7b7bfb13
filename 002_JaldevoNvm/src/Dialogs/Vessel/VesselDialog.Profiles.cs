using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Dialogs.Vessel
{
    /// <summary>
    /// The speed-consumption grids of the selected tab (one speed profile each), and the editors locked
    /// while the dialog is read-only.
    /// </summary>
    public partial class VesselDialog
    {
        private void WVessel_Loaded(object sender, RoutedEventArgs e)
        {
            tcSpeedConsumption.SelectionChanged += (s, a) => ShowSpeedProfile((SpeedType)Math.Max(0, a.NewSelectedIndex));
            if (tcSpeedConsumption.SelectedIndex < 0)
                tcSpeedConsumption.SelectedIndex = 0;
            ShowSpeedProfile((SpeedType)Math.Max(0, tcSpeedConsumption.SelectedIndex));

            if (!IsReadOnly)
                return;
            foreach (BaseEdit editor in LogicalDescendants(dpnlMain).OfType<BaseEdit>())
                editor.IsReadOnly = true;
            tvVesselSpeed.AllowEditing = tvVesselMain.AllowEditing = tvVesselSub.AllowEditing = gvGrid.AllowEditing = false;
            btnAdd.IsEnabled = btnDelete.IsEnabled = false;
        }

        /// <summary>The speeds and the main and sub engine rows of one speed profile.</summary>
        private void ShowSpeedProfile(SpeedType speedType)
        {
            VesselDataBunkerConsumption consumption = Item.GetBunkerConsumption(speedType);
            gVesselSpeed.ItemsSource = new[] { Item.Speed(speedType) };
            gVesselMain.ItemsSource = new[] { consumption.MainFirst, consumption.MainSecond };
            gVesselSub.ItemsSource = new[] { consumption.SubFirst, consumption.SubSecond };
        }

        private static System.Collections.Generic.IEnumerable<object> LogicalDescendants(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                yield return child;
                if (child is DependencyObject element)
                {
                    foreach (object descendant in LogicalDescendants(element))
                        yield return descendant;
                }
            }
        }
    }
}
