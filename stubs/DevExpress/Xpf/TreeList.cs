// Stand-in for the DevExpress WPF tree list (TreeListControl/TreeListView in DevExpress.Xpf.Grid),
// written from the program's calls. Nodes are plain objects; row handles count the nodes depth-first.
// No rendering, drag engine or in-place editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Grid
{
	public partial class TreeListNode
	{
		public TreeListNode()
		{
			Nodes = new TreeListNodeCollection(this);
		}

		public TreeListNode(object content) : this()
		{
			Content = content;
		}

		public object Content { get; set; }
		public TreeListNode ParentNode { get; internal set; }
		public TreeListNodeCollection Nodes { get; }
		public bool IsExpanded { get; set; }

		/// <summary>The node's row handle in its view, or InvalidRowHandle when it is in none.</summary>
		public int RowHandle => View?.GetRowHandle(this) ?? DataControlBase.InvalidRowHandle;

		internal TreeListView View => ParentNode != null ? ParentNode.View : ownerView;

		internal TreeListView ownerView;

		internal IEnumerable<TreeListNode> SelfAndDescendants()
		{
			yield return this;
			foreach (TreeListNode child in Nodes)
				foreach (TreeListNode node in child.SelfAndDescendants())
					yield return node;
		}
	}

	public partial class TreeListNodeCollection : Collection<TreeListNode>
	{
		private readonly TreeListNode owner;
		private readonly TreeListView ownerView;

		internal TreeListNodeCollection(TreeListNode owner)
		{
			this.owner = owner;
		}

		internal TreeListNodeCollection(TreeListView ownerView)
		{
			this.ownerView = ownerView;
		}

		protected override void InsertItem(int index, TreeListNode item)
		{
			base.InsertItem(index, item);
			item.ParentNode = owner;
			item.ownerView = ownerView;
		}
	}

	public partial class TreeListRowData : RowData
	{
		public TreeListNode Node { get; set; }
	}

	public partial class TreeListEditorEventArgs : RoutedEventArgs
	{
		public TreeListEditorEventArgs(TreeListNode node)
		{
			Node = node;
		}

		public TreeListNode Node { get; }
	}

	public delegate void TreeListEditorEventHandler(object sender, TreeListEditorEventArgs e);

	public partial class TreeListShowingEditorEventArgs : TreeListEditorEventArgs
	{
		public TreeListShowingEditorEventArgs(TreeListNode node) : base(node)
		{
		}

		public bool Cancel { get; set; }
	}

	public delegate void TreeListShowingEditorEventHandler(object sender, TreeListShowingEditorEventArgs e);

	public partial class TreeListSelectionChangedEventArgs : RoutedEventArgs
	{
		public TreeListSelectionChangedEventArgs(TreeListNode node)
		{
			Node = node;
		}

		public TreeListNode Node { get; }
	}

	public delegate void TreeListSelectionChangedEventHandler(object sender, TreeListSelectionChangedEventArgs e);

	public partial class TreeListControl : DataControlBase
	{
		public TreeListControl()
		{
			Columns = new TreeListColumnCollection(this);
			((System.Collections.Specialized.INotifyCollectionChanged)SelectedItems).CollectionChanged += (s, e) => SelectionChanged?.Invoke(this, new TreeListSelectionChangedEventArgs(null));
		}

		public TreeListColumnCollection Columns { get; }

		public int FocusedRowHandle
		{
			get => View?.FocusedRowHandle ?? DataControlBase.InvalidRowHandle;
			set
			{
				if (View != null)
					View.FocusedRowHandle = value;
			}
		}

		public event TreeListSelectionChangedEventHandler SelectionChanged;

		internal override IEnumerable<ColumnBase> ColumnsCore => Columns;

		internal override void AddColumn(ColumnBase column) => Columns.Add((TreeListColumn)column);

		internal override IList<object> Rows => View is TreeListView view && view.Nodes.Count > 0 ? view.AllNodes().Select(n => n.Content).ToList() : base.Rows;

		/// <summary>Reads the item source again; each item becomes a root node.</summary>
		public override void RefreshData()
		{
			base.RefreshData();
			if (ItemsSource != null && View is TreeListView view)
			{
				view.Nodes.Clear();
				foreach (object row in base.Rows)
					view.Nodes.Add(new TreeListNode(row));
			}
		}
	}

	public partial class TreeListView : DataViewBase
	{
		public static readonly DependencyProperty AllowDragDropProperty = DependencyProperty.Register(nameof(AllowDragDrop), typeof(bool), typeof(TreeListView), new PropertyMetadata(false));

		public TreeListView()
		{
			Nodes = new TreeListNodeCollection(this);
		}

		public bool AllowDragDrop { get => (bool)GetValue(AllowDragDropProperty); set => SetValue(AllowDragDropProperty, value); }

		/// <summary>The root nodes.</summary>
		public TreeListNodeCollection Nodes { get; }

		/// <summary>Bar items shown in a row cell's context menu.</summary>
		public BarItemCollection RowCellMenuCustomizations { get; } = new BarItemCollection();

		public TreeListNode FocusedNode => GetNodeByRowHandle(FocusedRowHandle);

		public event TreeListShowingEditorEventHandler ShowingEditor;
		public event TreeListEditorEventHandler HiddenEditor;
		public event DragRecordOverEventHandler DragRecordOver;
		public event DropRecordEventHandler DropRecord;
		public event StartRecordDragEventHandler StartRecordDrag;

		internal IEnumerable<TreeListNode> AllNodes() => Nodes.SelectMany(n => n.SelfAndDescendants());

		internal int GetRowHandle(TreeListNode node)
		{
			int index = 0;
			foreach (TreeListNode n in AllNodes())
			{
				if (n == node)
					return index;
				index++;
			}
			return DataControlBase.InvalidRowHandle;
		}

		public TreeListNode GetNodeByRowHandle(int rowHandle) => rowHandle < 0 ? null : AllNodes().Skip(rowHandle).FirstOrDefault();

		public TreeListNode GetNodeByContent(object content) => content == null ? null : AllNodes().FirstOrDefault(n => Equals(n.Content, content));

		/// <summary>The first node whose field (or "Content" for the node's content) equals the value.</summary>
		public TreeListNode FindNodeByFieldValue(string fieldName, object value)
			=> AllNodes().FirstOrDefault(n => Equals(fieldName == "Content" ? n.Content : FieldAccessor.Get(n.Content, fieldName), value));

		public void ExpandNode(int rowHandle)
		{
			TreeListNode node = GetNodeByRowHandle(rowHandle);
			for (; node != null; node = node.ParentNode)
				node.IsExpanded = true;
		}
	}
}

namespace DevExpress.Xpf.Grid.TreeList
{
	/// <summary>Chooses a row's node image.</summary>
	public abstract partial class TreeListNodeImageSelector
	{
		public abstract ImageSource Select(TreeListRowData rowData);
	}
}
