// Stand-in for the DevExpress WPF ribbon (DevExpress.Xpf.Ribbon), written from the program's calls.
// Holds pages, groups and status bar items as plain collections; nothing is drawn.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Ribbon
{
	[ContentProperty(nameof(Items))]
	public partial class RibbonPageGroup : FrameworkContentElement
	{
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(RibbonPageGroup));

		public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
		public BarItemCollection Items { get; } = new BarItemCollection();
	}

	[ContentProperty(nameof(Groups))]
	public partial class RibbonPage : FrameworkContentElement
	{
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(RibbonPage));

		public object Caption { get => GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
		public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();
	}

	[ContentProperty(nameof(Pages))]
	public abstract partial class RibbonPageCategoryBase : FrameworkContentElement
	{
		public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();
	}

	public partial class RibbonDefaultPageCategory : RibbonPageCategoryBase
	{
	}

	public partial class RibbonPopupMenuShowingEventArgs : CancelEventArgs
	{
	}

	public delegate void RibbonPopupMenuShowingEventHandler(object sender, RibbonPopupMenuShowingEventArgs e);

	[ContentProperty(nameof(Categories))]
	public partial class RibbonControl : Control
	{
		public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new ObservableCollection<RibbonPageCategoryBase>();

		public event RibbonPopupMenuShowingEventHandler RibbonPopupMenuShowing;
	}

	public partial class RibbonStatusBarControl : Control
	{
		public BarItemCollection LeftItems { get; } = new BarItemCollection();
		public BarItemCollection RightItems { get; } = new BarItemCollection();
	}
}
