using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Jaldevo.Nvm.Converters
{
    /// <summary>
    /// Shared number reading for the converters below.
    /// </summary>
    internal static class ConverterValue
    {
        public static double? ToDouble(object value)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
                return null;
            if (value is string text)
                return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double parsed) ? parsed : (double?)null;
            if (value is IConvertible && !(value is Enum) && !(value is bool))
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return null;
        }

        /// <summary>
        /// Degrees as degrees and decimal minutes, e.g. 35°06.120'N.
        /// </summary>
        public static string FormatCoordinate(double value, char positive, char negative, string degreeFormat)
        {
            double abs = Math.Abs(value);
            int degrees = (int)abs;
            double minutes = (abs - degrees) * 60d;
            return degrees.ToString(degreeFormat, CultureInfo.InvariantCulture) + "°" + minutes.ToString("00.000", CultureInfo.InvariantCulture) + "'" + (value < 0 ? negative : positive);
        }
    }

    public partial class DatetimeGmtStringConverter
    {
        /// <summary>
        /// A UTC time shown in local time, followed by the local GMT offset when GmtVisible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime? time = value as DateTime?;
            if (value is DateTimeOffset offsetTime)
                time = offsetTime.UtcDateTime;
            if (time == null)
                return null;

            DateTime local = time.Value.Kind == DateTimeKind.Local ? time.Value : DateTime.SpecifyKind(time.Value, DateTimeKind.Utc).ToLocalTime();
            string text = local.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            if (!GmtVisible)
                return text;

            TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(local);
            return text + " (GMT" + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm", CultureInfo.InvariantCulture) + ")";
        }
    }

    public partial class IsSplashScreenShownConverter
    {
        /// <summary>
        /// Shown while any of the bound flags is true. Slot 0 is the first-loading flag, which
        /// only counts when ShowOnFirstLoading.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return false;
            return values.Select((v, i) => i == 0 && !ShowOnFirstLoading ? false : v is bool b && b).Any(b => b);
        }
    }

    public partial class EcaOptionConverter
    {
        /// <summary>
        /// Joins the bound ECA option values (use, fuel type, margin) into one status text;
        /// empty while ECA is not used (slot 0 false).
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0 || values[0] is bool use && !use)
                return string.Empty;
            return string.Join(" / ", values.Skip(values[0] is bool ? 1 : 0).Where(v => v != null && v != DependencyProperty.UnsetValue));
        }
    }

    public partial class ForecastTimeConverter
    {
        /// <summary>
        /// Slot 0 is the forecast base time, slot 1 the offset in hours; the result is the
        /// forecast time as text.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0 || !(values[0] is DateTime baseTime))
                return string.Empty;
            double hours = values.Length > 1 ? ConverterValue.ToDouble(values[1]) ?? 0d : 0d;
            return baseTime.AddHours(hours).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }
    }

    public partial class ForecastTimeSliderThumbConverter
    {
        /// <summary>
        /// The slider value (hours from the base time) as the thumb text, e.g. +12h.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double? hours = ConverterValue.ToDouble(value);
            if (hours == null)
                return string.Empty;
            return (hours.Value >= 0 ? "+" : "") + hours.Value.ToString("0", CultureInfo.InvariantCulture) + "h";
        }
    }

    public partial class MapMousePositionStringConverter
    {
        /// <summary>
        /// Slot 0 is the mouse longitude (X), slot 1 the latitude (Y).
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2)
                return string.Empty;
            double? x = ConverterValue.ToDouble(values[0]);
            double? y = ConverterValue.ToDouble(values[1]);
            if (x == null || y == null)
                return string.Empty;
            return ConverterValue.FormatCoordinate(y.Value, 'N', 'S', "00") + " " + ConverterValue.FormatCoordinate(x.Value, 'E', 'W', "000");
        }
    }

    public partial class NavigationFormulaConverter
    {
        /// <summary>
        /// Slot 0 says whether a navigation formula is used, slot 1 is the formula; the formula's
        /// name shows only when it is used.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[0] is bool use) || !use || values[1] == null)
                return string.Empty;
            return values[1].ToString();
        }
    }

    public partial class OptionDialogTypeIndexConverter
    {
        /// <summary>
        /// The dialog type's underlying value is the tab index.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
            Type enumType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            return enumType.IsEnum ? Enum.ToObject(enumType, index) : (object)index;
        }
    }

    public partial class ScaleConverter
    {
        /// <summary>
        /// Window scale (1.0 = 100 %) to track-bar value; the parameter is the factor, 100 when
        /// not given.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (ConverterValue.ToDouble(value) ?? 1d) * GetFactor(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Math.Round((ConverterValue.ToDouble(value) ?? 0d) / GetFactor(parameter), 2);
        }

        private static double GetFactor(object parameter)
        {
            double? factor = ConverterValue.ToDouble(parameter);
            return factor.HasValue && factor.Value != 0d ? factor.Value : 100d;
        }
    }

    public partial class SignInWaitIndicatorContentConverter
    {
        /// <summary>
        /// The first non-empty text among the bound values is the wait indicator's content.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return null;
            return values.OfType<string>().FirstOrDefault(s => !string.IsNullOrEmpty(s));
        }
    }

    public partial class SortTypeContentConverter
    {
        /// <summary>
        /// The sort type's name is the button content.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() ?? string.Empty;
        }
    }

    public partial class MainFolderNameCellConverter
    {
        /// <summary>
        /// A single bound value goes through the same modes as slot 0 of the multi-binding.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(new[] { value }, targetType, parameter, culture);
        }
    }

    public partial class CellToolTipBindingVisiblityConverter
    {
        private static bool IsToolTipVisible(object value)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
                return false;
            if (value is string text)
                return !string.IsNullOrWhiteSpace(text);
            if (value is ICollection collection)
                return collection.Count > 0;
            return true;
        }
    }

    public partial class UnitValueConverter
    {
        /// <summary>
        /// The number in a bound value (number or text); null when there is none.
        /// </summary>
        private static double? ReadNumber(object value)
        {
            return ConverterValue.ToDouble(value);
        }

        /// <summary>
        /// The factor of the bound unit option: a numeric unit is its own factor, any other
        /// unit (or none) leaves the value unscaled.
        /// </summary>
        private static double UnitFactor(object unit)
        {
            return ConverterValue.ToDouble(unit) ?? 1d;
        }
    }
}

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public partial class VesselSpeedToObservableCollectionConverter
    {
        /// <summary>
        /// Grids need a list: a single speed item becomes a one-row collection.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            if (value is IEnumerable items && !(value is string))
                return new ObservableCollection<object>(items.Cast<object>());
            return new ObservableCollection<object> { value };
        }
    }

    public partial class VesselButtonVisibilityConverter
    {
        /// <summary>
        /// The vessel buttons show only while there is a vessel (a value that is not null or 0).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool hasVessel = value != null && !(value is int id && id == 0) && !(value is string s && s.Length == 0);
            return hasVessel ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public partial class VoyageNumberBackgroundConverter
    {
        /// <summary>
        /// An empty voyage number is marked with a warning background.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrWhiteSpace(value as string) ? Brushes.MistyRose : Brushes.Transparent;
        }
    }
}
