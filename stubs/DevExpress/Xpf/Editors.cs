// Stand-in for DevExpress WPF editors (DevExpress.Xpf.Editors), written from the program's calls.
// Plain WPF controls whose properties keep their values; no templates, popups or rendering.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
	public partial class EditValueChangedEventArgs : RoutedEventArgs
	{
		public EditValueChangedEventArgs(object oldValue, object newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public object OldValue { get; }
		public object NewValue { get; }
	}

	public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

	public partial class EditValueChangingEventArgs : RoutedEventArgs
	{
		public EditValueChangingEventArgs(object oldValue, object newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public object OldValue { get; }
		public object NewValue { get; }
		public bool IsCancel { get; set; }
	}

	public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

	public enum PopupCloseMode
	{
		Normal,
		Cancel
	}

	public partial class ClosePopupEventArgs : RoutedEventArgs
	{
		public ClosePopupEventArgs(PopupCloseMode closeMode, object editValue)
		{
			PopupCloseMode = closeMode;
			EditValue = editValue;
		}

		public PopupCloseMode PopupCloseMode { get; }
		public object EditValue { get; set; }
	}

	public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);

	/// <summary>Base of the editors: an EditValue that raises EditValueChanged when it changes.</summary>
	public partial class BaseEdit : Control
	{
		public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BaseEdit)d).ShowEditValue(e.OldValue, e.NewValue), CoerceEditValue));
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(BaseEdit), new PropertyMetadata(false));

		public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
		public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
		/// <summary>Type of the values the editor gives (the stand-in keeps it only).</summary>
		public Type EditValueType { get; set; }

		public event EditValueChangedEventHandler EditValueChanged;
		public event EditValueChangingEventHandler EditValueChanging;
		public event RoutedEventHandler EditorActivated;

		protected virtual void OnEditValueChanged(object oldValue, object newValue)
		{
			EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
		}

		/// <summary>True while a new EditValue is shown: text set then is its display, not typed text.</summary>
		protected bool IsShowingEditValue { get; private set; }

		private void ShowEditValue(object oldValue, object newValue)
		{
			bool wasShowing = IsShowingEditValue;
			IsShowingEditValue = true;
			try
			{
				OnEditValueChanged(oldValue, newValue);
			}
			finally
			{
				IsShowingEditValue = wasShowing;
			}
		}

		// An EditValueChanging handler may cancel the change; the old value then stays.
		private static object CoerceEditValue(DependencyObject d, object value)
		{
			var edit = (BaseEdit)d;
			object oldValue = edit.EditValue;
			if (edit.EditValueChanging == null || Equals(oldValue, value))
				return value;
			var args = new EditValueChangingEventArgs(oldValue, value);
			edit.EditValueChanging(edit, args);
			return args.IsCancel ? oldValue : value;
		}
	}

	public partial class TextEditBase : BaseEdit
	{
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextEditBase),
			new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEditBase)d).OnTextChanged((string)e.NewValue)));
		public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register(nameof(TextWrapping), typeof(TextWrapping), typeof(TextEditBase), new PropertyMetadata(TextWrapping.NoWrap));

		public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
		public TextWrapping TextWrapping { get => (TextWrapping)GetValue(TextWrappingProperty); set => SetValue(TextWrappingProperty, value); }

		// Text shows EditValue (an editor may show it in its own format); typed text becomes the new EditValue.
		protected override void OnEditValueChanged(object oldValue, object newValue)
		{
			Text = newValue?.ToString() ?? string.Empty;
			base.OnEditValueChanged(oldValue, newValue);
		}

		private void OnTextChanged(string text)
		{
			if (!IsShowingEditValue && (EditValue?.ToString() ?? string.Empty) != (text ?? string.Empty))
				EditValue = text;
		}
	}

	public partial class TextEdit : TextEditBase
	{
		/// <summary>Passes a key to the editor's own key handling; the stand-in has none.</summary>
		public virtual void HandlePreviewKeyDown(KeyEventArgs e)
		{
		}
	}

	public partial class SpinEdit : TextEdit
	{
	}

	public partial class PasswordBoxEdit : TextEdit
	{
	}

	/// <summary>A button shown in a ButtonEdit.</summary>
	public partial class ButtonInfo : FrameworkContentElement
	{
		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(ButtonInfo));

		public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

		public event RoutedEventHandler Click;
	}

	public partial class ButtonInfoCollection : ObservableCollection<ButtonInfo>
	{
	}

	[ContentProperty(nameof(Buttons))]
	public partial class ButtonEdit : TextEdit
	{
		public static readonly DependencyProperty AllowDefaultButtonProperty = DependencyProperty.Register(nameof(AllowDefaultButton), typeof(bool?), typeof(ButtonEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register(nameof(ShowText), typeof(bool), typeof(ButtonEdit), new PropertyMetadata(true));

		public bool? AllowDefaultButton { get => (bool?)GetValue(AllowDefaultButtonProperty); set => SetValue(AllowDefaultButtonProperty, value); }
		public bool ShowText { get => (bool)GetValue(ShowTextProperty); set => SetValue(ShowTextProperty, value); }
		public ButtonInfoCollection Buttons { get; } = new ButtonInfoCollection();

		public event RoutedEventHandler DefaultButtonClick;

		// The buttons are logical children of the editor: they take its DataContext and names.
		public ButtonEdit()
		{
			Buttons.CollectionChanged += (s, e) =>
			{
				foreach (ButtonInfo button in e.OldItems ?? new ButtonInfo[0])
					RemoveLogicalChild(button);
				foreach (ButtonInfo button in e.NewItems ?? new ButtonInfo[0])
					AddLogicalChild(button);
			};
		}
	}

	public partial class PopupBaseEdit : ButtonEdit
	{
		public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(PopupBaseEdit),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((PopupBaseEdit)d).OnIsPopupOpenChanged((bool)e.NewValue)));

		public bool IsPopupOpen { get => (bool)GetValue(IsPopupOpenProperty); set => SetValue(IsPopupOpenProperty, value); }

		public event ClosePopupEventHandler PopupClosed;

		public void ShowPopup() => IsPopupOpen = true;

		public bool TryShowPopup()
		{
			if (IsReadOnly || !IsEnabled)
				return false;
			ShowPopup();
			return true;
		}

		private void OnIsPopupOpenChanged(bool isOpen)
		{
			if (!isOpen)
				PopupClosed?.Invoke(this, new ClosePopupEventArgs(PopupCloseMode.Normal, EditValue));
		}
	}

	public partial class LookUpEditBase : PopupBaseEdit
	{
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(LookUpEditBase));
		public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(nameof(DisplayMember), typeof(string), typeof(LookUpEditBase));
		public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(nameof(ValueMember), typeof(string), typeof(LookUpEditBase));
		public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(nameof(IsTextEditable), typeof(bool?), typeof(LookUpEditBase), new PropertyMetadata(null));

		public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
		public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
		public bool? IsTextEditable { get => (bool?)GetValue(IsTextEditableProperty); set => SetValue(IsTextEditableProperty, value); }
	}

	public partial class ComboBoxEdit : LookUpEditBase
	{
	}

	public partial class PopupColorEdit : PopupBaseEdit
	{
		public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(nameof(Color), typeof(Color), typeof(PopupColorEdit),
			new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((PopupColorEdit)d).ColorChanged?.Invoke(d, new RoutedEventArgs())));

		public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }

		public event RoutedEventHandler ColorChanged;
	}

	public partial class CheckEdit : BaseEdit
	{
		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(CheckEdit),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CheckEdit)d).OnIsCheckedChanged((bool?)e.NewValue)));
		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(CheckEdit));

		public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
		public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

		public event RoutedEventHandler Checked;
		public event RoutedEventHandler Unchecked;

		private void OnIsCheckedChanged(bool? isChecked)
		{
			EditValue = isChecked;
			if (isChecked == true)
				Checked?.Invoke(this, new RoutedEventArgs());
			else if (isChecked == false)
				Unchecked?.Invoke(this, new RoutedEventArgs());
		}
	}

	public partial class TrackBarEdit : BaseEdit
	{
	}

	public partial class ProgressBarEdit : BaseEdit
	{
	}

	public partial class ListBoxEditItem : ContentControl
	{
	}

	/// <summary>The items of a ListBoxEdit; changes between BeginUpdate and EndUpdate are announced once, at the end.</summary>
	public partial class ListBoxEditItemCollection : ObservableCollection<object>
	{
		private int updateLocks;

		public void BeginUpdate() => updateLocks++;

		public void EndUpdate()
		{
			if (updateLocks > 0 && --updateLocks == 0)
				OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
		}

		protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (updateLocks == 0)
				base.OnCollectionChanged(e);
		}
	}

	[ContentProperty(nameof(Items))]
	public partial class ListBoxEdit : BaseEdit
	{
		public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(nameof(SelectedIndex), typeof(int), typeof(ListBoxEdit),
			new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(ListBoxEdit));

		public ListBoxEditItemCollection Items { get; } = new ListBoxEditItemCollection();
		public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

		/// <summary>The item at SelectedIndex (from ItemsSource when set, else Items).</summary>
		public object SelectedItem
		{
			get
			{
				IList list = ItemsSource as IList ?? Items;
				return SelectedIndex >= 0 && SelectedIndex < list.Count ? list[SelectedIndex] : null;
			}
			set
			{
				IList list = ItemsSource as IList ?? Items;
				SelectedIndex = list.IndexOf(value);
			}
		}

		public void UnSelectAll() => SelectedIndex = -1;
	}
}

namespace DevExpress.Xpf.Editors.Settings
{
	/// <summary>Editor settings a grid column uses for its cells.</summary>
	public partial class BaseEditSettings : DependencyObject
	{
	}

	public partial class TextEditSettings : BaseEditSettings
	{
	}

	public partial class CheckEditSettings : BaseEditSettings
	{
	}

	public partial class ButtonEditSettings : TextEditSettings
	{
		public ButtonInfoCollection Buttons { get; } = new ButtonInfoCollection();
	}
}
