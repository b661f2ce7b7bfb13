/*
 * Edits one voyage in a window whose XAML supplies a SimpleVoyageManagerVM as DataContext. The
 * constructor passes the voyage to that view model, Loaded initializes it behind a loading splash,
 * and ContentRendered sets up a voyage with Id 0 before refreshing the ribbon. Ribbon items,
 * inline option controls and dialogs hand their confirmed results to view-model methods, which
 * hold the voyage data and the IsModified and IsSaved flags. Closing can cancel the close through
 * a save prompt, and Closed unsubscribes from the view model and disposes it. Monitoring start and
 * sign-out reach the owner through the two IManagerWindow events.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Dialogs;
using Jaldevo.Nvm.Dialogs.Vessel;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows.Vessel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using StringResources = Jaldevo.Nvm.Resources.StringResources;

namespace Jaldevo.Nvm.Windows
{
    public partial class SimpleVoyageManagerWindow : BaseWindow, IManagerWindow
    {
        /// <summary>
        /// Casts DataContext on every access, so every member below relies on DataContext already
        /// being a SimpleVoyageManagerVM, which holds only after InitializeComponent has run.
        /// </summary>
        SimpleVoyageManagerVM ViewModel => (SimpleVoyageManagerVM)DataContext;

        OptionManager OptionManager => OptionManager.GetInstance();

        /// <summary>
        /// Ports supplied by the caller; null means none. They are added only for a voyage with Id
        /// 0, on first render.
        /// </summary>
        readonly List<Jaldevo.Types.IPort> defaultPorts;
        
        public SimpleVoyageManagerWindow(Window owner, Voyage voyage, List<Jaldevo.Types.IPort> defaultPorts = null)
        {
            // Must come first: it creates the DataContext that the ViewModel property reads on the
            // next line.
            InitializeComponent();

            ViewModel.SetVoyage(voyage);

            Owner = owner;
            
            // Removed again in BwSimpleVoyageManager_Closed before the view model is disposed.
            ViewModel.BypassEca += OnBypassEca;
            
            this.defaultPorts = defaultPorts;
        }

        void BwSimpleVoyageManager_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the splash flag directly replaces its XAML binding; the ContentReady handler
            // below re-attaches that binding.
            SetLoadingDecoratorVisible(true);
            try
            {
                ViewModel.Initialize(ViewModel.Data);
                utcReservedComplete.Value = ViewModel.Data.ReservedCompleteDate;
            }
            finally
            {
                // Attached in finally, so the ContentReady handler that enables the window and
                // hides the splash is added even when Initialize throws.
                ContentReady += (s, args) =>
                {
                    IsEnabled = true;
                    SetLoadingDecoratorVisible(false, true);
                };
            }
        }

        private void BwSimpleVoyageManager_ContentRendered(object sender, EventArgs e)
        {
            // Only a voyage with Id 0 gets the speed curve from its vessel, the caller's default
            // ports and the vessel picker.
            if (ViewModel.Data.Id == 0)
            {
                ViewModel.UpdateSpeedCurve(ViewModel.Data.VesselObject);
                if (defaultPorts != null)
                    ViewModel.AddDefaultPorts(defaultPorts);

                // The vessel list opens only when stored vessels share the voyage's vessel name,
                // and ApplyVessel runs only when that window reports a result.
                if (ViewModel.GetVesselCount(ViewModel.Data.VesselObject.Name) > 0)
                {
                    var window = DialogExtension.ShowWaiting<VesselListWindow>(ldDecorator,
                        () => VesselListWindow.Load(this.WithStartupLocation(WindowStartupLocation.CenterOwner), ViewModel.Data.VesselName));
                    window.ShowResult(() => ViewModel.ApplyVessel(window.SelectedVessel));
                }
            }
            Refresh();
            UpdateNextVoyageButton();
        }        

        /// <summary>
        /// Picks the button label. A completed voyage always shows the "exists" text. Otherwise a
        /// NextVoyage with Index above 0 shows "exists", and a null NextVoyage or one with Index 0
        /// shows "not exist".
        /// </summary>
        private void UpdateNextVoyageButton()
        {
            if (ViewModel.Data.IsCompleted)
            {
                bbiCreateNextVoyage.Content = StringResources.Label_SimpleVoyageManager_View_Button_CreateNextVoyage_NextVoyageExist;
                return;
            }
            var nextVoyage = ViewModel.NextVoyage;
            if (nextVoyage is null || nextVoyage.Index <= 0)
                bbiCreateNextVoyage.Content = StringResources.Label_SimpleVoyageManager_View_Button_CreateNextVoyage_NextVoyageNotExist;
            else
                bbiCreateNextVoyage.Content = StringResources.Label_SimpleVoyageManager_View_Button_CreateNextVoyage_NextVoyageExist;
        }

        /// <summary>
        /// restoreBinding re-attaches bndSplashScreenShown after a direct assignment, so the bound
        /// property drives the splash again.
        /// </summary>
        private void SetLoadingDecoratorVisible(bool isVisible, bool restoreBinding = false)
        {
            ldDecorator.IsSplashScreenShown = isVisible;
            if (restoreBinding)
                ldDecorator.SetBinding(LoadingDecorator.IsSplashScreenShownProperty, bndSplashScreenShown);
        }

        /// <summary>
        /// Re-reads the button label, then refreshes the vessel info grid and the port rotation
        /// control.
        /// </summary>
        private void Refresh()
        {
            UpdateNextVoyageButton();
            vmcSimpleVessel.gVesselInfo.RefreshData();
            vmpcSimplePortRotation.Refresh();
        }

        private void UpdateTooltip()
        {
            // Fills the tooltip with the next-voyage text when the voyage is completed, and with
            // the first-port text otherwise.
            bbiCreateNextVoyage.ToolTip = string.Format(StringResources.Label_MainWindow_SimpleVoyageManager_NextVoyage_Tooltip, (ViewModel.Data.IsCompleted ? StringResources.Label_SimpleVoyageManager_View_IfNextVoyageExists_NextVoyage : StringResources.Label_SimpleVoyageManager_View_IfNextVoyageExists_FirstPort));            
        }

        private void OnBypassEca(object sender, EventArgs e)
        {
            // The dialog is seeded with the option language, the regional setting and the voyage's
            // current bypass count.
            var dialog = new BypassEcaOptionDialog { Owner = this };
            dialog.Language = OptionManager.General.Language;
            dialog.RegionalSetting = OptionManager.General.RegionalSetting;
            dialog.IsVoyageOption = true;
            dialog.BypassEcaCount = ViewModel.Data.BypassEcaCount;
            // Runs only on a confirmed result. The count goes into the voyage first and then into
            // the options, together with the save-as-default choice.
            dialog.ShowResult(() =>
            {
                ViewModel.OnBypassEcaChanged(dialog.BypassEcaCount);
                OptionManager.UpdateBypassEca(dialog.BypassEcaCount, dialog.IsSaveAsDefault);
            });
        }

        /// <summary>
        /// Opens the edit dialog when the voyage's VesselId resolves through FindVesselData. With
        /// no id, or with an id that finds nothing, it opens the new-vessel dialog.
        /// </summary>
        private void VmcSimpleVessel_AddVesselClick(object sender, EventArgs e)
        {
            var vesselId = ViewModel.Data.Vessel.VesselId;

            if (vesselId.HasValue)
            {
                VesselData vesselData = ViewModel.FindVesselData(vesselId.Value);
                if (vesselData != null)
                {
                    ShowVesselDialog(vesselData);
                    return;
                }
            }
            ShowNewVesselDialog();
        }

        private void VmcSimpleVessel_GetVesselSpecClick(object sender, EventArgs e)
        {
            var window = DialogExtension.ShowWaiting<VesselListWindow>(ldDecorator,
                () => VesselListWindow.Load(this.WithStartupLocation(WindowStartupLocation.CenterOwner), ViewModel.Data.VesselName));
            // Unlike the first-render path, this uses ShowDialogResult and refreshes the tooltip
            // after applying the selected vessel.
            window.ShowDialogResult(() =>
            {
                ViewModel.ApplyVessel(window.SelectedVessel);
                UpdateTooltip();
            });
        }
       
        private void VmpcSimplePortRotation_ReportListClick(object sender, EventArgs e)
        {            
            // ShowDialog blocks, so IsChanged is read only after the report list window has
            // closed.
            UnhandledCaptainReportListWindow window = new UnhandledCaptainReportListWindow(ViewModel.Data, GetPosition(WindowStartupLocation.CenterOwner));
            window.ShowDialog();
            // Applied or deleted reports are stored with the voyage's next save.
            if (window.IsChanged)
                ViewModel.IsModified = true;
        }
        
        private void BsiNavigationFormula_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the inline formula control with the current values; its result is handled in
            // NfcNavigationFormula_Closed.
            nfcNavigationFormula.Show(ViewModel.Data.IsNavigationFormulaAvailable, ViewModel.Data.DefaultSpeedCurveStandardId);
        }

        private void NfcNavigationFormula_Closed(object sender, EventArgs e)
        {
            // Only an explicit true result applies. GetValueOrDefault turns an unset choice into
            // false and an unset curve standard into 0.
            if (nfcNavigationFormula.DialogResult != null && nfcNavigationFormula.DialogResult == true)
            {
                ViewModel.OnNavigationFormulaChanged(nfcNavigationFormula.NavigationFormulaIsAvailable.GetValueOrDefault(), nfcNavigationFormula.CurveStandardId.GetValueOrDefault());
            }
        }

        private void BsiAntiPiracy_ItemClick(object sender, ItemClickEventArgs e)
        {
            var dialog = new AntiPiracyDialog { Owner = this };
            dialog.AntiPiracyAvailableType = ViewModel.Data.AntiPiracyIsAvailable;
            dialog.ShowDialog();

            // Covers both false and null, so closing the dialog without confirming leaves the
            // voyage unchanged.
            if (dialog.DialogResult != true)
                return;

            ViewModel.OnAntiPiracyChanged(dialog.AntiPiracyAvailableType.GetValueOrDefault());
        }

        private void BsiEcaOption_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the inline ECA control with the voyage's three ECA settings;
            // EocEcaOption_Closed applies the result.
            eocEcaOption.Show(ViewModel.Data.EcaStrategy, ViewModel.Data.UseDefaultEcaVessel, ViewModel.Data.RespectEcaDropInDateTime);
        }

        private void EocEcaOption_EcaListInfoClick(object sender, EventArgs e)
        {
            // The ECA list browser opens modeless, with fallback messages for a failed page load
            // and for a failed browser construction.
            var dialog = new BrowserDialog(Net.GetJaldeVoEcaListUri(new Principal.Principal()), null, false, default) { Owner = this, ContentUrlFailMessage = Definition.JaldeVoNotConnectMessage, WebBrowserConstructFailMessage = Definition.WebBrowserConstructFailMessage };
            dialog.Show();
        }

        private void EocEcaOption_Closed(object sender, EventArgs e)
        {
            // As with the formula control, only an explicit true result passes the control's three
            // values to the view model.
            if (eocEcaOption.ControlResult != null && eocEcaOption.ControlResult == true)
            {
                ViewModel.OnEcaOptionChanged(eocEcaOption.GetEcaStrategy(), eocEcaOption.GetUseDefaultEcaVessel(), eocEcaOption.GetRespectEcaDropInDateTime());
            }
        }

        /// <summary>
        /// Ends any open edit in the vessel control before reading voyage state. A completed voyage
        /// asks which kind of next voyage to bind. An existing next voyage (Index above 0) is
        /// confirmed, saved unless read-only, and then opened in place of this window. In any other
        /// case the go-back flow runs, followed by a refresh.
        /// </summary>
        private void BtnCreateNextVoyage_Click(object sender, RoutedEventArgs e)
        {
            vmcSimpleVessel.CloseEditor();

            if (ViewModel.Data.IsCompleted)
            {
                CreateNextVoyage();
                return;
            }

            var nextVoyage = ViewModel.NextVoyage;
            if (nextVoyage != null && nextVoyage.Index > 0)
            {
                if (!MessageBoxHelper.ShowMessageQuestion(this, StringResources.Messasge_SimpleVoyageManager_ConfirmToCreateNextVoyage))
                    return;

                // Saving comes before ShowNewVoyageWindow because that method closes this window
                // first.
                if (!ViewModel.IsReadOnly)
                    ViewModel.OnSaveClick();

                ShowNewVoyageWindow(ViewModel.NextVoyage);
                return;
            }

            GoBackToCreateVoyage();
            Refresh();
        }

        private void BtnImportHistory_Click(object sender, RoutedEventArgs e)
        {
            // Pushes edited values into the data before the validity and MMSI checks read them.
            ViewModel.ApplyChanges();

            if (!CheckValidData())
            {
                MessageBoxHelper.ShowMessageError(this, Messages.InvalidLocalFilter);
                return;
            }

            var vessel = ViewModel.Data.VesselObject;
            // A missing vessel, or an MMSI of 0 or below, is rejected with the same message as
            // invalid data.
            if (vessel is null || vessel.Mmsi <= 0)
            {
                MessageBoxHelper.ShowMessageError(this, Messages.InvalidLocalFilter);
                return;
            }

            // Empty date editors fall back to a default range: if HistoryImportDays were 30, an
            // empty From becomes 30 days before now, and an empty To becomes now.
            var defaultFrom = DateTimeEx.Current - TimeSpan.FromDays(Definition.HistoryImportDays);
            var from = (DateTime?)udeHistoryFrom.EditValue is { } date ? date : defaultFrom;
            var to = (DateTime?)udeHistoryTo.EditValue is { } date2 ? date2 : DateTimeEx.Current;
            ViewModel.ImportVesselHistory(from, to);

            // Cleared before Close, so AskSaveChanges returns No during Closing and no save prompt
            // appears.
            ViewModel.IsModified = false;
            UpdateTooltip();
            Close();
        }

        /// <summary>
        /// Both checks always run, so both warnings can show at once; this method only ever sets
        /// them to Visible.
        /// </summary>
        private bool CheckValidData()
        {
            bool isValid = true;

            if (!ViewModel.IsValidVessel)
            {
                vmcSimpleVessel.InvalidVesselVisibility = Visibility.Visible;
                isValid = false;
            }

            if (!ViewModel.IsValidVoyage)
            {
                vmcSimpleVessel.InvalidVoyageVisibility = Visibility.Visible;
                isValid = false;
            }
            return isValid;
        }

        private void BwSimpleVoyageManager_Closed(object sender, EventArgs e)
        {
            ViewModel.BypassEca -= OnBypassEca;
            // Disposed only after the BypassEca handler is removed.
            ViewModel.Dispose();
        }

        private void Btn_ResetScaleClick(object sender, RoutedEventArgs e)
        {
            ViewModel.WindowScale = 1;
        }

        private void TbeWindowScale_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Ignores values raised before the trackbar is loaded.
            if (sender is not TrackBarEdit { IsLoaded: true })
                return;

            if (e.NewValue is not double value)
                return;

            // Converts the percentage into a factor rounded to two places: 150 gives 1.5, and
            // 133.333 gives 1.33.
            var scale = Math.Round(value / 100, 2);

            // An equal value is not written back to the view model.
            if (scale == ViewModel.WindowScale)
                return;
            
            ViewModel.WindowScale = scale;
        }

        /// <summary>
        /// Closes this window, then opens a new modal window with the same owner on a Clone() of
        /// the voyage. Only actual voyages and pre-voyages open a window; any other type just
        /// closes.
        /// </summary>
        private void ShowNewVoyageWindow(Voyage newVoyage)
        {
            Close();

            if (newVoyage.VoyageType == VoyageType.ActualVoyage)
            {
                new SimpleVoyageManagerWindow(Owner, (Voyage)newVoyage.Clone(), null).ShowDialog();
            }
            else if (newVoyage.VoyageType == VoyageType.PreVoyage)
            {
                new SimpleVoyageManagerWindow(Owner, (Voyage)newVoyage.Clone(), null).ShowDialog();
            } 
        }

        bool CreateNextVoyage()
        {
            // The selection dialog returns the text of the chosen button. Create binds an actual
            // voyage, CreatePreVoyage binds a pre-voyage, and any other result, null included,
            // returns false and changes nothing.
            var messageResult = MessageBoxHelper.ShowMessageSelection(this, StringResources.Messasge_CreateNextVoyage_ComfirmToCreate_Title, StringResources.Button_Create);
            if (string.Equals(messageResult, StringResources.Button_Create))
            {
                ViewModel.Bind(VoyageType.ActualVoyage);
                return true;
            }

            if (string.Equals(messageResult, StringResources.Button_CreatePreVoyage))
            {
                ViewModel.Bind(VoyageType.PreVoyage);
                return true;
            }
            return false;
        }

        private void BbiSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            vmcSimpleVessel.CloseEditor();

            // Saves only valid data. When it is invalid, CheckValidData has already shown the
            // vessel or voyage warnings, and an error message follows.
            if (CheckValidData())
            {
                ViewModel.OnSaveClick();
                return;
            }

            MessageBoxHelper.ShowMessageError(this, StringResources.Message_SimpleVoyageManager_InvalidData);
        }

        private void BbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            vmcSimpleVessel.CloseEditor();

            // Deletes the vessel data and closes only after the user confirms.
            if (MessageBoxHelper.ShowMessageQuestion(this, StringResources.Messasge_CreateNextVoyage_Delete))
            {
                ViewModel.DeleteAllVesselData();
                this.Close();
            }
        }

        private void BbiClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Setting DialogResult closes the modal window, which raises Closing and its save
            // prompt.
            DialogResult = false;
        }

        private void BbiReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The report preview receives a Clone() of the voyage data.
            Report.CommonReportManagerControl.Preview(this, new Report.VoyageReportSource((Voyage)ViewModel.Data.Clone()), Definition.ReportPreviewZoom);
        }

        private void BwSimpleVoyageManager_Closing(object sender, CancelEventArgs e)
        {
            // Any open edit is ended first, so IsModified reflects it before the prompt.
            vmcSimpleVessel.CloseEditor();

            // The close is cancelled when ConfirmSaveOnClosing returns the save-changes text.
            // Otherwise a saved voyage reports DialogResult true to the opener.
            if (string.Equals(ConfirmSaveOnClosing(), StringResources.Messasge_CreateNextVoyage_SaveChanges))
                e.Cancel = true;
            else if (ViewModel.IsSaved)
                DialogResult = true;
        }

        private void RibbonControl_RibbonPopupMenuShowing(object sender, DevExpress.Xpf.Ribbon.RibbonPopupMenuShowingEventArgs e)
        {
            // Always suppresses the ribbon's right-click menu.
            e.Cancel = true;
        }

        private void BwSimpleVoyageManager_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each Ctrl+wheel event changes the scale by 0.2, whatever the size of the delta.
            // Rounding keeps 1.0 + 0.2 at 1.2 instead of 1.2000000000000002. Handled stops the
            // content from scrolling, and this handler applies no range of its own.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    ViewModel.WindowScale = Math.Round(ViewModel.WindowScale + 0.2, 2);
                }
                else if (e.Delta < 0)
                {
                    ViewModel.WindowScale = Math.Round(ViewModel.WindowScale - 0.2, 2);
                }

                e.Handled = true;
            }
        }

        #region IManagerWindow

        /// <summary>
        /// Handlers arrive through the monitoringStartedCallBack and signoutAction setters.
        /// StartMonitoring raises both events.
        /// </summary>
        public event EventHandler SignOut;
        public event EventHandler MonitoringStarted;

        #endregion

        private void ShowVesselDialog(VesselData vessel)
        {
            // Edits the existing vessel data; on a confirmed result the dialog's Item goes to
            // UpdateVessel.
            var window = new VesselDialog(GetPosition(WindowStartupLocation.CenterOwner), vessel, false);
            window.ShowDialogResult(() => ViewModel.UpdateVessel(window.Item));
        }

        private void ShowNewVesselDialog()
        {
            // The new vessel starts as a copy of the voyage's vessel, with Id reset to 0 and
            // linked to the voyage through its Key.
            var vessel = new VesselData(ViewModel.Data.Vessel, null);
            vessel.Id = 0;
            vessel.VoyageKey = ViewModel.Data.Key;

            var window = new VesselDialog(GetPosition(WindowStartupLocation.CenterOwner), vessel, false);
            window.ShowDialogResult(() => ApplyNewVessel(window));
        }

        /// <summary>
        /// At the CreateVoyage step it only warns. Otherwise it asks for confirmation and then a
        /// choice: GoBackTo opens a new actual voyage, GoBackToCreatePreVoyage opens a new
        /// pre-voyage, and any other result does nothing.
        /// </summary>
        private void GoBackToCreateVoyage()
        {
            if (ViewModel.Data.Step == VoyageStep.CreateVoyage)
            {
                MessageBoxHelper.ShowMessage(string.Format(StringResources.Messasge_GoBackToCreateVoyage, StringResources.Label_CreateNextVoyage), Owner, MessageDialogType.Warning);
                return;
            }
            if (!MessageBoxHelper.ShowMessageQuestion(this, StringResources.Messasge_ComfirmToGoBackToCreatVoyage, StringResources.Label_CreateNextVoyage))
            {
                return;
            }
            string messageResult;
            messageResult = MessageBoxHelper.ShowMessageSelection(this, StringResources.Button_GoBackTo, string.Format("{0}_{1}", StringResources.Label_CreateNextVoyage, StringResources.Button_Create));
            if (string.Equals(messageResult, StringResources.Button_GoBackTo))
            {
                ShowNewVoyageWindow(ViewModel.CreateVoyage(VoyageType.ActualVoyage));
                return;
            }
            if (string.Equals(messageResult, StringResources.Button_GoBackToCreatePreVoyage))
            {
                ShowNewVoyageWindow(ViewModel.CreateVoyage(VoyageType.PreVoyage));
            }
        }

        /// <summary>
        /// Requires CanComplete and a confirmation. After completing, it shows the voyage name and
        /// closes the window.
        /// </summary>
        private void CompleteVoyage()
        {
            if (!ViewModel.Data.CanComplete)
            {
                MessageBoxHelper.ShowMessageError(this, StringResources.Label_CreateNextVoyage_NextVoyageNotCreated);
                return;
            }
            if (!MessageBoxHelper.ShowMessageQuestion(this, StringResources.Message_WhenYouMonitoring))
            {
                return;
            }

            ViewModel.CompleteVoyage();
            MessageBoxHelper.ShowMessageInformation(this, StringResources.Message_VoyageCompleted, ViewModel.Data.Name);
            Close();
        }

        /// <summary>
        /// An expired session saves, raises SignOut with a null sender and closes. Otherwise an
        /// unfinished latest voyage with Index above 0 takes precedence: it is only offered for
        /// opening, and this voyage is not monitored. After the validity, MMSI and confirmation
        /// checks pass, monitoring starts and MonitoringStarted is raised with the voyage data as
        /// sender.
        /// </summary>
        private void StartMonitoring()
        {
            if (!ViewModel.IsSignedIn)
            {
                MessageBoxHelper.ShowMessageError(this, StringResources.Message_SessionExpired);
                ViewModel.OnSaveClick();
                SignOut?.Invoke(null, EventArgs.Empty);
                Close();
                return;
            }

            // Edits are applied before the latest-voyage, validity and MMSI checks read the data.
            ViewModel.ApplyChanges();

            var latestVoyage = ViewModel.LatestVoyage;
            if (latestVoyage != null && latestVoyage.Index > 0 && latestVoyage.Status != VoyageStatus.Completed)
            {
                if (MessageBoxHelper.ShowMessageQuestion(this, StringResources.Message_OpenLatestVoyage, latestVoyage.Name))
                    ShowNewVoyageWindow(latestVoyage);
                return;
            }

            if (!CheckValidData())
            {
                MessageBoxHelper.ShowMessageError(this, StringResources.Message_InvalidMonitoringVessel);
                return;
            }

            var vessel = ViewModel.Data.VesselObject;
            if (vessel == null || vessel.Mmsi <= 0)
            {
                MessageBoxHelper.ShowMessageError(this, StringResources.Message_InvalidMonitoringVessel);
                return;
            }

            if (!MessageBoxHelper.ShowMessageQuestion(this, StringResources.Message_ConfirmToStartMonitoring, ViewModel.MonitoringOption.StartTime, ViewModel.MonitoringOption.Interval))
                return;

            ViewModel.StartMonitoring();
            UpdateTooltip();
            MessageBoxHelper.ShowMessageInformation(this, StringResources.Message_MonitoringStarted, ViewModel.MonitoringOption.Interval);
            MonitoringStarted?.Invoke(ViewModel.Data, EventArgs.Empty);
            Close();
        }

        private string ConfirmSaveOnClosing()
        {
            // Returns the prompt's choice unchanged unless it matches the cumulative-distance
            // button text. In that case valid data is saved, while invalid data throws and is
            // handled like a failed save: it is shown, logged and turned into Cancel, which lets
            // the close proceed.
            string messageResult = AskSaveChanges();

            if (string.Equals(messageResult, StringResources.Control_Simple_Monitoring_Update_Cumdis))
            {
                try
                {
                    if (CheckValidData())
                        ViewModel.OnSaveClick();
                    else
                        throw new Exception(StringResources.Message_AisMonitoringFailure);
                }
                catch (Exception exc)
                {
                    MessageBoxHelper.ShowUnhandledExceptionMessage(exc, StringResources.Message_SimpleVoyageManager_OperationFail, StringResources.Label_CalculateCumulDistance);
                    LogException(exc);
                    return StringResources.Button_Cancel;
                }
            }

            return messageResult;
        }

        private string AskSaveChanges()
        {
            // A read-only or unmodified voyage returns No without prompting.
            if (ViewModel.IsReadOnly || !ViewModel.IsModified)
                return StringResources.Button_No;

            var messageResult = MessageBoxHelper.ShowMessageSelection(this, StringResources.Messasge_TheLastPositionCannotBeSet, StringResources.Label_CurrentPosition);
            // A null result, which the dialog gives when nothing was chosen, becomes Cancel.
            return messageResult ?? StringResources.Button_Cancel;
        }

        /// <summary>
        /// Set by the main window: called when this voyage starts monitoring.
        /// </summary>
        internal EventHandler monitoringStartedCallBack
        {
            // Each assignment adds another handler and keeps the earlier ones.
            set { MonitoringStarted += value; }
        }

        /// <summary>
        /// Set by the main window: called when the session has to be signed out.
        /// </summary>
        internal EventHandler signoutAction
        {
            // Like the setter above, this adds a SignOut handler and replaces none.
            set { SignOut += value; }
        }

        private void BtnStartMonitoring_Click(object sender, RoutedEventArgs e)
        {
            StartMonitoring();
        }

        private void UtcReservedComplete_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
        {
            // A closed (not cancelled) popup schedules the automatic completion at the chosen UTC time.
            if (e.PopupCloseMode != PopupCloseMode.Normal || ViewModel.IsReadOnly)
                return;
            // Marking the voyage modified makes the closing prompt ask about saving the new time.
            ViewModel.Data.ReservedCompleteDate = utcReservedComplete.Value;
            ViewModel.IsModified = true;
        }

        /// <summary>
        /// The vessel entered in the new-vessel dialog becomes the voyage's vessel.
        /// </summary>
        private void ApplyNewVessel(VesselDialog window)
        {
            ViewModel.UpdateVessel(window.Item);
        }
    }
}
