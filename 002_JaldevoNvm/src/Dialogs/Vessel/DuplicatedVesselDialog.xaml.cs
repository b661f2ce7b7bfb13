/*
 * Asks how to handle a vessel that duplicates an existing one, showing the current and new vessel
 * names. The choice is returned through SelectedType with DialogResult true, and Escape cancels
 * instead.
 */
namespace Jaldevo.Nvm.Dialogs.Vessel
{
    using DevExpress.Xpf.Core;
    using Jaldevo.App.Windows;
    using Jaldevo.Nvm.Types;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;

    /// <summary>
    /// DuplicatedVesselDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DuplicatedVesselDialog : BaseWindow
    {
        /// <summary>
        /// Registered as a dependency property with a default of false so it can take part in WPF
        /// binding; the wrapper below reads and writes it.
        /// </summary>
        public static readonly DependencyProperty UseSameDuplicationHandlingTypeProperty = DependencyPropertyManager.Register(nameof(UseSameDuplicationHandlingType), typeof(bool), typeof(DuplicatedVesselDialog), new PropertyMetadata(false));

        public DuplicationHandlingType SelectedType { get; private set; }

        public bool UseSameDuplicationHandlingType
        {
            get => (bool)this.GetValue(UseSameDuplicationHandlingTypeProperty);
            set => this.SetValue(UseSameDuplicationHandlingTypeProperty, value);
        }

        public DuplicatedVesselDialog(WindowPosition windowPosition, string title, string vesselName, string newVesselName)
        {
            this.InitializeComponent();

            this.Left  = windowPosition.Left;
            this.Top   = windowPosition.Top;
            this.Title = title;

            this.lVesselName.Text    = vesselName;
            this.lNewVesselName.Text = newVesselName;
        }

        private void WDuplicatedVessel_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.SetDialogResultCancel();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The skip button maps to Override, not to a separate skip value.
            if (sender == this.btnReplace)
            {
                this.SelectedType = DuplicationHandlingType.Replace;
            }
            else if (sender == this.btnSkip)
            {
                this.SelectedType = DuplicationHandlingType.Override;
            }
            else if (sender == this.btnRename)
            {
                this.SelectedType = DuplicationHandlingType.Rename;
            }

            // Any click that reaches here closes the dialog with true; a sender other than the
            // three buttons leaves SelectedType at its previous value, which starts as the enum's
            // default.
            this.DialogResult = true;
        }
    }
}
