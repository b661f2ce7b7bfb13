// Stand-in for the DevExpress WPF data grid (DevExpress.Xpf.Grid), written from the program's calls.
// Keeps the item source, columns, focus and selection as plain state; rows are the items in source
// order (row handle = list index). No sorting, filtering, templates or rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
	public enum UnboundColumnType
	{
		Bound,
		Integer,
		Decimal,
		DateTime,
		String,
		Boolean,
		Object
	}

	public enum UnboundDataMode
	{
		Auto,
		AllRows,
		VisibleRows
	}

	public enum MultiSelectMode
	{
		None,
		Row,
		Cell,
		MultipleRow
	}

	public enum AutoGenerateColumnsMode
	{
		None,
		AddNew,
		KeepOld,
		RemoveOld
	}

	public enum SelectionState
	{
		None,
		Selected,
		Focused,
		FocusedAndSelected,
		Highlighted
	}

	public enum BestFitMode
	{
		Default,
		AllRows,
		VisibleRows,
		FullVisibleRows,
		Smart
	}

	public enum ScrollBarVisibility
	{
		Auto,
		Visible,
		Hidden,
		Disabled
	}

	/// <summary>Base of grid and tree-list columns.</summary>
	public partial class ColumnBase : FrameworkContentElement
	{
		public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register(nameof(FieldName), typeof(string), typeof(ColumnBase));
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(ColumnBase));
		public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(nameof(HeaderTemplate), typeof(DataTemplate), typeof(ColumnBase));
		public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register(nameof(CellTemplate), typeof(DataTemplate), typeof(ColumnBase));
		public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register(nameof(EditSettings), typeof(BaseEditSettings), typeof(ColumnBase));
		public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register(nameof(AllowEditing), typeof(DefaultBoolean), typeof(ColumnBase), new PropertyMetadata(DefaultBoolean.Default));
		public static readonly DependencyProperty AllowFocusProperty = DependencyProperty.Register(nameof(AllowFocus), typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));
		public static readonly DependencyProperty AllowSortingProperty = DependencyProperty.Register(nameof(AllowSorting), typeof(DefaultBoolean), typeof(ColumnBase), new PropertyMetadata(DefaultBoolean.Default));
		public static readonly DependencyProperty ShowInColumnChooserProperty = DependencyProperty.Register(nameof(ShowInColumnChooser), typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));
		public static readonly DependencyProperty UnboundTypeProperty = DependencyProperty.Register(nameof(UnboundType), typeof(UnboundColumnType), typeof(ColumnBase), new PropertyMetadata(UnboundColumnType.Bound));
		public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(nameof(Visible), typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));
		public static readonly DependencyProperty VisibleIndexProperty = DependencyProperty.Register(nameof(VisibleIndex), typeof(int), typeof(ColumnBase), new PropertyMetadata(-1));
		public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(nameof(Width), typeof(GridLength), typeof(ColumnBase), new PropertyMetadata(GridLength.Auto));
		public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register(nameof(MinWidth), typeof(double), typeof(ColumnBase), new PropertyMetadata(0d));
		public static readonly DependencyProperty HeaderValignProperty = DependencyProperty.Register(nameof(HeaderValign), typeof(object), typeof(ColumnBase));
		public static readonly DependencyProperty HorizontalHeaderContentAlignmentProperty = DependencyProperty.Register(nameof(HorizontalHeaderContentAlignment), typeof(HorizontalAlignment), typeof(ColumnBase), new PropertyMetadata(HorizontalAlignment.Left));

		public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
		public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
		public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
		public DataTemplate CellTemplate { get => (DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }
		public BaseEditSettings EditSettings { get => (BaseEditSettings)GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
		public DefaultBoolean AllowEditing { get => (DefaultBoolean)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }
		public bool AllowFocus { get => (bool)GetValue(AllowFocusProperty); set => SetValue(AllowFocusProperty, value); }
		public DefaultBoolean AllowSorting { get => (DefaultBoolean)GetValue(AllowSortingProperty); set => SetValue(AllowSortingProperty, value); }
		public bool ShowInColumnChooser { get => (bool)GetValue(ShowInColumnChooserProperty); set => SetValue(ShowInColumnChooserProperty, value); }
		public UnboundColumnType UnboundType { get => (UnboundColumnType)GetValue(UnboundTypeProperty); set => SetValue(UnboundTypeProperty, value); }
		public bool Visible { get => (bool)GetValue(VisibleProperty); set => SetValue(VisibleProperty, value); }
		public int VisibleIndex { get => (int)GetValue(VisibleIndexProperty); set => SetValue(VisibleIndexProperty, value); }
		public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
		public double MinWidth { get => (double)GetValue(MinWidthProperty); set => SetValue(MinWidthProperty, value); }
		public HorizontalAlignment HorizontalHeaderContentAlignment { get => (HorizontalAlignment)GetValue(HorizontalHeaderContentAlignmentProperty); set => SetValue(HorizontalHeaderContentAlignmentProperty, value); }

		/// <summary>An image shown in the column header (the program keeps its sort icon here).</summary>
		public object HeaderValign { get => GetValue(HeaderValignProperty); set => SetValue(HeaderValignProperty, value); }

		/// <summary>The view whose columns hold this one (set when the column is added to a control).</summary>
		public DataViewBase View => OwnerControl?.View;

		internal DataControlBase OwnerControl { get; set; }

		/// <summary>True for the last of the owner's visible columns.</summary>
		public bool IsLast
		{
			get
			{
				var columns = OwnerControl?.GetVisibleColumns();
				return columns != null && columns.Count > 0 && columns[columns.Count - 1] == this;
			}
		}
	}

	public partial class GridColumn : ColumnBase
	{
	}

	public partial class TreeListColumn : ColumnBase
	{
	}

	/// <summary>Columns of one control; each added column learns its owner.</summary>
	public partial class ColumnCollectionBase<T> : ObservableCollection<T> where T : ColumnBase
	{
		private readonly DataControlBase owner;

		internal ColumnCollectionBase(DataControlBase owner)
		{
			this.owner = owner;
		}

		public T this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			item.OwnerControl = owner;
		}
	}

	public partial class GridColumnCollection : ColumnCollectionBase<GridColumn>
	{
		internal GridColumnCollection(DataControlBase owner) : base(owner)
		{
		}
	}

	public partial class TreeListColumnCollection : ColumnCollectionBase<TreeListColumn>
	{
		internal TreeListColumnCollection(DataControlBase owner) : base(owner)
		{
		}
	}

	[ContentProperty(nameof(Columns))]
	public partial class GridControlBand : FrameworkContentElement
	{
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(GridControlBand));

		public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
		public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
	}

	/// <summary>Base of GridControl and TreeListControl: the item source, current item, selection and view.</summary>
	[ContentProperty(nameof(Children))]
	public abstract partial class DataControlBase : Control
	{
		public const int InvalidRowHandle = int.MinValue;
		public const int NewItemRowHandle = int.MinValue + 1;

		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase),
			new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(DataControlBase),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));
		public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(nameof(CurrentItem), typeof(object), typeof(DataControlBase),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).OnCurrentItemChanged(e.OldValue, e.NewValue)));
		public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(nameof(SelectionMode), typeof(MultiSelectMode), typeof(DataControlBase), new PropertyMetadata(MultiSelectMode.None));
		public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register(nameof(AutoGenerateColumns), typeof(AutoGenerateColumnsMode), typeof(DataControlBase), new PropertyMetadata(AutoGenerateColumnsMode.None));
		public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(nameof(View), typeof(DataViewBase), typeof(DataControlBase),
			new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));
		public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register(nameof(CurrentColumn), typeof(ColumnBase), typeof(DataControlBase),
			new PropertyMetadata(null, (d, e) => ((DataControlBase)d).CurrentColumnChanged?.Invoke(d, new CurrentColumnChangedEventArgs(d, (ColumnBase)e.OldValue, (ColumnBase)e.NewValue))));

		private readonly List<object> rows = new List<object>();
		private int updateLocks;

		public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
		public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
		public MultiSelectMode SelectionMode { get => (MultiSelectMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
		public AutoGenerateColumnsMode AutoGenerateColumns { get => (AutoGenerateColumnsMode)GetValue(AutoGenerateColumnsProperty); set => SetValue(AutoGenerateColumnsProperty, value); }
		public DataViewBase View { get => (DataViewBase)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }
		public ColumnBase CurrentColumn { get => (ColumnBase)GetValue(CurrentColumnProperty); set => SetValue(CurrentColumnProperty, value); }

		/// <summary>The selected rows (in selection order).</summary>
		public IList SelectedItems { get; } = new ObservableCollection<object>();

		public int VisibleRowCount => Rows.Count;

		public event CurrentItemChangedEventHandler CurrentItemChanged;
		public event SelectedItemChangedEventHandler SelectedItemChanged;
		public event ItemsSourceChangedEventHandler ItemsSourceChanged;
		public event CurrentColumnChangedEventHandler CurrentColumnChanged;

		internal abstract IEnumerable<ColumnBase> ColumnsCore { get; }

		internal abstract void AddColumn(ColumnBase column);

		/// <summary>XAML children: a view becomes View, columns go to the columns.</summary>
		public IList Children => new ChildRouter(this);

		private sealed class ChildRouter : System.Collections.ObjectModel.Collection<object>
		{
			private readonly DataControlBase owner;

			public ChildRouter(DataControlBase owner)
			{
				this.owner = owner;
			}

			protected override void InsertItem(int index, object item)
			{
				if (item is DataViewBase view)
					owner.View = view;
				else if (item is ColumnBase column)
					owner.AddColumn(column);
				else
					throw new ArgumentException("A view or a column is expected.", nameof(item));
			}
		}

		/// <summary>The rows in row-handle order.</summary>
		internal virtual IList<object> Rows => rows;

		internal List<ColumnBase> GetVisibleColumns() => ColumnsCore.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();

		internal bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count;

		public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? Rows[rowHandle] : null;

		public int GetRowHandleByListIndex(int listIndex) => IsValidRowHandle(listIndex) ? listIndex : InvalidRowHandle;

		public int GetRowVisibleIndexByHandle(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;

		public int GetListSourceRowIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;

		public object GetRowByListIndex(int listSourceRowIndex) => GetRow(listSourceRowIndex);

		public int FindRow(object row) => row == null ? InvalidRowHandle : IndexOfRow(row);

		public int[] GetSelectedRowHandles() => SelectedItems.Cast<object>().Select(IndexOfRow).Where(IsValidRowHandle).ToArray();

		public void SelectItem(int rowHandle)
		{
			object row = GetRow(rowHandle);
			if (row != null && !SelectedItems.Contains(row))
				SelectedItems.Add(row);
		}

		public void UnselectItem(int rowHandle)
		{
			object row = GetRow(rowHandle);
			if (row != null)
				SelectedItems.Remove(row);
		}

		public void UnselectAll() => SelectedItems.Clear();

		/// <summary>Stops reading source changes until the matching EndDataUpdate.</summary>
		public void BeginDataUpdate() => updateLocks++;

		public void EndDataUpdate()
		{
			if (updateLocks > 0 && --updateLocks == 0)
				RefreshData();
		}

		/// <summary>Redraws one row; the stand-in draws nothing.</summary>
		public void RefreshRow(int rowHandle)
		{
		}

		/// <summary>Reads the item source again.</summary>
		public virtual void RefreshData()
		{
			rows.Clear();
			if (ItemsSource is IEnumerable items && !(ItemsSource is string))
				rows.AddRange(items.Cast<object>());
		}

		private int IndexOfRow(object row)
		{
			int index = Rows.IndexOf(row);
			return index >= 0 ? index : InvalidRowHandle;
		}

		private void OnItemsSourceChanged(object oldValue, object newValue)
		{
			if (oldValue is System.Collections.Specialized.INotifyCollectionChanged oldNotify)
				oldNotify.CollectionChanged -= OnSourceCollectionChanged;
			if (newValue is System.Collections.Specialized.INotifyCollectionChanged newNotify)
				newNotify.CollectionChanged += OnSourceCollectionChanged;
			RefreshData();
			SelectedItems.Clear();
			ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs(this, oldValue, newValue));
		}

		private void OnSourceCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (updateLocks == 0)
				RefreshData();
		}

		// The selected item follows the current (focused) item and the other way round.
		private void OnSelectedItemChanged(object oldValue, object newValue)
		{
			CurrentItem = newValue;
			SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(this, oldValue, newValue));
		}

		private void OnCurrentItemChanged(object oldValue, object newValue)
		{
			if (View != null)
				View.SetFocusedRowHandleSilently(newValue == null ? InvalidRowHandle : IndexOfRow(newValue));
			SelectedItem = newValue;
			CurrentItemChanged?.Invoke(this, new CurrentItemChangedEventArgs(this, oldValue, newValue));
		}

		// The view is a logical child of the control: it takes the control's DataContext and names.
		private void OnViewChanged(DataViewBase oldView, DataViewBase newView)
		{
			if (oldView != null)
			{
				oldView.DataControl = null;
				RemoveLogicalChild(oldView);
			}
			if (newView != null)
			{
				newView.DataControl = this;
				AddLogicalChild(newView);
			}
		}
	}

	public partial class GridControl : DataControlBase
	{
		public static readonly DependencyProperty UnboundAllValuesModeProperty = DependencyProperty.Register(nameof(UnboundAllValuesMode), typeof(UnboundDataMode), typeof(GridControl), new PropertyMetadata(UnboundDataMode.Auto));

		public GridControl()
		{
			Columns = new GridColumnCollection(this);
			Bands.CollectionChanged += (s, e) =>
			{
				foreach (GridControlBand band in e.NewItems ?? new GridControlBand[0])
					foreach (GridColumn column in band.Columns)
						column.OwnerControl = this;
			};
		}

		public GridColumnCollection Columns { get; }
		public ObservableCollection<GridControlBand> Bands { get; } = new ObservableCollection<GridControlBand>();
		public UnboundDataMode UnboundAllValuesMode { get => (UnboundDataMode)GetValue(UnboundAllValuesModeProperty); set => SetValue(UnboundAllValuesModeProperty, value); }

		/// <summary>The rows in display order.</summary>
		public IList VisibleItems => Rows.ToList();

		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event GridColumnDataEventHandler CustomUnboundColumnData;
		public event RowFilterEventHandler CustomRowFilter;

		internal override IEnumerable<ColumnBase> ColumnsCore => Columns.Cast<ColumnBase>().Concat(Bands.SelectMany(b => b.Columns));

		internal override void AddColumn(ColumnBase column) => Columns.Add((GridColumn)column);

		public override void RefreshData()
		{
			base.RefreshData();
			if (CustomRowFilter == null)
				return;
			// Rows the handler hides are dropped from the visible rows.
			for (int i = Rows.Count - 1; i >= 0; i--)
			{
				var args = new RowFilterEventArgs(i);
				CustomRowFilter(this, args);
				if (args.Handled && !args.Visible)
					Rows.RemoveAt(i);
			}
		}

		public object GetFocusedRow() => View == null ? CurrentItem : GetRow(View.FocusedRowHandle);

		public object GetFocusedRowCellValue(ColumnBase column) => GetCellValue(View?.FocusedRowHandle ?? InvalidRowHandle, column);

		public object GetFocusedRowCellValue(string fieldName) => GetCellValue(View?.FocusedRowHandle ?? InvalidRowHandle, fieldName);

		public void SetFocusedRowCellValue(ColumnBase column, object value) => SetCellValue(View?.FocusedRowHandle ?? InvalidRowHandle, column, value);

		public void SetFocusedRowCellValue(string fieldName, object value) => SetCellValue(View?.FocusedRowHandle ?? InvalidRowHandle, fieldName, value);

		public object GetCellValue(int rowHandle, string fieldName) => GetCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName });

		public object GetCellValue(int rowHandle, ColumnBase column)
		{
			object row = GetRow(rowHandle);
			if (row == null || column == null)
				return null;
			if (column.UnboundType != UnboundColumnType.Bound && CustomUnboundColumnData != null)
			{
				var args = new GridColumnDataEventArgs(this, column, rowHandle, true, null);
				CustomUnboundColumnData(this, args);
				return args.Value;
			}
			return FieldAccessor.Get(row, column.FieldName);
		}

		public void SetCellValue(int rowHandle, string fieldName, object value) => SetCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName }, value);

		public void SetCellValue(int rowHandle, ColumnBase column, object value)
		{
			object row = GetRow(rowHandle);
			if (row == null || column == null)
				return;
			if (column.UnboundType != UnboundColumnType.Bound && CustomUnboundColumnData != null)
				CustomUnboundColumnData(this, new GridColumnDataEventArgs(this, column, rowHandle, false, value));
			else
				FieldAccessor.Set(row, column.FieldName, value);
		}

		/// <summary>Writes each column's field name, visible index, visibility and width, one per line.</summary>
		public void SaveLayoutToStream(Stream stream)
		{
			var writer = new StreamWriter(stream);
			foreach (GridColumn column in Columns)
				writer.WriteLine(string.Join("\t", column.FieldName, column.VisibleIndex, column.Visible, column.Width.IsAbsolute ? column.Width.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : ""));
			writer.Flush();
		}

		/// <summary>Saves the layout (as SaveLayoutToStream) under the current user's registry key at path.</summary>
		public void SaveLayoutToRegistry(string path)
		{
			using (var stream = new MemoryStream())
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path))
			{
				SaveLayoutToStream(stream);
				key?.SetValue("Layout", System.Text.Encoding.UTF8.GetString(stream.ToArray()));
			}
		}

		/// <summary>Restores a layout saved by SaveLayoutToRegistry; nothing happens when none was saved.</summary>
		public void RestoreLayoutFromRegistry(string path)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path))
			{
				if (key?.GetValue("Layout") is string layout)
				{
					using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(layout)))
						RestoreLayoutFromStream(stream);
				}
			}
		}

		/// <summary>Reads back what SaveLayoutToStream wrote; unknown columns are skipped.</summary>
		public void RestoreLayoutFromStream(Stream stream)
		{
			var reader = new StreamReader(stream);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string[] parts = line.Split('\t');
				GridColumn column = parts.Length == 4 ? Columns[parts[0]] : null;
				if (column == null)
					continue;
				if (int.TryParse(parts[1], out int visibleIndex))
					column.VisibleIndex = visibleIndex;
				if (bool.TryParse(parts[2], out bool visible))
					column.Visible = visible;
				if (double.TryParse(parts[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double width))
					column.Width = new GridLength(width);
			}
		}
	}

	/// <summary>Reads and writes a row's property by name.</summary>
	internal static class FieldAccessor
	{
		public static object Get(object row, string fieldName)
		{
			if (row == null || string.IsNullOrEmpty(fieldName))
				return null;
			PropertyDescriptor property = TypeDescriptor.GetProperties(row)[fieldName];
			return property?.GetValue(row);
		}

		public static void Set(object row, string fieldName, object value)
		{
			if (row == null || string.IsNullOrEmpty(fieldName))
				return;
			PropertyDescriptor property = TypeDescriptor.GetProperties(row)[fieldName];
			if (property != null && !property.IsReadOnly)
				property.SetValue(row, value);
		}
	}

	/// <summary>Base of the views: focus, editing and the owner control.</summary>
	public abstract partial class DataViewBase : Control
	{
		public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register(nameof(FocusedRowHandle), typeof(int), typeof(DataViewBase),
			new FrameworkPropertyMetadata(DataControlBase.InvalidRowHandle, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataViewBase)d).OnFocusedRowHandleChanged((int)e.OldValue, (int)e.NewValue)));
		public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register(nameof(AllowEditing), typeof(bool), typeof(DataViewBase), new PropertyMetadata(true));

		private bool settingFocus;

		public int FocusedRowHandle { get => (int)GetValue(FocusedRowHandleProperty); set => SetValue(FocusedRowHandleProperty, value); }
		public bool AllowEditing { get => (bool)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }

		public DataControlBase DataControl { get; internal set; }

		/// <summary>The editor of the cell being edited (the stand-in never opens one).</summary>
		public BaseEdit ActiveEditor { get; protected set; }

		public IList<ColumnBase> VisibleColumns => DataControl?.GetVisibleColumns() ?? new List<ColumnBase>();

		public event RowDoubleClickEventHandler RowDoubleClick;
		public event FocusedRowHandleChangedEventHandler FocusedRowHandleChanged;

		public void MoveFirstRow() => FocusedRowHandle = DataControl != null && DataControl.VisibleRowCount > 0 ? 0 : DataControlBase.InvalidRowHandle;

		public void MoveLastRow() => FocusedRowHandle = DataControl != null && DataControl.VisibleRowCount > 0 ? DataControl.VisibleRowCount - 1 : DataControlBase.InvalidRowHandle;

		public void ScrollIntoView(int rowHandle)
		{
		}

		public void ShowEditor()
		{
		}

		/// <summary>True while a cell editor is open.</summary>
		public bool IsEditing => ActiveEditor != null;

		/// <summary>Closes the cell editor, keeping its value.</summary>
		public void CloseEditor()
		{
			ActiveEditor = null;
		}

		/// <summary>Closes the cell editor.</summary>
		public void HideEditor()
		{
			ActiveEditor = null;
		}

		internal void SetFocusedRowHandleSilently(int rowHandle)
		{
			settingFocus = true;
			try
			{
				FocusedRowHandle = rowHandle;
			}
			finally
			{
				settingFocus = false;
			}
		}

		protected virtual void OnFocusedRowHandleChanged(int oldHandle, int newHandle)
		{
			if (!settingFocus && DataControl != null)
				DataControl.CurrentItem = DataControl.GetRow(newHandle);
			FocusedRowHandleChanged?.Invoke(this, new FocusedRowHandleChangedEventArgs(this, newHandle));
		}
	}

	public partial class GridViewBase : DataViewBase
	{
		public static readonly DependencyProperty AllowColumnMovingProperty = DependencyProperty.Register(nameof(AllowColumnMoving), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
		public static readonly DependencyProperty AllowColumnFilteringProperty = DependencyProperty.Register(nameof(AllowColumnFiltering), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
		public static readonly DependencyProperty AllowCommitColumnFilterProperty = DependencyProperty.Register(nameof(AllowCommitColumnFilter), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
		public static readonly DependencyProperty AllowGroupingProperty = DependencyProperty.Register(nameof(AllowGrouping), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
		public static readonly DependencyProperty AllowSortingProperty = DependencyProperty.Register(nameof(AllowSorting), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
		public static readonly DependencyProperty AllowPerPixelScrollingProperty = DependencyProperty.Register(nameof(AllowPerPixelScrolling), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
		public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register(nameof(ShowGroupPanel), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
		public static readonly DependencyProperty ShowFixedTotalSummaryProperty = DependencyProperty.Register(nameof(ShowFixedTotalSummary), typeof(bool), typeof(GridViewBase), new PropertyMetadata(false));
		public static readonly DependencyProperty VerticalScrollbarVisibilityProperty = DependencyProperty.Register(nameof(VerticalScrollbarVisibility), typeof(ScrollBarVisibility), typeof(GridViewBase), new PropertyMetadata(ScrollBarVisibility.Auto));

		public bool AllowColumnMoving { get => (bool)GetValue(AllowColumnMovingProperty); set => SetValue(AllowColumnMovingProperty, value); }
		public bool AllowColumnFiltering { get => (bool)GetValue(AllowColumnFilteringProperty); set => SetValue(AllowColumnFilteringProperty, value); }
		public bool AllowCommitColumnFilter { get => (bool)GetValue(AllowCommitColumnFilterProperty); set => SetValue(AllowCommitColumnFilterProperty, value); }
		public bool AllowGrouping { get => (bool)GetValue(AllowGroupingProperty); set => SetValue(AllowGroupingProperty, value); }
		public bool AllowSorting { get => (bool)GetValue(AllowSortingProperty); set => SetValue(AllowSortingProperty, value); }
		public bool AllowPerPixelScrolling { get => (bool)GetValue(AllowPerPixelScrollingProperty); set => SetValue(AllowPerPixelScrollingProperty, value); }
		public bool ShowGroupPanel { get => (bool)GetValue(ShowGroupPanelProperty); set => SetValue(ShowGroupPanelProperty, value); }
		public bool ShowFixedTotalSummary { get => (bool)GetValue(ShowFixedTotalSummaryProperty); set => SetValue(ShowFixedTotalSummaryProperty, value); }
		public ScrollBarVisibility VerticalScrollbarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollbarVisibilityProperty); set => SetValue(VerticalScrollbarVisibilityProperty, value); }

		public new IList<GridColumn> VisibleColumns => base.VisibleColumns.OfType<GridColumn>().ToList();

		/// <summary>The grid this view shows.</summary>
		public GridControl Grid => DataControl as GridControl;

		public event ColumnHeaderClickEventHandler ColumnHeaderClick;
		public event CellValueChangedEventHandler CellValueChanged;
	}

	public partial class TableView : GridViewBase
	{
		public static readonly DependencyProperty AllowBestFitProperty = DependencyProperty.Register(nameof(AllowBestFit), typeof(bool), typeof(TableView), new PropertyMetadata(false));
		public static readonly DependencyProperty AllowColumnResizingProperty = DependencyProperty.Register(nameof(AllowColumnResizing), typeof(bool), typeof(TableView), new PropertyMetadata(true));
		public static readonly DependencyProperty AllowSortProperty = DependencyProperty.Register(nameof(AllowSort), typeof(bool), typeof(TableView), new PropertyMetadata(true));
		public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.Register(nameof(AutoWidth), typeof(bool), typeof(TableView), new PropertyMetadata(false));
		public static readonly DependencyProperty IndicatorWidthProperty = DependencyProperty.Register(nameof(IndicatorWidth), typeof(double), typeof(TableView), new PropertyMetadata(17d));
		public static readonly DependencyProperty ShowHorizontalLinesProperty = DependencyProperty.Register(nameof(ShowHorizontalLines), typeof(bool), typeof(TableView), new PropertyMetadata(true));
		public static readonly DependencyProperty ShowVerticalLinesProperty = DependencyProperty.Register(nameof(ShowVerticalLines), typeof(bool), typeof(TableView), new PropertyMetadata(true));
		public static readonly DependencyProperty BestFitModeProperty = DependencyProperty.Register(nameof(BestFitMode), typeof(BestFitMode), typeof(TableView), new PropertyMetadata(BestFitMode.Default));

		public bool AllowBestFit { get => (bool)GetValue(AllowBestFitProperty); set => SetValue(AllowBestFitProperty, value); }
		public bool AllowColumnResizing { get => (bool)GetValue(AllowColumnResizingProperty); set => SetValue(AllowColumnResizingProperty, value); }
		public bool AllowSort { get => (bool)GetValue(AllowSortProperty); set => SetValue(AllowSortProperty, value); }
		public bool AutoWidth { get => (bool)GetValue(AutoWidthProperty); set => SetValue(AutoWidthProperty, value); }
		public double IndicatorWidth { get => (double)GetValue(IndicatorWidthProperty); set => SetValue(IndicatorWidthProperty, value); }
		public bool ShowHorizontalLines { get => (bool)GetValue(ShowHorizontalLinesProperty); set => SetValue(ShowHorizontalLinesProperty, value); }
		public bool ShowVerticalLines { get => (bool)GetValue(ShowVerticalLinesProperty); set => SetValue(ShowVerticalLinesProperty, value); }
		public BestFitMode BestFitMode { get => (BestFitMode)GetValue(BestFitModeProperty); set => SetValue(BestFitModeProperty, value); }

		public event CustomCellAppearanceEventHandler CustomCellAppearance;
		public event CustomRowAppearanceEventHandler CustomRowAppearance;

		/// <summary>Focuses the given cell.</summary>
		public void SelectCell(int rowHandle, GridColumn column)
		{
			FocusedRowHandle = rowHandle;
			if (DataControl != null && column != null)
				DataControl.CurrentColumn = column;
		}

		/// <summary>Focuses the next visible cell (the first cell of the next row after the last column).</summary>
		public void MoveNextCell() => MoveCell(1);

		/// <summary>Focuses the previous visible cell (the last cell of the previous row before the first column).</summary>
		public void MovePrevCell() => MoveCell(-1);

		private void MoveCell(int step)
		{
			if (DataControl == null)
				return;
			IList<ColumnBase> columns = ((DataViewBase)this).VisibleColumns;
			if (columns.Count == 0)
				return;
			int index = columns.IndexOf(DataControl.CurrentColumn) + step;
			int row = FocusedRowHandle;
			if (index >= columns.Count)
			{
				if (!DataControl.IsValidRowHandle(row + 1))
					return;
				index = 0;
				row++;
			}
			else if (index < 0)
			{
				if (!DataControl.IsValidRowHandle(row - 1))
					return;
				index = columns.Count - 1;
				row--;
			}
			FocusedRowHandle = row;
			DataControl.CurrentColumn = columns[index];
		}

		/// <summary>Hit information for an element; the stand-in has no cell elements, so nothing is hit.</summary>
		public TableViewHitInfo CalcHitInfo(DependencyObject d) => new TableViewHitInfo(DataControlBase.InvalidRowHandle, null, false);
	}

	public partial class TableViewHitInfo
	{
		public TableViewHitInfo(int rowHandle, GridColumn column, bool inRowCell)
		{
			RowHandle = rowHandle;
			Column = column;
			InRowCell = inRowCell;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public bool InRowCell { get; }
	}
}
