/*
 * Builds the map control's visual tree around a web map, wires its events, and reacts to
 * free-route dialog changes by toggling the country and route display and redrawing the vessel.
 * Country and sea name labels are read from comma-separated resource text and grouped by zoom
 * level. Each distinct level becomes its own web-map layer, and the layer ids are kept in lists.
 * Voyage handlers are added and removed by a matching pair of helpers. A nested report object
 * resolves map point ids to captain reports through an id map.
 */
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.Dialogs.Map;
using Jaldevo.Nvm.Types;
using Jaldevo.WebMap.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GeoPoint = Jaldevo.Geo.Types.GeoPoint;
using IconType = Jaldevo.WebMap.Types.IconType;

namespace Jaldevo.Nvm.Controls.Main
{
	/// <summary>
	/// MapControl.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class MapControl
	{
		/// <summary>
		/// Grid children stack in the order they are added, so the anchor border lies over the web
		/// map and the forecast popup is added last.
		/// </summary>
		private void BuildLayout()
		{
			Loaded += UserControl_Loaded;

			webMap = new Jaldevo.WebMap.WebMapControl();
			webMap.MouseMoved += WebMap_MouseMoved;
			webMap.MapInitialized += WebMap_MapInitialized;
			webMap.WheelChanged += WebMap_WheelChanged;
			webMap.FreeRoutePaused += WebMap_FreeRoutePaused;
			webMap.FeatureClicked += WebMap_FeatureClicked;
			webMap.FreeRouteDistanceChanged += WebMap_FreeRouteDistanceChanged;

			bAnchor = new Border();
			bAnchor.Loaded += BAnchor_Loaded;

			lblForecastTime = new Label();
			puForecastTime = new Popup { Child = lblForecastTime };

			var grid = new Grid();
			grid.Children.Add(webMap);
			grid.Children.Add(bAnchor);
			grid.Children.Add(puForecastTime);
			Content = grid;
		}

		/// <summary>
		/// Only the IsPortsOn and IsFreeRouteShipVisible notifications act here; any other property
		/// name falls through with no effect.
		/// </summary>
		private void OnFreeRouteDialogPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var isPortsOn = e.PropertyName == nameof(FreeRouteDialog.IsPortsOn);
			if (isPortsOn)
			{
				webMap.ShowCountry(this.freeRouteDialog.IsPortsOn);
				return;
			}

			var isFreeRouteShipVisible = e.PropertyName == nameof(FreeRouteDialog.IsFreeRouteShipVisible);
			if (isFreeRouteShipVisible)
			{
				// The vessel is shown again after each route visibility change, whichever way it
				// was toggled.
				webMap.ShowFreeRouteRoute(this.freeRouteDialog.IsFreeRouteShipVisible);
				webMap.ShowVessel();
			}
		}

		private void OnFreeRouteReset(object sender, EventArgs e)
		{
			webMap.ShowVessel();
			webMap.ShowCountry(true);
		}

		private void OnFreeRouteCleared(object sender, EventArgs e)
			=> webMap.ShowVessel();

		/// <summary>
		/// Writing a different offset and then restoring the original makes the popup recompute its
		/// placement; assigning the same value alone would raise no change, so both writes are
		/// needed.
		/// </summary>
		private void UpdateForecastTimePosition()
		{
			double position = puForecastTime.VerticalOffset;
			puForecastTime.VerticalOffset = position + 1;
			puForecastTime.VerticalOffset = position;
		}

