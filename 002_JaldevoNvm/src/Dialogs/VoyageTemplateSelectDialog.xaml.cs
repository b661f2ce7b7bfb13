namespace Jaldevo.Nvm.Dialogs
{
    using DevExpress.Xpf.Core;
    using Jaldevo.App.Windows;
    using Jaldevo.Nvm.Types;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// VoyageTemplateSelectDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VoyageTemplateSelectDialog : BaseWindow
    {
        /// <summary>
        /// Gets the selected.
        /// </summary>
        public VoyageType SelectedType { get; private set; }

        public VoyageTemplateSelectDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Escape cancels without choosing, so SelectedType keeps its default. Read it only after a
        /// true result.
        /// </summary>
        private void BaseWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.SetDialogResultCancel();
            }
        }

        /// <summary>
        /// Handles the Click event of the BtnVoyageStandard control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnVoyageStandard_Click(object sender, RoutedEventArgs e)
        {
            // SelectedType is set before DialogResult, which closes the window.
            this.SelectedType = VoyageType.Standard;
            this.DialogResult = true;
        }

        /// <summary>
        /// Handles the Click event of the btnVoyageSimple control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnVoyageSimple_Click(object sender, RoutedEventArgs e)
        {
            // The "Simple" button maps to VoyageType.Generic.
            this.SelectedType = VoyageType.Generic;
            this.DialogResult = true;
        }
    }
}
