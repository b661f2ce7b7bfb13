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
        /// Fuel burnt inside ECA areas; kept for the voyage while the control is shown.
        /// </summary>
        public Jaldevo.Nvm.Types.EcaFuelType EcaFuelType { get; set; }

        /// <summary>
        /// Margin added around ECA areas; kept for the voyage while the control is shown.
        /// </summary>
        public double EcaMarginDistance { get; set; }

        private Jaldevo.Nvm.Types.EcaStrategy ecaStrategy;
        private bool useDefaultEcaVessel;
        private bool respectEcaDropInDateTime;

        /// <summary>
        /// Shows the ECA option of a voyage (voyage manager).
        /// </summary>
        public void Show(bool useEca, Jaldevo.Nvm.Types.EcaFuelType ecaFuelType, double ecaMarginDistance)
        {
            this.EcaFuelType = ecaFuelType;
            this.EcaMarginDistance = ecaMarginDistance;
            this.IsEca = useEca;
            this.Show();
        }

        /// <summary>
        /// Shows the ECA strategy of a voyage (simple voyage manager); ECA is on unless the
        /// strategy is None.
        /// </summary>
        public void Show(Jaldevo.Nvm.Types.EcaStrategy ecaStrategy, bool useDefaultEcaVessel, bool respectEcaDropInDateTime)
        {
            this.ecaStrategy = ecaStrategy;
            this.useDefaultEcaVessel = useDefaultEcaVessel;
            this.respectEcaDropInDateTime = respectEcaDropInDateTime;
            this.IsEca = ecaStrategy != Jaldevo.Nvm.Types.EcaStrategy.None;
            this.Show();
        }

        /// <summary>
        /// The strategy shown, or None once ECA has been switched off.
        /// </summary>
        public Jaldevo.Nvm.Types.EcaStrategy GetEcaStrategy()
        {
            if (!this.IsEca)
                return Jaldevo.Nvm.Types.EcaStrategy.None;
            return this.ecaStrategy == Jaldevo.Nvm.Types.EcaStrategy.None ? Jaldevo.Nvm.Types.EcaStrategy.ShortestDistance : this.ecaStrategy;
        }

        public bool GetUseDefaultEcaVessel()
        {
            return this.useDefaultEcaVessel;
        }

        public bool GetRespectEcaDropInDateTime()
        {
            return this.respectEcaDropInDateTime;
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
