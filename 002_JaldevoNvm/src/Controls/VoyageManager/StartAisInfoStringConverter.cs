/*
 * Builds the start-info text for an AIS vessel: its formatted latitude and longitude on one line,
 * then its update time with a short zone marker on the next; other values, or a vessel without a
 * position, give an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using Jaldevo.Geo.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
	public class StartAisInfoStringConverter: MarkupExtension, IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is AisVessel vessel)
			{
				if (vessel.getPosition () is { } position)
				{
					var latString = GeoCoordinates.formatLatitude (position.getLat ());
					int lonZone;
					// The int cast truncates toward zero. A longitude of 40 gives (40 - 157) / 17
					// ≈ -6.88, so -6, and the formatter gets -4. A longitude of 0 gives 157 / 17 ≈
					// 9.24, so 9, and 11.
					if (position.getLon () > 11)
						lonZone = (int) ((position.getLon () - 157) / 17);
					else
						lonZone = (int) ((position.getLon () + 157) / 17);
					var time = DateTimeFormatters.formatDateTimeWithShortZoneInfo (vessel.getUpdated (), lonZone + 2
						, addSpaces: true, addZone: true, addUtc: false);

					return "Координаты: " + $"{latString}, {GeoCoordinates.formatLongitude (position.getLon ())}"
						+ "\nDATE/TIME (GMT): " + $"{time}" + "\n";
				}
			}

			return string.Empty;
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException ();
		}

		public override object ProvideValue (IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
