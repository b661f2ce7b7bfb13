using System;
using System.Diagnostics;
using System.IO;

namespace Jaldevo.Nvm
{
	/// <summary>Files and folders of the program on this computer.</summary>
	public static partial class FileRepo
	{
		/// <summary>Deletes the file when it exists; answers whether it is gone.</summary>
		public static bool Delete(string path)
		{
			try
			{
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				return !File.Exists(path);
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		/// <summary>The help file of a product (Help\&lt;product&gt;.chm beside the program, else .pdf).</summary>
		public static string GetHelpFilePath(string product)
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help");
			string chm = Path.Combine(folder, product + ".chm");
			return File.Exists(chm) ? chm : Path.Combine(folder, product + ".pdf");
		}

		/// <summary>The program's temporary folder (%TEMP%\Jaldevo\Nvm).</summary>
		public static string GetTempDirectory(bool create)
		{
			string folder = Path.Combine(Path.GetTempPath(), "Jaldevo", "Nvm");
			if (create)
			{
				Directory.CreateDirectory(folder);
			}
			return folder;
		}
	}

	public static partial class FileCommand
	{
		/// <summary>Opens a file or address with its associated program; a missing local file is not opened.</summary>
		public static bool Run(string path)
		{
			if (string.IsNullOrEmpty(path) || (Path.IsPathRooted(path) && !File.Exists(path) && !Directory.Exists(path)))
			{
				return false;
			}
			try
			{
				Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
				return true;
			}
			catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is FileNotFoundException)
			{
				return false;
			}
		}
	}

	public static partial class EasyIO
	{
		public static bool IsExistFolder(string path)
		{
			return !string.IsNullOrEmpty(path) && Directory.Exists(path);
		}
	}

	public static partial class VesselFileConstructor
	{
		/// <summary>Name of the file that holds a vessel in an export folder.</summary>
		public const string VesselFileName = "vessel.ves";
	}
}
