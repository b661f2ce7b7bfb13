using System;
using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.Nvm.Controls.Vessel
{
    /// <summary>
    /// Page selector of the vessel list: the current page number and the number of rows fetched
    /// per page. Each change raises its event so the list can fetch again.
    /// </summary>
    public partial class PagingControl : UserControl
    {
        public static readonly DependencyProperty PageNumberProperty = DependencyProperty.Register(nameof(PageNumber), typeof(int), typeof(PagingControl),
            new PropertyMetadata(1, (d, e) => ((PagingControl)d).PageNumberChanged?.Invoke(d, EventArgs.Empty)));

        public static readonly DependencyProperty FetchCountProperty = DependencyProperty.Register(nameof(FetchCount), typeof(int), typeof(PagingControl),
            new PropertyMetadata(100, (d, e) => ((PagingControl)d).FetchCountChanged?.Invoke(d, EventArgs.Empty)));

        public event EventHandler PageNumberChanged;

        /// <summary>Previous and next page buttons around the page number.</summary>
        public PagingControl()
        {
            var previous = new Button { Content = "<" };
            previous.Click += (s, e) => SetCurrentValue(PageNumberProperty, Math.Max(1, PageNumber - 1));
            var page = new TextBlock { Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center };
            page.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding(nameof(PageNumber)) { Source = this });
            var next = new Button { Content = ">" };
            next.Click += (s, e) => SetCurrentValue(PageNumberProperty, PageNumber + 1);
            Content = new StackPanel { Orientation = Orientation.Horizontal, Children = { previous, page, next } };
        }

        public event EventHandler FetchCountChanged;

        public int PageNumber
        {
            get => (int)GetValue(PageNumberProperty);
            set => SetValue(PageNumberProperty, value);
        }

        public int FetchCount
        {
            get => (int)GetValue(FetchCountProperty);
            set => SetValue(FetchCountProperty, value);
        }
    }
}
