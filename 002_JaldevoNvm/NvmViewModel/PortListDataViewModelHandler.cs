namespace Jaldevo.Nvm.Bindings
{
    /// <summary>
    /// Shared source object of PortListVMBindingExtension bindings.
    /// </summary>
    public partial class PortListDataViewModelHandler : Jaldevo.Nvm.ViewModel.NvmViewModelBase
    {
        public static PortListDataViewModelHandler Instance { get; } = new PortListDataViewModelHandler();
    }
}
