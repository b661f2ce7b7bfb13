/*
 * Keeps the web map's voyage route overlays and its pointer and click handling in step with the
 * view model. Voyage changes go through a lazily filled cache of per-voyage map objects and then
 * redraw one or more of three route layers: selected voyage, selected route voyage and show-always
 * voyage. Each redraw removes that layer's old line strings, lets VoyageRouteDrawer fill the map
 * object's LineStringIds, moves those ids into the layer's own list and empties the map object's
 * list. Anchor handlers refresh anchors when the host window renders or the control resizes, and
 * map clicks are dispatched by feature id.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.Dialogs;
using Jaldevo.Nvm.Dialogs.Map;
using Jaldevo.Nvm.Dialogs.Reports;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.WebMap;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// MapControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MapControl : UserControl
    {
        /// <summary>
        /// The sender must be a Voyage or the cast throws; its map object is fetched (or created)
        /// and initialized on every change, before the property name is checked.
        /// </summary>
        private void OnVoyagePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var voyage = (Voyage)sender;
            var voyageMapObject = GetVoyageMapObject(voyage);
            voyageMapObject.Initialize();

            // For these two names the selected-voyage branch returns early, so a voyage that is
            // both SelectedVoyage and SelectedRouteVoyage only gets the selected layer redrawn.
            if (e.PropertyName == EmbeddedStringTable.Lookup(16523) ||
                e.PropertyName == EmbeddedStringTable.Lookup(16557))
            {
                if (voyage.ShowAlways && !ViewModel.IsRouteHidden)
                {
                    ManageShowRouteAlways();
                }

                if (ViewModel.SelectedVoyage == voyage)
                {
                    ManageSelectVoyageRoute();
                    return;
                }

                if (ViewModel.SelectedRouteVoyage == voyage)
                {
                    ManageRemainVoyageRoute();
                }
                return;
            }

            // Redraws the show-always layer whatever the sender is, because ManageShowRouteAlways
            // looks the voyage up again in the selected tab's list.
            if (e.PropertyName == EmbeddedStringTable.Lookup(16583))
            {
                ManageShowRouteAlways();
                return;
            }

            // Any other property name stops here, after the Initialize call above.
            if (e.PropertyName != EmbeddedStringTable.Lookup(22768) &&
                e.PropertyName != EmbeddedStringTable.Lookup(23996) &&
                e.PropertyName != EmbeddedStringTable.Lookup(23976))
            {
                return;
            }

            // These three names initialize the map object a second time before the layers are
            // redrawn.
            voyageMapObject.Initialize();

            // Needs both the same voyage object and the selected vessel id; in tracking mode the
            // map recenters on the current position before the route is redrawn.
            if (voyage == ViewModel.SelectedVoyage && voyage.VesselId == ViewModel.SelectedVesselId)
            {
                if (MapDisplayState.IsTrackingMode)
                {
                    MoveTo(ViewModel.SelectedVoyage.CurrentPosition);
                }
                ManageSelectVoyageRoute();
            }

            // Not exclusive with the block above, so the selected and remain layers can both be
            // redrawn for one change.
            if (voyage == ViewModel.SelectedRouteVoyage && voyage.VesselId == ViewModel.SelectedVesselId)
            {
                ManageRemainVoyageRoute();
            }

            if (voyage.ShowAlways && !ViewModel.IsRouteHidden)
            {
                ManageShowRouteAlways();
            }
        }

        /// <summary>
        /// Old line strings are removed first, so a null SelectedVoyage leaves this layer empty;
        /// the drawer's ids are then moved into this layer's list, which the next call removes.
        /// </summary>
        private void ManageSelectVoyageRoute()
        {
            webMap.RemoveLineString(selectedVoyageRouteLayerIds);
            selectedVoyageRouteLayerIds.Clear();
            if (ViewModel.SelectedVoyage != null)
            {
                var voyageMapObject = GetVoyageMapObject(ViewModel.SelectedVoyage);
                VoyageRouteDrawer.GetLineStrings(voyageMapObject);
                selectedVoyageRouteLayerIds.AddRange(voyageMapObject.LineStringIds);
                voyageMapObject.LineStringIds.Clear();
            }
        }

        /// <summary>
        /// Cache lookup is by voyage reference; a miss creates and stores a new map object, so each
        /// voyage gets one entry through this method and SingleOrDefault finds at most one.
        /// </summary>
        private VoyageMapObject GetVoyageMapObject(Voyage voyage)
        {
            var voyageMapObject = voyageMapObjects.SingleOrDefault(x => x.Voyage == voyage);
            if (voyageMapObject != null)
            {
                return voyageMapObject;
            }
            
            voyageMapObject = VoyageMapObjectRegistry.MakeVoyageMapObject(webMap, voyage);
            voyageMapObjects.Add(voyageMapObject);
            return voyageMapObject;
        }

        /// <summary>
        /// Same remove, redraw and move-ids sequence as the selected layer, but driven by
        /// SelectedRouteVoyage and kept in its own id list.
        /// </summary>
        private void ManageRemainVoyageRoute()
        {
            webMap.RemoveLineString(remainVoyageRouteLayerIds);
            remainVoyageRouteLayerIds.Clear();
            if (ViewModel.SelectedRouteVoyage != null)
            {
                var voyageMapObject = GetVoyageMapObject(ViewModel.SelectedRouteVoyage);
                VoyageRouteDrawer.GetLineStrings(voyageMapObject);
                remainVoyageRouteLayerIds.AddRange(voyageMapObject.LineStringIds);
                voyageMapObject.LineStringIds.Clear();
            }
        }

        /// <summary>
        /// The layer is cleared before the hidden check, so hiding routes removes it; only the
        /// first ShowAlways voyage in the selected tab's list is drawn.
        /// </summary>
        private void ManageShowRouteAlways()
        {
            webMap.RemoveLineString(showRouteAlwaysLayerIds);
            showRouteAlwaysLayerIds.Clear();
            if (ViewModel.IsRouteHidden)
            {
                return;
            }

            var voyage = GetVoyageListBySelectedTab().FirstOrDefault(x => x.ShowAlways);
            if (voyage == null)
            {
                return;
            }

            var voyageMapObject = GetVoyageMapObject(voyage);
            VoyageRouteDrawer.GetLineStrings(voyageMapObject);
            showRouteAlwaysLayerIds.AddRange(voyageMapObject.LineStringIds);
            voyageMapObject.LineStringIds.Clear();
        }

        #region Anchor

        /// <summary>
        /// Remembered so its ContentRendered handler can be detached when the anchor is loaded
        /// again or hosted in another window.
        /// </summary>
        private Window anchorWindow;

        /// <summary>
        /// Shifts the control-relative point by a fixed offset, converts it to screen pixels, then
        /// to device-independent units; the control must be in a presented visual tree.
        /// </summary>
        private Point GetVisualPoint(double relativeX, double relativeY)
        {
            var transformFromDevice = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
            var target = transformFromDevice.Transform(PointToScreen(new Point(relativeX - ConstantTable.qnv(162), relativeY - ConstantTable.qnv(162))));
            return target;
        }

        /// <summary>
        /// Loaded can fire more than once, so both handlers are detached before being attached to
        /// avoid duplicate subscriptions.
        /// </summary>
        private void BAnchor_Loaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);

            if (window == null)
            {
                return;
            }

            if (anchorWindow != null)
            {
                anchorWindow.ContentRendered -= AnchorWindow_ContentRendered;
            }
            this.SizeChanged -= Anchor_SizeChanged;
            anchorWindow = window;

            window.ContentRendered += AnchorWindow_ContentRendered;
            this.SizeChanged += Anchor_SizeChanged;
        }

        private void AnchorWindow_ContentRendered(object sender, EventArgs e)
        {
            UpdateAnchors();
        }

        /// <summary>
        /// Anchors are refreshed on every resize, but the snapshot notice needs a change above 10
        /// units: with mapSize 800x600, 805x600 does nothing and 812x600 notifies when the snapshot
        /// size is active.
        /// </summary>
        private void Anchor_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateAnchors();

            var newSize = e.NewSize;

            if (Math.Abs(newSize.Width - mapSize.Width) > 10 ||
                Math.Abs(newSize.Height - mapSize.Height) > 10)
            {
                if (ViewModel.Snapshot.IsSnapshotSize)
                {
                    ViewModel.SnapshotSizeChanged();
                }
            }
        }

        #endregion

        #region Event: WebMap

        private void WebMap_MouseMoved(object sender, GeoPoint e)
        {
            MousePositionLon = e.X;
            MousePositionLat = e.Y;
        }

        /// <summary>
        /// Wheel zoom is ignored while input is awaited; a positive delta zooms in and zero or
        /// negative zooms out.
        /// </summary>
        private void WebMap_WheelChanged(object sender, int wheelDelta)
        {
            if (isWaitingInput)
            {
                return;
            }

            if (wheelDelta > 0)
            {
                ZoomIn(false);
            }
            else
            {
                ZoomOut(false);
            }
        }

        /// <summary>
        /// Distances are dropped when no free-route dialog is open.
        /// </summary>
        private void WebMap_FreeRouteDistanceChanged(object sender, int distance)
        {
            if (freeRouteDialog == null)
            {
                return;
            }
            freeRouteDialog.Distance = distance;
        }

        private void WebMap_FreeRoutePaused(object sender, EventArgs e)
        {
            if (freeRouteDialog != null)
            {
                freeRouteDialog.IsFreeRouteEditing = false;
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins: vessel, captain report, port, typhoon; an
        /// id matching none is ignored.
        /// </summary>
        private void WebMap_FeatureClicked(object sender, string featureId)
        {
            if (voyageMapObjects.Any(x => x.VesselMapObject.VesselPointId == featureId))
            {
                OnVesselClicked(featureId);
                return;
            }

            var voyage = voyageMapObjects.SingleOrDefault(x => x.HasCaptainReportPointId(featureId));
            if (voyage != null)
            {
                OnCaptainReportClicked(voyage, featureId);
                return;
            }

            if (portsMapObject.HasPortPointId(featureId))
            {
                portsMapObject.OpenPortInfoDialog(featureId);
                return;
            }

            var typhoon = typhoonMapObjects.SingleOrDefault(x => x.HasPointId(featureId));
            if (typhoon != null)
            {
                typhoon.OnTyphoonPointClicked(featureId);
            }
        }

        #endregion

        #region Event: Objects

        /// <summary>
        /// directMoveAllowed is true only while this handler runs and is reset in finally even if
        /// the command throws.
        /// </summary>
        private void OnVesselClicked(string pointId)
        {
            try
            {
                directMoveAllowed = true;

                var voyageMapObject = voyageMapObjects.SingleOrDefault(x => x.VesselMapObject.VesselPointId == pointId);
                // Clicking the already selected vessel outside tracking mode calls StopTracking;
                // any other click, even one with no matching map object, passes the voyage
                // (possibly null) to ClickVesselItemCommand.
                if (voyageMapObject?.Voyage == ViewModel.SelectedVoyage)
                {
                    if (!MapDisplayState.IsTrackingMode)
                    {
                        ViewModel.StopTracking();
                    }
                }
                else
                {
                    ViewModel.ClickVesselItemCommand(voyageMapObject?.Voyage);
                }
            }
            finally
            {
                directMoveAllowed = false;
            }
        }

        /// <summary>
        /// Noon reports open a modal dialog with the cursor override cleared; AIS reports open an
        /// info popup 6 units from the pointer; other report types do nothing.
        /// </summary>
        private void OnCaptainReportClicked(VoyageMapObject voyageMapObject, string pointId)
        {
            var data = CaptainReportLookup.GetCaptainReport(voyageMapObject.Voyage, pointId);
            if (data is NoonReport report)
            {
                var dialog = DialogMaker.Make<CaptainReportDialog>(voyageMapObject.Voyage, report);
                dialog.Owner = Window.GetWindow(this);
                Mouse.OverrideCursor = null;
                dialog.ShowDialog(() => OnCaptainReportDialogClosed(dialog));
                return;
            }

            if (data is AisReport)
            {
                var pt = Mouse.GetPosition(webMap);
                var position = GetMapWindowPosition(pt, 6, 6);
                VoyageInfoDialog.ShowInfoDialog(voyageMapObject.Voyage, data, position, true, ViewModel.ChangeRouteVisible, PositionReportClick, VoyageManagerClick, VoyageReportClick, null);
            }
        }

        #endregion Event: Objects
    }
}
