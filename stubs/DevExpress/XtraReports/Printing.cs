// Stand-in for DevExpress printing types (DevExpress.XtraPrinting, .Drawing) used by the program's
// reports, written from its calls. Plain values; no printing or export engine.
using System;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
	[Flags]
	public enum BorderSide
	{
		None = 0,
		Left = 1,
		Top = 2,
		Right = 4,
		Bottom = 8,
		All = Left | Top | Right | Bottom
	}

	public enum TextAlignment
	{
		TopLeft = 1,
		TopCenter = 2,
		TopRight = 4,
		MiddleLeft = 16,
		MiddleCenter = 32,
		MiddleRight = 64,
		BottomLeft = 256,
		BottomCenter = 512,
		BottomRight = 1024,
		TopJustify = 2048,
		MiddleJustify = 4096,
		BottomJustify = 8192
	}

	public enum ImageAlignment
	{
		Default,
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	}

	public enum ImageSizeMode
	{
		Normal,
		StretchImage,
		AutoSize,
		CenterImage,
		ZoomImage,
		Squeeze,
		Tile
	}

	public enum PageInfo
	{
		None,
		PageNumber,
		PageNumberOfTotal,
		RomanLowPageNumber,
		RomanHiPageNumber,
		DateTime,
		UserName,
		Total,
		NumberOfTotal
	}

	public enum ExportFormat
	{
		Pdf,
		Html,
		Mht,
		Rtf,
		Xls,
		Xlsx,
		Csv,
		Txt,
		Image,
		Xps,
		Docx
	}

	/// <summary>Inner spacing of a report control, in units of Dpi per inch.</summary>
	public struct PaddingInfo
	{
		public PaddingInfo(int left, int right, int top, int bottom, float dpi)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
			Dpi = dpi;
		}

		public int Left { get; set; }
		public int Right { get; set; }
		public int Top { get; set; }
		public int Bottom { get; set; }
		public float Dpi { get; set; }
	}
}

namespace DevExpress.XtraPrinting.Drawing
{
	/// <summary>An image held by a report picture box.</summary>
	public partial class ImageSource
	{
		public ImageSource(Image image)
		{
			Image = image;
		}

		public Image Image { get; }
	}
}

namespace DevExpress.Utils
{
	public enum DefaultBoolean
	{
		True,
		False,
		Default
	}

	/// <summary>A point with float coordinates (report control locations).</summary>
	public struct PointFloat
	{
		public PointFloat(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }
		public float Y { get; set; }
	}
}
