using System.Runtime.CompilerServices;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// Base of the view models bound by the windows: keeps values and raises PropertyChanged (through the
    /// models' NotifyModel).
    /// </summary>
    public abstract partial class NvmViewModelBase : NotifyModel
    {
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
            => Set(ref field, value, propertyName);

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
            => OnPropertyChanged(propertyName);
    }
}
