using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jaldevo.Geo;

namespace Jaldevo.Geo.Types
{
    /// <summary>Route geometry on the sphere: rhumb lines, distances and area tests.</summary>
    public static partial class GeoHelper
    {
        /// <summary>Mean earth radius in nautical miles.</summary>
        private const double EarthRadiusNm = 3440.065;

        public static bool IsInArea(IEnumerable<Polygon> areas, GeoPoint position)
            => position != null && areas.Any(a => a.Contains(position));

        /// <summary>
        /// The route along rhumb lines, with a point every interval nautical miles between the
        /// given points (which are all kept). An interval of 0 or less keeps the points as given.
        /// </summary>
        public static List<GeoPoint> GetLoxodromeGeoPoints(List<GeoPoint> routePoints, int interval)
        {
            var result = new List<GeoPoint>();
            for (var i = 0; i < routePoints.Count; i++)
            {
                if (i > 0)
                {
                    var from = routePoints[i - 1];
                    var to = routePoints[i];
                    var pieces = PieceCount(GetRhumbDistance(from, to), interval);
                    for (var k = 1; k < pieces; k++)
                        result.Add(GetRhumbPoint(from, to, (double)k / pieces));
                }
                result.Add(routePoints[i]);
            }
            return result;
        }

        /// <summary>
        /// The pieces of the route (cut every interval nautical miles) whose middle lies in an ECA
        /// area; local and Chinese local areas count only when asked for.
        /// </summary>
        public static List<GeoLine> GetRemainIntersectEcaArea(List<GeoPoint> routePoints, bool isRhumbline, int interval, bool useLocalEca, bool useChinaLocalEca)
        {
            var areas = EcaMapObject.GetEcaAreaRange();
            if (useLocalEca)
                areas.AddRange(EcaMapObject.GetLocalEcaAreaRange());
            if (useChinaLocalEca)
                areas.AddRange(EcaMapObject.GetChinaLocalEcaAreaRange());

            var lines = new List<GeoLine>();
            if (routePoints == null || areas.Count == 0)
                return lines;

            for (var i = 1; i < routePoints.Count; i++)
            {
                var from = routePoints[i - 1];
                var to = routePoints[i];
                var pieces = PieceCount(GetRhumbDistance(from, to), interval);
                var start = from;
                for (var k = 1; k <= pieces; k++)
                {
                    var end = k == pieces ? to : Interpolate(from, to, (double)k / pieces, isRhumbline);
                    var middle = Interpolate(from, to, (k - 0.5) / pieces, isRhumbline);
                    if (IsInArea(areas, middle))
                        lines.Add(new GeoLine(start, end));
                    start = end;
                }
            }
            return lines;
        }

        /// <summary>Rhumb-line distance in nautical miles.</summary>
        public static double GetRhumbDistance(GeoPoint from, GeoPoint to)
        {
            var phi1 = ToRad(from.Latitude);
            var phi2 = ToRad(to.Latitude);
            var dPhi = phi2 - phi1;
            var dLambda = ToRad(NormalizeLongitude(to.Longitude - from.Longitude));
            var dPsi = Psi(phi2) - Psi(phi1);
            var q = Math.Abs(dPsi) > 1e-12 ? dPhi / dPsi : Math.Cos(phi1);
            return Math.Sqrt(dPhi * dPhi + q * q * dLambda * dLambda) * EarthRadiusNm;
        }

        /// <summary>Initial great-circle course from one point to another, in radians from north (0 to 2π).</summary>
        public static double GetInitialBearing(GeoPoint from, GeoPoint to)
        {
            var phi1 = ToRad(from.Latitude);
            var phi2 = ToRad(to.Latitude);
            var dLambda = ToRad(to.Longitude - from.Longitude);
            var y = Math.Sin(dLambda) * Math.Cos(phi2);
            var x = Math.Cos(phi1) * Math.Sin(phi2) - Math.Sin(phi1) * Math.Cos(phi2) * Math.Cos(dLambda);
            var theta = Math.Atan2(y, x);
            return theta < 0 ? theta + 2 * Math.PI : theta;
        }

        /// <summary>The point at fraction f (0 to 1) of the rhumb line from one point to another.</summary>
        public static GeoPoint GetRhumbPoint(GeoPoint from, GeoPoint to, double f)
        {
            var phi1 = ToRad(from.Latitude);
            var phi2 = ToRad(to.Latitude);
            var dLambda = NormalizeLongitude(to.Longitude - from.Longitude);
            var phi = phi1 + f * (phi2 - phi1);
            var dPsi = Psi(phi2) - Psi(phi1);
            var lambdaPart = Math.Abs(dPsi) > 1e-12 ? (Psi(phi) - Psi(phi1)) / dPsi : f;
            return new GeoPoint(phi * 180 / Math.PI, NormalizeLongitude(from.Longitude + dLambda * lambdaPart));
        }

        /// <summary>Brings a longitude into -180..180.</summary>
        public static double NormalizeLongitude(double longitude)
        {
            longitude %= 360;
            if (longitude > 180)
                longitude -= 360;
            else if (longitude < -180)
                longitude += 360;
            return longitude;
        }

        private static GeoPoint Interpolate(GeoPoint from, GeoPoint to, double f, bool isRhumbline)
            => isRhumbline
                ? GetRhumbPoint(from, to, f)
                : new GeoPoint(from.Latitude + f * (to.Latitude - from.Latitude),
                    NormalizeLongitude(from.Longitude + f * NormalizeLongitude(to.Longitude - from.Longitude)));

        private static int PieceCount(double distance, int interval)
            => interval <= 0 ? 1 : Math.Max(1, (int)Math.Ceiling(distance / interval));

        private static double Psi(double phi) => Math.Log(Math.Tan(Math.PI / 4 + phi / 2));

        private static double ToRad(double degrees) => degrees * Math.PI / 180;
    }

    public static partial class GeoConvert
    {
        /// <summary>Initial great-circle course from one point to another, in radians from north.</summary>
        public static double GetBearing(GeoPoint from, GeoPoint to) => GeoHelper.GetInitialBearing(from, to);
    }

    public static partial class CalculateHelper
    {
        /// <summary>Course from the first point to the second, in degrees from north (0 to 360).</summary>
        public static double CalculateAngleOfTwoPoints(GeoPoint from, GeoPoint to) => GeoHelper.GetInitialBearing(from, to) * 180 / Math.PI;
    }

    /// <summary>Degree-and-minute texts of positions, e.g. 35°06.12'N and 129°02.50'E.</summary>
    public static partial class GeoCoordinates
    {
        public static string formatLatitude(double latitude) => Format(latitude, 2, latitude < 0 ? 'S' : 'N');

        public static string formatLongitude(double longitude)
        {
            longitude = GeoHelper.NormalizeLongitude(longitude);
            return Format(longitude, 3, longitude < 0 ? 'W' : 'E');
        }

        private static string Format(double value, int degreeDigits, char hemisphere)
        {
            value = Math.Abs(value);
            var degrees = (int)value;
            var minutes = Math.Round((value - degrees) * 60, 2);
            if (minutes >= 60)
            {
                degrees++;
                minutes = 0;
            }
            return degrees.ToString(new string('0', degreeDigits), CultureInfo.InvariantCulture) + "°" +
                   minutes.ToString("00.00", CultureInfo.InvariantCulture) + "'" + hemisphere;
        }
    }
}
