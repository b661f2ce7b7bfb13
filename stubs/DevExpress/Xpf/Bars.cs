// Stand-in for DevExpress WPF bars (DevExpress.Xpf.Bars), written from the program's calls.
// Bar items keep their values and raise their events when the program's code does; no menus or
// toolbars are drawn.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
	public partial class ItemClickEventArgs : RoutedEventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link)
		{
			Item = item;
			Link = link;
		}

		public BarItem Item { get; }
		public BarItemLink Link { get; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	/// <summary>Base of the bar commands (buttons, check items, static items, sub menus).</summary>
	public abstract partial class BarItem : FrameworkContentElement
	{
		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(BarItem));
		public static readonly DependencyProperty HintProperty = DependencyProperty.Register(nameof(Hint), typeof(object), typeof(BarItem));
		public static readonly DependencyProperty GlyphTemplateProperty = DependencyProperty.Register(nameof(GlyphTemplate), typeof(DataTemplate), typeof(BarItem));

		public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
		public object Hint { get => GetValue(HintProperty); set => SetValue(HintProperty, value); }
		public DataTemplate GlyphTemplate { get => (DataTemplate)GetValue(GlyphTemplateProperty); set => SetValue(GlyphTemplateProperty, value); }

		public event ItemClickEventHandler ItemClick;

		/// <summary>Clicks the item: raises ItemClick.</summary>
		public virtual void PerformClick()
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, null));
		}
	}

	public partial class BarButtonItem : BarItem
	{
	}

	public partial class BarCheckItem : BarItem
	{
		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(BarCheckItem),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BarCheckItem)d).CheckedChanged?.Invoke(d, new ItemClickEventArgs((BarItem)d, null))));

		public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

		public event ItemClickEventHandler CheckedChanged;

		/// <summary>Clicks the item: toggles IsChecked, then raises ItemClick.</summary>
		public override void PerformClick()
		{
			IsChecked = IsChecked != true;
			base.PerformClick();
		}
	}

	public partial class BarStaticItem : BarItem
	{
		public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register(nameof(ContentTemplate), typeof(DataTemplate), typeof(BarStaticItem));

		public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
	}

	[ContentProperty(nameof(ItemLinks))]
	public partial class BarSubItem : BarItem
	{
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	[ContentProperty(nameof(ItemLinks))]
	public partial class BarLinkContainerItem : BarItem
	{
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	/// <summary>A reference to a bar item by its name.</summary>
	public partial class BarItemLink : FrameworkContentElement
	{
		public static readonly DependencyProperty BarItemNameProperty = DependencyProperty.Register(nameof(BarItemName), typeof(string), typeof(BarItemLink));

		public string BarItemName { get => (string)GetValue(BarItemNameProperty); set => SetValue(BarItemNameProperty, value); }
	}

	public partial class BarButtonItemLink : BarItemLink
	{
	}

	public partial class BarSubItemLink : BarItemLink
	{
	}

	public partial class BarLinkContainerItemLink : BarItemLink
	{
	}

	public partial class BarItemLinkCollection : ObservableCollection<BarItemLink>
	{
	}

	public partial class BarItemCollection : ObservableCollection<BarItem>
	{
	}

	public enum BarContainerType
	{
		None,
		Top,
		Bottom,
		Left,
		Right,
		Floating
	}

	public partial class BarDockInfo : DependencyObject
	{
		public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register(nameof(ContainerType), typeof(BarContainerType), typeof(BarDockInfo), new PropertyMetadata(BarContainerType.Top));

		public BarContainerType ContainerType { get => (BarContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
	}

	[ContentProperty(nameof(ItemLinks))]
	public partial class Bar : FrameworkContentElement
	{
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(Bar));
		public static readonly DependencyProperty IsMainMenuProperty = DependencyProperty.Register(nameof(IsMainMenu), typeof(bool), typeof(Bar), new PropertyMetadata(false));

		public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
		public bool IsMainMenu { get => (bool)GetValue(IsMainMenuProperty); set => SetValue(IsMainMenuProperty, value); }
		public BarDockInfo DockInfo { get; set; } = new BarDockInfo();
		public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
	}

	/// <summary>Holds the bar items and bars of a window part, around one content element.</summary>
	public partial class BarManager : ContentControl
	{
		public BarItemCollection Items { get; } = new BarItemCollection();
		public ObservableCollection<Bar> Bars { get; } = new ObservableCollection<Bar>();
	}

	/// <summary>A stand-alone toolbar holding bar items.</summary>
	[ContentProperty(nameof(Items))]
	public partial class ToolBarControl : Control
	{
		public static readonly DependencyProperty AllowCustomizationMenuProperty = DependencyProperty.Register(nameof(AllowCustomizationMenu), typeof(bool), typeof(ToolBarControl), new PropertyMetadata(true));
		public static readonly DependencyProperty ShowDragWidgetProperty = DependencyProperty.Register(nameof(ShowDragWidget), typeof(bool), typeof(ToolBarControl), new PropertyMetadata(true));

		public bool AllowCustomizationMenu { get => (bool)GetValue(AllowCustomizationMenuProperty); set => SetValue(AllowCustomizationMenuProperty, value); }
		public bool ShowDragWidget { get => (bool)GetValue(ShowDragWidgetProperty); set => SetValue(ShowDragWidgetProperty, value); }
		public BarItemCollection Items { get; } = new BarItemCollection();
	}
}
