using DevExpress.Mvvm.UI.Native;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel.Vessel;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Controls.Vessel
{
    public class VesselPreviewControl : UserControl, IComponentConnector
    {
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register(
            "Item", typeof(VesselItem), typeof(VesselPreviewControl), new PropertyMetadata(ItemChanged));

        internal Button btnClose;
        internal ScrollViewer svDetail;
        private bool _contentLoaded;

        public event EventHandler CloseButtonClick;

        public VesselItem Item
        {
            get { return (VesselItem)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }

        private static void ItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VesselPreviewControl vpc)
            {
                vpc.RefreshData();
            }
        }

        private readonly VesselPreviewVM viewModel = new VesselPreviewVM();

        public VesselPreviewControl()
        {
            InitializeComponent();
            this.SetViewModel(viewModel);
        }

        private void RefreshData()
        {
            if (Item == null)
            {
                viewModel.CreateNew();
            }
            else
            {
                viewModel.Restore(Item);
            }

            this.RefreshBindings(); //Refresh values is combos
        }

        public void ResetScroll()
        {
            svDetail.ScrollToVerticalOffset(0);
            svDetail.ScrollToHorizontalOffset(0);
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            CloseButtonClick?.Invoke(this, e);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "7.0.4.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded) return;

            _contentLoaded = true;
            Uri resourceLocater = new Uri("/NvmApp;component/controls/vessel/vesselpreviewcontrol.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "7.0.4.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    btnClose = (Button)target;
                    btnClose.Click += new RoutedEventHandler(BtnClose_Click);
                    break;
                case 2:
                    svDetail = (ScrollViewer)target;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }
    }
}
