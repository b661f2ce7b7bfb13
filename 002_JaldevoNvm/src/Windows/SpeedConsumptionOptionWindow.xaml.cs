/*
 * A modal dialog for choosing a speed-consumption option for a vessel section, then reading it
 * back through SpeedConsumptionOption after the dialog closes. The constructor resets the view
 * model and focuses the grid row that matches the incoming type. Cell-appearance handlers colour
 * the selection grid and the main and sub bunker grids. The OK, Cancel and Escape handlers end the
 * dialog by setting DialogResult.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using Jaldevo.App.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Resources;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Windows
{
    public partial class SpeedConsumptionOptionWindow
    {
        /// <summary>
        /// Looked up once per window from application resources. FindResource throws if the key is
        /// missing, so construction fails rather than drawing unshaded cells.
        /// </summary>
        private readonly Brush blockedBrush = (Brush)App.Current.FindResource("blockedBrush");

        /// <summary>
        /// The cast throws if DataContext holds anything other than a SpeedConsumptionOptionVM.
        /// </summary>
        private SpeedConsumptionOptionVM ViewModel => (SpeedConsumptionOptionVM)DataContext;
        public SpeedType? SpeedConsumptionOption => ViewModel.SpeedConsumptionOption;

        public SpeedConsumptionOptionWindow(SpeedType? type, VesselSection vesselSection, WindowPosition windowPosition, string previewPortName, string portName)
        {
            InitializeComponent();
            // When previewPortName is empty, the port label drops out as well, so "Oslo" becomes
            // "-  /  / Oslo".
            Title = $"- {previewPortName} / {(string.IsNullOrEmpty(previewPortName) ? "" : "Port")} / {portName}";
            ViewModel.Reset(type, vesselSection);
            // Row 0 is the "none" row, so every enum row sits one handle above its value: null
            // focuses row 0, and a type whose value is 2 focuses row 3. Reset runs first so the
            // grid shows this call's data before the focus moves.
            tvSelection.FocusedRowHandle = type is null ? 0 : (int)type + 1;
            windowPosition.Move(this);
        }

        private void GSelection_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.RowHandle == 0 && e.Column == gcName)
            {
                // The first row has no option behind it, so its name cell shows localized text
                // instead of its bound value.
                e.DisplayText = Localization.GetString("NotoTitle");
            }
        }

        private void GridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                // The unbound column is blank for the first row and shows "-" for every other row.
                e.Value = e.ListSourceRowIndex == 0 ? "" : "-";
            }
        }

        private void TvSelection_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            if (e.Property != TextBlock.BackgroundProperty)
            {
                return;
            }

            if (gSelection.GetRow(e.RowHandle) is SpeedConsumptionOptionViewData speedOption)
            {
                if (e.Column == gcIsApply)
                {
                    // Uses the chosen option, or ViewModel.SpeedType when nothing is chosen yet.
                    // The apply cell is shaded as blocked when that option's FF consumption
                    // matches the one this row already uses.
                    var vesselFFOption = ViewModel.VesselConsumption.GetFFConsumptionOption(ViewModel.SpeedConsumptionOption ?? ViewModel.SpeedType);
                    if (vesselFFOption == speedOption.UsedFFOption)
                    {
                        e.Background = blockedBrush;
                        e.Handled = true;
                        return;
                    }
                }

                // Any other cell of a typed row is forced transparent; rows of other types keep
                // the grid's default look.
                e.Background = (Brush)App.Current.FindResource("transparentBrush");
                e.Handled = true;
            }
        }

        private void TvVesselMain_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            if (e.Property != TextBlock.BackgroundProperty)
            {
                return;
            }

            if (gVesselMain.GetRow(e.RowHandle) is not VesselBunkerConsumptionItem item)
            {
                return;
            }

            if (e.Column == gcMainType)
            {
                // A type cell turns green only when the item has a bunker type, and name cells
                // keep the grid default.
                SetBunkerTypeCellBackground(e, item);
                return;
            }
            else if (e.Column == gcMainName)
            {
                return;
            }

            e.Background = (Brush)App.Current.FindResource("transparentBrush");
            e.Handled = true;

        }

        private void SetBunkerTypeCellBackground(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item)
        {
            e.Background = item.BunkerType.HasValue
                ? (Brush)App.Current.FindResource("greenBrush")
                : Brushes.Transparent;
            e.Handled = true;
        }

        private void TvVesselSub_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            // The var pattern always matches, so this works the same as the plain property check
            // in the other handlers.
            if (e.Property is var property && property != TextBlock.BackgroundProperty)
            {
                return;
            }

            // The empty column is shaded as blocked in every row, before the row is even looked
            // up.
            if (e.Column == gcEmpty)
            {
                e.Background = blockedBrush;
                e.Handled = true;
                return;
            }

            if (e.Column == gcSubType)
            {
                if (gVesselSub.GetRow(e.RowHandle) is VesselBunkerConsumptionItem item)
                {
                    SetBunkerTypeCellBackground(e, item);
                }
                return;
            }
            else if (e.Column == gcSubName)
            {
                return;
            }

            e.Background = (Brush)App.Current.FindResource("transparentBrush");
            e.Handled = true;
        }

        private void BwConsumptionType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Setting DialogResult closes a window shown with ShowDialog.
                DialogResult = false;
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e) => DialogResult = true;
        private void BtnCancel_Click(object sender, RoutedEventArgs e) => DialogResult = false;

        private void GSelection_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.NewItem is not null)
            {
                return;
            }
            // A change to a null item is marked handled, and changes to a real item pass through
            // untouched.
            e.Handled = true;
        }
    }
}
