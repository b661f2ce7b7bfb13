namespace Jaldevo.Nvm.Controls
{
    using System.Windows;

    /// <summary>
    /// Custom button for control which can or not can do get distance between two shipment ports.
    /// </summary>
    public partial class GetDistanceButton
    {
        /// <summary>
        /// The identifier for the <see cref="IsRequiredGetDistance"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsRequiredGetDistanceProperty
            = DependencyProperty.Register(nameof(IsRequiredGetDistance), typeof(bool), typeof(GetDistanceButton));

        /// <summary>
        /// Gets or sets a value indicating whether distance have to calculation.
        /// </summary>
        public bool IsRequiredGetDistance
        {
            // This property is registered without metadata, so it defaults to false. As a
            // dependency property it can be bound or styled from XAML.
            get => (bool)this.GetValue(IsRequiredGetDistanceProperty);
            set => this.SetValue(IsRequiredGetDistanceProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetDistanceButton"/> class.
        /// </summary>
        public GetDistanceButton()
        {
            this.InitializeComponent();
        }
    }
}
