/*
 * Shows a vessel list in a window and, in dialog mode, hands back the vessel the user picks. The
 * two Load factories build a VesselListVM, load it filtered by a name or with Load(true), and pass
 * it to the constructor, which binds it to the list control. OK, a row double-click or a key event
 * from the list all go through SelectVessel, which stores the id and sets DialogResult; Cancel
 * sets it to false and Escape closes the window.
 */
using System.Windows;
using System.Windows.Input;

using Jaldevo.App;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types.Search;
using Jaldevo.Nvm.ViewModel.Vessel;
using obf=Jaldevo.Toolkit.Obfuscation;

namespace Jaldevo.Nvm.Windows.Vessel
{
    /// <summary>
    /// VesselListWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VesselListWindow : BaseWindow
    {
        /// <summary>
        /// Stays 0 until SelectVessel stores an id; SelectedVessel treats 0 as no selection.
        /// </summary>
        public int SelectedVesselId
        {
            get;
            private set;
        }

        /// <summary>
        /// The vessel chosen in the list, or null while none was selected.
        /// </summary>
        public Jaldevo.Nvm.Types.VesselData SelectedVessel => SelectedVesselId == 0 ? null : (vlcVesselList.DataContext as VesselListVM)?.GetSelectedItem(SelectedVesselId);

        public static VesselListWindow Load(WindowPosition windowPosition, string initSearchVesselName)
        {
            VesselListVM vm = VesselListControlVM.Load();
            // A non-empty name starts from the default search option with only Name set; otherwise
            // the list loads with Load(true).
            if(ConvertHelper.IsNullOrEmpty(initSearchVesselName) == false)
            {
                VesselDataSearchOption searchOption = VesselDataSearchOption.Default;
                searchOption.Name = initSearchVesselName;

                vm.Load(searchOption);
            }
            else
            {
                vm.Load(true);
            }
            return new VesselListWindow(vm, windowPosition);
        }

        /// <summary>
        /// This overload always loads with Load(true) and lets the caller hide the OK/Cancel panel.
        /// </summary>
        public static VesselListWindow Load(WindowPosition windowPosition, bool showDialogResultPanal)
        {
            VesselListVM vm = VesselListControlVM.Load();
            vm.Load(true);
            return new VesselListWindow(vm, windowPosition, showDialogResultPanal);
        }

        public VesselListWindow(VesselListVM vm, WindowPosition windowPosition, bool showDialogResultPanal = true)
        {
            WindowHelper.ShowWindow(windowPosition, this);

            InitializeComponent();
            
            vlcVesselList.InitializeViewModel(vm);

            // Picking a vessel (the managers): OK/Cancel shown, a double-click or Enter selects.
            if (showDialogResultPanal)
            {
                Title = obf.ObfMessage.WVesselList_txtTitle;
                vlcVesselList.OpenVesselClick += VlcVesselList_OpenVesselClick;
                dpDialogResult.Visibility = Visibility.Visible;
            }
        }

        private void WVesselList_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            SelectVessel(vlcVesselList.SelectedVesselId);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void VlcVesselList_OpenVesselClick(object sender, ForwardedEventArgs e)
        {
            // Only a grid row double-click or a KeyEventArgs gets past these checks; any other
            // forwarded event returns unhandled.
            if(e.OriginalEventArgs is DevExpress.Xpf.Grid.RowDoubleClickEventArgs == false)
            {
                if (e.OriginalEventArgs is KeyEventArgs retEvtArgs == false)
                {
                    return;
                }
            }

            SelectVessel(vlcVesselList.SelectedVesselId);

            e.Handled = true;
        }

        private void SelectVessel(int? vesselId)
        {
            // A null id means nothing was selected, so the user is told and the dialog stays open.
            if(vesselId == null)
            {
                ShowInfo(obf.ObfMessage.MsgWarnNotFoundVessel);
                return;
            }

            SelectedVesselId = (int)vesselId;

            // Setting DialogResult closes a window opened with ShowDialog, so SelectedVesselId is
            // assigned first for the caller to read.
            DialogResult = true;
        }
    }
}
