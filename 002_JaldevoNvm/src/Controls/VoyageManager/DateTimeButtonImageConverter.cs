/*
 * Picks the clock icon for a voyage's date/time button from a multi-binding, where values[0] is
 * the voyage and values[1] is the port rotation; the plus-clock image marks a rotation whose times
 * the voyage already holds.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
	public class DateTimeButtonImageConverter: MarkupExtension, IMultiValueConverter
	{
		public object Convert (object [] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values [0] is Voyage voyage )
			{
				// A non-rotation value or a rotation without times falls through to the plain
				// clock image.
				if (values [1] is PortRotation portRot && voyage.hasPortRotationTimes (portRot))
				{
					return ImageFactory.getImage ("ClockPlus_16x16", null);
				}

				return ButtonImageFactory.getImage ("Clock_16x16", null);
			}

			return ButtonImageFactory.getImage ("Clock_16x16", null);
		}

		public object [] ConvertBack (object value, Type [] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException ();
		}

		public override object ProvideValue (IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
