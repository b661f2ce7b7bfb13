/*
 * Code-behind for a grid of PortRotation rows. It follows the bound collection and each item's
 * property changes to move a status marker to the last row with an updated arrival or departure.
 * It colours cells as blocked or calculated, and sets each column's column-chooser visibility from
 * the focused row. It forwards the report-list button click while keeping grid focus. Refresh
 * steps focus through every row and restores it; it runs after a speed recalculation and after a
 * time-zone change.
 */
using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Types;
using System.Windows.Input;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
	/// <summary>
	/// Interaction logic for SimpleVoyageManagerPortControl.xaml
	/// </summary>
	public partial class SimpleVoyageManagerPortControl : UserControl
	{
		/// <summary>
		/// Pixel sizes that place the status marker: the top margin is 42 plus 21 per row, so a
		/// marker on visible row 3 sits 105 pixels down.
		/// </summary>
		const int HeaderHeight = 42;
		const int RowHeight = 21;
		/// <summary>
		/// Null whenever DataContext is not a SimpleVoyageManagerVM.
		/// </summary>
		SimpleVoyageManagerVM ViewModel => this.DataContext as SimpleVoyageManagerVM;
		/// <summary>
		/// Raised from BtnReportList_Click with the button's own sender and arguments.
		/// </summary>
		public event EventHandler ReportListClick;

		/// <summary>
		/// Both brushes are looked up once, when the control is constructed; FindResource throws if
		/// a key is missing.
		/// </summary>
		readonly Brush blockedBrush = (Brush)Application.Current.FindResource("NoSailingColumnColor");
		readonly Brush calculatedBrush = (Brush)Application.Current.FindResource("Prime600ColorBrush");

		#region Initialize
		public SimpleVoyageManagerPortControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Unsubscribes from the old collection and its items, then subscribes to the new ones.
		/// Removing before adding keeps each handler attached once, so a source that is set again
		/// causes no duplicate redraws.
		/// </summary>
		private void GPortSection_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
		{
			DrawStepStatusLine();

			if (e.OldItemsSource is ObservableCollection<PortRotation> oldPortRotations)
			{
				oldPortRotations.CollectionChanged -= OnCollectionChanged;

				foreach (PortRotation item in oldPortRotations)
					item.PropertyChanged -= OnItemPropertyChanged;
			}

			if (e.NewItemsSource is ObservableCollection<PortRotation> newPortRotations)
			{
				newPortRotations.CollectionChanged -= OnCollectionChanged;
				newPortRotations.CollectionChanged += OnCollectionChanged;

				foreach (PortRotation item in newPortRotations)
				{
					item.PropertyChanged -= OnItemPropertyChanged;
					item.PropertyChanged += OnItemPropertyChanged;
				}
			}
		}

		/// <summary>
		/// The change arguments are not used; every current item is resubscribed instead. The -= /
		/// += pair keeps each item at exactly one subscription.
		/// </summary>
		private void OnCollectionChanged(object s, NotifyCollectionChangedEventArgs a)
		{
			DrawStepStatusLine();

			if (s is ObservableCollection<PortRotation> prs)
			{
				foreach (PortRotation portRotation in prs)
				{
					portRotation.PropertyChanged -= OnItemPropertyChanged;
					portRotation.PropertyChanged += OnItemPropertyChanged;
				}
			}

			if (!IsLoaded)
				gPortSection.UpdateLayout();
		}

		private void OnItemPropertyChanged(object s, PropertyChangedEventArgs args)
		{
			// Only these two property names move the marker; other item changes are ignored.
			if (args.PropertyName == "WatchedPropertyA" || args.PropertyName == "WatchedPropertyB")
				DrawStepStatusLine();
		}
		/// <summary>
		/// The marker follows the last row with data, and a departure update takes priority over an
		/// arrival update. The filter in GetLastPortHasData guarantees one of the two flags is set,
		/// so one branch always runs when last is found.
		/// </summary>
		private void DrawStepStatusLine()
		{
			PortRotation last = GetLastPortHasData();

			if (last != null)
			{
				int shift = gPortSection.VisibleItems.IndexOf(last);
				gStepStatus.Margin = new Thickness(11, HeaderHeight + shift * RowHeight, 11, 11);

				if (last.IsDepartureUpdated)
				{
					gArrivalUpdated.Visibility = Visibility.Hidden;
					gDepartureUpdated.Visibility = Visibility.Visible;
				}
				else if (last.IsArrivalUpdated)
				{
					gArrivalUpdated.Visibility = Visibility.Visible;
					gDepartureUpdated.Visibility = Visibility.Hidden;
				}
			}
			else
			{
				gArrivalUpdated.Visibility = Visibility.Hidden;
				gDepartureUpdated.Visibility = Visibility.Hidden;
			}
		}
		/// <summary>
		/// Returns null when ItemsSource is not an ObservableCollection&lt;PortRotation&gt; or when
		/// no item has either update flag.
		/// </summary>
		private PortRotation GetLastPortHasData()
		{
			if (gPortSection.ItemsSource is ObservableCollection<PortRotation> portRotations)
				return portRotations.LastOrDefault(p => p.IsArrivalUpdated || p.IsDepartureUpdated);

			return null;
		}
		#endregion

		#region GPortSection event
		/// <summary>
		/// A port cell with no Port shows "Sailing" when the row before it has departed. Row 0 is
		/// skipped because it has no predecessor. Rows are read from ViewModel.Voyage.PortRotations
		/// by list-source index.
		/// </summary>
		private void GPortSection_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column == gcPort)
			{
				if (e.ListSourceRowIndex > 0)
				{
					IEnumerable<PortRotation> portRotations = ViewModel.Voyage.PortRotations;
					PortRotation before = portRotations.ElementAt(e.ListSourceRowIndex - 1);

					if (portRotations.ElementAt(e.ListSourceRowIndex).Port == null && before.IsDepartureUpdated)
						e.DisplayText = "Sailing";
				}
			}
		}
		private void GPortSection_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
		{
			ChangeColumnStatus();
		}
		private void GPortSection_CurrentColumnChanged(object sender, CurrentColumnChangedEventArgs e)
		{
			ChangeColumnStatus();
		}
		#endregion
		#region GRID
		/// <summary>
		/// Runs on every change of focused row or column. Each visible column appears in the column
		/// chooser only when it is not blocked for the focused row.
		/// </summary>
		private void ChangeColumnStatus()
		{
			if (ViewModel == null)
				return;

			foreach (GridColumn item in tvPortSection.VisibleColumns)
			{
				item.ShowInColumnChooser = !IsBlockedCell(item, tvPortSection.FocusedRowHandle);
			}
		}

		/// <summary>
		/// Only the report-list column can be blocked. It is blocked when the row above is a
		/// PortRotation that has not departed. For example, with row 2 focused and row 1 not
		/// departed, the cell is blocked; row 0 is never blocked.
		/// </summary>
		private bool IsBlockedCell(GridColumn column, int rowHandle)
		{
			if (column == gcReportList)
			{
				if ((rowHandle - 1 >= 0 ? gPortSection.GetRow(rowHandle - 1) : null) is PortRotation item)
				{
					return !item.IsDepartureUpdated;
				}
			}

			return false;
		}
		#endregion
		#region UI event
		/// <summary>
		/// Closes the active editor before running the action, then restores the previous column.
		/// It falls back to the port column if the previous column became blocked. The finally
		/// block re-lays out and refocuses the grid even if the action throws.
		/// </summary>
		private void RaiseGridButtonEventAndKeepFocus(Action action)
		{
			try
			{
				var curCol = (GridColumn)gPortSection.CurrentColumn;

				tvPortSection.DestroyEditor();
				action();

				gPortSection.CurrentColumn = IsBlockedCell(curCol, tvPortSection.FocusedRowHandle) ? gcPort : curCol;
			}
			finally
			{
				gPortSection.UpdateLayout();
				gPortSection.Focus();
			}
		}
		private void BtnReportList_Click(object sender, RoutedEventArgs e)
		{
			RaiseGridButtonEventAndKeepFocus(() => { ReportListClick?.Invoke(sender, e); });
		}
		#endregion
		#region Cell background setting
		private void TvPortSection_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
		{
			var item = gPortSection.GetRow(e.RowHandle) as PortRotation;

			if (item == null)
				return;

			int index = gPortSection.GetListSourceRowIndex(e.RowHandle);

			// Only the background is customised; other appearance properties keep their defaults.
			if (e.Property != TextBlock.BackgroundProperty)
				return;

			// Leaves the focused cell's default highlight while the grid has keyboard focus.
			if (e.CellSelectionState == SelectionState.Focused && !e.Handled && gPortSection.IsKeyboardFocusWithin)
				return;

			SetCellBackground(e, item, index);
		}
		/// <summary>
		/// Checks run in order: the index column is transparent, a blocked cell takes the blocked
		/// brush, and listed columns take the calculated brush when the row has a port. Handled is
		/// set in every case.
		/// </summary>
		private void SetCellBackground(CustomCellAppearanceEventArgs e, PortRotation item, int index)
		{
			bool IsCellBlocked = IsBlockedCell(e.Column as GridColumn, e.RowHandle);
			bool isValidPort = (gPortSection.GetCellValue(e.RowHandle, gcPort) as IPort) != null;

			if (e.Column == gcIndex)
			{
				// Status column 색 없음
				e.Result = Brushes.Transparent;
			}
			else if (IsCellBlocked)
			{
				// Empty 컬럼 처리
				e.Result = blockedBrush;
			}
			else if (e.Column == gcPort || e.Column == gcPortConsumptionOption)
			{
				if (isValidPort)
				{
					e.Result = calculatedBrush;
				}
			}
			else if (e.Column == gcDistance || e.Column == gcEcaDistance || gbSailingTime.Columns.Contains<ColumnBase>(e.Column))
			{
				if (isValidPort && HasReferencePort())
				{
					e.Result = calculatedBrush;
				}
			}
			else if (e.Column == gcArrival)
			{
				// Arrival counts as calculated when its activity is not set manually, or when a
				// departure reference port exists.
				if (isValidPort && (item is null || !item.IsManualActivitySetting || HasReferencePort()))
				{
					e.Result = calculatedBrush;
				}
			}
			else if (e.Column == gcDeparture)
			{
				if (isValidPort)
				{
					e.Result = calculatedBrush;
				}
			}

			e.Handled = true;

			// Uses the list-source index, not the row handle, to look up the reference port.
			bool HasReferencePort() => ViewModel?.Voyage?.GetDepartureReferencePort(index, true) != null;
		}
		#endregion
		#region Time setting
		private void ComboBox_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
		{
			SetFocus();
		}
		#endregion

		#region Public method
		/// <summary>
		/// Called when a combo popup closes. It focuses row 1 when the first port is already
		/// passed, otherwise row 0.
		/// </summary>
		public void SetFocus()
		{
			gPortSection.Focus();
			gPortSection.CurrentColumn = gcPort;

			var port = gPortSection.GetRow(0) as PortRotation;

			if (port != null)
				tvPortSection.FocusedRowHandle = port.IsPassed ? 1 : 0;
		}
		/// <summary>
		/// Focuses every visible row once, then restores the original row and column.
		/// </summary>
		public void Refresh()
		{
			var curCol = gPortSection.CurrentColumn;
			var rowHadle = tvPortSection.FocusedRowHandle;

			for (int i = 0; i < gPortSection.VisibleRowCount; i++)
			{
				tvPortSection.FocusedRowHandle = i;
			}
			tvPortSection.FocusedRowHandle = rowHadle;

			gPortSection.CurrentColumn = curCol;
			gPortSection.UpdateLayout();
		}
		#endregion

		private void GseInitialSpeed_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				cbTimeType.Focus();
			}
		}

		/// <summary>
		/// Runs after the binding has written the new initial speed to its source, so Calculate
		/// sees the new value.
		/// </summary>
		private void GseInitialSpeed_SourceUpdated(object sender, DataTransferEventArgs e)
		{
			ViewModel.Calculate();
			Refresh();
		}

		private void CbTimeType_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
		{
			// Forwards the change only when the combo has keyboard focus, so values set from code
			// are ignored, as are nulls.
			if (cbTimeType.IsKeyboardFocusWithin && e.NewValue != null)
				ViewModel?.ChangeTimeType((TimeUnitType)e.NewValue);
		}

		/// <summary>
		/// Port times are shown in the chosen time zone, so the grid is redrawn.
		/// </summary>
		private void TzcbTimeZone_TimeZoneChanged(object sender, EventArgs e)
		{
			Refresh();
		}
	}
}
