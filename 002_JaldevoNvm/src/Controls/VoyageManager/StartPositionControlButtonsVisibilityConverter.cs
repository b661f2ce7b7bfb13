/*
 * Shows the start-position control buttons only when the bound voyage has an AIS vessel with a
 * known position and its departure forecast comes from a manual position; every other case
 * collapses them.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
	public class StartPositionControlButtonsVisibilityConverter: MarkupExtension, IValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is Voyage voyage)
			{
				if (voyage.getAisVessel () is { } vessel)
				{
					if (vessel.getPosition () is { } position)
					{
						if (voyage.getDepartureForecastSource () == VoyageForecastSources.ManualPosition)
						{
							return Visibility.Visible;
						}
					}
				}
			}

			return Visibility.Collapsed;
		}

		/// <summary>
		/// Only one-way bindings work, because converting back always throws.
		/// </summary>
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
