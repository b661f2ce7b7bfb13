/*
 * Edits one voyage in a modal window whose DataContext view model holds all state; the code behind
 * mostly opens dialogs and passes accepted results to view-model setters, then calls Refresh so
 * tooltips, the port control and the vessel grid show the new data. The load handler shows the
 * splash, initializes the view model and hooks OnLoadingCompleted, which hides the splash after
 * the first render. The content-rendered handler then seeds a voyage not yet stored, offers
 * completion when the last report has arrived, and opens any unhandled captain reports. Closing
 * ends grid edits and may save or cancel. Switching to a next voyage closes this window first, and
 * opens the successor only if the Closed handler has set isClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Dialogs;
using Jaldevo.Nvm.Dialogs.Reports;
using Jaldevo.Nvm.Dialogs.Vessel;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Windows
{
    public partial class VoyageManagerWindow : IManagerWindow
    {
        /// <summary>
        /// Ports supplied by the creator; may be null, and are applied only when the voyage's
        /// VoyageId is 0 at first render.
        /// </summary>
        private List<IPort> defaultPorts;

        /// <summary>
        /// Set only by the Closed handler; ShowNewVoyageWindow reads it straight after Close() to
        /// learn whether the Closing handler let the close go through.
        /// </summary>
        private bool isClosed;

        /// <summary>
        /// Casts DataContext on every access, so every member here relies on DataContext holding a
        /// VoyageManagerVM.
        /// </summary>
        private VoyageManagerVM ViewModel
        {
            get { return (VoyageManagerVM)DataContext; }
        }

        private OptionManager OptionManager
        {
            get { return OptionManager.Instance; }
        }

        /// <summary>
        /// Raised by BtnStartMonitoring_Click with the voyage as sender; handlers are attached
        /// through the monitoringStartedCallBack setter.
        /// </summary>
        public event EventHandler MonitoringStarted;

        /// <summary>
        /// Handlers are attached through the signoutAction setter.
        /// </summary>
        public event EventHandler SignOut;

        /// <summary>
        /// InitializeComponent must run first so that DataContext exists before the view model is
        /// used; the BypassEca handler is attached before the voyage is assigned and detached again
        /// in the Closed handler.
        /// </summary>
        public VoyageManagerWindow(Window owner, Voyage voyage, List<IPort> defaultPorts = null)
        {
            InitializeComponent();
            Owner = owner;
            ViewModel.BypassEca += OnBypassEca;
            ViewModel.Voyage = voyage;
            this.defaultPorts = defaultPorts;
        }

        private void BwVoyageManager_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the splash directly, which replaces its binding; OnLoadingCompleted puts the
            // binding back.
            SetLoadingDecoratorVisible(true, false);
            try
            {
                ViewModel.Initialize(ViewModel.Voyage);
                utcReservedComplete.Value = ViewModel.Voyage.ReservedCompleteDate;
            }
            finally
            {
                // In the finally block, so even if Initialize throws, the first render still
                // re-enables the window and hides the splash.
                ContentRendered += OnLoadingCompleted;
            }
        }

        private void BwVoyageManager_ContentRendered(object sender, EventArgs e)
        {
            // A voyage whose alert already carries LastReport is offered completion before
            // anything else happens.
            LastReportAdded();
            // VoyageId 0 marks a voyage not yet stored; only such a voyage gets the AIS vessel,
            // the default ports and the vessel pick.
            if (ViewModel.Voyage.VoyageId == 0)
            {
                ViewModel.SetAisVessel(ViewModel.Voyage.AisVessel);
                if (defaultPorts != null)
                    ViewModel.SetDefaultPorts(defaultPorts);

                // When vessels with the AIS IMO already exist, the list is loaded behind the
                // waiting decorator and the picked vessel is passed to SetVessel.
                if (ViewModel.GetVesselCount(ViewModel.Voyage.AisVessel.Imo) > 0)
                {
                    VesselListWindow vesselListWindow = DialogExtension.ShowWaiting(ldDecorator, () => VesselListWindow.Load(GetPosition(WindowStartupLocation.CenterOwner), ViewModel.Voyage.VesselName));
                    vesselListWindow.ShowDialog(() => ViewModel.SetVessel(vesselListWindow.SelectedVessel));
                }
                Refresh();
            }

            // Read-only voyages do not open the unhandled report list by themselves; the ribbon
            // item still opens it.
            if (!ViewModel.IsReadOnly && ViewModel.Voyage.UnhandledCaptainReports.Count > 0)
                ShowUnhandledCaptainReportWindow();

            UpdateNextVoyageButton();
            UpdateTooltip();
        }

        /// <summary>
        /// Chooses among three captions: monitoring wins; otherwise it depends on whether a stored
        /// next voyage exists.
        /// </summary>
        private void UpdateNextVoyageButton()
        {
            string caption;
            if (ViewModel.Voyage.IsMonitoring)
            {
                caption = EmbeddedStringTable.Lookup(27162);
            }
            else
            {
                Voyage nextVoyage = ViewModel.NextVoyage;
                // A next voyage with Id 0 counts the same as none. For example, Id 0 gives the
                // same caption as a null voyage, while Id 5 gives the other one.
                caption = nextVoyage != null && nextVoyage.Id > 0 ? EmbeddedStringTable.Lookup(29311) : EmbeddedStringTable.Lookup(29387);
            }
            bbiCreateNextVoyage.Content = caption;
        }

        /// <summary>
        /// Setting IsSplashScreenShown as a local value drops its binding; passing restoreBinding
        /// as true re-attaches bndSplashScreenShown so the view model drives the splash again.
        /// </summary>
        private void SetLoadingDecoratorVisible(bool isVisible, bool restoreBinding = false)
        {
            ldDecorator.IsSplashScreenShown = isVisible;
            if (restoreBinding)
                ldDecorator.SetBinding(LoadingDecorator.IsSplashScreenShownProperty, bndSplashScreenShown);
        }

        private void VmcVessel_RobViewOptionChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void VmcVessel_ConsumptionViewOptionChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Redraws only and does not recalculate; it is called after any change that alters
        /// tooltips, port rows or vessel grid data.
        /// </summary>
        private void Refresh()
        {
            UpdateTooltip();
            vmpcPort.Refresh();
            vmcVessel.gVesselInfo.RefreshData();
        }

        private void UpdateTooltip()
        {
            // The unhandled report count is formatted into the hint on every refresh, so the hint
            // follows reloaded reports.
            bbiUnhandledCaptainReport.Hint = string.Format(EmbeddedStringTable.Lookup(29095), ViewModel.Voyage.UnhandledCaptainReports.Count);
            bbiCreateNextVoyage.Hint = string.Format(EmbeddedStringTable.Lookup(19143), ViewModel.Voyage.IsMonitoring ? EmbeddedStringTable.Lookup(18889) : EmbeddedStringTable.Lookup(18824));

            // A BunkerGridViewOption outside these three cases leaves the earlier tooltip in
            // place.
            switch (ViewModel.BunkerGridViewOption)
            {
                case VoyageManagerBunkerGridViewOption.All:
                    vmcVessel.cbBunkerRobOption.ToolTip = LanguageResource.GetText(EmbeddedStringTable.Lookup(18926));
                    break;
                case VoyageManagerBunkerGridViewOption.Rob:
                    vmcVessel.cbBunkerRobOption.ToolTip = LanguageResource.GetText(EmbeddedStringTable.Lookup(18697));
                    break;
                case VoyageManagerBunkerGridViewOption.Consumption:
                    vmcVessel.cbBunkerRobOption.ToolTip = LanguageResource.GetText(EmbeddedStringTable.Lookup(18562));
                    break;
            }
        }

        /// <summary>
        /// The view model raises this event; the dialog starts from the saved ECA option, and its
        /// callback both applies the chosen type to the voyage and stores it as an option.
        /// </summary>
        private void OnBypassEca(object sender, EventArgs e)
        {
            BypassEcaOptionDialog dialog = new BypassEcaOptionDialog
            {
                Owner = this,
                BypassEcaType = OptionManager.EcaOption.BypassEcaType,
                IsDefault = OptionManager.EcaOption.IsDefault,
                ShowDefaultOption = true,
                EcaAreas = ViewModel.Voyage.EcaAreas
            };
            dialog.ShowDialog(() =>
            {
                ViewModel.SetBypassEcaType(dialog.BypassEcaType);
                OptionManager.SaveBypassEcaOption(dialog.BypassEcaType, dialog.IsDefault);
            });
        }

        /// <summary>
        /// There are three paths: a vessel with no Id opens the new-vessel dialog; an Id with
        /// stored data opens the edit dialog; an Id without stored data falls back to the
        /// new-vessel dialog.
        /// </summary>
        private void VmcVessel_AddVesselClick(object sender, EventArgs e)
        {
            int? vesselId = ViewModel.Voyage.Vessel.Id;
            if (!vesselId.HasValue)
            {
                ShowNewVesselDialog();
                return;
            }

            VesselData vessel = ViewModel.GetVessel(vesselId.Value);
            if (vessel != null)
            {
                ShowVesselDialog(vessel);
                return;
            }
            ShowNewVesselDialog();
        }

        private void VmcVessel_GetVesselSpecClick(object sender, EventArgs e)
        {
            // Unlike the first-render pick, the list opens without blocking, and the window
            // refreshes after the vessel is applied.
            VesselListWindow vesselListWindow = DialogExtension.ShowWaiting(ldDecorator, () => VesselListWindow.Load(GetPosition(WindowStartupLocation.CenterOwner), ViewModel.Voyage.VesselName));
            vesselListWindow.Show(() =>
            {
                ViewModel.SetVessel(vesselListWindow.SelectedVessel);
                Refresh();
            });
        }

        private void VmpcPort_RoutingPointClick(object sender, EventArgs e)
        {
            // SelectedPortIndex indexes PortRotations directly, so it must lie inside the list.
            PortRotation portRotation = ViewModel.Voyage.PortRotations[ViewModel.SelectedPortIndex];
            PortRotation nextPort = ViewModel.Voyage.GetNextPortRotation(portRotation, false);
            RoutingPointDialog dialog = new RoutingPointDialog(portRotation, nextPort, GetPosition(WindowStartupLocation.CenterOwner));
            if (dialog.ShowDialog() != true)
                return;

            // Runs only on a true dialog result; changing routing points changes the route, so
            // Calculate runs at once.
            ViewModel.SetRoutingPoints(ViewModel.SelectedPortIndex, dialog.Ports);
            ViewModel.Calculate();
        }

        private void VmpcPort_ReportListClick(object sender, EventArgs e)
        {
            CaptainReportListWindow window = new CaptainReportListWindow(ViewModel.Voyage, ViewModel.SelectedPortIndex, this);
            window.ShowDialog();
            // Reports are reloaded only when the list window says something changed.
            if (window.IsChanged)
                ViewModel.ReloadCaptainReports();
        }

        private void VmpcPort_PortConsumptionOptionClick(object sender, EventArgs e)
        {
            PortRotation portRotation = ViewModel.Voyage.PortRotations[ViewModel.SelectedPortIndex];
            // The y offset is c + c × (index + 1), with c from the constant table. Index 0 gives
            // 2c and index 2 gives 4c, so the dialog lines up with the selected row; passing false
            // skips the scale check, so the dialog is always anchored to the grid.
            WindowPosition position = GetWindowPosition(vmpcPort.gPortSection, ConstantTable.GetDouble(20), ConstantTable.GetInt32(28) + ConstantTable.GetInt32(28) * (ViewModel.SelectedPortIndex + 1), WindowPositionType.Default, false);
            PortConsumptionOptionDialog dialog = new PortConsumptionOptionDialog(portRotation.Port.Name, portRotation.PortConsumption, portRotation.PortConsumptionOption, position, false);
            dialog.Show(() => ViewModel.SetPortConsumption(ViewModel.SelectedPortIndex, dialog.PortConsumption));
        }

        private void VmpcPort_SpeedConsumptionOptionClick(object sender, EventArgs e)
        {
            WindowPosition position = GetWindowPosition(vmpcPort.gPortSection, ConstantTable.GetDouble(21), ConstantTable.GetInt32(28) + ConstantTable.GetInt32(28) * (ViewModel.SelectedPortIndex + 1), WindowPositionType.Default, false);
            PortRotation portRotation = ViewModel.Voyage.PortRotations[ViewModel.SelectedPortIndex];
            PortRotation nextPort = ViewModel.Voyage.GetNextPortRotation(portRotation, false);
            // This stays null when the selected rotation has no next rotation.
            string nextPortName = nextPort == null ? null : nextPort.SelectedPort.Name;

            // The dialog receives a clone of the vessel section rather than the voyage's own
            // instance.
            SpeedConsumptionOptionWindow dialog = new SpeedConsumptionOptionWindow(portRotation.SpeedConsumption, (VesselSection)ViewModel.Voyage.Vessel.Clone(), position, nextPortName, portRotation.Port.Name);
            dialog.Show(() => ViewModel.SetSpeedConsumption(ViewModel.SelectedPortIndex, dialog.SpeedConsumptionOption));
        }

        /// <summary>
        /// The path depends on the selected index: the included start port gets a date dialog,
        /// except while monitoring; ports before the start get a manual arrival date; later ports
        /// edit their arrival captain report.
        /// </summary>
        private void VmpcPort_ArrivalCalendarClick(object sender, EventArgs e)
        {
            PortRotation startPortRotation = ViewModel.Voyage.StartPortRotation;

            if (ViewModel.SelectedPortIndex == ViewModel.StartPortIndex && ViewModel.Voyage.IsStartPortIncluded)
            {
                if (ViewModel.Voyage.IsMonitoring)
                    return;

                PortInputDialog startDialog = new PortInputDialog(EmbeddedStringTable.Lookup(18517))
                {
                    Owner = this,
                    Port = startPortRotation.Port,
                    SelectedDate = startPortRotation.ArrivalDate,
                    UtcOffset = startPortRotation.Port.UtcOffset,
                    IsPortEditable = false
                };
                // The Finish handler can cancel the dialog's result through CancelEventArgs.
                startDialog.Finish += (s, args) => ValidateStartPortArrival(startPortRotation, args);
                bool? startResult = startDialog.ShowDialog();
                // A null result and a false result are both treated as a cancel.
                if (!startResult.HasValue || !startResult.Value)
                    return;

                ViewModel.SetStartPortArrival(startDialog.SelectedDate.Value);
                return;
            }

            if (ViewModel.SelectedPortIndex < ViewModel.StartPortIndex)
            {
                PortRotation portRotation = ViewModel.Voyage.PortRotations[ViewModel.SelectedPortIndex];
                // A port with no arrival yet opens at the current local time.
                DateTime arrivalDate = portRotation.ArrivalDate ?? DateTime.Now;

                PortInputDialog dialog = new PortInputDialog(EmbeddedStringTable.Lookup(18533))
                {
                    Owner = this,
                    Port = portRotation.Port,
                    IsPortEditable = false,
                    SelectedDate = arrivalDate,
                    UtcOffset = portRotation.Port == null ? TimeSpan.Zero : portRotation.Port.UtcOffset
                };
                dialog.Finish += (s, args) => ValidateArrival(portRotation, args);
                bool? result = dialog.ShowDialog();
                if (!result.HasValue || !result.Value)
                    return;

                ViewModel.SetArrival(dialog.SelectedDate.Value);
                return;
            }

            CaptainReport report = ViewModel.GetCaptainReport(ViewModel.SelectedPortIndex, CaptainReportType.Arrival);
            // While monitoring, only reports that already have an Id can be opened; no new arrival
            // report starts here.
            if (ViewModel.Voyage.IsMonitoring && !report.Id.HasValue)
                return;

            CaptainReportDialog reportDialog = new CaptainReportDialog(ViewModel.Voyage, (ArrivalReport)report.Clone())
            {
                Owner = this
            };
            reportDialog.Show(() => ViewModel.SaveCaptainReport(reportDialog.CaptainReport));
        }

        private void VmpcPort_DepartureCalendarClick(object sender, EventArgs e)
        {
            if (ViewModel.SelectedPortIndex < ViewModel.StartPortIndex)
            {
                PortRotation portRotation = ViewModel.Voyage.PortRotations[ViewModel.SelectedPortIndex];
                // GetNextPort is used here rather than GetNextPortRotation; its result feeds
                // ValidateDeparture.
                PortRotation nextPort = ViewModel.Voyage.GetNextPort(portRotation, false);
                DateTime departureDate = portRotation.DepartureDate ?? DateTime.Now;

                PortInputDialog dialog = new PortInputDialog(EmbeddedStringTable.Lookup(19999))
                {
                    Owner = this,
                    Port = portRotation.Port,
                    IsPortEditable = false,
                    SelectedDate = departureDate,
                    UtcOffset = portRotation.Port == null ? TimeSpan.Zero : portRotation.Port.UtcOffset
                };
                dialog.Finish += (s, args) => ValidateDeparture(nextPort, args);
                bool? result = dialog.ShowDialog();
                if (!result.HasValue || !result.Value)
                    return;

                ViewModel.SetDeparture(dialog.SelectedDate.Value);
                return;
            }

            // Departure reports sit one index after the port, and one more after the included
            // start port. For example, with StartPortIndex 1 and selected index 1 the result is 3;
            // with selected index 1 and the start port not included, it is 2.
            int reportIndex = ViewModel.SelectedPortIndex + 1;
            bool isStartPort = ViewModel.StartPortIndex == ViewModel.SelectedPortIndex;
            if (ViewModel.Voyage.IsStartPortIncluded & isStartPort)
                reportIndex += 1;

            CaptainReport report = ViewModel.GetCaptainReport(reportIndex, CaptainReportType.Departure);
            if (ViewModel.Voyage.IsMonitoring && !report.Id.HasValue)
                return;

            CaptainReportDialog reportDialog = new CaptainReportDialog(ViewModel.Voyage, (DepartureReport)report.Clone())
            {
                Owner = this
            };
            if (reportDialog.ShowDialog() != true)
                return;

            // The alert type is captured before saving, so LastReportAdded runs only if LastReport
            // was absent beforehand; LastReportAdded itself then checks whether the save set it.
            VoyageAlertType alertType = ViewModel.Voyage.AlertType;
            ViewModel.SaveCaptainReport(reportDialog.CaptainReport);
            if (!alertType.HasFlag(VoyageAlertType.LastReport))
                LastReportAdded();
        }

        /// <summary>
        /// Does nothing for read-only voyages or without the LastReport flag. If completion is
        /// declined, it warns and stops. Otherwise it completes the voyage, then opens a stored
        /// next voyage or offers to create one.
        /// </summary>
        private void LastReportAdded()
        {
            if (ViewModel.IsReadOnly)
                return;
            if (!ViewModel.Voyage.AlertType.HasFlag(VoyageAlertType.LastReport))
                return;

            if (!ShowConfirm(EmbeddedStringTable.Lookup(19585)))
            {
                ShowWarning(EmbeddedStringTable.Lookup(16992));
                return;
            }

            ViewModel.CompleteVoyage();
            ShowMessageFormat(EmbeddedStringTable.Lookup(17388), ViewModel.Voyage.Name);

            Voyage nextVoyage = ViewModel.NextVoyage;
            if (nextVoyage != null && nextVoyage.Id > 0)
            {
                if (!ShowConfirm(EmbeddedStringTable.Lookup(17128)))
                    return;

                ShowNewVoyageWindow(nextVoyage);
                return;
            }

            // With no stored next voyage, the user first agrees to create one, then picks its type
            // in CreateNextVoyage.
            if (!ShowConfirmFormat(EmbeddedStringTable.Lookup(16983), EmbeddedStringTable.Lookup(17013)))
                return;
            if (!CreateNextVoyage())
                return;

            // NextVoyage is read again so the voyage just created is the one shown.
            ShowNewVoyageWindow(ViewModel.NextVoyage);
        }

        private void VmcVessel_ValueChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void VmcVessel_ConsumptionChanged(object sender, Controls.VoyageManager.VesselConsumptionChangeEventArgs e)
        {
            // Only consumption edits reach the view model; other vessel edits only redraw.
            ViewModel.ChangeConsumption(e.Area, e.Item);
        }

        /// <summary>
        /// When focus leaves the vessel control it moves to the port control.
        /// </summary>
        private void VmcVessel_FocusChanged(object sender, KeyEventArgs e)
        {
            vmpcPort.SetFocus();
        }

        /// <summary>
        /// When checkWindowScale is true and the scale exceeds the table constant, anchoring is
        /// dropped and the dialog is centred on the owner; otherwise the point relative to the
        /// visual is used.
        /// </summary>
        private WindowPosition GetWindowPosition(Visual visual, double relativePointX, double relativePointY, WindowPositionType positionType = WindowPositionType.Default, bool checkWindowScale = true)
        {
            if (checkWindowScale && ViewModel.WindowScale > ConstantTable.GetDouble(14))
                return GetPosition(WindowStartupLocation.CenterOwner);

            return GetPosition(GetRelativePoint(visual, relativePointX, relativePointY), positionType);
        }

        private void BsiNavigationFormula_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The control opens with the voyage's current values; its result is read in the Closed
            // handler.
            nfcNavigationFormula.Show(ViewModel.Voyage.UseNavigationFormula, ViewModel.Voyage.NavigationFormula);
        }

        private void NfcNavigationFormula_Closed(object sender, EventArgs e)
        {
            // Only an explicit true applies; null parts fall back to their defaults through
            // GetValueOrDefault.
            if (nfcNavigationFormula.Result == true)
            {
                ViewModel.SetNavigationFormula(nfcNavigationFormula.UseNavigationFormula.GetValueOrDefault(), nfcNavigationFormula.NavigationFormula.GetValueOrDefault());
            }
        }

        private void BsiAntiPiracy_ItemClick(object sender, ItemClickEventArgs e)
        {
            AntiPiracyDialog dialog = new AntiPiracyDialog
            {
                Owner = this,
                AntiPiracyType = ViewModel.Voyage.AntiPiracyType
            };
            dialog.ShowDialog();
            if (dialog.DialogResult == true)
            {
                // A null AntiPiracyType passes the enum's default value.
                ViewModel.SetAntiPiracyType(dialog.AntiPiracyType.GetValueOrDefault());
            }
        }

        private void BsiEcaOption_ItemClick(object sender, ItemClickEventArgs e)
        {
            eocEcaOption.Show(ViewModel.Voyage.UseEca, ViewModel.Voyage.EcaFuelType, ViewModel.Voyage.EcaMarginDistance);
        }

        private void EocEcaOption_EcaListInfoClick(object sender, EventArgs e)
        {
            BrowserDialog dialog = new BrowserDialog(string.Format(UrlProvider.GetEcaListUrl(), Array.Empty<string>()), null, false, null)
            {
                Owner = this,
                Width = ConstantTable.GetDouble(15),
                Height = ConstantTable.GetDouble(16)
            };
            // Opens without blocking, so the option control stays usable.
            dialog.Show();
        }

        private void EocEcaOption_Closed(object sender, EventArgs e)
        {
            // Only a true ControlResult applies; false and null leave the voyage as it was.
            if (eocEcaOption.ControlResult == true)
            {
                ViewModel.SetEcaOption(eocEcaOption.IsEca, eocEcaOption.EcaFuelType, eocEcaOption.EcaMarginDistance);
            }
        }

        private void BtnCreateNextVoyage_Click(object sender, RoutedEventArgs e)
        {
            // Grid editors are ended first so that pending cell edits are in the voyage before it
            // is completed or saved.
            CommitSheetEditor();
            if (ViewModel.Voyage.IsMonitoring)
            {
                CompleteVoyage();
                return;
            }

            Voyage nextVoyage = ViewModel.NextVoyage;
            if (nextVoyage == null || nextVoyage.Id <= 0)
            {
                // The caption is updated after the attempt, whether or not a voyage was created.
                CreateNextVoyageAndShow();
                UpdateNextVoyageButton();
                return;
            }

            if (!ShowConfirm(EmbeddedStringTable.Lookup(16653)))
                return;

            // Read-only voyages are not saved before switching.
            if (!ViewModel.IsReadOnly)
                ViewModel.Save();

            ShowNewVoyageWindow(ViewModel.NextVoyage);
        }

        private void BtnAutoCaptainReport_Click(object sender, RoutedEventArgs e)
        {
            new AutoCaptainReportDialog(this, ViewModel.Voyage).ShowDialog();
        }

        /// <summary>
        /// Both checks always run, so both warnings can show together; this method only ever makes
        /// them visible.
        /// </summary>
        private bool CheckValidData()
        {
            bool isValid = true;
            if (!ViewModel.IsVesselValid)
            {
                vmcVessel.VesselWarningVisibility = Visibility.Visible;
                isValid = false;
            }
            if (!ViewModel.IsConsumptionValid)
            {
                vmcVessel.ConsumptionWarningVisibility = Visibility.Visible;
                isValid = false;
            }
            return isValid;
        }

        private void BwVoyageManager_Closed(object sender, EventArgs e)
        {
            // Set before cleanup; ShowNewVoyageWindow depends on this flag.
            isClosed = true;
            ViewModel.BypassEca -= OnBypassEca;
            ViewModel.Cleanup();
        }

        private void Btn_ResetScaleClick(object sender, RoutedEventArgs e)
        {
            // This is the same constant GetWindowPosition compares the scale against.
            ViewModel.WindowScale = ConstantTable.GetDouble(14);
        }

        private void TbeWindowScale_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // The IsLoaded check skips values pushed before the track bar is loaded.
            TrackBarEdit trackBar = sender as TrackBarEdit;
            if (trackBar == null || !trackBar.IsLoaded)
                return;
            if (!(e.NewValue is double value))
                return;

            // The track value is divided by a table constant and rounded to two decimals; the
            // scale is assigned only when it differs, so an echo of the same value is not written
            // back.
            double scale = Math.Round(value / ConstantTable.GetDouble(5), 2);
            if (scale != ViewModel.WindowScale)
                ViewModel.WindowScale = scale;
        }

        /// <summary>
        /// Returns true only for the two answers that create a Normal or Ballast voyage; any other
        /// answer creates nothing.
        /// </summary>
        private bool CreateNextVoyage()
        {
            string answer = ShowSelection(EmbeddedStringTable.Lookup(16447), EmbeddedStringTable.Lookup(23928));
            if (answer == EmbeddedStringTable.Lookup(23708))
            {
                ViewModel.CreateNextVoyage(VoyageType.Normal);
                return true;
            }
            if (answer == EmbeddedStringTable.Lookup(23769))
            {
                ViewModel.CreateNextVoyage(VoyageType.Ballast);
                return true;
            }
            return false;
        }

        private void ShowNewVoyageWindow(Voyage newVoyage)
        {
            // The Closing handler may cancel this close; isClosed reveals that. The successor is
            // modal and owned by this window's owner, so this method returns only after it closes.
            // Types other than Normal and Ballast open nothing.
            Close();
            if (!isClosed)
                return;
            if (newVoyage.VoyageType == VoyageType.Normal)
            {
                new VoyageManagerWindow(Owner, (Voyage)newVoyage.Clone(), null).ShowDialog();
                return;
            }
            if (newVoyage.VoyageType == VoyageType.Ballast)
            {
                new VoyageManagerWindow(Owner, (Voyage)newVoyage.Clone(), null).ShowDialog();
            }
        }

        private void BbiSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Ends edits, validates, recalculates if needed, then saves; invalid data only warns.
            CommitSheetEditor();
            if (!CheckValidData())
            {
                ShowWarning(EmbeddedStringTable.Lookup(23744));
                return;
            }

            if (ViewModel.IsCalculationRequired)
                ViewModel.Calculate();
            ViewModel.Save();
        }

        private void BbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommitSheetEditor();
            if (!ShowConfirm(EmbeddedStringTable.Lookup(23590)))
                return;

            // Close still passes through the Closing handler and its save prompt.
            ViewModel.Delete();
            Close();
        }

        private void BbiClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, so the Closing handler
            // runs.
            DialogResult = false;
        }

        private void BbiReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The report is built from a clone of the voyage; ShowReport casts the table zoom to
            // int.
            ShowReport(new VoyageManagerReport((Voyage)ViewModel.Voyage.Clone()), ConstantTable.GetInt32(24));
        }

        private void BtnImportHistory_Click(object sender, RoutedEventArgs e)
        {
            // The import needs a current calculation, valid vessel data and an AIS vessel with a
            // positive MMSI.
            if (ViewModel.IsCalculationRequired)
            {
                ShowWarning(EmbeddedStringTable.Lookup(20929));
                return;
            }

            AisVessel aisVessel = ViewModel.Voyage.AisVessel;
            if (!CheckValidData() || aisVessel == null || aisVessel.Mmsi <= 0)
            {
                ShowWarning(EmbeddedStringTable.Lookup(20990));
                return;
            }

            // An empty From editor defaults to the current UTC time minus a table number of days;
            // an empty To editor defaults to the current UTC time.
            DateTime defaultFrom = DateTime.UtcNow - TimeSpan.FromDays(ConstantTable.GetDouble(17));
            ViewModel.ImportHistory((DateTime?)udeHistoryFrom.EditValue ?? defaultFrom, (DateTime?)udeHistoryTo.EditValue ?? DateTime.UtcNow);
            Refresh();
            // Clearing IsModified makes AskSaveChanges skip its prompt during the Close below.
            ViewModel.IsModified = false;
            Close();
        }

        private void BwVoyageManager_Closing(object sender, CancelEventArgs e)
        {
            CommitSheetEditor();
            // Cancels when the answer matches one looked-up value; otherwise a saved view model
            // makes the window return true.
            if (SaveBeforeClosing() == EmbeddedStringTable.Lookup(20673))
                e.Cancel = true;
            else if (ViewModel.IsSaved)
                DialogResult = true;
        }

        private void CommitSheetEditor()
        {
            // Ends editing in both grids before their data is read.
            vmcVessel.CloseEditor();
            vmpcPort.CloseEditor();
        }

        private void BbiUnhandledCaptainReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowUnhandledCaptainReportWindow();
        }

        private void ShowUnhandledCaptainReportWindow()
        {
            UnhandledCaptainReportListWindow window = new UnhandledCaptainReportListWindow(ViewModel.Voyage, GetPosition(WindowStartupLocation.CenterOwner));
            window.ShowDialog();
            // Reloading and refreshing after a change keeps the hint's report count current.
            if (!window.IsChanged)
                return;

            ViewModel.ReloadCaptainReports();
            Refresh();
        }

        private void RibbonControl_RibbonPopupMenuShowing(object sender, RibbonPopupMenuShowingEventArgs e)
        {
            // Every ribbon popup menu is suppressed.
            e.Cancel = true;
        }

        private void BwVoyageManager_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zooming requires Control alone; each notch adds or removes a table step, rounded to
            // two decimals, and the event is marked handled so the wheel does not also scroll.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                    ViewModel.WindowScale = Math.Round(ViewModel.WindowScale + ConstantTable.GetDouble(18), 2);
                else if (e.Delta < 0)
                    ViewModel.WindowScale = Math.Round(ViewModel.WindowScale - ConstantTable.GetDouble(18), 2);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Hooked in the load handler's finally block; it re-enables the window and hands the
        /// splash back to its binding.
        /// </summary>
        private void OnLoadingCompleted(object s, EventArgs args)
        {
            IsEnabled = true;
            SetLoadingDecoratorVisible(false, true);
        }

        private void ShowVesselDialog(VesselData vessel)
        {
            VesselDialog dialog = new VesselDialog(GetPosition(WindowStartupLocation.CenterOwner), vessel, false);
            dialog.Show(() => ViewModel.SetVesselData(dialog.Item));
        }

        private void ShowNewVesselDialog()
        {
            // The new vessel starts from the voyage's vessel with Id 0 and the AIS name;
            // ApplyNewVessel applies it and refreshes.
            VesselData vessel = new VesselData(ViewModel.Voyage.Vessel, null);
            vessel.Id = 0;
            vessel.Name = ViewModel.Voyage.AisVesselName;
            VesselDialog dialog = new VesselDialog(GetPosition(WindowStartupLocation.CenterOwner), vessel, false);
            dialog.Show(() => ApplyNewVessel(dialog));
        }

        private void CreateNextVoyageAndShow()
        {
            // A voyage at step None blocks creation with a warning shown over the owner.
            if (ViewModel.Voyage.Step == VoyageStep.None)
            {
                MessageDialog.Show(string.Format(EmbeddedStringTable.Lookup(10763), EmbeddedStringTable.Lookup(10785)), Owner, MessageDialogType.Warning);
                return;
            }

            if (!ShowConfirmFormat(EmbeddedStringTable.Lookup(10789), EmbeddedStringTable.Lookup(10785)))
                return;

            // Two answers create a Normal or a Ballast voyage and switch windows to it; any other
            // answer does nothing.
            string answer = ShowSelection(EmbeddedStringTable.Lookup(10840), EmbeddedStringTable.Lookup(10828));
            if (answer == EmbeddedStringTable.Lookup(10876))
            {
                ShowNewVoyageWindow(ViewModel.CreateNewVoyage(VoyageType.Normal));
                return;
            }
            if (answer == EmbeddedStringTable.Lookup(10853))
            {
                ShowNewVoyageWindow(ViewModel.CreateNewVoyage(VoyageType.Ballast));
            }
        }

        /// <summary>
        /// Used while monitoring: a voyage that cannot complete only warns; otherwise the user
        /// confirms, the voyage completes, a message shows and the window closes.
        /// </summary>
        private void CompleteVoyage()
        {
            if (!ViewModel.Voyage.CanComplete)
            {
                ShowWarning(EmbeddedStringTable.Lookup(8705));
                return;
            }
            if (!ShowConfirm(EmbeddedStringTable.Lookup(8761)))
                return;

            ViewModel.CompleteVoyage();
            ShowMessageFormat(EmbeddedStringTable.Lookup(10132), ViewModel.Voyage.Name);
            Close();
        }

        private bool IsLastPortCompleted()
        {
            Voyage voyage = ViewModel.Voyage;
            // Uses the start port index when the start port is included, otherwise the last port
            // index; a missing rotation counts as not completed.
            int portIndex = voyage.IsStartPortIncluded ? voyage.StartPortIndex : voyage.LastPortIndex;
            PortRotation portRotation = voyage.GetPortRotation(portIndex, false);
            if (portRotation == null)
                return false;

            return portRotation.IsCompleted;
        }

        private string SaveBeforeClosing()
        {
            string answer = AskSaveChanges();
            // Only the answer matching this lookup validates, recalculates and saves. Any failure
            // is logged, shown and replaced by another looked-up answer, which the Closing handler
            // compares.
            if (answer == EmbeddedStringTable.Lookup(2735))
            {
                try
                {
                    if (!CheckValidData())
                        throw new Exception(EmbeddedStringTable.Lookup(59500));

                    if (ViewModel.IsCalculationRequired)
                        ViewModel.Calculate();
                    ViewModel.Save();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, EmbeddedStringTable.Lookup(61314), EmbeddedStringTable.Lookup(61377));
                    ShowError(ex);
                    return EmbeddedStringTable.Lookup(61433);
                }
            }
            return answer;
        }

        private string AskSaveChanges()
        {
            // Read-only or unmodified voyages skip the prompt and get a fixed answer.
            if (ViewModel.IsReadOnly || !ViewModel.IsModified)
                return EmbeddedStringTable.Lookup(58264);

            string answer = ShowSelection(EmbeddedStringTable.Lookup(61220), EmbeddedStringTable.Lookup(60550));
            // A dismissed prompt, returning null, is mapped to a fixed answer.
            if (answer == null)
                answer = EmbeddedStringTable.Lookup(60634);
            return answer;
        }

        /// <summary>
        /// Set by the main window: called when this voyage starts monitoring.
        /// </summary>
        internal EventHandler monitoringStartedCallBack
        {
            // Each assignment adds a handler, so assigning twice subscribes twice.
            set { MonitoringStarted += value; }
        }

        /// <summary>
        /// Set by the main window: called when the session has to be signed out.
        /// </summary>
        internal EventHandler signoutAction
        {
            // Like the setter above, this only adds; assigning again stacks handlers.
            set { SignOut += value; }
        }

        /// <summary>
        /// Monitoring needs valid vessel data and an AIS vessel with a positive MMSI (as the
        /// history import does); the voyage is saved as monitored, the main window is told and
        /// this window closes.
        /// </summary>
        private void BtnStartMonitoring_Click(object sender, RoutedEventArgs e)
        {
            CommitSheetEditor();
            // Nothing happens for a read-only voyage or one that is already monitoring.
            if (ViewModel.IsReadOnly || ViewModel.Voyage.IsMonitoring)
                return;

            AisVessel aisVessel = ViewModel.Voyage.AisVessel;
            // Unlike the history import, this returns silently when the data or MMSI check fails.
            if (!CheckValidData() || aisVessel == null || aisVessel.Mmsi <= 0)
                return;

            // The flags are set before calculating and saving, so the stored voyage is marked as
            // monitored and active.
            ViewModel.Voyage.IsMonitoring = true;
            ViewModel.Voyage.Step = VoyageStep.Active;
            if (ViewModel.IsCalculationRequired)
                ViewModel.Calculate();
            ViewModel.Save();
            UpdateNextVoyageButton();
            MonitoringStarted?.Invoke(ViewModel.Voyage, EventArgs.Empty);
            Close();
        }

        private void UtcReservedComplete_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // A closed (not cancelled) popup schedules the automatic completion at the chosen UTC time.
            if (e.PopupCloseMode != PopupCloseMode.Normal || ViewModel.IsReadOnly)
                return;
            // Marking the view model modified makes the close prompt ask about saving the new
            // date.
            ViewModel.Voyage.ReservedCompleteDate = utcReservedComplete.Value;
            ViewModel.IsModified = true;
        }

        /// <summary>
        /// The start port's arrival can no longer change once the vessel has left it.
        /// </summary>
        private void ValidateStartPortArrival(PortRotation startPortRotation, CancelEventArgs e)
        {
            // A null start rotation also cancels.
            e.Cancel = startPortRotation == null || startPortRotation.IsDeparted;
        }

        /// <summary>
        /// An arrival is kept only for a port whose arrival may still be edited.
        /// </summary>
        private void ValidateArrival(PortRotation portRotation, CancelEventArgs e)
        {
            // A null rotation also cancels.
            e.Cancel = portRotation == null || !portRotation.CanEditArrival(ViewModel.Voyage);
        }

        /// <summary>
        /// A departure cannot be set once the vessel has arrived at the next port.
        /// </summary>
        private void ValidateDeparture(PortRotation nextPort, CancelEventArgs e)
        {
            // A null next port, as after the last rotation, never cancels.
            e.Cancel = nextPort != null && nextPort.IsArrived;
        }

        /// <summary>
        /// Print preview of a report over this window.
        /// </summary>
        private void ShowReport(object report, double zoom)
        {
            // The cast truncates the zoom toward zero.
            new PreviewDialog(this, report, (int)zoom).ShowModal();
        }

        /// <summary>
        /// The vessel entered in the new-vessel dialog becomes the voyage's vessel.
        /// </summary>
        private void ApplyNewVessel(VesselDialog dialog)
        {
            ViewModel.SetVesselData(dialog.Item);
            Refresh();
        }
    }
}
