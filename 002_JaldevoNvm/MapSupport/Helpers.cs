using System.Globalization;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Jaldevo.App.Controls;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;

namespace Jaldevo.Nvm
{
    public static partial class CommonHelper
    {
        /// <summary>Reads the grid's rows again so changed values and colours show.</summary>
        public static void RefreshGrid(GridControl grid) => grid?.RefreshData();

        /// <summary>Enter or Down moves from the tab header into the first table, Tab into the second.</summary>
        public static void RunKeyEvent(UIElement sender, KeyEventArgs e, UIElement first, UIElement second)
            => CommonKeys.MoveFromTabHeader(e, first, second);

        /// <summary>Title of a speed profile, e.g. "Eco 12.5/13.0" (ballast/laden knots).</summary>
        public static string ConvertVesselSpeedTitleValue(VesselSpeedItem item)
            => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.0}/{2:0.0}", item.SpeedType, item.Ballast, item.Laden);
    }

    public static partial class TableViewHelper
    {
        /// <summary>Shows the current value of a cell again (the view's rows are read again).</summary>
        public static void RefreshCellValue(FrameworkElement owner, TableView view, int rowHandle, int columnIndex)
            => view?.DataControl?.RefreshData();
    }

    public static partial class ViewHelper
    {
        /// <summary>The voyage manager model the element shows (its DataContext), or null.</summary>
        public static VoyageManagerVM GetViewModel(FrameworkElement element) => element?.DataContext as VoyageManagerVM;
    }

    public static partial class VoyageRouteCommon
    {
        /// <summary>Asks for the vessel information of a copied voyage; null when cancelled.</summary>
        public static string InputCopyVesselInfo(string titleKey, string labelKey, string text, Window owner)
            => GeneralTextInputDialog.GetInput(titleKey.GetString(), labelKey.GetString(), text, owner);
    }

    public static partial class NvmApplicationExtensions
    {
        /// <summary>Applies the named theme to the windows; null takes the theme of the user's map skin.</summary>
        public static void ApplySkin(this Application application, string themeName)
        {
            ApplicationThemeHelper.ApplicationThemeName = themeName
                ?? (MapOptionHlp.MapOptions.SkinType == MapSkinType.Black ? "Office2019Black" : "Office2019Colorful");
        }
    }
}

namespace Jaldevo.Nvm
{
    using System;
    using System.Windows.Controls;
    using DevExpress.Xpf.Bars;
    using DevExpress.XtraReports.UI;

    public static partial class NvmBarExtensions
    {
        /// <summary>A left press on the glyph image clicks the bar item (the glyph would otherwise swallow the press).</summary>
        public static void SetPreviewMouseLeftButtonDown(this Image image, BarItem item)
        {
            image.PreviewMouseLeftButtonDown += (sender, e) =>
            {
                item.PerformClick();
                e.Handled = true;
            };
        }
    }

    /// <summary>Vessel figures of the printed vessel report.</summary>
    public static partial class VesselFunction
    {
        /// <summary>The summary line: the vessel's name and MMSI.</summary>
        public static void SetVesselSummary(XRControl summary, VesselData vessel) => summary.Text = vessel.VesselName + " / " + vessel.Mmsi;

        /// <summary>Whether the vessel's deck line is drawn broken over (convex-concave): its forward and after versions differ.</summary>
        public static bool ApplyBreakOver(VesselData vessel) => vessel.ForwardVessel != null && vessel.AfterVessel != null && vessel.ForwardVessel.VersionString != vessel.AfterVessel.VersionString;
    }
}

namespace Jaldevo.Nvm
{
    using System.Linq;
    using Jaldevo.Nvm.Controls.Main;

    public static partial class AppUtil
    {
        /// <summary>Makes the port list the map draws (Config.Ports) hold each port once: empty entries and repeated port ids are dropped.</summary>
        public static void UpdatePortMapObjectData(MapControl mapControl)
        {
            Config.Ports = Config.Ports.Where(p => p != null).GroupBy(p => p.PortId).Select(g => g.First()).ToList();
        }
    }
}
