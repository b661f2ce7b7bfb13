/*
 * Provides a dialog for finding vessels by name, listing them in a grid and handing the chosen one
 * back to the caller. Typing at least three characters fills a drop-down of matching names, and
 * the search button, Enter or a click on a suggestion fills SearchResult with the full search.
 * Focusing a grid row fills the detail labels and raises SelectedVesselChanged along with the
 * ports given to the constructor. Picking a row sets SeletedVessel and may raise SelectVessel and
 * close the dialog, depending on how it is picked and on ShowButton. On close, the window position
 * is saved under the current user's registry key.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Jaldevo.App.Common;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Controls;
using Jaldevo.Nvm.Converters;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jaldevo.Nvm.Dialogs
{

	public partial class AisSearchDialog
	{
		const int DefaultMinKeywordLength = 3;

		/// <summary>
		/// Holds the number of suggestions from the last SearchVesselSource call; it decides
		/// whether the drop-down shows and caps the Down-key selection.
		/// </summary>
		private int listCount;
		/// <summary>
		/// Passed unchanged with every SelectedVesselChanged call and may be null.
		/// </summary>
		private List<IPort> defaultPorts;
		public WpfObservableRangeCollection<AisVessel> SearchResult { get; set; }
		public AisVessel SeletedVessel { get; set; }
		public event Action<AisVessel, List<IPort>> SelectedVesselChanged;
		public event Action<AisVessel> SelectVessel;

		/// <summary>
		/// The main window follows the vessel focused in the result list.
		/// </summary>
		public void SetOnSelectedVesselChanged(Action<AisVessel, List<IPort>> onSelectedVesselChanged)
		{
			SelectedVesselChanged += onSelectedVesselChanged;
		}

		/// <summary>
		/// The main window starts a voyage for the vessel picked with the select button.
		/// </summary>
		public void SetOnSelectAisVessel(Action<AisVessel> onSelectAisVessel)
		{
			SelectVessel += onSelectAisVessel;
		}
		public bool ShowReport { get; set; }
		public bool ShowButton { get; set; }

		public AisSearchDialog(bool showReport, bool showButton = true, List<IPort> defaultPorts = null)
		{
			InitializeComponent();
			ShowReport = showReport;
			ShowButton = showButton;
			this.defaultPorts = defaultPorts;
			DataContext = this;
			var offset = DateTimeOffset.Now.Offset;
			// The sign comes from the whole offset and the hours and minutes take Math.Abs. For
			// example, -3:30 gives Hours -3 and Minutes -30, which shows as "(UTC-3:30)".
			var offsetSign = offset < TimeSpan.Zero ? "-" : "+";
			lbGMT.SetValue(Label.ContentProperty, $"(UTC{offsetSign}{Math.Abs(offset.Hours)}:{Math.Abs(offset.Minutes):D2})");
			SearchResult = new WpfObservableRangeCollection<AisVessel>();
			// The grid's binding was read when DataContext was set, before the list existed.
			gcGrid.ItemsSource = SearchResult;
		}

		private void BaseWindow_ContentRendered(object sender, System.EventArgs e)
		{
			teVesselName.Focus();
			this.gAISVesselInfo.Visibility = this.ShowReport == true ? Visibility.Visible : Visibility.Hidden;
		}

		private void BtnSearch_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Search(teVesselName.Text);
		}

		/// <summary>
		/// Clears the grid first, so an empty or null name leaves it empty, then always hides the
		/// drop-down.
		/// </summary>
		private void Search(string vesselName)
		{
			var searchResult = SearchResult;

			searchResult.Clear();

			if (vesselName.isNullorEmpty() == false) {
				SearchResult.AddRange(SearchHelper.SearchAisVessels(VesselGroup.AisVesselCategories, vesselName));
			}

			lbVesselList.Visibility = Visibility.Hidden;
		}

		private void BtnSelect_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// A null focused row still closes the dialog with DialogResult true and leaves
			// SeletedVessel null; only SelectVessel is skipped.
			AisVessel vessel = gcGrid.GetFocusedRow() as AisVessel;
			if (vessel != default) { SelectVessel?.SafeInvoke(vessel); }

			SeletedVessel = vessel;
			this.DialogResult = true;
		}


		private void GvGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
		{
			AisVessel vessel = gcGrid.GetFocusedRow() as AisVessel;
			if (vessel == default) { return; }
			// When ShowButton is false, double-clicking does not pick the row and the dialog stays
			// open.
			if (this.ShowButton == false) { return; }
			SelectVessel?.SafeInvoke(vessel);

			SeletedVessel = vessel;
			this.DialogResult = true;
		}

		private void BaseWindow_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key.CompareTo(Key.Escape) == 0) {
				lbVesselList.Visibility = Visibility.Hidden;
			}
		}
		/// <summary>
		/// The drop-down shows only if the text has at least DefaultMinKeywordLength characters and
		/// one or more names match. For example, "ab" hides it, and "abc" with four matches shows
		/// it. Every other case falls through and hides it.
		/// </summary>
		private void TeVesselName_EditValueChanged(object sender, EditValueChangedEventArgs e)
		{
			if (e.NewValue != default)
			{
				if (e.NewValue.ToString().Length >= DefaultMinKeywordLength)
				{
					SearchVesselSource(e.NewValue.ToString());

					if (listCount > default(int))
					{
						lbVesselList.Visibility = Visibility.Visible;
						return;
					}
				}
			}
			else
			{
				lbVesselList.Visibility = Visibility.Hidden;
				return;
			}

			lbVesselList.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Matches are case-insensitive substrings anywhere in the name, checked against the whole
		/// name list on each keystroke. BeginUpdate and EndUpdate group the clear and the adds into
		/// one refresh.
		/// </summary>
		private void SearchVesselSource(string searchKeyword)
		{
			var itmCollection = lbVesselList.Items;
			itmCollection.BeginUpdate();
			itmCollection.Clear();

			foreach (string vesselName in SearchHelper.SearchAisVesselList(VesselGroup.AisVesselCategories))
			{
				if (vesselName.IndexOf(searchKeyword, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					itmCollection.Add(vesselName);
				}
			}

			itmCollection.EndUpdate();
			listCount = lbVesselList.Items.Count;
		}

		private void TeVesselName_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Down:
					// From no selection (-1), Down moves to the first item. The check keeps the
					// index at the last item. With zero items, it is set back to -1.
					lbVesselList.SelectedIndex += 1;
					if (lbVesselList.SelectedIndex >= listCount)
					{
						lbVesselList.SelectedIndex = listCount - 1;
					}

					break;
				case Key.Up:
					// Up stops at the first item rather than going below zero.
					lbVesselList.SelectedIndex -= 1;
					if (lbVesselList.SelectedIndex < 0)
					{
						lbVesselList.SelectedIndex = 0;
					}
					break;
				case Key.Enter:
					// The highlighted suggestion replaces the text only while the drop-down is
					// visible. The search then runs on whatever text is present.
					if (lbVesselList.Visibility == Visibility.Visible && lbVesselList.SelectedIndex >= 0)
					{
						teVesselName.Text = (string)lbVesselList.SelectedItem;
					}

					Search(teVesselName.Text);
					break;
				case Key.Escape:
					lbVesselList.Visibility = Visibility.Hidden;
					break;
				default:
					break;
			}
		}

		private void GvGrid_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Enter:

					// Unlike the select button and double-click, Enter sets SeletedVessel without
					// raising SelectVessel, and it closes the dialog only when ShowButton is true.
					AisVessel vessel = gcGrid.GetFocusedRow() as AisVessel;
					if (vessel == default) { break; }

					SeletedVessel = vessel;
					if (this.ShowButton == true)
					{
						this.DialogResult = true;
					}
					break;
				default:
					break;
			}
		}

		private void LbVesselList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (sender is ListBoxEdit listBoxEdit)
			{
				// Copies the clicked suggestion into the name box and runs the full search on it
				// straight away.
				teVesselName.Text = (string)listBoxEdit.SelectedItem;

				Search(teVesselName.Text);
			}
		}

		private void GcGrid_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
		{
			// Runs whenever the focused row changes, including when the grid is refilled. With no
			// row, the cover panel hides the stale details.
			AisVessel vessel = gcGrid.GetFocusedRow() as AisVessel;

			if (vessel != default)
			{
				gVesselInfoCover.Visibility = Visibility.Hidden;
				var gmtConverter = new DatetimeGmtStringConverter();

				var offset = DateTimeOffset.Now.Offset;
				lbCallSign.SetValue(Label.ContentProperty, vessel.CallSign);
				lbVesselName.SetValue(Label.ContentProperty, vessel.VesselName);
				lbType.SetValue(Label.ContentProperty, vessel.TypeOfShip);
				lbFlag.SetValue(Label.ContentProperty, vessel.FlagName);
				lbMMSI.SetValue(Label.ContentProperty, vessel.MMSI);
				lbIMO.SetValue(Label.ContentProperty, vessel.IMONumber);
				lbDwt.SetValue(Label.ContentProperty, vessel.Dwt == null ? string.Empty : vessel.Dwt.Value.ToString());
				lbReceived.SetValue(Label.ContentProperty, gmtConverter.Convert(vessel.AISReceived, null, null, null)?.ToString());
				lbPosition.SetValue(Label.ContentProperty, Utility.ConvertDecimalToLatitude(vessel.AISLatitude, vessel.AISLongitude, offset.Hours));
				lbSpeed.SetValue(Label.ContentProperty, vessel.AISSpeed);
				lbCaptionEta.SetValue(Label.ContentProperty, gmtConverter.Convert(vessel.AISETAEst_UTC, null, null, null)?.ToString());
				lbDestination.SetValue(Label.ContentProperty, vessel.AISDest);
				lbDraft.SetValue(Label.ContentProperty, vessel.AISDraught);
				lbStatus.SetValue(Label.ContentProperty, vessel.AisNavStatus);

				// Raised only for a non-null row, with the same defaultPorts each time.
				SelectedVesselChanged?.Invoke(vessel, defaultPorts);
			}
			else
			{
				gVesselInfoCover.Visibility = Visibility.Visible;
			}

			// Focus moves to the window and then back to the grid, so keyboard input continues in
			// the grid after the labels are updated.
			this.Focus();

			gcGrid.Focus();
		}

		private void BaseWindow_Closed(object sender, EventArgs e)
		{
			// CreateSubKey opens the key or creates it if it is missing. The finally block closes
			// it even if a write fails.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(AppRoot.RegistryPath);
			try
			{
				// Stored relative to the desktop origin from DesktopMetrics rather than as raw
				// screen coordinates.
				key.SetValue("AisSearchDialogLeft", this.Left - DesktopMetrics.Left(this));
				key.SetValue("AisSearchDialogTop", this.Top - DesktopMetrics.Top(this));
			}
			finally
			{
				if (key != default) key.Close();
			}
		}
	}
}
