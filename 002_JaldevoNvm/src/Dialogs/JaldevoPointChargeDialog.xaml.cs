/*
 * Collects point, trial point and trial expiry values into JaldevoPointInfo when OK is clicked.
 * The caller reads JaldevoPointInfo after the dialog returns true.
 */
using Jaldevo.Nvm.Types;
using System.Windows;

namespace Jaldevo.Nvm.Dialogs
{
    public partial class JaldevoPointChargeDialog : Window
    {
        public JaldevoCoinInfo JaldevoPointInfo { get; private set; } = new JaldevoCoinInfo();

        public JaldevoPointChargeDialog()
        {
            InitializeComponent();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Empty editors count as 0; for example, a blank trial-point field records 0.
            this.JaldevoPointInfo.PointUpdatedByManagerMachine(gsePoint.Value is null ? 0 : (int)gsePoint.Value);
            this.JaldevoPointInfo.TrialPointUpdatedByManagerMachine(gseTrialPoint.Value is null ? 0 : (int)gseTrialPoint.Value);
            this.JaldevoPointInfo.TrialExpired = udeTrialExpired.Value;

            // Setting DialogResult closes the window. Cancel leaves the default, empty
            // JaldevoPointInfo untouched.
            this.DialogResult = true;
        }
    }
}
