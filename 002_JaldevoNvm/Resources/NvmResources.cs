using System.Drawing;

namespace Jaldevo.Nvm
{
	/// <summary>Colours of the map's zone layers, and texts of the application resources.</summary>
	public static partial class NvmResources
	{
		public static readonly Color PiracyColor = Color.FromArgb(200, 30, 30);
		public static readonly Color InlIwlColor = Color.FromArgb(30, 110, 230);
		public static readonly Color HraColor = Color.FromArgb(230, 120, 0);
		public static readonly Color HraShellFillColor = Color.FromArgb(60, 230, 120, 0);
		public static readonly Color WoaColor = Color.FromArgb(150, 60, 200);
		public static readonly Color LocalEcaColor = Color.FromArgb(220, 180, 0);
		public static readonly Color JwlColor = Color.FromArgb(0, 150, 140);

		/// <summary>The application resource text of key (the key itself when there is none).</summary>
		public static string GetString(string key) => key.GetString();
	}
}
