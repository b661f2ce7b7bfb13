// Stands in for the web map renderer: how lines, circles and polygons are drawn.
using System.Drawing;
using Jaldevo.Geo.Types;

namespace Jaldevo.WebMap.Types
{
    public partial record LineOption
    {
        public LineOption()
        {
        }

        public LineOption(double weight, Color color, LineStyle lineStyle, int zIndex)
        {
            Weight = weight;
            Color = color;
            LineStyle = lineStyle;
            ZIndex = zIndex;
        }

        public string Title { get; set; }
        public Color Color { get; set; }
        public LineStyle LineStyle { get; set; }
        public double Weight { get; set; }
        public int ZIndex { get; set; }
    }

    public partial record CircleOption
    {
        public CircleOption(double weight, Color color, LineStyle lineStyle, int zIndex, double radius)
        {
            Weight = weight;
            Color = color;
            LineStyle = lineStyle;
            ZIndex = zIndex;
            Radius = radius;
        }

        public double Weight { get; set; }
        public Color Color { get; set; }
        public LineStyle LineStyle { get; set; }
        public int ZIndex { get; set; }
        public double Radius { get; set; }
    }

    public partial record PolygonOption
    {
        public string Title { get; set; }
        public double StrokeWeight { get; set; }
        public Color lineColor;
        public Color brushColor;

        /// <summary>A copy of this option with another title.</summary>
        public PolygonOption NewPolygonOption(string title) => this with { Title = title };
    }
}
