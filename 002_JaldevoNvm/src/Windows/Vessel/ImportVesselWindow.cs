/*
 * A WPF dialog window that runs a vessel import once it loads, taking its source from the import
 * mode fixed at construction: a folder the user picks, Excel workbooks the user picks, or vessels
 * passed in. Each route hands its input to the ImportVesselVM held in DataContext, awaits the
 * import, shows a summary built from the view model's counters, then sets DialogResult. While the
 * view model is importing or busy, closing is refused and the import is cancelled instead. A
 * duplicate-vessel event from the view model opens a dialog whose choice is written back before
 * the import continues.
 */
using Microsoft.Win32;
using Jaldevo.App.Data;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Dialogs.Vessel;
using Jaldevo.Nvm.Resources;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel.Vessel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jaldevo.Nvm.Windows.Vessel
{
    public partial class ImportVesselWindow : BaseWindow
    {
        private readonly ImportMode importMode;
        /// <summary>
        /// Filled only by the constructor that takes vessels, and read only in InMemory mode.
        /// </summary>
        private readonly List<VesselData> vessels = new();

        /// <summary>
        /// The null-forgiving operator means these constants must be set before the window is
        /// built.
        /// </summary>
        private string DefaultFolderPath => NvmConstants.ImportVesselDefaultFolderPath!;
        private string FailedFolderPath => NvmConstants.ImportVesselFailedFolderPath!;

        /// <summary>
        /// The cast throws if DataContext is not an ImportVesselVM, so the constructor reads
        /// ViewModel only after InitializeComponent.
        /// </summary>
        private ImportVesselVM ViewModel => (ImportVesselVM)DataContext;

        /// <summary>
        /// The duplicate handler is attached here, before Loaded can start any import.
        /// </summary>
        protected ImportVesselWindow(WindowPosition windowPosition, ImportMode importMode)
        {
            InitializeComponent();

            this.importMode = importMode;

            ViewModel.VesselDuplicated += ViewModel_VesselDuplicated;
            ViewModel.FailedFolderPath = FailedFolderPath;

            ApplyWindowPosition(windowPosition);
        }

        /// <summary>
        /// AllowReset takes the isEmptyFolder flag.
        /// </summary>
        public ImportVesselWindow(WindowPosition windowPosition, Folder folder, bool isEmptyFolder, ImportMode importMode)
            : this(windowPosition, importMode)
        {
            ViewModel.SelectedFolder = folder;
            ViewModel.AllowReset = isEmptyFolder;
        }

        public ImportVesselWindow(
            WindowPosition windowPosition,
            Folder folder,
            bool isEmptyFolder,
            IEnumerable<VesselData> vessels) :
            this(windowPosition, folder, isEmptyFolder, ImportMode.InMemory)
        {
            // Kept for ImportFromVessels, which runs from Loaded.
            this.vessels.CopyAddRange(vessels);
        }

        /// <summary>
        /// As an async void handler nothing awaits it, so every import exception must be caught
        /// here. A mode matching no branch imports nothing and leaves the window open.
        /// </summary>
        private async void WImportVessel_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (importMode == ImportMode.FileSystem)
                {
                    await ImportFromFolder();
                }
                else if (importMode == ImportMode.Excel)
                {
                    await ImportFromFiles();
                }
                else if (importMode == ImportMode.InMemory)
                {
                    await ImportFromVessels(vessels);
                }
            }
            catch (Exception ex)
            {
                // DialogResult is set before the error handler runs, so the caller sees true even
                // on failure.
                this.DialogResult = true;
                ExceptionHandler.Default.ExecuteDefaultHandling(this, ex);
            }
        }

        private async Task ImportFromFolder()
        {
            string? folderPath = GetImportFolderPath();
            // A cancelled browser returns an empty string, so this check covers both cancel and an
            // empty selection.
            if (string.IsNullOrWhiteSpace(folderPath))
            {
                this.DialogResult = false;
                return;
            }

            ImportVesselDirectory importDirectory = ViewModel.ConvertFolderPathToImportDirectory(folderPath);
            await ViewModel.ImportVessel(importDirectory);

            ShowResultMessage(FailedFolderPath);
            this.DialogResult = true;
        }

        private string GetImportFolderPath()
        {
            // The folder is created so the browser has somewhere to start.
            if (!Directory.Exists(DefaultFolderPath))
            {
                Directory.CreateDirectory(DefaultFolderPath);
            }

            var folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowser.ShowNewFolderButton = false;
            folderBrowser.SelectedPath = DefaultFolderPath;
            System.Windows.Forms.DialogResult dialogResult = folderBrowser.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (!string.IsNullOrWhiteSpace(folderBrowser.SelectedPath))
                {
                    return folderBrowser.SelectedPath;
                }
                else
                {
                    // After this message the method falls through and returns an empty string.
                    MessageBoxEx.ShowInfoMessage(this, $"{Properties.Language.Default.PleaseSelectFolder}");
                }
            }

            return string.Empty;
        }

        private async Task ImportFromFiles()
        {
            IEnumerable<string>? filePaths = GetImportFilePaths();
            if (filePaths is null)
            {
                this.DialogResult = false;
                return;
            }

            await ViewModel.ImportFromFilePaths(filePaths);

            ShowResultMessage(FailedFolderPath);
            this.DialogResult = true;
        }

        private IEnumerable<string>? GetImportFilePaths()
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = "Select File for Import";
            openFileDialog.InitialDirectory = DefaultFolderPath;
            openFileDialog.Filter = GetFileDialogFilter();
            // Trimming the dot yields "xlsx", the form DefaultExt expects.
            openFileDialog.DefaultExt = ".xlsx".TrimStart('.');
            openFileDialog.Multiselect = true;

            var isOkClicked = openFileDialog.ShowDialog();
            if (isOkClicked == System.Windows.Forms.DialogResult.OK)
            {
                // If FileNames is null the comparison is false, so the info message is shown and
                // null is returned.
                if (openFileDialog.FileNames?.Count() > 0)
                {
                    return openFileDialog.FileNames;
                }
                else
                {
                    MessageBoxEx.ShowInfoMessage(this, "No files were selected for export");
                }
            }

            return null;
        }

        private static string GetFileDialogFilter()
        {
            // Display text before the bar; semicolon-separated patterns after it.
            return "Excel Document|*.xlsx;*.xlsm";
        }

        private async Task ImportFromVessels(IEnumerable<VesselData> vessels)
        {
            await ViewModel.ImportVessel(vessels);

            // Passing null means Directory.Exists is false, so the failed folder is never opened
            // for in-memory imports.
            ShowResultMessage(null);
            DialogResult = true;
        }

        private void ShowResultMessage(string? failedFolderPath)
        {
            string message = GetResultMessage();
            MessageBoxEx.ShowInfoMessage(this, message);
            if (ViewModel.ResultMessage.Count > 0)
            {
                // The check uses the argument, but the opened path is the FailedFolderPath
                // property.
                if (Directory.Exists(failedFolderPath))
                {
                    Process.Start(FailedFolderPath);
                }
            }
        }

        private string GetResultMessage()
        {
            // With entries in ResultMessage all four lines show, e.g. Imported: 3, Replaced: 1,
            // Failed: 1, Total: 5. Otherwise the list shortens: Failed 0 and Replaced 2 gives only
            // the Imported and Replaced lines, and zero failures and replacements give the fixed
            // text.
            if (ViewModel.ResultMessage.Count > 0)
            {
                return $"Imported: {ViewModel.NewCount}\r\nReplaced: {ViewModel.ReplacedCount}\r\nFailed: {ViewModel.FailedCount}\r\nTotal: {ViewModel.ResultMessage.Count}";
            }
            else
            {
                if (ViewModel.FailedCount > 0)
                {
                    return $"Imported: {ViewModel.NewCount}\r\nReplaced: {ViewModel.ReplacedCount}\r\nFailed: {ViewModel.FailedCount}";
                }
                else if (ViewModel.ReplacedCount > 0)
                {
                    return $"Imported: {ViewModel.NewCount}\r\nReplaced: {ViewModel.ReplacedCount}";
                }
                else
                {
                    return "No vessels impoted";
                }
            }
        }

        private void WImportVessel_Closing(object? sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window open while the import stops. A later close
            // request after the flags clear goes through.
            if (ViewModel.IsImporting || ViewModel.IsBusy)
            {
                ViewModel.CancelImport();
                e.Cancel = true;
            }
        }

        private void WImportVessel_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape goes through Close, so the Closing guard still applies.
                Close();
            }
        }

        private void ViewModel_VesselDuplicated(object? sender, EventArgs e)
        {
            // The duplicate and common-row counts are passed to the dialog as strings.
            var dialog = new DuplicatedVesselDialog(new WindowPosition(this, WindowStartupLocation.CenterOwner), "Import Vessels - Duplicate Vessels", ViewModel.DuplicatedVesselsCount.ToString(), ViewModel.CommonRowsCount.ToString());

            bool? isOk = dialog.ShowDialog();
            if (isOk == true)
            {
                // Both settings are written back to the view model, which reads them when it
                // resolves duplicates.
                ViewModel.AllowCommonRow = dialog.UseSameDuplicationHandlingType;
                ViewModel.DuplicationHandlingType = dialog.SelectedType;
            }
            else
            {
                // A dismissed dialog falls back to Both with common rows disallowed.
                ViewModel.AllowCommonRow = false;
                ViewModel.DuplicationHandlingType = DuplicationHandlingType.Both;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Subject to the same Closing guard as Escape.
            Close();
        }
    }
}
