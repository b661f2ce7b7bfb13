/*
 * Resolves a XAML markup key to a settings object: six fixed names each return a Setting call, one
 * table key returns the shared option manager, and any other key is looked up in
 * App.UserInformation, giving null when nothing matches.
 */
using System;
using System.Linq;

namespace Jaldevo.Nvm.Bindings {
    public class JaldevoAppExtension : System.Windows.Markup.MarkupExtension {
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            object ret;
            if (Key == "General") {
                return Nvm.Client.System.Setting.General();
            } else if (Key == "Client") {
                return Nvm.Client.System.Setting.Client();
            } else if (Key == "Server") {
                return Nvm.Client.System.Setting.Server();
            } else if (Key == "Global") {
                return Nvm.Client.System.Setting.Global();
            } else if (Key == "Custom") {
                return Nvm.Client.System.Setting.Custom();
            } else if (Key == "User") {
                return Nvm.Client.System.Setting.User();
            } else if (Key == EmbeddedStringTable.Lookup(20889)) {
                return Jaldevo.Nvm.Types.OptionManager.Shared;
            } else if (App.UserInformation.TryGetValue(Key, out ret)) {
                return ret;
            }
            return null;
        }
    }
}
