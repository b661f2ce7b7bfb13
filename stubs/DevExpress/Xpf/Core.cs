// Stand-in for DevExpress WPF core controls (DevExpress.Xpf.Core), written from the program's calls.
// Plain WPF controls that keep their values; no theming or rendering engine.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
	/// <summary>A plain push button.</summary>
	public partial class SimpleButton : Button
	{
	}

	/// <summary>A tab host holding DXTabItem children.</summary>
	public partial class DXTabControl : ItemsControl
	{
		public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(nameof(SelectedIndex), typeof(int), typeof(DXTabControl),
			new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DXTabControl)d).OnSelectedIndexChanged((int)e.OldValue, (int)e.NewValue), CoerceSelectedIndex));
		public static readonly DependencyProperty ItemHeaderTemplateProperty = DependencyProperty.Register(nameof(ItemHeaderTemplate), typeof(DataTemplate), typeof(DXTabControl));

		public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
		public object SelectedItem => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null;
		public DataTemplate ItemHeaderTemplate { get => (DataTemplate)GetValue(ItemHeaderTemplateProperty); set => SetValue(ItemHeaderTemplateProperty, value); }

		public event TabControlSelectionChangingEventHandler SelectionChanging;
		public event TabControlSelectionChangedEventHandler SelectionChanged;

		// A SelectionChanging handler may cancel the change; the index then stays.
		private static object CoerceSelectedIndex(DependencyObject d, object value)
		{
			var control = (DXTabControl)d;
			int oldIndex = control.SelectedIndex;
			if ((int)value == oldIndex || control.SelectionChanging == null)
				return value;
			var args = new TabControlSelectionChangingEventArgs(oldIndex, (int)value);
			control.SelectionChanging(control, args);
			return args.Cancel ? oldIndex : value;
		}

		private void OnSelectedIndexChanged(int oldIndex, int newIndex)
		{
			object oldItem = oldIndex >= 0 && oldIndex < Items.Count ? Items[oldIndex] : null;
			SelectionChanged?.Invoke(this, new TabControlSelectionChangedEventArgs(oldIndex, newIndex, oldItem, SelectedItem));
		}

		protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
			if (SelectedIndex < 0 && Items.Count > 0)
				SelectedIndex = 0;
		}
	}

	public partial class DXTabItem : HeaderedContentControl
	{
	}

	public partial class TabControlSelectionChangedEventArgs : EventArgs
	{
		public TabControlSelectionChangedEventArgs(int oldSelectedIndex, int newSelectedIndex, object oldSelectedItem, object newSelectedItem)
		{
			OldSelectedIndex = oldSelectedIndex;
			NewSelectedIndex = newSelectedIndex;
			OldSelectedItem = oldSelectedItem;
			NewSelectedItem = newSelectedItem;
		}

		public int OldSelectedIndex { get; }
		public int NewSelectedIndex { get; }
		public object OldSelectedItem { get; }
		public object NewSelectedItem { get; }
	}

	public partial class TabControlSelectionChangingEventArgs : System.ComponentModel.CancelEventArgs
	{
		public TabControlSelectionChangingEventArgs(int oldSelectedIndex, int newSelectedIndex)
		{
			OldSelectedIndex = oldSelectedIndex;
			NewSelectedIndex = newSelectedIndex;
		}

		public int OldSelectedIndex { get; }
		public int NewSelectedIndex { get; }
	}

	public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);
	public delegate void TabControlSelectionChangingEventHandler(object sender, TabControlSelectionChangingEventArgs e);

	/// <summary>Hosts one child and a "busy" flag; no splash window is shown.</summary>
	public partial class LoadingDecorator : Decorator
	{
		public static readonly DependencyProperty IsSplashScreenShownProperty = DependencyProperty.Register(nameof(IsSplashScreenShown), typeof(bool?), typeof(LoadingDecorator), new PropertyMetadata(null));

		public bool? IsSplashScreenShown { get => (bool?)GetValue(IsSplashScreenShownProperty); set => SetValue(IsSplashScreenShownProperty, value); }
	}

	/// <summary>A named theme entry; nothing is loaded from the assembly name.</summary>
	public partial class Theme
	{
		public const string Office2016WhiteSEName = "Office2016WhiteSE";
		public static readonly Theme Office2016WhiteSE = new Theme(Office2016WhiteSEName, "Office 2016 White SE", "Office2016SE", null, null, null);
		private static readonly List<Theme> themes = new List<Theme> { Office2016WhiteSE };

		public Theme(string name, string fullName, string category, Uri smallGlyph, Uri largeGlyph, Uri svgGlyph)
		{
			Name = name;
			FullName = fullName;
		}

		public string Name { get; }
		public string FullName { get; }
		public string AssemblyName { get; set; }

		public static void RegisterTheme(Theme theme)
		{
			if (theme != null && !themes.Exists(t => t.Name == theme.Name))
				themes.Add(theme);
		}
	}

	public static partial class ApplicationThemeHelper
	{
		public static string ApplicationThemeName { get; set; }
	}

	/// <summary>{dx:DXImage Image=...}: gives a blank image.</summary>
	[MarkupExtensionReturnType(typeof(ImageSource))]
	public partial class DXImageExtension : MarkupExtension
	{
		public DXImageExtension()
		{
		}

		public DXImageExtension(string image)
		{
			Image = image;
		}

		public string Image { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider) => null;
	}

	public enum DropPosition
	{
		Before,
		After,
		Inside,
		Append
	}

	/// <summary>Where a dragged record is over or dropped: the position, the target record and its row.</summary>
	public abstract partial class RecordDropTargetEventArgs : RoutedEventArgs
	{
		protected RecordDropTargetEventArgs(DropPosition dropPosition, object targetRecord, int targetRowHandle)
		{
			DropPosition = dropPosition;
			TargetRecord = targetRecord;
			TargetRowHandle = targetRowHandle;
		}

		public DropPosition DropPosition { get; }
		public object TargetRecord { get; }
		public int TargetRowHandle { get; }
		public DragDropEffects Effects { get; set; } = DragDropEffects.Move;
	}

	public partial class DragRecordOverEventArgs : RecordDropTargetEventArgs
	{
		public DragRecordOverEventArgs(DropPosition dropPosition, object targetRecord, int targetRowHandle)
			: base(dropPosition, targetRecord, targetRowHandle)
		{
		}
	}

	public delegate void DragRecordOverEventHandler(object sender, DragRecordOverEventArgs e);

	public partial class DropRecordEventArgs : RecordDropTargetEventArgs
	{
		public DropRecordEventArgs(DropPosition dropPosition, object targetRecord, int targetRowHandle)
			: base(dropPosition, targetRecord, targetRowHandle)
		{
		}
	}

	public delegate void DropRecordEventHandler(object sender, DropRecordEventArgs e);

	public partial class StartRecordDragEventArgs : RoutedEventArgs
	{
		public bool AllowDrag { get; set; } = true;
	}

	public delegate void StartRecordDragEventHandler(object sender, StartRecordDragEventArgs e);

	public partial class DragInfoEventArgs : RoutedEventArgs
	{
		public string MultipleItemsDescription { get; set; }
		public bool ShowMultipleItemsDescriptionForSingleItem { get; set; }
	}

	/// <summary>Registers dependency properties (as DependencyProperty.Register).</summary>
	public static partial class DependencyPropertyManager
	{
		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
			=> DependencyProperty.Register(name, propertyType, ownerType, typeMetadata);
	}
}
