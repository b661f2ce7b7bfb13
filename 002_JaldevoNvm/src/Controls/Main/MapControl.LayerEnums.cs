/*
 * Declares private enums nested in the map control that supply integer constants: layer ordering
 * values, a point width, line widths and an ordering for line kinds. They hold no state, so a
 * member's number is its whole meaning, and changing a value changes it everywhere the member is
 * read.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Jaldevo.Nvm;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.ViewModels;
using Jaldevo.Nvm.Windows.Vessel;

namespace Jaldevo.Nvm.Controls.Main
{
    public partial class MapControl : UserControl
    {
        #region 생성자
        #endregion
        #region 사용자 메소드
        #endregion
        #region 윈도우 이벤트 및 버튼 클릭 이벤트

        /// <summary>
        /// Values fall in separate bands (5–12, 50, 70, 100–103, 150–153, 300–301, 500). The gaps
        /// leave room to add a member between two bands without renumbering the others.
        /// </summary>
        private enum LayerZIndex
        {
            LoadLineZone = 5,
            SeaIce = 6,
            OceanDepth = 7,
            EcaPgn = 8,
            NormalPgn = 9,
            NormalTile = 10,
            LoadLineZoneLabel = 11,
            SeaLabel = 12,

            NormalPolygon = 50,
            NormalCircle = 70,

            NormalLine = 100,
            RouteBaseLine = 101,
            RouteLine = 102,
            RouteEcaLine = 103,

            NormalPoint = 150,
            ReportPoint = 152,
            AisPoint = 153,

            AisVessel = 300,
            TargetPoint = 301,

            Weather = 500
        }
        private enum PointWidth
        {
            NormalWidth = 3
        }
        private enum LineWidth
        {
            ThinWidth = 1,
            NormalWidth = 2,
            BoldWidth = 4,
        }
        /// <summary>
        /// Uses its own range of 0–2, apart from the route line values 101–103 in LayerZIndex.
        /// </summary>
        private enum LineZIndex
        {
            BaseLine = 0,
            NormalLine = 1,
            EcaLine = 2
        }
        #endregion
        #region DependencyObject
        #endregion
    }
}
