/*
 * A DataTemplateSelector subclass that holds three settable templates, Normal, New and Error, for
 * its callers to assign.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.Nvm.TemplateSelector
{
    public class ListRefreshButtonContentTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public DataTemplate Normal { get; set; }
        public DataTemplate New { get; set; }
        public DataTemplate Error { get; set; }
    }
}
