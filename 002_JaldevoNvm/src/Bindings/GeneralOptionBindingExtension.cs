using System.Windows.Data;

namespace Jaldevo.Nvm.Bindings {
    public partial class GeneralOptionBindingExtension : Binding {
        /// <summary>
        /// Both constructors call Initialize, so bindings with or without a path get the same
        /// setup.
        /// </summary>
        public GeneralOptionBindingExtension() {
            Initialize();
        }

        public GeneralOptionBindingExtension(string path) : base(path) {
            Initialize();
        }

        /// <summary>
        /// The binding reads and writes the user's general options.
        /// </summary>
        private void Initialize() {
            Source = Jaldevo.Nvm.Types.OptionManager.Instance.General;
            Mode = BindingMode.TwoWay;
        }
    }
}
