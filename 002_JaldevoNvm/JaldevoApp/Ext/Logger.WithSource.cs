namespace Jaldevo.App.Windows
{
	/// <summary>Log lines with the place they come from (App's start-up and exit steps).</summary>
	public static partial class Logger
	{
		public static void Info(string message, string category, string source)
		{
			Write("INFO", string.Format("[{0}.{1}] {2}", category, source, message));
		}

		public static void Warn(string message, string category, string source)
		{
			Write("WARN", string.Format("[{0}.{1}] {2}", category, source, message));
		}
	}
}
