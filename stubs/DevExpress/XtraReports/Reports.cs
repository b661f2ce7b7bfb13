// Stand-in for DevExpress reports (DevExpress.XtraReports.UI, .Parameters) and the object data source
// (DevExpress.DataAccess.ObjectBinding), written from the program's report layouts and calls.
// The report is a plain tree of bands and controls that keep their values; FindControl searches
// that tree. CreateDocument walks the bands row by row over the data source: it sets the properties
// bound to a field ([Field] or [Field.Member]) and raises BeforePrint. Nothing is drawn, printed or
// previewed, and no other expression is evaluated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
	/// <summary>A collection with AddRange whose items learn their owner.</summary>
	public partial class XRCollection<T> : Collection<T> where T : class
	{
		private readonly Action<T> attach;

		internal XRCollection(Action<T> attach)
		{
			this.attach = attach;
		}

		public void AddRange(T[] items)
		{
			foreach (T item in items)
				Add(item);
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			attach?.Invoke(item);
		}
	}

	public partial class XRControlCollection : XRCollection<XRControl>
	{
		internal XRControlCollection(XRControl owner) : base(c => c.Parent = owner)
		{
		}
	}

	/// <summary>Which style values a control takes from its style (false: its own value wins).</summary>
	public partial class StylePriority
	{
		public bool UseBackColor { get; set; } = true;
		public bool UseBorderColor { get; set; } = true;
		public bool UseBorderWidth { get; set; } = true;
		public bool UseBorders { get; set; } = true;
		public bool UseFont { get; set; } = true;
		public bool UsePadding { get; set; } = true;
		public bool UseTextAlignment { get; set; } = true;
	}

	/// <summary>Binds a control property to an expression, evaluated on an event (e.g. BeforePrint).</summary>
	public partial class ExpressionBinding
	{
		public ExpressionBinding(string eventName, string propertyName, string expression)
		{
			EventName = eventName;
			PropertyName = propertyName;
			Expression = expression;
		}

		public string EventName { get; set; }
		public string PropertyName { get; set; }
		public string Expression { get; set; }
	}

	public partial class ExpressionBindingCollection : XRCollection<ExpressionBinding>
	{
		internal ExpressionBindingCollection() : base(null)
		{
		}
	}

	public enum ProcessHiddenCellMode
	{
		ResizeCellsEqually,
		ResizeCellsProportionally,
		StretchPreviousCell,
		StretchNextCell,
		LeaveEmptySpace,
		DecreaseTableWidth
	}

	public enum PageBreak
	{
		None,
		BeforeBand,
		AfterBand,
		BeforeBandExceptFirstEntry,
		AfterBandExceptLastEntry
	}

	/// <summary>Base of every report element: position, look, text and child controls.</summary>
	public partial class XRControl : Component
	{
		public XRControl()
		{
			Controls = new XRControlCollection(this);
		}

		public string Name { get; set; }
		public virtual string Text { get; set; } = string.Empty;
		public object Tag { get; set; }
		public string ToolTip { get; set; }
		public bool Visible { get; set; } = true;
		public BorderSide Borders { get; set; }
		public Color BackColor { get; set; } = Color.Empty;
		public Color BorderColor { get; set; } = Color.Black;
		public float BorderWidth { get; set; } = 1f;
		public Font Font { get; set; }
		public PaddingInfo Padding { get; set; }
		public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
		public string TextFormatString { get; set; }
		public StringTrimming TextTrimming { get; set; } = StringTrimming.None;
		public bool CanGrow { get; set; } = true;
		public bool Multiline { get; set; }
		public PointFloat LocationFloat { get; set; }
		public SizeF SizeF { get; set; }
		public virtual float HeightF { get => SizeF.Height; set => SizeF = new SizeF(SizeF.Width, value); }
		public StylePriority StylePriority { get; } = new StylePriority();
		public ExpressionBindingCollection ExpressionBindings { get; } = new ExpressionBindingCollection();
		public XRControlCollection Controls { get; }

		/// <summary>The element this control was added to.</summary>
		public XRControl Parent { get; internal set; }

		/// <summary>The report or detail report this control belongs to.</summary>
		public XtraReportBase Report
		{
			get
			{
				for (XRControl c = Parent; c != null; c = c.Parent)
				{
					if (c is XtraReportBase report)
						return report;
				}
				return this as XtraReportBase;
			}
		}

		public event CancelEventHandler BeforePrint;

		/// <summary>Child elements searched by FindControl.</summary>
		internal virtual IEnumerable<XRControl> Children => Controls;

		/// <summary>Sets the properties bound to a field of the row, raises BeforePrint and, unless cancelled or hidden, prints the children.</summary>
		internal void PrintControl(object row)
		{
			foreach (ExpressionBinding binding in ExpressionBindings.Where(b => b.EventName == "BeforePrint"))
			{
				object value = XtraReportBase.GetField(row, binding.Expression.Trim('[', ']'));
				GetType().GetProperty(binding.PropertyName)?.SetValue(this, binding.PropertyName == "Text" ? Convert.ToString(value) : value);
			}
			var e = new CancelEventArgs();
			BeforePrint?.Invoke(this, e);
			if (!e.Cancel && Visible)
				PrintChildren(row);
		}

		internal virtual void PrintChildren(object row)
		{
			foreach (XRControl child in Children)
				child.PrintControl(row);
		}

		/// <summary>Finds a control by name among this element's descendants.</summary>
		public XRControl FindControl(string name, bool ignoreCase)
		{
			StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			foreach (XRControl child in Children)
			{
				if (string.Equals(child.Name, name, comparison))
					return child;
				XRControl found = child.FindControl(name, ignoreCase);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public partial class XRLabel : XRControl
	{
	}

	public partial class XRPageInfo : XRLabel
	{
		public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
	}

	public partial class XRPictureBox : XRControl
	{
		public DevExpress.XtraPrinting.Drawing.ImageSource ImageSource { get; set; }
		public ImageAlignment ImageAlignment { get; set; }
		public ImageSizeMode Sizing { get; set; }
	}

	public partial class XRTableCell : XRLabel
	{
		public double Weight { get; set; } = 1d;
		public int RowSpan { get; set; } = 1;

		/// <summary>The cell's position in its row.</summary>
		public int Index => Parent is XRTableRow row ? row.Cells.IndexOf(this) : -1;

		/// <summary>The font the cell's text fits in; without text measuring this is the cell's font.</summary>
		public Font GetFitFont() => Font;
	}

	public partial class XRTableCellCollection : XRCollection<XRTableCell>
	{
		internal XRTableCellCollection(XRTableRow owner) : base(c => c.Parent = owner)
		{
		}
	}

	public partial class XRTableRow : XRControl
	{
		public XRTableRow()
		{
			Cells = new XRTableCellCollection(this);
		}

		public XRTableCellCollection Cells { get; }
		public double Weight { get; set; } = 1d;

		internal override IEnumerable<XRControl> Children => Cells.Concat(Controls);
	}

	public partial class XRTableRowCollection : XRCollection<XRTableRow>
	{
		internal XRTableRowCollection(XRTable owner) : base(r => r.Parent = owner)
		{
		}
	}

	public partial class XRTable : XRControl, ISupportInitialize
	{
		public XRTable()
		{
			Rows = new XRTableRowCollection(this);
		}

		public XRTableRowCollection Rows { get; }
		public ProcessHiddenCellMode ProcessHiddenCellMode { get; set; }

		internal override IEnumerable<XRControl> Children => Rows.Concat(Controls);

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	public partial class XRControlStyle
	{
		public string Name { get; set; }
		public PaddingInfo Padding { get; set; }
		public Font Font { get; set; }
		public TextAlignment TextAlignment { get; set; }
	}

	public partial class XRControlStyleSheet : Collection<XRControlStyle>
	{
		public void AddRange(XRControlStyle[] styles)
		{
			foreach (XRControlStyle style in styles)
				Add(style);
		}
	}

	/// <summary>Base of the report bands.</summary>
	public abstract partial class Band : XRControl
	{
		public override float HeightF { get; set; }
		public bool KeepTogether { get; set; }
	}

	public partial class TopMarginBand : Band
	{
	}

	public partial class BottomMarginBand : Band
	{
	}

	public partial class DetailBand : Band
	{
		public bool KeepTogetherWithDetailReports { get; set; }
	}

	public partial class GroupHeaderBand : Band
	{
		public bool RepeatEveryPage { get; set; }
	}

	public partial class ReportFooterBand : Band
	{
	}

	public partial class BandCollection : XRCollection<Band>
	{
		internal BandCollection(XtraReportBase owner) : base(b => b.Parent = owner)
		{
		}
	}

	/// <summary>A report or nested detail report: bands over a data source whose rows it walks.</summary>
	public abstract partial class XtraReportBase : Band
	{
		protected XtraReportBase()
		{
			Bands = new BandCollection(this);
		}

		public BandCollection Bands { get; }
		public object DataSource { get; set; }

		/// <summary>The field of each row of the data source whose list this report walks (none: the rows themselves).</summary>
		public string DataMember { get; set; }

		/// <summary>The index of the data row being printed (-1 when none).</summary>
		public int CurrentRowIndex { get; protected set; } = -1;

		internal override IEnumerable<XRControl> Children => Bands.Cast<XRControl>().Concat(Controls);

		/// <summary>The rows walked: the data source's list (an object as one row), or the lists its rows hold under DataMember; one empty row without data source.</summary>
		internal IList Rows
		{
			get
			{
				if (DataSource == null)
					return new object[] { null };
				IEnumerable<object> rows = ListOf(DataSource);
				return (string.IsNullOrEmpty(DataMember) ? rows : rows.SelectMany(row => ListOf(GetField(row, DataMember)))).ToList();
			}
		}

		private static IEnumerable<object> ListOf(object source)
		{
			if (source is ObjectDataSource objectSource)
				return ListOf(objectSource.DataSource);
			source = (source as IListSource)?.GetList() ?? source;
			return source is IEnumerable items && !(source is string) ? items.Cast<object>() : source == null ? new object[0] : new[] { source };
		}

		/// <summary>The value at a field path (Port.Name) of the row; null where a part is missing.</summary>
		internal static object GetField(object row, string path)
		{
			foreach (string name in path.Split('.'))
				row = row == null ? null : TypeDescriptor.GetProperties(row)[name]?.GetValue(row);
			return row;
		}

		/// <summary>Prints the bands for each row: the detail band and detail reports every row, the other bands with the first.</summary>
		internal override void PrintChildren(object row)
		{
			IList rows = Rows;
			for (CurrentRowIndex = 0; CurrentRowIndex < rows.Count; CurrentRowIndex++)
			{
				foreach (Band band in Bands)
				{
					if (CurrentRowIndex == 0 || band is DetailBand || band is DetailReportBand)
						band.PrintControl(rows[CurrentRowIndex]);
				}
			}
			CurrentRowIndex = -1;
		}

		/// <summary>The data row at CurrentRowIndex, or null.</summary>
		public object GetCurrentRow()
		{
			IList rows = Rows;
			return CurrentRowIndex >= 0 && CurrentRowIndex < rows.Count ? rows[CurrentRowIndex] : null;
		}

		/// <summary>A field of the current data row, or null.</summary>
		public object GetCurrentColumnValue(string columnName) => GetField(GetCurrentRow(), columnName);

		public T GetCurrentColumnValue<T>(string columnName) => GetCurrentColumnValue(columnName) is T value ? value : default(T);
	}

	public partial class DetailReportBand : XtraReportBase
	{
		public int Level { get; set; }
		public PageBreak PageBreak { get; set; }
	}

	/// <summary>A report document: page setup, parameters, styles and bands.</summary>
	public partial class XtraReport : XtraReportBase, ISupportInitialize
	{
		public bool Landscape { get; set; }
		public System.Drawing.Printing.Margins Margins { get; set; } = new System.Drawing.Printing.Margins(100, 100, 100, 100);
		public int PageWidth { get; set; } = 850;
		public int PageHeight { get; set; } = 1100;
		public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.Letter;
		public ParameterCollection Parameters { get; } = new ParameterCollection();
		public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
		public string Version { get; set; }

		public event EventHandler<ParametersRequestEventArgs> ParametersRequestSubmit;
		public event EventHandler<ParametersRequestEventArgs> ParametersRequestBeforeShow;

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}
}

namespace DevExpress.XtraReports.Parameters
{
	/// <summary>A named report parameter value.</summary>
	public partial class Parameter
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public Type Type { get; set; } = typeof(string);
		public object Value { get; set; }
		public string ValueInfo { get; set; }
		public bool AllowNull { get; set; }
		public bool Visible { get; set; } = true;
	}

	public partial class ParameterCollection : Collection<Parameter>
	{
		public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);

		public void AddRange(Parameter[] parameters)
		{
			foreach (Parameter parameter in parameters)
				Add(parameter);
		}
	}

	public partial class ParametersRequestEventArgs : EventArgs
	{
		public ParametersRequestEventArgs(Parameter[] parameters)
		{
			Parameters = parameters;
		}

		public Parameter[] Parameters { get; }
	}
}

namespace DevExpress.DataAccess.ObjectBinding
{
	/// <summary>A data source over a plain object or list.</summary>
	public partial class ObjectDataSource : Component
	{
		public string Name { get; set; }
		public object DataSource { get; set; }
	}
}
