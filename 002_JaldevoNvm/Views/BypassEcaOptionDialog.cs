using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Views;

namespace Jaldevo.Nvm.Dialogs
{
    /// <summary>
    /// Bypass-ECA option: how the route treats ECA areas (or, for a voyage option, how many ECA
    /// areas it bypasses), optionally kept as the default for new voyages.
    /// </summary>
    public partial class BypassEcaOptionDialog : BaseWindow
    {
        private readonly ComboBox cbType;
        private readonly TextBox tbCount;
        private readonly CheckBox cbDefault;
        private readonly ListBox lbAreas;

        public BypassEcaOptionDialog()
        {
            Title = "Bypass ECA";
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var panel = DialogContent.Create(this, (s, e) => Accept());
            cbType = DialogContent.AddRow(panel, "Bypass", new ComboBox { ItemsSource = Enum.GetValues(typeof(BypassEcaType)), MinWidth = 160 });
            tbCount = DialogContent.AddRow(panel, "ECA areas to bypass", new TextBox { MinWidth = 60 });
            lbAreas = DialogContent.AddRow(panel, "ECA areas", new ListBox { MaxHeight = 160 });
            cbDefault = DialogContent.AddRow(panel, "Default", new CheckBox());
            Loaded += (s, e) => ShowValues();
        }

        public BypassEcaType BypassEcaType { get; set; }

        public int BypassEcaCount { get; set; }

        public IEnumerable EcaAreas { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// The bypass count is also kept as the default for new voyages.
        /// </summary>
        public bool IsSaveAsDefault { get; set; }

        /// <summary>
        /// The dialog edits the option of one voyage (bypass count) rather than the route setting.
        /// </summary>
        public bool IsVoyageOption { get; set; }

        public bool ShowDefaultOption { get; set; }

        /// <summary>
        /// Culture name used for number formats.
        /// </summary>
        public string RegionalSetting { get; set; }

        private void ShowValues()
        {
            cbType.SelectedItem = BypassEcaType;
            tbCount.Text = BypassEcaCount.ToString(GetCulture());
            lbAreas.ItemsSource = EcaAreas;
            cbDefault.IsChecked = IsVoyageOption ? IsSaveAsDefault : IsDefault;
            cbType.IsEnabled = !IsVoyageOption;
            tbCount.IsEnabled = IsVoyageOption;
            cbDefault.Visibility = ShowDefaultOption || IsVoyageOption ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Accept()
        {
            if (!int.TryParse(tbCount.Text, System.Globalization.NumberStyles.Integer, GetCulture(), out int count) || count < 0)
            {
                tbCount.Focus();
                return;
            }

            BypassEcaType = (BypassEcaType)cbType.SelectedItem;
            BypassEcaCount = count;
            if (IsVoyageOption)
                IsSaveAsDefault = cbDefault.IsChecked == true;
            else
                IsDefault = cbDefault.IsChecked == true;
            DialogResult = true;
        }

        private System.Globalization.CultureInfo GetCulture()
        {
            return string.IsNullOrEmpty(RegionalSetting) ? System.Globalization.CultureInfo.CurrentCulture : new System.Globalization.CultureInfo(RegionalSetting);
        }
    }
}
