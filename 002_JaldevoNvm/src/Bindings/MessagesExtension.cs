/*
 * Markup extension that passes its Key to Translations.Get, yielding the translated text or the
 * key itself.
 */
using System;

namespace Jaldevo.Nvm.Bindings {
    public class MessagesExtension : System.Windows.Markup.MarkupExtension {
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return Translations.Get(Key);
        }
    }
}