		private void DrawCountryNames()
		{
			var dictionary = new Dictionary<int, List<(GeoPoint Point, PointOption Option)>>();
			// Only CR LF separates lines, and blank lines are dropped by RemoveEmptyEntries.
			string[] lines = NvmCommonResource.ti_25_CountryLabelData.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			var font = new Font(defaultFontFamily, 10f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
			Color foreColor = IsMapSkinBlack() ? Color.FromArgb(180, 180, 180) : Color.FromArgb(128, 128, 128);

			for (int i = 0; i < lines.Length; i++)
			{
				// Each line needs four comma-separated fields: two invariant-culture numbers for
				// the position, with the second passed to GeoPoint first, then the label text,
				// then an integer zoom level. A short line or a non-numeric field throws and stops
				// the drawing.
				string[] fields = lines[i].Split(',');
				int zoomLevel = int.Parse(fields[3]);
				var position = new GeoPoint(double.Parse(fields[1], CultureInfo.InvariantCulture), double.Parse(fields[0], CultureInfo.InvariantCulture));
				var pointOption = new PointOption(0d, null, null, IconType.Triangle, fields[2], TitleAlignment.Start, foreColor, font, false, true, 0d, false, true);

				// Example: lines with zoom levels 3, 5 and 3 give two keys, 3 holding two labels
				// and 5 holding one.
				if (dictionary.TryGetValue(zoomLevel, out var val))
				{
					val.Add((position, pointOption));
				}
				else
				{
					dictionary.Add(zoomLevel, new List<(GeoPoint Point, PointOption Option)>
					{
						(position, pointOption)
					});
				}
			}

			// One layer is created per distinct zoom level and its id is stored so it can be found
			// again later.
			foreach (int zoomLevel in dictionary.Keys)
			{
				string layerId = webMap.AddLayer(1000, zoomLevel, true, true, false);
				countryNameLayerIds.Add(layerId);
				webMap.AddMarkEx_PointWithoutIcon(layerId, dictionary[zoomLevel]);
			}
		}

		private void DrawSeaNames()
		{
			var dictionary = new Dictionary<int, List<(GeoPoint Point, PointOption Option)>>();
			// Same format and grouping as the country names; only the font, the colors, the label
			// list and the first AddLayer argument differ.
			string[] lines = NvmCommonResource.ti_26_SeaLabelData.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			var font = new Font(defaultFontFamily, 9f, System.Drawing.FontStyle.Bold);
			Color foreColor = IsMapSkinBlack() ? Color.FromArgb(120, 160, 200) : Color.FromArgb(70, 110, 150);

			for (int i = 0; i < lines.Length; i++)
			{
				string[] fields = lines[i].Split(',');
				int zoomLevel = int.Parse(fields[3]);
				var position = new GeoPoint(double.Parse(fields[1], CultureInfo.InvariantCulture), double.Parse(fields[0], CultureInfo.InvariantCulture));
				var pointOption = new PointOption(0d, null, null, IconType.Triangle, fields[2], TitleAlignment.Start, foreColor, font, false, true, 0d, false, true);

				if (dictionary.TryGetValue(zoomLevel, out var val))
				{
					val.Add((position, pointOption));
				}
				else
				{
					dictionary.Add(zoomLevel, new List<(GeoPoint Point, PointOption Option)>
					{
						(position, pointOption)
					});
				}
			}

			foreach (int zoomLevel in dictionary.Keys)
			{
				string layerId = webMap.AddLayer(999, zoomLevel, true, true, false);
				seaNameLayerIds.Add(layerId);
				webMap.AddMarkEx_PointWithoutIcon(layerId, dictionary[zoomLevel]);
			}
		}

		private void DetachEventHandlers()
		{
			RemoveViewModelHandlers();
			RemoveDataProviderHandlers();
			RemoveFreeRouteDialogHandlers();
			RemoveWebMapHandlers();
		}

		/// <summary>
		/// Each call adds one handler per voyage, so calling it twice on the same list subscribes
		/// twice; match each call with one unsubscribe call over the same voyages.
		/// </summary>
		private void SubscribeVoyagePropertyChanges(IList<Voyage> voyageList)
		{
			foreach (var voyage in voyageList)
			{
				voyage.PropertyChanged += OnVoyagePropertyChanged;
			}
		}

		private void UnsubscribeVoyagePropertyChanges(IList<Voyage> voyageList)
		{
			foreach (var voyage in voyageList)
			{
				voyage.PropertyChanged -= OnVoyagePropertyChanged;
			}
		}

		internal partial class CaptainReportMapObject
		{
			private static readonly Color defaultNoonReportPointColor;
			private static readonly Color defaultAisReportPointColor;

			private static readonly PointOption defaultNoonReportPointOption;
			private static readonly PointOption defaultAisReportPointOption;

			private readonly Jaldevo.WebMap.WebMapControl webMapControl;
			private readonly IList<CaptainReport> captainReports;
			/// <summary>
			/// Maps a map point id to the Id of the captain report drawn at that point.
			/// </summary>
			private readonly Dictionary<string, int> pointIdMap = new();

			public CaptainReportMapObject(Jaldevo.WebMap.WebMapControl webMapControl, IList<CaptainReport> captainReports)
			{
				this.webMapControl = webMapControl;
				this.captainReports = captainReports;
			}

			public List<string> LayerIds { get; private set; } = new();

			public bool HasPointId(string pointId)
				=> pointIdMap.TryGetValue(pointId, out _);

			/// <summary>
			/// Throws InvalidOperationException when the point id is not mapped. Returns null when
			/// the mapped id matches no report, and SingleOrDefault throws if several reports share
			/// that id.
			/// </summary>
			public CaptainReport GetReportByPointId(string pointId)
			{
				if (pointIdMap.TryGetValue(pointId, out var reportId))
				{
					return captainReports.SingleOrDefault(report => report.Id == reportId);
				}

				throw new InvalidOperationException($"could not find pointId: {pointId}");
			}
		}
	}
}
