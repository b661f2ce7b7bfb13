using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows;
using Jaldevo.Nvm.Utilities;

namespace Jaldevo.Nvm
{
    /// <summary>Texts: resource look-up, tests and conversions.</summary>
    public static partial class NvmStringExtensions
    {
        /// <summary>The text of a resource key (the key itself when there is none), formatted with args if any.</summary>
        public static string GetString(this string key, params object[] args)
        {
            var text = Application.Current?.TryFindResource(key ?? string.Empty) as string ?? key;
            return args == null || args.Length == 0 || text == null ? text : string.Format(CultureInfo.CurrentCulture, text, args);
        }

        /// <summary>Same as GetString.</summary>
        public static string TryFindResource(this string key, params object[] args) => key.GetString(args);

        /// <summary>The text in the current language (from the resources); the text itself when there is no translation.</summary>
        public static string Translate(this string text) => text.GetString();

        public static bool isNullorEmpty(this string text) => string.IsNullOrEmpty(text);

        /// <summary>True when the text has anything but white space.</summary>
        public static bool NotEmpty(this string text) => !string.IsNullOrWhiteSpace(text);

        /// <summary>The number in the text (decimal point), or 0 when it holds none.</summary>
        public static double ToDouble(this string text)
            => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>The enum value named by the text (case ignored); for another type, an instance made from the text.</summary>
        public static T ToEnum<T>(this string text)
            => typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), text.Trim(), true) : (T)Activator.CreateInstance(typeof(T), text);

        /// <summary>The colour of "#RRGGBB", "#AARRGGBB" or a colour name; defaultColor (or Empty) when the text is none of them.</summary>
        public static Color GetColorByString(this string text, Color? defaultColor)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                if (text.Trim().StartsWith("#"))
                {
                    try
                    {
                        return ColorUtility.HexToColor(text);
                    }
                    catch (FormatException)
                    {
                    }
                }
                else
                {
                    var named = Color.FromName(text.Trim());
                    if (named.IsKnownColor)
                        return named;
                }
            }
            return defaultColor ?? Color.Empty;
        }

        /// <summary>Asks a yes/no question; true when the user answers yes.</summary>
        public static bool QuestionMessageBoxResult(this string message, Window owner)
        {
            var result = owner == null
                ? MessageBox.Show(message, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question)
                : MessageBox.Show(owner, message, owner.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            return result == MessageBoxResult.Yes;
        }
    }

    /// <summary>Small helpers on framework types.</summary>
    public static partial class NvmTypeExtensions
    {
        /// <summary>The window that holds the element, or null.</summary>
        public static Window GetWindow(this DependencyObject element) => element == null ? null : Window.GetWindow(element);

        /// <summary>Runs the action; an exception is written to the trace instead of being thrown.</summary>
        public static void SafeInvoke<T>(this Action<T> action, T argument)
        {
            try
            {
                action?.Invoke(argument);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>Date and time as "yyyy-MM-dd HH:mm".</summary>
        public static string ToDateString(this DateTime time) => time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

        /// <summary>The UTC time (an unspecified kind is taken as UTC) in local time.</summary>
        public static DateTime ToLocal(this DateTime utcTime)
            => utcTime.Kind == DateTimeKind.Local ? utcTime : DateTime.SpecifyKind(utcTime, DateTimeKind.Utc).ToLocalTime();

        /// <summary>The local time (an unspecified kind is taken as local) in UTC.</summary>
        public static DateTime ToUtc(this DateTime localTime)
            => localTime.Kind == DateTimeKind.Utc ? localTime : DateTime.SpecifyKind(localTime, DateTimeKind.Local).ToUniversalTime();

        /// <summary>Runs the action for each item, in order.</summary>
        public static void For<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>Adds the items, read first into a copy, so the source may be the target itself.</summary>
        public static void CopyAddRange<T>(this ICollection<T> target, IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (var item in items.ToList())
                target.Add(item);
        }
    }
}

namespace Jaldevo.Extensions
{
    using Microsoft.Win32;

    public static partial class RegistryKeyExtensions
    {
        /// <summary>The value named name converted to T, or defaultValue when the key or value is missing or of another kind.</summary>
        public static T Get<T>(this RegistryKey key, string name, T defaultValue)
        {
            var value = key?.GetValue(name);
            if (value == null)
                return defaultValue;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                return defaultValue;
            }
        }
    }
}

namespace NvmModel.Extensions
{
    public static partial class ColorExtension
    {
        /// <summary>The colour for a label drawn beside a mark of the given colour: the same colour, opaque.</summary>
        public static Color GetLabelColor(Color color) => Color.FromArgb(255, color);
    }
}
