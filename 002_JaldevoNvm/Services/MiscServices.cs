using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.XtraPrinting;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Clients;

namespace Jaldevo.Nvm
{
	public static partial class NvmUtil
	{
		/// <summary>Enter in a text editor commits its value and moves to the next field; other keys pass.</summary>
		public static void TextEdit_PreviewKeyDownEnterOnly(TextEdit textEdit, KeyEventArgs e)
		{
			if (textEdit == null || e == null || e.Key != Key.Enter)
			{
				return;
			}
			textEdit.GetBindingExpression(BaseEdit.EditValueProperty)?.UpdateSource();
			textEdit.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
			e.Handled = true;
		}
	}

	public static partial class VesselImportExport
	{
		/// <summary>
		/// Sends a vessel file by e-mail through the server: the data is written to a temporary file named
		/// <paramref name="fileName"/> and attached.
		/// </summary>
		public static bool SendVessel(Window owner, object vesselData, string fileName, object report, ExportFormat format, bool showResult)
		{
			if (vesselData == null)
			{
				return false;
			}
			string folder = FileRepo.GetTempDirectory(true);
			string path = Path.Combine(folder, string.IsNullOrEmpty(fileName) ? VesselFileConstructor.VesselFileName : Path.GetFileName(fileName));
			if (vesselData is byte[] bytes)
				File.WriteAllBytes(path, bytes);
			else if (vesselData is string text)
				File.WriteAllText(path, text);
			else
				File.WriteAllText(path, ServerJson.Serialize(vesselData));

			bool sent = EmailHelper.SendEmail(string.Empty, Path.GetFileNameWithoutExtension(path), string.Empty, path);
			if (showResult)
			{
				MessageDialog.Show(sent ? "The vessel file was sent." : "The vessel file could not be sent.", owner,
					sent ? MessageDialogType.Information : MessageDialogType.Error);
			}
			return sent;
		}
	}
}

namespace Jaldevo.Nvm.Report
{
	using DevExpress.XtraReports.UI;

	/// <summary>Helpers of the printed reports' cells.</summary>
	public static partial class NvmReportService
	{
		/// <summary>The number in a cell tag text (digits only); 0 when there is none.</summary>
		public static int ConvertTag2Int32(string tag)
		{
			if (string.IsNullOrEmpty(tag))
			{
				return 0;
			}
			var digits = new System.Text.StringBuilder();
			foreach (char c in tag)
			{
				if (char.IsDigit(c) || (c == '-' && digits.Length == 0))
				{
					digits.Append(c);
				}
			}
			return int.TryParse(digits.ToString(), out int value) ? value : 0;
		}

		/// <summary>The data a cell shows, kept in its Tag (a port, a bunker, the rotations of a voyage).</summary>
		public static object GetCellData(XRControl cell)
		{
			return cell?.Tag;
		}

		/// <summary>Date and time texts are centred; other texts keep their alignment.</summary>
		public static void SetDateTimeAlignment(XRControl cell, string text)
		{
			if (cell != null && !string.IsNullOrWhiteSpace(text) && DateTime.TryParse(text, out _))
			{
				cell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			}
		}
	}
}
