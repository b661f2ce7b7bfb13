using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.App.Controls
{
	/// <summary>The program's grid view (a TableView with the program's defaults from its style).</summary>
	public partial class GeneralTableView : TableView
	{
	}

	/// <summary>The program's text editor.</summary>
	public partial class GeneralTextEdit : TextEdit
	{
	}

	/// <summary>The program's numeric editor; <see cref="Value"/> is the EditValue as a number (null when empty).</summary>
	public partial class GeneralSpinEdit : SpinEdit
	{
		public decimal? Value
		{
			get
			{
				object value = EditValue;
				if (value == null || value is string text && string.IsNullOrWhiteSpace(text))
					return null;
				try
				{
					return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
					return null;
				}
				catch (InvalidCastException)
				{
					return null;
				}
				catch (OverflowException)
				{
					return null;
				}
			}
			set => EditValue = value;
		}
	}

	/// <summary>
	/// Edits a port: its EditValue is a port (IPort), a coordinate or a text. <see cref="PortChanged"/> is raised
	/// when the value becomes another port or is cleared.
	/// </summary>
	public partial class PortEdit : ButtonEdit
	{
		/// <summary>Raised when the edited port changes (NewValue is the port, or null when cleared).</summary>
		public event EditValueChangedEventHandler PortChanged;

		/// <summary>The button finds a port of the port list, as the port cells' button does.</summary>
		public PortEdit()
		{
			DefaultButtonClick += (s, e) =>
			{
				var dialog = new Jaldevo.App.Dialogs.FindPortDialog { Owner = Window.GetWindow(this) };
				if (dialog.ShowDialog() == true)
					EditValue = dialog.Port;
			};
		}

		/// <summary>The edited port, or null when the value is not a port.</summary>
		public IPort Port
		{
			get => EditValue as IPort;
			set => EditValue = value;
		}

		public void SetFocus()
		{
			Focus();
		}

		protected override void OnEditValueChanged(object oldValue, object newValue)
		{
			base.OnEditValueChanged(oldValue, newValue);
			if ((newValue == null || newValue is IPort) && !Equals(oldValue, newValue))
				PortChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue as IPort, newValue));
		}
	}

	/// <summary>Edits a UTC date and time; <see cref="Value"/> is the EditValue as a UTC DateTime.</summary>
	public partial class UtcDateTimeEdit : PopupBaseEdit
	{
		public const string DisplayFormat = "yyyy-MM-dd HH:mm";

		public DateTime? Value
		{
			get => ToUtc(EditValue);
			set => EditValue = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Utc) : (DateTime?)null;
		}

		protected override void OnEditValueChanged(object oldValue, object newValue)
		{
			base.OnEditValueChanged(oldValue, newValue);
			DateTime? value = ToUtc(newValue);
			Text = value.HasValue ? value.Value.ToString(DisplayFormat, CultureInfo.InvariantCulture) : string.Empty;
		}

		/// <summary>A DateTime (taken as UTC when unspecified, converted when local) or a parsable text; else null.</summary>
		private static DateTime? ToUtc(object value)
		{
			if (value is DateTime date)
				return date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : DateTime.SpecifyKind(date, DateTimeKind.Utc);
			if (value is DateTimeOffset offset)
				return offset.UtcDateTime;
			if (value is string text && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime parsed))
				return DateTime.SpecifyKind(parsed, DateTimeKind.Utc);
			return null;
		}
	}

	/// <summary>Chooses a bunker (fuel) type.</summary>
	public partial class BunkerTypeComboBoxEdit : ComboBoxEdit
	{
		public BunkerTypeComboBoxEdit()
		{
			ItemsSource = Enum.GetValues(typeof(BunkerType)).Cast<BunkerType>().ToList();
		}
	}

	/// <summary>The program's button.</summary>
	public partial class JaldevoButton : Button
	{
	}

	/// <summary>A slider that knows whether the user is dragging its thumb (<see cref="IsActiveByClick"/>).</summary>
	public partial class JaldevoSlider : Slider
	{
		/// <summary>True while the user drags the thumb.</summary>
		public bool IsActiveByClick { get; private set; }

		protected override void OnThumbDragStarted(DragStartedEventArgs e)
		{
			IsActiveByClick = true;
			base.OnThumbDragStarted(e);
		}

		protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
		{
			IsActiveByClick = false;
			base.OnThumbDragCompleted(e);
		}
	}

	/// <summary>Chooses a time zone as a UTC offset (-12:00 to +14:00 by quarter hours where used).</summary>
	public partial class TimeZoneComboBox : ComboBox
	{
		private static readonly int[] QuarterOffsets = { 345, 525, 765, 825 };

		public TimeZoneComboBox()
		{
			ItemsSource = Enumerable.Range(-24, 53).Select(h => TimeSpan.FromMinutes(h * 30))
				.Concat(QuarterOffsets.Select(m => TimeSpan.FromMinutes(m)))
				.OrderBy(t => t)
				.Select(t => new KeyValuePair<TimeSpan, string>(t, Format(t)))
				.ToList();
			DisplayMemberPath = "Value";
			SelectedValuePath = "Key";
			SelectionChanged += (s, e) => TimeZoneChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Raised when the chosen time zone changes.</summary>
		public event EventHandler TimeZoneChanged;

		/// <summary>The chosen UTC offset, or null.</summary>
		public TimeSpan? TimeZone
		{
			get => SelectedValue as TimeSpan?;
			set => SelectedValue = value;
		}

		public static string Format(TimeSpan offset)
		{
			return "UTC" + (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString(@"hh\:mm", CultureInfo.InvariantCulture);
		}
	}
}
