using System;
using Jaldevo.App.Data;
using Jaldevo.Geo.Types;


namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// MapControl initialization
    /// </summary>
    public partial class MapControl
    {
        private void InitializeMapBaseTile()
        {
            MapSkin skin = App.Option.MapOption.MapSkin;

            // For any skin but MOFS, the load-line layers are hidden, the loader is stopped and
            // the zone is removed. The base tile is still set before the early return.
            if (skin != MapSkin.MOFS)
            {
                foreach (var v in loadLineZoneLayerIds)
                {
                    webMap.HideLayer(v);
                }

                // A loader exception is reported rather than thrown, so switching skins continues.
                var ex = loadLineZoneLoader.ReadoutException;
                
                if (ex != null)
                    ExceptionReport.Report(ex);

                loadLineZoneLoader.LStopForExportSkin = true;
                RemoveCargoLoadLineZone();

                webMap.SetBaseTile(skin);
                return;
            }

            // Delete before add so repeated calls never stack duplicate load-line zones.
            DeleteCargoLoadLineZone();
            AddCargoLoadLineZone();

            foreach (var id in loadLineZoneLayerIds)
            {
                webMap.ShowLayer(id);
            }

            webMap.SetBaseTile(skin);
        }

        /// <summary>
        /// 종전 옵션들에 따른 화면 처리
        /// </summary>
        private void InitializeOption()
        {
            DrawVoyage();
            DrawPorts();
            ManagePgnObjects();
            DrawTyphoonData();
            DrawCaptainReport();
            DrawAisHistory();
            DrawLoadLineZone();
        }

        /// <summary>
        /// 태풍정보, 선박위치 갱신 타이머 설정
        /// </summary>
        private void StartTimer()
        {
            typhoonPositionCalcTimer.Interval = TimeSpan.FromMinutes(10);
            typhoonReloadTimer.Interval = TimeSpan.FromHours(2);
            voyagePositionCalcTimer.Interval = TimeSpan.FromMinutes(10);
            icelineReloadTimer.Interval = TimeSpan.FromHours(2);
            typhoonPositionCalcTimer.Start();
            typhoonReloadTimer.Start();
            voyagePositionCalcTimer.Start();
            icelineReloadTimer.Start();
        }

        private void ManagePgnObjects()
        {
            // Clearing first keeps repeated calls from drawing polygons and labels twice.
            ClearPgnObjects();
            DrawPgnPolygons();
            DrawPgnLabels();
        }
    }
}
