/*
 * Sets default drawing styles for a vessel marker, works out the marker's direction angle, and
 * groups the map objects of one voyage. VoyageMapObject builds the remaining and passed route
 * lines, the vessel marker, the captain report markers and the port waypoints from its Voyage when
 * constructed. DrawVoyageRoute then draws them and gathers the layer ids they report into
 * LayerIds. The vessel is redrawn last so it sits above the other layers.
 */
using Jaldevo.WebMap;
using Jaldevo.WebMap.Types;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Geo;
using Jaldevo.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Drawing;

namespace Jaldevo.Nvm.Controls.Main
{
	/// <summary>
	/// Interaction logic for MapControl.xaml
	/// </summary>
	public partial class MapControl : UserControl
	{
		#region Private Members
        internal partial class VesselMapObject
        {
            /// <summary>
            /// Fills the shared defaults once, before first use; defaultFont reads
            /// defaultFontFamily, which static field initializers set before this body runs.
            /// </summary>
            static VesselMapObject()
            {
                defaultTitleColor = Color.Black;
                defaultFont = new Font(defaultFontFamily, 8.0f, System.Drawing.FontStyle.Regular);
                // The default option hides the title, uses size 1 and leaves the icon colour null.
                defaultPointOption = new PointOption(
                    size: 1,
                    iconColor: null,
                    titleColor: defaultTitleColor,
                    iconType: IconType.C_HORIZONTAL,
                    title: "",
                    titleAlign: TitleAlignment.CB,
                    titleFont: defaultFont,
                    showTitle: false,
                    detachTitleFromPoint: false,
                    zIndex: 1,
                    anchorPointAtGeoLocation: false);
            }

            /// <summary>
            /// An explicit angle takes priority over the two direction points, and only the
            /// explicit angle is converted here.
            /// </summary>
            private double GetDirectionAngle()
            {
                if (!this.angle.HasValue)
                {
                    if (this.directionFrom == null || this.directionTo == null)
                    {
                        // With no angle and a missing endpoint the direction falls back to zero.
                        return 0.0;
                    }

                    return GeoConvert.GetBearing(this.directionFrom, this.directionTo);
                }

                // Degrees become radians, e.g. 90 gives 90 × 2π / 360 = π/2, about 1.5708.
                return this.angle.Value * Math.PI * 2.0 / 360.00;
            }
        }

        internal class VoyageMapObject
        {
            private readonly WebMapControl webMapControl;

            public Voyage Voyage { get; private set; }

            /// <summary>
            /// Grows with each DrawVoyageRoute call; nothing in this class clears it.
            /// </summary>
            public List<string> LayerIds { get; private set; } = new List<string>();

            /// <summary>
            /// Ids of the route layers last drawn for this voyage (filled by VoyageRouteDrawer.GetLineStrings).
            /// </summary>
            public List<string> LineStringIds { get; } = new List<string>();

            public VesselMapObject VesselMapObject { get; private set; }
            public RouteLineObject RemainRouteLineObject { get; private set; }
            public RouteLineObject PassedRouteLineObject { get; private set; }
            public RoutePortObject RoutePortObject { get; private set; }
            public CaptainReportMapObject CaptainReportMapObject { get; private set; }

            public VoyageMapObject(WebMapControl webMapControl, Voyage voyage)
            {
                this.webMapControl = webMapControl;
                this.Voyage = voyage;
                this.Initialize();
            }

            /// <summary>
            /// Rebuilds every map object from the current Voyage. On the first call, from the
            /// constructor, VesselMapObject is still null, so null layer and point ids are passed;
            /// on later calls the old marker's ids are handed to its replacement.
            /// </summary>
            public void Initialize()
            {
                // Both route lines use interval 0 and no rhumb line; only isRemainRoute tells them
                // apart.
                this.RemainRouteLineObject =
                    new RouteLineObject(
                        this.webMapControl,
                        this.Voyage.RemainRoute.Select(w => w.MapPoint).ToList(),
                        isRemainRoute: true,
                        interval: 0,
                        isRhumbline: false);

                this.PassedRouteLineObject =
                    new RouteLineObject(
                        this.webMapControl,
                        this.Voyage.PassedRoute.Select(w => w.MapPoint).ToList(),
                        isRemainRoute: false,
                        interval: 0,
                        isRhumbline: false);

                this.VesselMapObject =
                    new VesselMapObject(
                        this.webMapControl,
                        this.Voyage.Position,
                        this.Voyage.DirectionFrom,
                        this.Voyage.DirectionTo,
                        this.Voyage.Heading,
                        this.Voyage.Vessel.Name,
                        VesselArrow.CastColor(this.Voyage.NameColor),
                        this.Voyage.IsCurrent,
                        this.VesselMapObject?.LayerId,
                        this.VesselMapObject?.VesselPointId);

                this.CaptainReportMapObject =
					new CaptainReportMapObject(this.webMapControl, this.Voyage.CaptainReports);

                this.RoutePortObject =
                    new RoutePortObject(this.webMapControl, this.BuildWayPoints());
            }

            /// <summary>
            /// Each object's LayerId is read only after its Draw call. The two ECA visibility flags
            /// come from the global map options at draw time.
            /// </summary>
            public void DrawVoyageRoute()
            {
                this.RemainRouteLineObject.Draw(
                    App.Option.MapOption.LocalEcaSetting.IsVisible,
                    App.Option.MapOption.ChinaLocalEcaSetting.IsVisible);
                this.LayerIds.Add(this.RemainRouteLineObject.LayerId);

                this.PassedRouteLineObject.Draw(
                    App.Option.MapOption.LocalEcaSetting.IsVisible,
                    App.Option.MapOption.ChinaLocalEcaSetting.IsVisible);
                this.LayerIds.Add(this.PassedRouteLineObject.LayerId);

                this.CaptainReportMapObject.DrawCaptainReports();
                this.LayerIds.AddRange(this.CaptainReportMapObject.LayerIds);

                this.RoutePortObject.Draw();
                this.LayerIds.Add(this.RoutePortObject.LayerId);

                // Runs last so the vessel marker is drawn after, and above, the routes, reports
                // and ports.
                this.RedrawVesselAboveOthers();
            }

            private void RedrawVesselAboveOthers()
            {
                this.VesselMapObject.RedrawVessel();
            }

            public bool HasCaptainReportPointId(string pointId)
            {
                return this.CaptainReportMapObject.HasPointId(pointId);
            }

            public void ModifyVoyageVessel()
            {
                this.VesselMapObject.ModifyVessel();
            }

			/// <summary>
			/// Makes one waypoint per route rotation that has a port, each with first argument 1,
			/// the port's name and its latitude and longitude.
			/// </summary>
			private List<WayPoint> BuildWayPoints()
			{
                var waypoints = new List<WayPoint>();
                foreach (PortRotation rotation in this.Voyage.RouteRotations)
                {
                    IPort port = rotation.Port;
                    // Rotations without a port are skipped, so three rotations with one null port
                    // give two waypoints.
                    if (port == null)
                        continue;

                    waypoints.Add(new WayPoint(1, port.GetName(true, true), new GeoPoint(port.Latitude, port.Longitude)));
                }

                return waypoints;
			}
        }
        #endregion
    }
}
