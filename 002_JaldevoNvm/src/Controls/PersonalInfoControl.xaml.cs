namespace Jaldevo.Nvm.Controls
{
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Xpf.Editors;

    /// <summary>
    /// Control for editing personal info.
    /// </summary>
    public partial class PersonalInfoControl
    {
        /// <summary>
        /// The identifier for <see cref="TitleWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleWidthProperty
            = DependencyProperty.Register(nameof(TitleWidth), typeof(int), typeof(PersonalInfoControl), new PropertyMetadata(default(int)));

        /// <summary>
        /// The identifier for <see cref="TitleFontWeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleFontWeightProperty
            = DependencyProperty.Register(nameof(TitleFontWeight), typeof(FontWeight), typeof(PersonalInfoControl));

        /// <summary>
        /// The identifier for <see cref="EditorWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EditorWidthProperty
            = DependencyProperty.Register(nameof(EditorWidth), typeof(int), typeof(PersonalInfoControl), new PropertyMetadata(default(int)));

        /// <summary>
        /// The identifier for <see cref="ItemMargin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemMarginProperty = DependencyProperty.Register(
            nameof(ItemMargin),
            typeof(Thickness),
            typeof(PersonalInfoControl),
            new PropertyMetadata(new Thickness(AppConsts.DefaultMargin, AppConsts.TitleTopSpace, AppConsts.DefaultMargin, AppConsts.DefaultMargin)));

        /// <summary>
        /// The identifier for <see cref="IsReadOnly"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty
            = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(PersonalInfoControl));

        /// <summary>
        /// Gets or sets titles width.
        /// </summary>
        public int TitleWidth
        {
            // Defaults to 0. The XAML binds the width of every title to this, so titles have zero
            // width unless it is set.
            get => (int)this.GetValue(TitleWidthProperty);
            set => this.SetValue(TitleWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets titles font weight.
        /// </summary>
        public FontWeight TitleFontWeight
        {
            get => (FontWeight)this.GetValue(TitleFontWeightProperty);
            set => this.SetValue(TitleFontWeightProperty, value);
        }

        /// <summary>
        /// Gets or sets editors width.
        /// </summary>
        public int EditorWidth
        {
            // Defaults to 0. The XAML binds the width of all three editors to this, so they have
            // zero width unless it is set.
            get => (int)this.GetValue(EditorWidthProperty);
            set => this.SetValue(EditorWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets control item margins.
        /// </summary>
        public Thickness ItemMargin
        {
            // The default uses DefaultMargin on the left, right and bottom and TitleTopSpace on
            // top. The same value is applied to each of the three rows.
            get => (Thickness)GetValue(ItemMarginProperty);
            set => SetValue(ItemMarginProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether set readonly editors.
        /// </summary>
        public bool IsReadOnly
        {
            // The XAML binds this to the read-only state of all three editors together.
            get => (bool)this.GetValue(IsReadOnlyProperty);
            set => this.SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonalInfoControl"/> class.
        /// </summary>
        public PersonalInfoControl()
        {
            this.InitializeComponent();
        }

        private void GeneralTextEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The XAML attaches this handler to each GeneralTextEdit. A sender that is not a
            // TextEdit is left untouched.
            if (sender is TextEdit editor)
            {
                // Enter is swallowed in the preview phase, so the editor never receives it. For
                // any other key, Handled is set to false, which also overrides a true value set
                // earlier.
                e.Handled = e.Key == Key.Enter;
            }
        }
    }
}
