using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.Nvm.Views
{
    /// <summary>
    /// Plain layout shared by the small option dialogs: rows of labelled editors above OK and
    /// Cancel. OK runs the dialog's accept step; Cancel closes with a false result.
    /// </summary>
    internal static partial class DialogContent
    {
        public static StackPanel Create(Window window, RoutedEventHandler onOk)
        {
            var panel = new StackPanel { Margin = new Thickness(10) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(0, 0, 6, 0) };
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75 };
            ok.Click += onOk;
            cancel.Click += (s, e) => window.DialogResult = false;
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(panel);
            window.Content = root;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.ResizeMode = ResizeMode.NoResize;
            return panel;
        }

        public static T AddRow<T>(Panel panel, string label, T editor) where T : UIElement
        {
            var row = new DockPanel { Margin = new Thickness(0, 2, 0, 2) };
            var text = new TextBlock { Text = label, MinWidth = 140, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(text, Dock.Left);
            row.Children.Add(text);
            row.Children.Add(editor);
            panel.Children.Add(row);
            return editor;
        }
    }
}
