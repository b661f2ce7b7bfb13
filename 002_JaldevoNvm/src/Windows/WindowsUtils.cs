/*
 * Fetches a coin address asynchronously, then shows it in a modal exchange dialog.
 */
using System;
using System.Windows;
using System.Windows.Forms;

using Jaldevo.Nvm.Windows.Dialog;
using Jaldevo.Nvm.Windows.Vessel;

namespace Jaldevo.Nvm.Windows {
    public static class WindowsUtils {

        public static async void ShowBuyJaldevoCoinAsync() {
            string jaldevoCoinAddress = await App.Func.GetJaldevoCoinAddressAsync();

            var dialog = new ExchangeForJaldevoCoinDialog(jaldevoCoinAddress);
            // Modal call that returns once the user closes the dialog; its result is discarded.
            dialog.ShowDialog();
        }
    }
}
