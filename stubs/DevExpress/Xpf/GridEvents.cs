// Stand-in for DevExpress WPF grid event arguments and cell helpers (DevExpress.Xpf.Grid), written
// from the program's calls. Plain data carriers; no rendering.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Grid
{
	public partial class CurrentItemChangedEventArgs : RoutedEventArgs
	{
		public CurrentItemChangedEventArgs(object source, object oldItem, object newItem) : base(null, source)
		{
			OldItem = oldItem;
			NewItem = newItem;
		}

		public object OldItem { get; }
		public object NewItem { get; }
	}

	public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

	public partial class SelectedItemChangedEventArgs : RoutedEventArgs
	{
		public SelectedItemChangedEventArgs(object source, object oldItem, object newItem) : base(null, source)
		{
			OldItem = oldItem;
			NewItem = newItem;
		}

		public object OldItem { get; }
		public object NewItem { get; }
	}

	public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);

	public partial class ItemsSourceChangedEventArgs : RoutedEventArgs
	{
		public ItemsSourceChangedEventArgs(object source, object oldItemsSource, object newItemsSource) : base(null, source)
		{
			OldItemsSource = oldItemsSource;
			NewItemsSource = newItemsSource;
		}

		public object OldItemsSource { get; }
		public object NewItemsSource { get; }
	}

	public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);

	public partial class CurrentColumnChangedEventArgs : RoutedEventArgs
	{
		public CurrentColumnChangedEventArgs(object source, ColumnBase oldColumn, ColumnBase newColumn) : base(null, source)
		{
			OldColumn = oldColumn;
			NewColumn = newColumn;
		}

		public ColumnBase OldColumn { get; }
		public ColumnBase NewColumn { get; }
	}

	public delegate void CurrentColumnChangedEventHandler(object sender, CurrentColumnChangedEventArgs e);

	public partial class FocusedRowHandleChangedEventArgs : RoutedEventArgs
	{
		public FocusedRowHandleChangedEventArgs(object source, int rowHandle) : base(null, source)
		{
			RowHandle = rowHandle;
		}

		public int RowHandle { get; }
	}

	public delegate void FocusedRowHandleChangedEventHandler(object sender, FocusedRowHandleChangedEventArgs e);

	public partial class RowDoubleClickEventArgs : RoutedEventArgs
	{
		public RowDoubleClickEventArgs(int rowHandle)
		{
			RowHandle = rowHandle;
		}

		public int RowHandle { get; }
	}

	public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

	public partial class CellValueChangedEventArgs : RoutedEventArgs
	{
		public CellValueChangedEventArgs(int rowHandle, ColumnBase column, object value, object oldValue)
		{
			RowHandle = rowHandle;
			Column = column;
			Value = value;
			OldValue = oldValue;
		}

		public int RowHandle { get; }
		public ColumnBase Column { get; }
		public object Value { get; }
		public object OldValue { get; }
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public partial class ColumnHeaderClickEventArgs : RoutedEventArgs
	{
		public ColumnHeaderClickEventArgs(ColumnBase column)
		{
			Column = column;
		}

		public ColumnBase Column { get; }
		public bool AllowSorting { get; set; } = true;
	}

	public delegate void ColumnHeaderClickEventHandler(object sender, ColumnHeaderClickEventArgs e);

	/// <summary>Asks for a cell's value of a property (Property), e.g. its background; Result holds the answer.</summary>
	public partial class CustomCellAppearanceEventArgs : RoutedEventArgs
	{
		public CustomCellAppearanceEventArgs(int rowHandle, ColumnBase column, DependencyProperty property, object originalValue, SelectionState cellSelectionState, SelectionState rowSelectionState)
		{
			RowHandle = rowHandle;
			Column = column;
			Property = property;
			Result = originalValue;
			CellSelectionState = cellSelectionState;
			RowSelectionState = rowSelectionState;
		}

		public int RowHandle { get; }
		public ColumnBase Column { get; }
		public DependencyProperty Property { get; }
		public object Result { get; set; }
		public SelectionState CellSelectionState { get; }
		public SelectionState RowSelectionState { get; }
		public SelectionState SelectionState => CellSelectionState;

		/// <summary>The result when it is a brush.</summary>
		public Brush Background { get => Result as Brush; set => Result = value; }
	}

	public delegate void CustomCellAppearanceEventHandler(object sender, CustomCellAppearanceEventArgs e);

	public partial class CustomRowAppearanceEventArgs : RoutedEventArgs
	{
		public CustomRowAppearanceEventArgs(int rowHandle, DependencyProperty property, object originalValue)
		{
			RowHandle = rowHandle;
			Property = property;
			Result = originalValue;
		}

		public int RowHandle { get; }
		public DependencyProperty Property { get; }
		public object Result { get; set; }
	}

	public delegate void CustomRowAppearanceEventHandler(object sender, CustomRowAppearanceEventArgs e);

	public partial class CustomColumnDisplayTextEventArgs : EventArgs
	{
		public CustomColumnDisplayTextEventArgs(ColumnBase column, int rowHandle, object value, string displayText)
		{
			Column = column;
			RowHandle = rowHandle;
			ListSourceRowIndex = rowHandle;
			Value = value;
			DisplayText = displayText;
		}

		public ColumnBase Column { get; }
		public int RowHandle { get; }
		public int ListSourceRowIndex { get; }
		public object Value { get; }
		public string DisplayText { get; set; }
	}

	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

	/// <summary>Gets (IsGetData) or sets an unbound column's value for one source row.</summary>
	public partial class GridColumnDataEventArgs : EventArgs
	{
		private readonly GridControl source;

		public GridColumnDataEventArgs(GridControl source, ColumnBase column, int listSourceRowIndex, bool isGetData, object value)
		{
			this.source = source;
			Column = column;
			ListSourceRowIndex = listSourceRowIndex;
			IsGetData = isGetData;
			Value = value;
		}

		public ColumnBase Column { get; }
		public int ListSourceRowIndex { get; }
		public bool IsGetData { get; }
		public object Value { get; set; }

		/// <summary>Reads another field of the same source row.</summary>
		public object GetListSourceFieldValue(string fieldName) => FieldAccessor.Get(source?.GetRowByListIndex(ListSourceRowIndex), fieldName);
	}

	public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);

	public partial class RowFilterEventArgs : EventArgs
	{
		public RowFilterEventArgs(int listSourceRowIndex)
		{
			ListSourceRowIndex = listSourceRowIndex;
		}

		public int ListSourceRowIndex { get; }
		public bool Visible { get; set; } = true;
		public bool Handled { get; set; }
	}

	public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

	/// <summary>A row handle wrapper as exposed by row data.</summary>
	public partial class RowHandle
	{
		public RowHandle(int value)
		{
			Value = value;
		}

		public int Value { get; }
	}

	/// <summary>The data of one shown row.</summary>
	public partial class RowData : FrameworkContentElement
	{
		public RowHandle RowHandle { get; set; }
		public object Row { get; set; }
	}

	public partial class GridCellData : FrameworkContentElement
	{
		public RowData RowData { get; set; }
		public ColumnBase Column { get; set; }
		public object Value { get; set; }
	}

	public partial class EditGridCellData : GridCellData
	{
	}

	/// <summary>The element that shows one cell.</summary>
	public partial class LightweightCellEditor : ContentControl
	{
		public RowData RowData { get; set; }
	}
}
