using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Views;

namespace Jaldevo.Nvm.Dialogs
{
    /// <summary>
    /// Port consumption of one port call: the days idle and working in port. The result is a copy;
    /// the port rotation changes only through the caller's callback.
    /// </summary>
    public partial class PortConsumptionOptionDialog : BaseWindow
    {
        private readonly TextBox tbIdleDays;
        private readonly TextBox tbWorkDays;

        public PortConsumptionOptionDialog(string portName, PortConsumption portConsumption, PortConsumptionOption? portConsumptionOption, WindowPosition windowPosition, bool isReadOnly)
        {
            Title = portName;
            PortConsumption = new PortConsumption
            {
                Idle = portConsumption?.Idle ?? new BunkerQuantities(),
                Work = portConsumption?.Work ?? new BunkerQuantities(),
                IdleDays = portConsumption?.IdleDays ?? 0,
                WorkDays = portConsumption?.WorkDays ?? 0
            };
            PortConsumptionOption = portConsumptionOption;

            var panel = DialogContent.Create(this, (s, e) => Accept());
            tbIdleDays = DialogContent.AddRow(panel, "Idle (days)", new TextBox { Text = PortConsumption.IdleDays.ToString(CultureInfo.CurrentCulture), MinWidth = 80, IsReadOnly = isReadOnly });
            tbWorkDays = DialogContent.AddRow(panel, "Work (days)", new TextBox { Text = PortConsumption.WorkDays.ToString(CultureInfo.CurrentCulture), MinWidth = 80, IsReadOnly = isReadOnly });
            if (windowPosition != null)
                SetLocation(windowPosition);
        }

        public PortConsumption PortConsumption { get; }

        public PortConsumptionOption? PortConsumptionOption { get; }

        private void Accept()
        {
            if (!double.TryParse(tbIdleDays.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double idleDays) || idleDays < 0)
            {
                tbIdleDays.Focus();
                return;
            }
            if (!double.TryParse(tbWorkDays.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double workDays) || workDays < 0)
            {
                tbWorkDays.Focus();
                return;
            }

            PortConsumption.IdleDays = idleDays;
            PortConsumption.WorkDays = workDays;
            DialogResult = true;
        }
    }
}
