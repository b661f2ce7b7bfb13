/*
 * Plots captain reports on the map as two point layers, one for NoonReport items and one for
 * AisReport items. Each point is titled with the time the report was received, and its point id is
 * mapped back to the report id. The static constructor builds both point templates from
 * ModuleMapOption constants; they differ only in size and color. DrawCaptainReports empties
 * LayerIds without hiding the layers listed there and never empties pointIdMap, so calling Clear
 * before a redraw is what removes the earlier layers and entries. Clear hides the layers and
 * resets both collections.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Drawing = System.Drawing;
using Geo = Jaldevo.Geo.Types;
using Jaldevo.Geo.Types;
using Jaldevo.WebMap;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Helpers;
using Jaldevo.App.Data;
using Jaldevo.Types;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.Windows;

namespace Jaldevo.Nvm.Controls.Main
{
   // Declared inside the namespace: at file level the Jaldevo.WebMap namespace would hide it.
   using WebMap = Jaldevo.WebMap.Types;
   public partial class MapControl : UserControl
   {
      /// <summary>
      /// 보고서
      /// </summary>
      internal partial class CaptainReportMapObject
      {
         /// <summary>
         /// Reports are split by runtime type; a report that is neither a NoonReport nor an
         /// AisReport is not drawn.
         /// </summary>
         public void DrawCaptainReports()
         {
            // This only forgets the ids; layers from a previous draw stay on the map unless Clear
            // ran first.
            LayerIds.Clear();

            // When captainReports is null, nothing is drawn and LayerIds stays empty.
            if (captainReports != null)
            {
               var noonReports = captainReports.Where(report => report is NoonReport).ToList();
               var noonReportTuples = new List<(GeoPoint, WebMap.PointOption)>();
               noonReports.ForEach(report =>
               {
                  var pointOption = defaultNoonReportPointOption.NewPointOption(FormatReportTimestamp(report, "Noon"));
                  noonReportTuples.Add((new GeoPoint(report.Position.Latitude, report.Position.Longitude), pointOption));
               });

               var noonLayerId = webMapControl.CreateLayer(20, 0, true, true, false);
               LayerIds.Add(noonLayerId);
               // The loop below pairs noonPointIds[i] with noonReports[i], so it relies on
               // DrawPoints returning ids in the order of the tuples.
               var noonPointIds = webMapControl.DrawPoints(noonLayerId, noonReportTuples);

               for (var i = 0; i < noonReports.Count(); i++)
               {
                  var reportId = noonReports.ElementAt(i).ReportId;
                  // A report without a ReportId is still drawn but gets no map entry; the indexer
                  // overwrites any entry already stored under the same point id.
                  if (reportId.HasValue)
                  {
                     var pointId = noonPointIds[i];
                     pointIdMap[pointId] = reportId.Value;
                  }
               }

               var aisReports = captainReports.Where(report => report is AisReport).ToList();
               var aisReportTuples = new List<(GeoPoint, WebMap.PointOption)>();
               aisReports.ForEach(report =>
               {
                  var pointOption = defaultAisReportPointOption.NewPointOption(FormatReportTimestamp(report, "AIS"));
                  aisReportTuples.Add((new GeoPoint(report.Position.Latitude, report.Position.Longitude), pointOption));
               });

               // The only difference from the noon layer call is the final argument, which is true
               // here.
               var aisLayerId = webMapControl.CreateLayer(20, 0, true, true, true);
               LayerIds.Add(aisLayerId);
               var aisPointIds = webMapControl.DrawPoints(aisLayerId, aisReportTuples);

               for (var i = 0; i < aisReports.Count(); i++)
               {
                  var reportId = aisReports.ElementAt(i).ReportId;
                  if (reportId.HasValue)
                  {
                     var pointId = aisPointIds[i];
                     pointIdMap[pointId] = reportId.Value;
                  }
               }
            }
         }

         /// <summary>
         /// 보고서 수신 시각 문자열
         /// </summary>
         internal static string FormatReportTimestamp(CaptainReport report, string reportType)
         {
            // The last received time is the first received time plus the time difference; the sum
            // is nullable, and if it is null, .Value below throws.
            var reportReceivedTime = report.GetFirstReceivedTime();
            var timeDiff = report.GetTimeDiff();
            var lastReceivedTime = reportReceivedTime + timeDiff;
            // reportType becomes part of the format pattern, so with "Noon" a time of the 5th at
            // 09:30 formats as "Noon 05 0930UTC"; any letter in reportType that is a format
            // specifier would be replaced, and "Noon" and "AIS" contain none.
            return lastReceivedTime.Value.ToString(reportType + " dd HHmm\"UTC\"");
         }

         #region Constructors

         static CaptainReportMapObject()
         {
            defaultNoonReportPointColor = Constants.ModuleMapOption.CaptainPointColor;
            defaultAisReportPointColor = Constants.ModuleMapOption.CaptainAisPointColor;

            defaultNoonReportPointOption = WebMapHelper.GetPointOption(
               size: Constants.ModuleMapOption.CaptainPointSize,
               color: defaultNoonReportPointColor,
               haloColor: Constants.ModuleMapOption.ActiveVesselPointColor,
               iconType: WebMap.IconType.Circle_Hole_Dot,
               title: string.Empty,
               titleAlignment: TitleAlignment.CENTER,
               titleColor: Constants.ModuleMapOption.ActiveVesselPointColor,
               titleFont: null,
               titleHide: false,
               titleShowOnFocus: true,
               rotate: 8.5,
               hideOnLowerLevel: true,
               hideOnUnFocusLevel: true);

            // Matches the noon template in every option except size and color, which come from the
            // AIS constants.
            defaultAisReportPointOption = WebMapHelper.GetPointOption(
               size: Constants.ModuleMapOption.CaptainAisPointSize,
               color: defaultAisReportPointColor,
               haloColor: Constants.ModuleMapOption.ActiveVesselPointColor,
               iconType: WebMap.IconType.Circle_Hole_Dot,
               title: string.Empty,
               titleAlignment: TitleAlignment.CENTER,
               titleColor: Constants.ModuleMapOption.ActiveVesselPointColor,
               titleFont: null,
               titleHide: false,
               titleShowOnFocus: true,
               rotate: 8.5,
               hideOnLowerLevel: true,
               hideOnUnFocusLevel: true);
         }

         #endregion

         public void Clear()
         {
            webMapControl.DisappearLayers(LayerIds);
            LayerIds.Clear();
            // pointIdMap is emptied only here, so entries from every draw since the last Clear
            // stay in it until then.
            pointIdMap.Clear();
         }
      }
   }
}
