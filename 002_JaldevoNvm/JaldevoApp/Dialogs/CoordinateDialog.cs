using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Types;
using Newtonsoft.Json;

namespace Jaldevo.App.Dialogs
{
	/// <summary>
	/// A point on the globe in decimal degrees (north and east positive). A port cell holds it in place of
	/// a port: its name is the position, and its times are UTC.
	/// </summary>
	public partial class Coordinate : IPort
	{
		public Coordinate(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		[JsonProperty]
		public double Latitude { get; }

		[JsonProperty]
		public double Longitude { get; }

		public string Name => ToString();
		public string Port2 => null;
		public string UnLocode => null;
		public TimeSpan UtcOffset => TimeSpan.Zero;
		public TimeSpan EsspECA => TimeSpan.Zero;

		public string GetName(bool withUnLocode, bool withPort2) => Name;
		public string GetArrivalText(bool includeActual, bool includeForecast) => Name;
		public string ShortName(bool freeze = false, bool ignoreOnlyFreeze = false) => Name;
		public string ToPortNamePortCode(bool withPort2, bool codeFirst) => Name;

		public override string ToString()
		{
			return CoordinateDialog.FormatLatitude(Latitude) + " " + CoordinateDialog.FormatLongitude(Longitude);
		}
	}

	/// <summary>Asks for a latitude and a longitude (decimal degrees, or degrees and minutes with N/S/E/W).</summary>
	public partial class CoordinateDialog : BaseWindow
	{
		private readonly TextBox latitudeBox = new TextBox();
		private readonly TextBox longitudeBox = new TextBox();
		private readonly TimeSpan timeOffset;

		public CoordinateDialog(Coordinate coordinate)
			: this(coordinate?.Latitude ?? 0, coordinate?.Longitude ?? 0, TimeSpan.Zero)
		{
			if (coordinate == null)
			{
				latitudeBox.Text = string.Empty;
				longitudeBox.Text = string.Empty;
			}
		}

		public CoordinateDialog(GeoPosition position, Window owner)
			: this(position?.Latitude ?? 0, position?.Longitude ?? 0, position?.TimeZone ?? TimeSpan.Zero)
		{
			SetOwner(owner);
		}

		public CoordinateDialog(double latitude, double longitude, TimeSpan timeOffset)
		{
			this.timeOffset = timeOffset;
			Title = "Coordinate";
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			latitudeBox.Text = FormatLatitude(latitude);
			longitudeBox.Text = FormatLongitude(longitude);
			DialogLayout.Build(this, DialogLayout.Rows(("Latitude", latitudeBox), ("Longitude", longitudeBox)), Accept);
			Loaded += (s, e) => latitudeBox.Focus();
		}

		/// <summary>The entered coordinate (after OK).</summary>
		public Coordinate Coordinate { get; private set; }

		/// <summary>The entered position with the time offset the dialog was opened with (after OK).</summary>
		public new GeoPosition Position { get; private set; }

		/// <summary>Same as <see cref="Position"/>.</summary>
		public GeoPosition LatLng => Position;

		private bool Accept()
		{
			if (!TryParse(latitudeBox.Text, 'N', 'S', 90, out double latitude))
			{
				ShowWarning("Enter a latitude between 90S and 90N.");
				latitudeBox.Focus();
				return false;
			}
			if (!TryParse(longitudeBox.Text, 'E', 'W', 180, out double longitude))
			{
				ShowWarning("Enter a longitude between 180W and 180E.");
				longitudeBox.Focus();
				return false;
			}
			Coordinate = new Coordinate(latitude, longitude);
			Position = new GeoPosition(latitude, longitude, timeOffset);
			return true;
		}

		public static string FormatLatitude(double latitude)
		{
			return Format(latitude, 'N', 'S');
		}

		public static string FormatLongitude(double longitude)
		{
			return Format(longitude, 'E', 'W');
		}

		private static string Format(double value, char positive, char negative)
		{
			double abs = Math.Abs(value);
			int degrees = (int)abs;
			double minutes = Math.Round((abs - degrees) * 60, 3);
			if (minutes >= 60)
			{
				degrees++;
				minutes = 0;
			}
			return string.Format(CultureInfo.InvariantCulture, "{0}-{1:00.000}{2}", degrees, minutes, value < 0 ? negative : positive);
		}

		/// <summary>Reads "12.5", "-12.5", "12-30.0N", "12 30.0 S" or "12.5S".</summary>
		public static bool TryParse(string text, char positive, char negative, double limit, out double value)
		{
			value = 0;
			if (string.IsNullOrWhiteSpace(text))
				return false;
			text = text.Trim().ToUpperInvariant();
			int sign = 1;
			char last = text[text.Length - 1];
			if (last == positive || last == negative)
			{
				sign = last == negative ? -1 : 1;
				text = text.Substring(0, text.Length - 1).Trim();
			}
			string[] parts = text.Split(new[] { '-', ' ', '°', '\'' }, StringSplitOptions.RemoveEmptyEntries);
			bool leadingMinus = text.StartsWith("-", StringComparison.Ordinal);
			if (parts.Length == 0 || parts.Length > 2)
				return false;
			if (!double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double degrees) || degrees < 0)
				return false;
			double minutes = 0;
			if (parts.Length == 2 && (!double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out minutes) || minutes < 0 || minutes >= 60))
				return false;
			value = (degrees + minutes / 60) * sign * (leadingMinus ? -1 : 1);
			return Math.Abs(value) <= limit;
		}
	}
}
