using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;

namespace Jaldevo.Nvm.Windows.Dialog
{
    /// <summary>
    /// Shows the coin address to which points are sent for exchange; the address can be copied.
    /// </summary>
    public partial class ExchangeForJaldevoCoinDialog : BaseWindow
    {
        public ExchangeForJaldevoCoinDialog(string jaldevoCoinAddress)
        {
            JaldevoCoinAddress = jaldevoCoinAddress;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBox { Text = jaldevoCoinAddress ?? string.Empty, IsReadOnly = true, MinWidth = 320 });
            var close = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 75, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            close.Click += (s, e) => Close();
            panel.Children.Add(close);
            Content = panel;
        }

        public string JaldevoCoinAddress { get; }
    }
}
