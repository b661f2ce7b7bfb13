using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm
{
    /// <summary>Cell backgrounds of the voyage manager grids.</summary>
    public static partial class VoyageManagerBrushes
    {
        public static readonly Brush LockedCell = Frozen(Color.FromRgb(0xE6, 0xE6, 0xE6));
        public static readonly Brush DisabledPort = Frozen(Color.FromRgb(0xD0, 0xD0, 0xD0));
        public static readonly Brush MissingConsumption = Frozen(Color.FromRgb(0xFF, 0xD6, 0xD6));
        public static readonly Brush ChangedDistance = Frozen(Color.FromRgb(0xFF, 0xF4, 0xC2));
        public static readonly Brush FixedTime = Frozen(Color.FromRgb(0xD6, 0xE8, 0xFF));
        public static readonly Brush DelayedTime = Frozen(Color.FromRgb(0xFF, 0xE0, 0xB8));

        internal static Brush Frozen(Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }

    public static partial class UIHelper
    {
        /// <summary>Backgrounds of editable and read-only cells.</summary>
        public static partial class Brushes
        {
            public static readonly Brush EditBoxReadOnly = VoyageManagerBrushes.Frozen(Color.FromRgb(0xF0, 0xF0, 0xF0));
            public static readonly Brush Transparent = System.Windows.Media.Brushes.Transparent;
        }
    }

    /// <summary>Images of the program's resources (Resources/Images/&lt;name&gt;.png); a missing one is a blank image.</summary>
    public static partial class ImageFactory
    {
        private static readonly Dictionary<string, ImageSource> cache = new Dictionary<string, ImageSource>();

        /// <summary>The image called name; size (e.g. "16x16") is appended to the name when given.</summary>
        public static ImageSource getImage(string name, string size)
        {
            var key = string.IsNullOrEmpty(size) ? name : name + "_" + size;
            lock (cache)
            {
                if (!cache.TryGetValue(key, out var image))
                    cache[key] = image = Load(key);
                return image;
            }
        }

        private static ImageSource Load(string name)
        {
            try
            {
                var image = new BitmapImage(new Uri("pack://application:,,,/JaldevoNvm;component/Resources/Images/" + name + ".png"));
                image.Freeze();
                return image;
            }
            catch (Exception ex) when (ex is IOException || ex is UriFormatException || ex is NotSupportedException || ex is InvalidOperationException)
            {
                return Blank;
            }
        }

        /// <summary>A transparent 1x1 image.</summary>
        public static readonly ImageSource Blank = CreateBlank();

        private static ImageSource CreateBlank()
        {
            var image = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4);
            image.Freeze();
            return image;
        }
    }

    public static partial class ButtonImageFactory
    {
        public static ImageSource getImage(string name, string size) => ImageFactory.getImage(name, size);
    }

    public static partial class ResourceHelper
    {
        /// <summary>Icon of a folder row.</summary>
        public static ImageSource GetResourceImageSource() => ImageFactory.getImage("Folder_16x16", null);

        /// <summary>Icon of a search-position row.</summary>
        public static ImageSource GetSearchPositionResourceImageSource() => ImageFactory.getImage("SearchPosition_16x16", null);
    }

    /// <summary>Sort marks of the column headers.</summary>
    public static partial class ImageAssets
    {
        public static readonly ImageSource SortUpRed = ImageFactory.getImage("SortUpRed_16x16", null);
        public static readonly ImageSource SortDownRed = ImageFactory.getImage("SortDownRed_16x16", null);
    }

    /// <summary>Addresses of the weather help pages on the maker's site.</summary>
    public static partial class WeatherHelpMaker
    {
        public static string HowToUseUrl { get; set; } = new Uri(DataCenter.Config.BaseUri, "weather/how-to-use").AbsoluteUri;
        public static string OverviewUrl { get; set; } = new Uri(DataCenter.Config.BaseUri, "weather/overview").AbsoluteUri;
    }

    /// <summary>Writes errors to the trace log and shows them.</summary>
    public static partial class ErrorChecker
    {
        public static void LogError(Exception ex, string code = null, string place = null)
        {
            Trace.TraceError("{0} {1}: {2}", code, place, ex);
        }

        /// <summary>Logs the error and shows the message of messageKey (with the keys of its details).</summary>
        public static void ShowMessageAndLogError(string messageKey, Exception ex, params string[] detailKeys)
        {
            LogError(ex, messageKey);
            var text = new StringBuilder(messageKey.GetString());
            foreach (var detail in detailKeys)
                text.AppendLine().Append(detail.GetString());
            MessageBox.Show(text.ToString(), string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    public static partial class Gfx
    {
        /// <summary>
        /// The message of the last connection test (OptionVM.OnTest), which the option window shows: the resource key
        /// of the message that it found no error, else the failure's text.
        /// </summary>
        public static string NO_ERROR_FOR_CONNECTION { get; set; } = nameof(NO_ERROR_FOR_CONNECTION);

        /// <summary>Shows the text of messageKey over owner.</summary>
        public static MessageBoxResult MessageBox(Window owner, string messageKey)
        {
            var text = messageKey.GetString();
            return owner == null
                ? System.Windows.MessageBox.Show(text)
                : System.Windows.MessageBox.Show(owner, text, owner.Title);
        }
    }

    public static partial class StringHelper
    {
        public static string FormatMessage(string format, params object[] args) => string.Format(CultureInfo.CurrentCulture, format ?? string.Empty, args);
    }

    public static partial class ConvertHelper
    {
        public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);
    }

    public static partial class DateTimeEx
    {
        /// <summary>The current local time.</summary>
        public static DateTime Current => DateTime.Now;
    }

    public static partial class ExceptionReport
    {
        /// <summary>Writes the exception to the trace log.</summary>
        public static void Report(Exception ex) => Trace.TraceError(ex?.ToString());
    }

    public static partial class XFile
    {
        /// <summary>
        /// Replaces the first opening tag named like tag (e.g. "&lt;source&gt;", with any attributes)
        /// in the XML file by newTag. Returns 0 when done, 1 when the file is missing, 2 when there
        /// is no such tag and 3 when the file cannot be read or written.
        /// </summary>
        public static int modifyXmlTagValue(string path, string tag, string newTag)
        {
            if (!File.Exists(path))
                return 1;
            try
            {
                var name = tag.Trim('<', '>', ' ');
                var text = File.ReadAllText(path);
                var match = System.Text.RegularExpressions.Regex.Match(text, "<" + System.Text.RegularExpressions.Regex.Escape(name) + @"(\s[^>]*)?>");
                if (!match.Success)
                    return 2;
                File.WriteAllText(path, text.Substring(0, match.Index) + newTag + text.Substring(match.Index + match.Length));
                return 0;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return 3;
            }
        }
    }

    /// <summary>Texts of AIS vessels.</summary>
    public static partial class DomainConvert
    {
        public static string GetFullName(AisVessel vessel) => vessel == null ? string.Empty : vessel.VesselName;

        /// <summary>"35°06.12'N 129°02.50'E"; offset (the viewer's UTC offset) does not change a position.</summary>
        public static string GetPosition(double latitude, double longitude, TimeSpan offset)
            => Jaldevo.Geo.Types.GeoCoordinates.formatLatitude(latitude) + " " + Jaldevo.Geo.Types.GeoCoordinates.formatLongitude(longitude);
    }

    /// <summary>Shows a time given in UTC in a time zone: values are the time (DateTime?), the offset (TimeSpan) and, optionally, the text for no time.</summary>
    public partial class ReportTimeStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var empty = values != null && values.Length > 2 ? values[2] as string ?? string.Empty : string.Empty;
            if (values == null || values.Length == 0 || !(values[0] is DateTime time))
                return empty;
            var offset = values.Length > 1 && values[1] is TimeSpan span ? span : TimeSpan.Zero;
            var sign = offset < TimeSpan.Zero ? "-" : "+";
            return (time + offset).ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture) + " (UTC" + sign + offset.Duration().ToString("hh\\:mm", CultureInfo.InvariantCulture) + ")";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>Ports of captain reports and port rotations.</summary>
    public static partial class TypeUtils
    {
        /// <summary>The port the report's vessel heads for: the next port of a departure or arrival report, else the report's port.</summary>
        public static IPort GetDestinationPort(CaptainReport report)
        {
            switch (report)
            {
                case DepartureReport departure:
                    return departure.NextPort ?? departure.Port;
                case ArrivalReport arrival:
                    return arrival.ReportPort ?? arrival.Port;
                default:
                    return report?.Port;
            }
        }

        public static IPort GetPort(PortRotation rotation) => rotation?.Port;
    }

    public static partial class PortRotationUtilities
    {
        public static IPort GetPort(PortRotation rotation) => rotation?.Port;
    }

    public static partial class CalendarDateTimeText
    {
        /// <summary>The time in the first zone of the summary, e.g. "2024-05-01 09:00 (KST)"; UTC when the summary is empty.</summary>
        public static string GetText(DateTime utcTime, IList<KeyValuePair<string, TimeSpan>> offsetSummary)
        {
            var zone = offsetSummary != null && offsetSummary.Count > 0 ? offsetSummary[0] : new KeyValuePair<string, TimeSpan>("UTC", TimeSpan.Zero);
            return (utcTime + zone.Value).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " (" + zone.Key + ")";
        }
    }

    public static partial class DialogMaker
    {
        /// <summary>A new dialog of type T made by its constructor that takes args.</summary>
        public static T Make<T>(params object[] args) => (T)Activator.CreateInstance(typeof(T), args);
    }

    public static partial class VoyageFactory
    {
        /// <summary>A new, empty voyage to fill in.</summary>
        public static Voyage GetVoyageTemplate() => new Voyage();
    }

    /// <summary>Key handling of the tab headers above the vessel tables.</summary>
    public static partial class CommonKeys
    {
        /// <summary>Enter or Down moves into the first table, Tab into the second (Shift+Tab into the first).</summary>
        public static void MoveFromTabHeader(KeyEventArgs e, UIElement first, UIElement second)
        {
            UIElement target = null;
            if (e.Key == Key.Enter || e.Key == Key.Down)
                target = first;
            else if (e.Key == Key.Tab)
                target = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? first : second;
            if (target != null && target.Focus())
                e.Handled = true;
        }
    }
}

namespace Jaldevo.Nvm.Types
{
    /// <summary>Handler of the vessel list's actions; a subscriber sets args.Handled to replace the default action.</summary>
    public delegate void VesselActionHandler(object sender, Jaldevo.Nvm.Types.Search.ForwardedEventArgs args);

    public static partial class AvgRule
    {
        /// <summary>Adds the quantity of the bunker type to quantity; false (quantity unchanged) when there is none.</summary>
        public static bool TryGetQuantity(BunkerQuantities quantities, BunkerType type, ref double quantity)
        {
            if (quantities == null || !quantities.TryGetValue(type, out var value))
                return false;
            quantity += value;
            return true;
        }
    }

    public static partial class Common
    {
        public static void CheckSpeedConsumptionForTabHeader(UIElement sender, KeyEventArgs e, UIElement first, UIElement second)
            => CommonKeys.MoveFromTabHeader(e, first, second);
    }
}

namespace Jaldevo.Types
{
    public static partial class DateTimeFormatters
    {
        /// <summary>
        /// "2024-05-01 09:00 UTC+9" style text of a UTC time shown in the given whole-hour zone;
        /// addSpaces puts spaces around the parts, addZone appends the zone and addUtc "UTC".
        /// </summary>
        public static string formatDateTimeWithShortZoneInfo(DateTime? utcTime, int zoneHours, bool addSpaces = false, bool addZone = true, bool addUtc = false)
        {
            if (!utcTime.HasValue)
                return string.Empty;
            var local = utcTime.Value.AddHours(zoneHours);
            var separator = addSpaces ? " " : string.Empty;
            var text = local.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            if (addZone)
                text += " " + (addUtc ? "UTC" : string.Empty) + separator + (zoneHours >= 0 ? "+" : "-") + separator + Math.Abs(zoneHours).ToString(CultureInfo.InvariantCulture);
            else if (addUtc)
                text += " UTC";
            return text;
        }
    }
}

namespace Jaldevo
{
    public static partial class Utility
    {
        /// <summary>Central European time (the clock of the ice charts).</summary>
        public static partial class Euro
        {
            public static DateTime Datetime
            {
                get
                {
                    try
                    {
                        return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Central European Standard Time");
                    }
                    catch (TimeZoneNotFoundException)
                    {
                        return DateTime.UtcNow.AddHours(1);
                    }
                }
            }
        }

        /// <summary>The position as degree-and-minute text; utcOffsetHours (the viewer's zone) does not change it.</summary>
        public static string ConvertDecimalToLatitude(double latitude, double longitude, int utcOffsetHours)
            => Jaldevo.Geo.Types.GeoCoordinates.formatLatitude(latitude) + " " + Jaldevo.Geo.Types.GeoCoordinates.formatLongitude(longitude);
    }
}

namespace Jaldevo.Nvm
{
    using Jaldevo.Nvm.Types.Option;
    using DrawingColor = System.Drawing.Color;

    /// <summary>Label colour of a vessel's ice condition.</summary>
    public partial class IceConditionStyle
    {
        public DrawingColor? FontColor { get; set; }
    }

    public partial class VoyageCalculator
    {
        public static VoyageCalculator Ins { get; } = new VoyageCalculator();

        /// <summary>Black for no ice (code 0), orange for code 1 and red above.</summary>
        public IceConditionStyle ICEUPConditionFontColor(Voyage voyage)
        {
            var code = voyage?.IceConditionCode ?? 0;
            return new IceConditionStyle { FontColor = code <= 0 ? DrawingColor.Black : code == 1 ? DrawingColor.Orange : DrawingColor.Red };
        }
    }

    public static partial class NvmMapExtensions
    {
        /// <summary>The colour, black when there is none.</summary>
        public static DrawingColor Val(this DrawingColor? color) => color ?? DrawingColor.Black;

        /// <summary>Name of the map renderer plug-in for the rendering mode.</summary>
        public static string ToWebMapDefaultPlugin(this RenderingMode mode) => mode.ToString();
    }

    /// <summary>Variation ports of the voyage manager's date buttons.</summary>
    public static partial class VoyageUtilities
    {
        /// <summary>The port the leg to this rotation departs from; with isChangePort, the next port whose arrival a departure change moves.</summary>
        public static PortRotation GetDepartureVariationPort(Voyage voyage, PortRotation portRotation, bool isChangePort)
            => isChangePort ? voyage.GetNextPortRotation(portRotation, false) : voyage.FindPreviousItem(portRotation, false);

        /// <summary>The port the arrival here is reckoned from; with isChangePort, this rotation when it has a port.</summary>
        public static PortRotation GetArrivalVariationPort(Voyage voyage, PortRotation portRotation, bool isChangePort)
            => isChangePort ? (portRotation.Port != null ? portRotation : null) : voyage.FindPreviousItem(portRotation, false);

        /// <summary>Times are entered by hand, not taken from AIS monitoring.</summary>
        public static bool IsManuallyEnterVoyage(Voyage voyage) => !voyage.IsMonitoring;
    }

    public static partial class DepartureArrivalVariationResolver
    {
        /// <summary>A port call (not the start port nor a position or routing row) that has both an arrival and a departure.</summary>
        public static bool KindDepartureAndArrival(Voyage voyage, PortRotation portRotation)
            => portRotation.IsPortCall && portRotation.PortType == PortRotationType.Normal && !portRotation.IsStartPort;
    }

    /// <summary>Search in the AIS vessel lists.</summary>
    public static partial class SearchHelper
    {
        public static IEnumerable<AisVessel> SearchAisVessels(string[] categories, string vesselName) => new Jaldevo.Nvm.Clients.AisClient().SearchVessels(categories, vesselName);

        public static IEnumerable<string> SearchAisVesselList(string[] categories) => new Jaldevo.Nvm.Clients.AisClient().GetVesselNames(categories);
    }

    public static partial class VesselUtils
    {
        /// <summary>Report form of the vessel with the MMSI: no stored vessel carries a form of its own, so every vessel uses the standard form (0).</summary>
        public static int GetFormIdByMmsi(int mmsi) => 0;
    }
}
