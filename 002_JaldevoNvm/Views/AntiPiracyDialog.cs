using System;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Views;

namespace Jaldevo.Nvm.Dialogs
{
    /// <summary>
    /// Anti-piracy option of a voyage: how the route treats piracy high-risk areas, and whether
    /// the anti-piracy handling is available for the voyage.
    /// </summary>
    public partial class AntiPiracyDialog : BaseWindow
    {
        private readonly ComboBox cbType;
        private readonly CheckBox cbAvailable;

        public AntiPiracyDialog()
        {
            Title = "Anti-Piracy";
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var panel = DialogContent.Create(this, (s, e) => Accept());
            cbType = DialogContent.AddRow(panel, "Route", new ComboBox { ItemsSource = Enum.GetValues(typeof(AntiPiracyType)), MinWidth = 160 });
            cbAvailable = DialogContent.AddRow(panel, "Available", new CheckBox());
            Loaded += (s, e) =>
            {
                cbType.SelectedItem = AntiPiracyType ?? Types.AntiPiracyType.None;
                cbAvailable.IsChecked = AntiPiracyAvailableType ?? false;
            };
        }

        public AntiPiracyType? AntiPiracyType { get; set; }

        public bool? AntiPiracyAvailableType { get; set; }

        private void Accept()
        {
            AntiPiracyType = (AntiPiracyType?)cbType.SelectedItem;
            AntiPiracyAvailableType = cbAvailable.IsChecked;
            DialogResult = true;
        }
    }
}
