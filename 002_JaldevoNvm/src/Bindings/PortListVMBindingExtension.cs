/*
 * A WPF Binding preset to read from PortListDataViewModelHandler.Instance one way, so XAML can
 * bind to that singleton by giving only a path.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Jaldevo.Nvm.Bindings
{
    public class PortListVMBindingExtension : Binding
    {
        public PortListVMBindingExtension()
        {
            this.Initialize();
        }

        public PortListVMBindingExtension(string path)
          : base(path)
        {
            this.Initialize();
        }

        private void Initialize()
        {
            // In the designer the source stays null, so design-time rendering never touches the
            // singleton.
            this.Source = DesignerProperties.GetIsInDesignMode(new DependencyObject()) ? null : PortListDataViewModelHandler.Instance;
            this.Mode = BindingMode.OneWay;
        }
    }
}
