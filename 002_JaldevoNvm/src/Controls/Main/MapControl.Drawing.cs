using Jaldevo.App.Data;
using Jaldevo.Extensions;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;
using Jaldevo.WebMap;
using Jaldevo.WebMap.Types;
using NvmModel;
using NvmModel.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Jaldevo.Nvm.Controls.Main
{
	public partial class MapControl : UserControl, IComponentConnector
    {
		/// <summary>
		/// Builds the vessel arrow on the voyage vessel layer and keeps it in aisVesselMapObject so
		/// RemoveVesselArrow can take it off the map again.
		/// </summary>
		public void DrawVesselArrow(GeoPoint position, int angle, string vesselName)
		{
			// Alpha 128 makes the arrow half transparent, and its colour is picked to contrast
			// with the skin: white on the black skin, black on any other skin.
			Color arrowColor = ((!MapControl.IsMapSkinBlack()) ? Color.FromArgb(128, 0, 0, 0) : Color.FromArgb(128, 255, 255, 255));
			this.aisVesselMapObject = new VesselMapObject(this.webMap, position, null, null, angle, vesselName, NvmModel.Extensions.ColorExtension.GetLabelColor(arrowColor), false, null, null);
			this.aisVesselMapObject.LayerId = this.webMap.GetStringIdString(KeyNames.VoyageVesselLayer, 0, true, true, false);
			this.aisVesselMapObject.DrawVessel();
		}

		public void RemoveVesselArrow()
		{
			if (this.aisVesselMapObject != null)
			{
				this.aisVesselMapObject.RemoveVessel();
			}
			// This runs even when no arrow exists, passing null as the id; nulling the field
			// afterwards means a repeated call skips RemoveVessel.
			this.webMap.RemoveMapObjects(null, (this.aisVesselMapObject == null) ? null : this.aisVesselMapObject.MarkerImageId, null);
			this.aisVesselMapObject = null;
		}

		/// <summary>
		/// Clears the previous target first, so at most one target layer is tracked through
		/// targetLayerId at a time.
		/// </summary>
		public void ManageTargetPoint(GeoPoint position, string title = "", bool hasReportPoint = false)
		{
			this.RemoveTargetPoint();
			// The small round marker (size 5) is always added and has an empty title; only the
			// optional flag below carries the title.
			List<(GeoPoint, PointOption)> pointTuples = new List<(GeoPoint, PointOption)>
			{
				(position, new PointOption(5, null, null, IconType.Round, "", TitleAlignment.TopCenter, null, null, false, true, 5, true, true))
			};
			// With a report point, a second solid flag is stacked at the same position, using the
			// target line and border colours from the user settings.
			if (hasReportPoint)
			{
				Color targetLineColor = UserSettings.Instance.MapOption.TargetLineColor;
				pointTuples.Add((position, new PointOption(255, targetLineColor, UserSettings.Instance.MapOption.TargetIconBorderColor, IconType.SolidFlag, title, TitleAlignment.TopCenter, UserSettings.Instance.MapOption.TargetIconBorderColor, null, false, true, 5, true, true)));
			}
			this.targetLayerId = this.webMap.GetStringIdString(KeyNames.TargetLayer, 0, true, true, false);
			this.webMap.AddPoints(this.targetLayerId, pointTuples);
		}

		public void RemoveTargetPoint()
		{
			this.webMap.RemoveMapObjects(null, this.targetLayerId, null);
			this.targetLayerId = null;
		}

		/// <summary>
		/// Both id stores are reset together, so the point-id map never refers to points on a
		/// removed layer.
		/// </summary>
		private void RemoveAisHistory()
		{
			this.webMap.RemoveMapObjects(this.aisHistoryLayerIds, null, null);
			this.aisHistoryLayerIds.Clear();
			this.aisHistoryPointIdMap.Clear();
		}

		private void DrawAisHistory()
		{
			AisHistoryContext context = new AisHistoryContext();
			context.geoPoints = new List<GeoPoint>();
			context.aisPointTuples = new List<(GeoPoint, PointOption)>();
			// Each history report is passed to the context, which collects the line vertices in
			// geoPoints and the marker tuples in aisPointTuples.
			this.ViewModel.AisHistoryPoints.ForEach(context.AddAisTrack);
			string pointLayerId = this.webMap.GetStringIdString(KeyNames.AisHistoryLayer, 0, true, true, true);
			this.aisHistoryLayerIds.Add(pointLayerId);
			List<string> pointIds = this.webMap.AddPoints(pointLayerId, context.aisPointTuples);
			// The i-th returned id is paired with the i-th report, so pointIds must hold at least
			// one id per report in report order, or the indexing throws.
			for (int i = 0; i < this.ViewModel.AisHistoryPoints.Count; i++)
			{
				AisReport report = this.ViewModel.AisHistoryPoints[i];
				this.aisHistoryPointIdMap.Add(pointIds[i], report);
			}
			// A polyline needs two vertices, so a single report draws only its marker and leaves
			// just one id in aisHistoryLayerIds.
			if (context.geoPoints.Count > 1)
			{
				// The track colour follows the skin: light gray on the black skin, black
				// otherwise.
				Color lineColor = (MapControl.IsMapSkinBlack() ? Color.LightGray : Color.Black);
				LineOption lineOption = new LineOption(2, lineColor, LineStyle.Solid, 0);
				string lineLayerId = this.webMap.GetStringIdString(KeyNames.AisHistoryLayer, 0, true, true, false);
				this.aisHistoryLayerIds.Add(lineLayerId);
				this.webMap.AddPolyline(lineLayerId, context.geoPoints, lineOption);
			}
		}

		private void DrawWeather()
		{
			// The radar overlay is hidden while forecast objects are shown; RemoveWeather turns it
			// back on.
			this.webMap.SetRadarVisibility(false);
			this.lblForecastTime.Content = "fh 1" + this.ViewModel.ForecastResult.Time.ToDateString();
			this.webMap.ViewWeatherObjects(this.ViewModel.ForecastResult.WeatherInfos);
		}

		private void RemoveWeather()
		{
			this.webMap.RemoveMapObjects(null, this.weatherLayerId, null);
			this.webMap.SetRadarVisibility(true);
			this.weatherLayerId = null;
		}

		private void ManageSeaIce()
		{
			// Clear-then-redraw: existing ice layers are always removed, so turning ShowSeaIce off
			// leaves the map without ice after the early return.
			this.webMap.RemoveMapObjects(this.seaIceLayerIds, null, null);
			this.seaIceLayerIds.Clear();
			if (!this.ViewModel.MapOption.ShowSeaIce)
			{
				return;
			}
			Color icelineColor = this.ViewModel.IceLineInfo.GetColor().GetLineColor();
			Color dangerColor = "#33FF0000".GetColorByString(null);
			// The danger area is added before the ice line, and both returned layer ids are kept
			// in seaIceLayerIds for the next removal.
			string dangerSeaIconLayerId = this.webMap.ViewIceDataMapObjects(this.ViewModel.IceLineInfo.IceArea, dangerColor, KeyNames.IceDangerSeaIconLayer, 3);
			this.seaIceLayerIds.Add(dangerSeaIconLayerId);
			string icelineLayerId = this.webMap.ViewIceDataMapObjects(this.ViewModel.IceLineInfo.IceLine, icelineColor, KeyNames.IceLineLayer, 3);
			this.seaIceLayerIds.Add(icelineLayerId);
		}

		private void ManageOceanDepth()
		{
			// Same clear-then-redraw pattern as the sea ice, but with a single layer id that is
			// set back to null before the option is checked.
			this.webMap.RemoveMapObjects(null, this.oceanDepthLayerId, null);
			this.oceanDepthLayerId = null;
			if (!this.ViewModel.MapOption.ShowOceanDepth)
			{
				return;
			}
			// Contour colour contrasts with the skin: white on the black skin, black on any other.
			Color contourColor = (MapControl.IsMapSkinBlack() ? Color.FromKnownColor(KnownColor.White) : Color.FromKnownColor(KnownColor.Black));
			this.oceanDepthLayerId = this.webMap.ViewIceDataMapObjects(LocalizedText.OceanDepthData, contourColor, null, 3);
		}

		private static bool IsMapSkinBlack()
		{
			return UserSettings.Instance.MapOption.SkinType == MapSkinType.Black;
		}

		private void ManageGraticule()
		{
			// Only toggles visibility, so no layer id needs tracking here.
			this.webMap.SetGraticuleVisibility(this.ViewModel.MapOption.ShowGraticule);
		}

		private void ManageCountryNames()
		{
			// Country names are removed every time, and then redrawn only when
			// ShowBorderedCountries is set.
			this.webMap.RemoveMapObjects(this.countryNameLayerIds, null, null);
			this.countryNameLayerIds.Clear();
			if (!this.ViewModel.MapOption.ShowBorderedCountries)
			{
				return;
			}
			this.DrawCountryNames();
		}

		private void ManageTheSeas()
		{
			// Sea names follow the same remove-then-redraw rule, driven by ShowSeaName.
			this.webMap.RemoveMapObjects(this.seaNameLayerIds, null, null);
			this.seaNameLayerIds.Clear();
			if (!this.ViewModel.MapOption.ShowSeaName)
			{
				return;
			}
			this.DrawSeaNames();
		}

		private void DrawLoadLineZone(LoadLineZone loadLineZone)
		{
			LoadLineZoneContext context = new LoadLineZoneContext();
			context.polygonTuples = new List<Tuple<PolyData, PolygonOption>>();
			context.labelPointTuples = new List<(GeoPoint, PointOption)>();
			// Each call requests new polygon and label layers, and both ids are recorded in
			// loadLineZoneLayerIds so the zone can be removed later.
			string polygonLayerId = this.webMap.GetStringIdString(KeyNames.PolygonLayer, 0, true, true, false);
			string labelLayerId = this.webMap.GetStringIdString(KeyNames.LabelLayer, 0, true, true, false);
			loadLineZone.PolyDatas.For(context.AddPolygon);
			this.loadLineZoneLayerIds.Add(polygonLayerId);
			this.loadLineZoneLayerIds.Add(labelLayerId);
			// Labels from every polygon of the zone are gathered into a single list, so all of
			// them go to the map in one AddPoints call.
			loadLineZone.PolyDatas.ForEach(delegate(PolyData p)
			{
				p.Labels.ForEach(context.AddPolygonLabel);
			});
			this.webMap.AddPolygons(polygonLayerId, context.polygonTuples);
			this.webMap.AddPoints(labelLayerId, context.labelPointTuples);
		}

		private void DrawVoyageVessels(List<Voyage> voyages)
		{
			// The layer id is created only on the first call and reused afterwards; its third
			// argument is the inverse of ShowDependantsAlways.
			this.voyageVesselsLayerId = (this.voyageVesselsLayerId ?? this.webMap.GetStringIdString(KeyNames.VoyageVesselLayer, 0, !this.ViewModel.ShowDependantsAlways, true, false));
			foreach (Voyage voyage in voyages)
			{
				// Each vessel object is moved onto the shared layer before it is drawn, so one
				// removal by layer id takes all voyage vessels off the map.
				VesselMapObject vesselMapObject = this.GetVoyageMapObject(voyage).VesselMapObject;
				vesselMapObject.LayerId = this.voyageVesselsLayerId;
				vesselMapObject.DrawVessel();
			}
		}

		private void DrawPgnTooltipBlock()
		{
			// Uses a transparent colour and a last argument of 10 rather than 3, and the returned
			// layer id is not stored.
			this.webMap.ViewIceDataMapObjects(LocalizedText.PgnTooltipBlockData, Color.Transparent, null, 10);
		}

		private void RemoveAnchorZone()
		{
			this.webMap.RemoveMapObjects(null, this.anchorZoneLayerId, null);
			this.anchorZoneLayerId = null;
		}

		private void ClearVoyages()
		{
			// Clears the cached voyage objects and removes the three route layer sets plus the
			// vessel image layer; voyageVesselsLayerId stays set, so DrawVoyageVessels reuses it.
			this.voyageMapObjects.Clear();
			this.webMap.RemoveMapObjects(this.selectedVoyageRouteLayerIds, null, null);
			this.selectedVoyageRouteLayerIds.Clear();
			this.webMap.RemoveMapObjects(this.remainVoyageRouteLayerIds, null, null);
			this.remainVoyageRouteLayerIds.Clear();
			this.webMap.RemoveMapObjects(this.showRouteAlwaysLayerIds, null, null);
			this.showRouteAlwaysLayerIds.Clear();
			this.webMap.RemoveMapImage(this.voyageVesselsLayerId);
		}

		private void ReleaseEvents()
		{
			// Detaches every handler from the view model, its options, collections and timers, so
			// the view model no longer calls back into this control.
			this.ViewModel.MapOption.PropertyChanged -= this.OnMapOptionChanged;
			this.ViewModel.MapOption.PropertyChanging -= this.OnMapOptionChanging;
			this.ViewModel.NetworkOption.PropertyChanged -= this.OnNetworkOptionChanged;
			this.ViewModel.NavigationOption.PropertyChanged -= this.OnNavigationOptionChanged;
			this.ViewModel.VoyagesAdded -= this.OnVoyageListChanged;
			this.ViewModel.VoyagesRemoved -= this.OnVoyageListChanged;
			this.ViewModel.TyphoonList.CollectionChanged -= this.OnTyphoonListChanged;
			this.ViewModel.PropertyChanged -= this.OnViewModelPropertyChanged;
			this.typhoonReloadTimer.Tick -= this.OnTyphoonReloadTimerFired;
			this.icelineReloadTimer.Tick -= this.OnIcelineReloadTimerFired;
			this.typhoonPositionCalcTimer.Tick -= this.OnTyphoonPositionCalcTimerFired;
			this.voyagePositionCalcTimer.Tick -= this.OnVoyagePositionCalcTimerFired;
			this.ViewModel.ForecastResult.PropertyChanged -= this.OnForecastResultPropertyChanged;
			this.ViewModel.AnchorZones.CollectionChanged -= this.OnAnchorZoneChanged;
			this.ViewModel.IceLineInfo.PropertyChanged -= this.OnIceLineInfoChanged;
			// The parent window may be null, so its activation handlers are detached only when a
			// window is set.
			if (this.parentWindow == null)
			{
				return;
			}
			this.parentWindow.Activated -= this.OnParentWindowActivationChanged;
			this.parentWindow.Deactivated -= this.OnParentWindowActivationChanged;
		}
	}
}
