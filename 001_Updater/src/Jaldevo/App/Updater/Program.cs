using System;
using System.IO;
using System.Windows.Forms;

namespace Jaldevo.App.Updater
{
    /// <summary>
    /// The start of the updater.
    /// Command line: ApplicationName ApplicationFolder UpdateFolder BuildInfoPath [/silent]
    /// </summary>
    public static class Program
    {
        public static string ApplicationName { get; private set; }

        public static string ApplicationFolder { get; private set; }

        public static string UpdateFolder { get; private set; }

        public static string BuildInfoPath { get; private set; }

        public static bool IsSilentMode { get; private set; }

        [STAThread]
        public static void Main(string[] args)
        {
            ApplicationName = GetArgument(args, 0) ?? string.Empty;
            ApplicationFolder = WithSeparator(GetArgument(args, 1));
            UpdateFolder = WithSeparator(GetArgument(args, 2));
            BuildInfoPath = GetArgument(args, 3);
            IsSilentMode = string.Equals(GetArgument(args, 4), "/silent", StringComparison.OrdinalIgnoreCase);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static string GetArgument(string[] args, int index) => args != null && args.Length > index ? args[index] : null;

        private static string WithSeparator(string folder)
        {
            if (string.IsNullOrEmpty(folder) || folder.EndsWith(@"\") || folder.EndsWith("/"))
                return folder;
            return folder + Path.DirectorySeparatorChar;
        }
    }
}
