/*
 * An options dialog. The static ShowDialog builds the window with an optional dialog type and a
 * delete-cache handler. On load, the view model is initialized with that type and the matching tab
 * is selected. OK commits the view model, then rewrites the source tag of the map data XML with
 * the maritime Wi-Fi flag. Cancel and Escape close with false, and delete-cache clicks from the
 * map options control are passed on to the caller's handler.
 */
using DevExpress.Xpf.Core;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;
using System;
using System.Windows;
using System.Windows.Input;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.App.Dialogs;
using System.IO;
using Router = Jaldevo.App.App.Router;

namespace Jaldevo.Nvm.Windows
{
	public partial class OptionWindow : BaseWindow
	{
		/// <summary>
		/// The cast throws if DataContext holds anything other than an OptionVM.
		/// </summary>
		OptionVM ViewModel => (OptionVM)DataContext;

        public event EventHandler DeleteCacheClicked;

        /// <summary>
        /// Null leaves the default tab selected and is still passed to Init.
        /// </summary>
        OptionDialogType? Type = null;

		public OptionWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The handler is attached before the modal loop starts, so cache deletions during the
		/// dialog reach the caller. A null handler leaves the event empty.
		/// </summary>
		public static bool? ShowDialog(Window owner, OptionDialogType? type = null, EventHandler deleteCache = null)
		{
			var dlg = new OptionWindow();
			dlg.Type = type;
			dlg.Owner = owner;
            dlg.DeleteCacheClicked += deleteCache;
			return dlg.ShowDialog();
		}

		private void BwOption_Loaded(object sender, RoutedEventArgs e)
		{
			// Init runs before the tab is chosen, so the selected page shows initialized values.
			ViewModel.Init(Type);
			// The status bar's navigation defaults open on their page: formula and anti-piracy, or ECA.
			if (Type == OptionDialogType.WithMapNavigationOption)
				tcTabControl.SelectedIndex = tcTabControl.Items.IndexOf(tiNavigation1);
			else if (Type == OptionDialogType.WithMapNavigationOptionEca)
				tcTabControl.SelectedIndex = tcTabControl.Items.IndexOf(tiNavigation2);
			// The sign-in window's "Network settings" link opens on the network page.
			else if (Type == OptionDialogType.ApplicationDialog)
				tcTabControl.SelectedIndex = tcTabControl.Items.IndexOf(tiNetwork);
		}

		private void NavigationOptionControl_EcaListInfoClick(object sender, EventArgs e)
		{
			var url = Jaldevo.App.App.Setting.EcaListInfoUrl + Constant.API.eca.ecaList;
			BrowserDialog dlg = new BrowserDialog(url, null, Jaldevo.App.App.Setting.EcaListInfoUseWebBrowser);
			dlg.Owner = this;
			dlg.DisableReloadKey = false;
			dlg.DisableNavigationKey = false;
			// Show keeps the browser modeless, so the options dialog stays usable beside it.
			dlg.Show();
		}

		#region Designer

		private void BtnOK_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.OnOK();

            // The flag is read after OnOK has run.
            if (ViewModel.SetForMaritimeWifi == true)
            {
                string file_path = string.Empty;
                // The F4 map file wins when it exists. Otherwise the F3 path is used without
                // checking that it exists.
                if (System.IO.File.Exists(Cons._F4_MapDataFile))
                {
                    file_path = Cons._F4_MapDataFile;
                }
                else
                {
                    file_path = Cons._F3_MapDataFile;
                }

                // The rewritten tag carries the flag's text, for example "True", plus the tile
                // URL. A nonzero return counts as failure, but the dialog still closes with true
                // afterwards.
                if (XFile.modifyXmlTagValue(file_path, "<source>", "<source check=\"" + ViewModel.SetForMaritimeWifi + "\" url=\"https://gis.inavi.com/viewer/TileServer.aspx?g_Type=SEA_DOM_SEARCH&amp;tsz={0}&amp;x={1}&amp;y={2}&amp;z={3}\">") != 0)
                {
                    Router.ConfirmMessage("XML Tag Modify Error".Translate(), this, MessageDialogType.OK);
                }
            }
            else
            {
                // This branch writes only the check attribute, with no url.
                if (XFile.modifyXmlTagValue(Application.Current.StartupUri + Cons._F4_MapDataFile, 
                    "<source>", 
                    "<source check=\"" + ViewModel.SetForMaritimeWifi + "\">") != 0)
                {
                    Router.ConfirmMessage("XML Tag Modify Error".Translate(), this, MessageDialogType.OK);
                }
            }

            DialogResult = true;
		}

		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void BwOption_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
				DialogResult = false;
		}

		private void BtnTest_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.OnTest();

			// The message box appears once OnTest returns.
			Gfx.MessageBox(this, Gfx.NO_ERROR_FOR_CONNECTION);
		}

		#endregion

		private void MapOptionControl_DeleteCacheClicked(object sender, EventArgs e)
		{
			// Without a subscriber, the click is ignored.
			if (DeleteCacheClicked == null) return;

			DeleteCacheClicked(this, EventArgs.Empty);
		}
	}
}
