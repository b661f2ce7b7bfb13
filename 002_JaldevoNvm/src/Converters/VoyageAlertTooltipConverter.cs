/*
 * Builds the alert tooltip for a Voyage from its alert flags: every set flag adds one line made of
 * the REPORTS resource followed by that alert's message. Lines follow the fixed order of the
 * checks below, not the order the flags were raised, and are joined with Environment.NewLine.
 * AlertToDetailListConverter splits this same text on Environment.NewLine to make one list item
 * per alert, so the separator must match in both. Anything that is not a Voyage, or a voyage with
 * none of the checked flags, yields an empty string rather than null.
 */
using Jaldevo.Nvm.Types;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
namespace Jaldevo.Nvm.Converters
{
    public class VoyageAlertTooltipConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starting from an empty string lets each block tell whether it writes the first line,
            // with no leading newline, or a later one.
            string text = "";
            if (value is Voyage voy)
            {
                // Each flag is tested on its own, so several alerts can be listed at once; for
                // example BunkerShortage plus DelayNoon gives two lines, the bunker one first.
                if (voy.VoyageAlertType.HasFlag(VoyageAlertType.BunkerShortage))
                {
                    if (string.IsNullOrEmpty(text))
                        text = Properties.Resources.REPORTS + Properties.Resources.BUNKER_SHORTAGE;
                    else
                        text += Environment.NewLine + Properties.Resources.REPORTS + Properties.Resources.BUNKER_SHORTAGE;
                }
                if (voy.VoyageAlertType.HasFlag(VoyageAlertType.DepartureDelayedConnection))
                {
                    // Domestic voyages use a different missed-connection wording; the choice is
                    // made before the line is appended, so only the message part changes.
                    string missedConnection = Properties.Resources.DD_MISSED_CONNECTION;
                    if (voy.IsDomestic)
                        missedConnection = Properties.Resources.DD_MISSED_CONNECTION_DOMESTIC;
                    if (string.IsNullOrEmpty(text))
                        text = Properties.Resources.REPORTS + missedConnection;
                    else
                        text += Environment.NewLine + Properties.Resources.REPORTS + missedConnection;
                }
                if (voy.VoyageAlertType.HasFlag(VoyageAlertType.DelayDelayedConnection))
                {
                    if (string.IsNullOrEmpty(text))
                        text = Properties.Resources.REPORTS + Properties.Resources.DELAY_MISSED_CONNECTION;
                    else
                        text += Environment.NewLine + Properties.Resources.REPORTS + Properties.Resources.DELAY_MISSED_CONNECTION;
                }
                if (voy.VoyageAlertType.HasFlag(VoyageAlertType.DelayedClearedArrival))
                {
                    if (string.IsNullOrEmpty(text))
                        text = Properties.Resources.REPORTS + Properties.Resources.DELAY_CLEARANCE_ARRIVAL;
                    else
                        text += Environment.NewLine + Properties.Resources.REPORTS + Properties.Resources.DELAY_CLEARANCE_ARRIVAL;
                }
                if (voy.VoyageAlertType.HasFlag(VoyageAlertType.DelayNoon))
                {
                    if (string.IsNullOrEmpty(text))
                        text = Properties.Resources.REPORTS + Properties.Resources.DELAY_NOON;
                    else
                        text += Environment.NewLine + Properties.Resources.REPORTS + Properties.Resources.DELAY_NOON;
                }
                if (voy.VoyageAlertType.HasFlag(VoyageAlertType.DepartureMissingBunker))
                {
                    if (string.IsNullOrEmpty(text))
                        text = Properties.Resources.REPORTS + Properties.Resources.DEPARTURE_MISSING_BUNKER;
                    else
                        text += Environment.NewLine + Properties.Resources.REPORTS + Properties.Resources.DEPARTURE_MISSING_BUNKER;
                }
                if (voy.VoyageAlertType.HasFlag(VoyageAlertType.DepartureMissingCargo))
                {
                    if (string.IsNullOrEmpty(text))
                        text = Properties.Resources.REPORTS + Properties.Resources.DEPARTURE_MISSING_CARGO;
                    else
                        text += Environment.NewLine + Properties.Resources.REPORTS + Properties.Resources.DEPARTURE_MISSING_CARGO;
                }
            }
            // The empty string, not null, reaches the binding when no line was built.
            return text;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
