using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Option;

namespace Jaldevo.App.Controls
{
	/// <summary>
	/// A drop-down panel that edits the navigation formula of a voyage: <see cref="Show(bool?, NavigationFormula?)"/>
	/// opens it, OK or Cancel closes it and raises <see cref="Closed"/> with <see cref="Result"/> set.
	/// The simple voyage manager uses it for the formula's availability and its speed-curve standard.
	/// </summary>
	public partial class NavigationFormulaControl : UserControl
	{
		private readonly Popup popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };
		private readonly CheckBox useBox = new CheckBox { Content = "Use navigation formula", Margin = new Thickness(0, 0, 0, 6) };
		private readonly ComboBox formulaBox = new ComboBox { ItemsSource = Enum.GetValues(typeof(NavigationFormula)).Cast<NavigationFormula>().ToList(), MinWidth = 160 };
		private readonly TextBox curveBox = new TextBox { MinWidth = 160 };
		private bool curveMode;
		private bool closing;

		public NavigationFormulaControl()
		{
			var ok = new Button { Content = "OK", MinWidth = 64, IsDefault = true, Margin = new Thickness(0, 0, 6, 0) };
			var cancel = new Button { Content = "Cancel", MinWidth = 64, IsCancel = true };
			ok.Click += (s, e) =>
			{
				if (Accept())
					Close(true);
			};
			cancel.Click += (s, e) => Close(false);
			var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
			buttons.Children.Add(ok);
			buttons.Children.Add(cancel);
			var panel = new StackPanel { Margin = new Thickness(8) };
			panel.Children.Add(useBox);
			panel.Children.Add(formulaBox);
			panel.Children.Add(curveBox);
			panel.Children.Add(buttons);
			popup.Child = new Border { Child = panel, Background = SystemColors.WindowBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1) };
			popup.PlacementTarget = this;
			popup.Closed += (s, e) => Close(null);
			formulaBox.SetBinding(IsEnabledProperty, new Binding(nameof(CheckBox.IsChecked)) { Source = useBox });
			curveBox.SetBinding(IsEnabledProperty, new Binding(nameof(CheckBox.IsChecked)) { Source = useBox });
			Content = popup;
		}

		/// <summary>Raised when the panel closes.</summary>
		public event EventHandler Closed;

		/// <summary>True when closed with OK, false with Cancel, null when dismissed.</summary>
		public bool? Result { get; private set; }

		/// <summary>Same as <see cref="Result"/>.</summary>
		public bool? DialogResult => Result;

		public bool? UseNavigationFormula { get; private set; }

		public NavigationFormula? NavigationFormula { get; private set; }

		/// <summary>Same as <see cref="UseNavigationFormula"/> (simple voyage manager).</summary>
		public bool? NavigationFormulaIsAvailable => UseNavigationFormula;

		/// <summary>The speed-curve standard chosen in the simple voyage manager.</summary>
		public int? CurveStandardId { get; private set; }

		public bool IsOpen => popup.IsOpen;

		/// <summary>Opens the panel for a voyage's formula.</summary>
		public void Show(bool? useNavigationFormula, NavigationFormula? navigationFormula)
		{
			curveMode = false;
			UseNavigationFormula = useNavigationFormula;
			NavigationFormula = navigationFormula;
			useBox.IsChecked = useNavigationFormula == true;
			formulaBox.SelectedItem = navigationFormula ?? Nvm.Types.NavigationFormula.GreatCircle;
			Open();
		}

		/// <summary>Opens the panel for the simple voyage manager (availability and speed-curve standard).</summary>
		public void Show(bool isAvailable, int curveStandardId)
		{
			curveMode = true;
			UseNavigationFormula = isAvailable;
			CurveStandardId = curveStandardId;
			useBox.IsChecked = isAvailable;
			curveBox.Text = curveStandardId.ToString(System.Globalization.CultureInfo.InvariantCulture);
			Open();
		}

		private void Open()
		{
			Result = null;
			formulaBox.Visibility = curveMode ? Visibility.Collapsed : Visibility.Visible;
			curveBox.Visibility = curveMode ? Visibility.Visible : Visibility.Collapsed;
			closing = false;
			popup.IsOpen = true;
		}

		private bool Accept()
		{
			UseNavigationFormula = useBox.IsChecked == true;
			if (curveMode)
			{
				if (!int.TryParse(curveBox.Text, out int id) || id < 0)
				{
					curveBox.Focus();
					return false;
				}
				CurveStandardId = id;
			}
			else
			{
				NavigationFormula = formulaBox.SelectedItem as NavigationFormula?;
			}
			return true;
		}

		private void Close(bool? result)
		{
			if (closing)
				return;
			closing = true;
			Result = result;
			popup.IsOpen = false;
			Closed?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>Switches the ECA areas a route avoids: ECA, local ECA and the Chinese local ECA.</summary>
	public partial class EcaOption : UserControl
	{
		public static readonly DependencyProperty IsEcaProperty = DependencyProperty.Register(nameof(IsEca), typeof(bool), typeof(EcaOption), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty IsLocalEcaProperty = DependencyProperty.Register(nameof(IsLocalEca), typeof(bool), typeof(EcaOption), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public static readonly DependencyProperty IsChinaLocalEcaProperty = DependencyProperty.Register(nameof(IsChinaLocalEca), typeof(bool), typeof(EcaOption), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public EcaOption()
		{
			var panel = new StackPanel();
			panel.Children.Add(Box("ECA", IsEcaProperty));
			panel.Children.Add(Box("Local ECA", IsLocalEcaProperty));
			panel.Children.Add(Box("China local ECA", IsChinaLocalEcaProperty));
			Content = panel;
		}

		public bool IsEca { get => (bool)GetValue(IsEcaProperty); set => SetValue(IsEcaProperty, value); }

		public bool IsLocalEca { get => (bool)GetValue(IsLocalEcaProperty); set => SetValue(IsLocalEcaProperty, value); }

		public bool IsChinaLocalEca { get => (bool)GetValue(IsChinaLocalEcaProperty); set => SetValue(IsChinaLocalEcaProperty, value); }

		private CheckBox Box(string text, DependencyProperty property)
		{
			var box = new CheckBox { Content = text, Margin = new Thickness(0, 2, 0, 2) };
			box.SetBinding(ToggleButton.IsCheckedProperty, new Binding(property.Name) { Source = this, Mode = BindingMode.TwoWay });
			return box;
		}
	}

	/// <summary>Edits the network option given as DataContext (its rendering mode).</summary>
	public partial class NetworkOptionEdit : UserControl
	{
		public NetworkOptionEdit()
		{
			var modes = new ComboBox { ItemsSource = Enum.GetValues(typeof(RenderingMode)), MinWidth = 160, HorizontalAlignment = HorizontalAlignment.Left };
			modes.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(NetworkOption.RenderingMode)) { Mode = BindingMode.TwoWay });
			var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(8) };
			panel.Children.Add(new TextBlock { Text = "Rendering mode", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 8, 0) });
			panel.Children.Add(modes);
			Content = panel;
		}
	}
}
