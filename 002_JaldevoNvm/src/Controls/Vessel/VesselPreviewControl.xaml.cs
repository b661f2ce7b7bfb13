/*
 * Shows one vessel in a preview panel through a private view model set as the DataContext. Setting
 * Item runs ItemChanged and RefreshData, which restores the view model from the item or starts a
 * new one when Item is null, then re-applies the DataContext so every binding reads again. The
 * close button is passed on to listeners through CloseButtonClick.
 */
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
    public partial class VesselPreviewControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// The metadata holds only a change callback, so the default is null and RefreshData runs
        /// when Item is set to a different value.
        /// </summary>
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register(
            "Item", typeof(VesselItem), typeof(VesselPreviewControl), new PropertyMetadata(ItemChanged));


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
            // Runs after InitializeComponent, so the view's bindings take the view model as their
            // source.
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
            // Returns the detail view to its top left corner.
            svDetail.ScrollToVerticalOffset(0);
            svDetail.ScrollToHorizontalOffset(0);
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            CloseButtonClick?.Invoke(this, e);
        }

        private void SetViewModel(VesselPreviewVM vm)
        {
            DataContext = vm;
        }

        /// <summary>
        /// Re-reads every binding of the view (the combo boxes keep stale texts otherwise).
        /// </summary>
        private void RefreshBindings()
        {
            object context = DataContext;
            // Clearing and restoring the same context makes WPF re-evaluate each binding.
            DataContext = null;
            DataContext = context;
        }

    }
}
