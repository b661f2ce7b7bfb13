namespace Jaldevo.Nvm.Controls
{
    using System;
    using System.Windows;

    /// <summary>
    /// Control for select ECA options.
    /// </summary>
    public partial class EcaOptionControl
    {
        /// <summary>
        /// Occurs when user click on < see cref="Hyperlink"/> to show ECA list info window.
        /// </summary>
        public event EventHandler EcaListInfoClick;

        /// <summary>
        /// Occurs when control is closed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Gets or sets value indicates whether ECA option is checked.
        /// </summary>
        public bool IsEca
        {
            // These properties pass straight through to the embedded eoEcaOption and keep no state
            // of their own, so reads return whatever the inner editor currently shows.
            get => this.eoEcaOption.IsEca;
            set => this.eoEcaOption.IsEca = value;
        }

        /// <summary>
        /// Gets or sets value indicates whether Local ECA option is checked.
        /// </summary>
        public bool IsLocalEca
        {
            get => this.eoEcaOption.IsLocalEca;
            set => this.eoEcaOption.IsLocalEca = value;
        }

        /// <summary>
        /// Gets or sets value indicates whether China Local ECA is checked.
        /// </summary>
        public bool IsChinaLocalEca
        {
            get => this.eoEcaOption.IsChinaLocalEca;
            set => this.eoEcaOption.IsChinaLocalEca = value;
        }

        /// <summary>
        /// Gets or sets the value of the ControlResult property.
        /// </summary>
        public bool? ControlResult { get; set; } = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="EcaOptionControl"/> class.
        /// </summary>
        public EcaOptionControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows control.
        /// </summary>
        /// <param name="isEca">Value indicates whether ECA option is checked.</param>
        /// <param name="isLocalEca">Value indicates whether Local ECA option is checked.</param>
        /// <param name="isChinaLocalEca">Value indicates whether China Local ECA is checked.</param>
        public void Show(bool isEca, bool isLocalEca, bool isChinaLocalEca)
        {
            // The three options are set before the control is shown, so they are already in place
            // when it becomes visible.
            this.IsEca = isEca;
            this.IsLocalEca = isLocalEca;
            this.IsChinaLocalEca = isChinaLocalEca;
            this.Show();
        }

        /// <summary>
        /// Shows control.
        /// </summary>
        public void Show()
        {
            // The result is cleared on every show so that an earlier OK or Cancel does not carry
            // over. It stays null unless one of those buttons is pressed.
            this.ControlResult = null;
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Closes control.
        /// </summary>
        public void Close()
        {
            // The control is collapsed before Closed is raised, so handlers already see it hidden.
            // Calling Close directly leaves ControlResult null.
            this.Visibility = Visibility.Collapsed;
            this.Closed?.Invoke(this, EventArgs.Empty);
        }

        private void HlEcaListInfo_Click(object sender, RoutedEventArgs e)
        {
            // The original sender, the hyperlink, is forwarded rather than this control.
            this.EcaListInfoClick?.Invoke(sender, e);
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The result must be set before Close, because Closed handlers read it.
            this.ControlResult = true;
            this.Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.ControlResult = false;
            this.Close();
        }
    }
}
