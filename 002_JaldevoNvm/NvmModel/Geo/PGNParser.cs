using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Jaldevo.Geo;

namespace Jaldevo.Geo.Types
{
    /// <summary>Codes of the sea-area files; each is the file name (without extension) PGNParser reads.</summary>
    public static partial class JegoHlp
    {
        public const string PIRACY = "PIRACY";
        public const string INL = "INL";
        public const string IWL = "IWL";
        public const string HRA = "HRA";
        public const string ERZ = "ERZ";
        public const string WOA = "WOA";
        public const string ECA = "ECA";
        public const string LOCAL_ECA = "EC22";
        public const string CHINA_LOCAL_ECA = "ECH";
        public const string ECA_IN_USA = "ECU";
        public const string JWL = "JWL";
        public const string JWL_SAFE = "JWSF";
        public const string INL_IN_USA = "INU";
        public const string IWL_IN_USA = "IWU";
        public const string POLAR_CODE = "PCD";
    }

    /// <summary>
    /// Reads the sea-area files "Pgn\&lt;code&gt;.pgn" beside the program. One item a line:
    /// "# ..." is a comment, "POLYGON name" starts an area, "lat,lon" adds a corner to it and
    /// "LABEL lat,lon,text" adds a label to it (degrees, decimal point). A missing file gives an
    /// empty list; a line that cannot be read throws FormatException naming the file and line.
    /// Each file is read once.
    /// </summary>
    public static partial class PGNParser
    {
        private static readonly Dictionary<string, PolyDataList> cache = new Dictionary<string, PolyDataList>(StringComparer.OrdinalIgnoreCase);

        public static string Folder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pgn");

        public static PolyDataList GetPgnData(string code)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(code, out var list))
                {
                    var path = Path.Combine(Folder, code + ".pgn");
                    list = File.Exists(path) ? Parse(File.ReadAllLines(path), path) : new PolyDataList();
                    cache[code] = list;
                }
                return list;
            }
        }

        public static PolyDataList Parse(IEnumerable<string> lines, string source = null)
        {
            var list = new PolyDataList();
            PolyData current = null;
            var number = 0;
            foreach (var raw in lines)
            {
                number++;
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;

                if (line.StartsWith("POLYGON", StringComparison.OrdinalIgnoreCase))
                {
                    current = new PolyData(line.Substring(7).Trim());
                    list.Add(current);
                    continue;
                }

                var isLabel = line.StartsWith("LABEL", StringComparison.OrdinalIgnoreCase);
                var fields = (isLabel ? line.Substring(5) : line).Split(new[] { ',' }, isLabel ? 3 : 2);
                if (current == null || fields.Length < (isLabel ? 3 : 2) ||
                    !double.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) ||
                    !double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                {
                    throw new FormatException($"{source ?? "pgn"}({number}): {raw}");
                }

                if (isLabel)
                    current.Labels.Add(new PolyDataLabel(fields[2].Trim(), lat, lon));
                else
                    current.Points.Add(new GeoPoint(lat, lon));
            }
            return list;
        }
    }

    /// <summary>The emission control areas, as polygons for point tests.</summary>
    public static partial class EcaMapObject
    {
        /// <summary>ECA areas, including those of the USA.</summary>
        public static List<Polygon> GetEcaAreaRange() => ToPolygons(JegoHlp.ECA, JegoHlp.ECA_IN_USA);

        public static List<Polygon> GetLocalEcaAreaRange() => ToPolygons(JegoHlp.LOCAL_ECA);

        public static List<Polygon> GetChinaLocalEcaAreaRange() => ToPolygons(JegoHlp.CHINA_LOCAL_ECA);

        private static List<Polygon> ToPolygons(params string[] codes)
            => codes.SelectMany(PGNParser.GetPgnData).Select(p => p.ToPolygon()).ToList();
    }
}
