using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.Vessel;
using DevExpress.Xpf.Editors.Settings;
using Jaldevo.App.Controls;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    /// <summary>
    /// VoyageManagerControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VoyageManagerControl : UserControl
    {
        #region DependencyProperty

        /// <summary>
        /// Voyage 정보 변경 여부 DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IsChangingDataProperty;

        /// <summary>
        /// Speed Consumption 명을 수정 여부 DependencyProperty
        /// </summary>
        public static readonly DependencyProperty AllowSpeedConsumptionNameEditingProperty;

        /// <summary>
        /// ECA 구간 여부 DependencyProperty
        /// </summary>
        public static readonly DependencyProperty EcaDurationProperty;

        /// <summary>
        /// 수정 금지 DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty;

        #endregion

        /// <summary>
        /// Holds the table view that last had focus. It stays null until one is stored here, so any
        /// reader must allow for null.
        /// </summary>
        private TableView LastFocusedTable;

        #region ---------------------- Properties ----------------------

        /// <summary>
        /// This is a hard cast on every read, so it always follows the current DataContext. It
        /// throws InvalidCastException when DataContext holds another type, and it returns null
        /// when DataContext is null.
        /// </summary>
        private VoyageManagerVM ViewModel => (VoyageManagerVM)DataContext;

        /// <summary>
        /// Each read goes through ViewModel.Voyage, so it reflects the current voyage rather than a
        /// cached copy. It throws NullReferenceException when DataContext or Voyage is null, so it
        /// can only be used after the view model and its voyage are set.
        /// </summary>
        private VesselSection VesselData => ViewModel.Voyage.VesselSection;

        /// <summary>
        /// Pum Rob View Option이 변경되었음을 알림.
        /// </summary>
        public event EventHandler RobViewOptionChanged;

        /// <summary>
        /// Consumption View Option이 변경되었음을 알림.
        /// </summary>
        public event EventHandler ConsumptionViewOptionChanged;

        /// <summary>
        /// ROB|Comsumption 값을 전달.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Voyage Consumption 값을 전달.
        /// </summary>
        public event EventHandler<VesselConsumptionChangeEventArgs> ConsumptionChanged;

        /// <summary>
        /// Main SyncClick 값을 전달.
        /// </summary>
        public event EventHandler MainSyncClick;

        /// <summary>
        /// Sub SyncClick 값을 전달.
        /// </summary>
        public event EventHandler SubSyncClick;
        #endregion
    }
}
