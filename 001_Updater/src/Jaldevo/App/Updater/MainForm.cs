/*
 * Runs an application update from a small always-on-top window. On load it checks that the
 * application folder, update folder and build-info file exist, then stops running executables of
 * the application folder. Next, on a worker thread, it reads the expected file names, target paths
 * and CRC32 values from the build-info XML and verifies the matching files in the update folder.
 * It then copies the verified files into their target folders and unpacks zip archives that suit
 * the operating system's bitness. The expected list feeds the list of files to update, which the
 * copy and extraction steps both read, so these steps must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace Jaldevo.App.Updater
{
    public class MainForm : Form
    {
        #region Fields

        /// <summary>
        /// Update-folder files whose checksum matched the build info, with their target folder
        /// already resolved; filled by GetUpdateFileList and read by UpdateFiles and
        /// ExtractArchives.
        /// </summary>
        private List<FileInfo> _FilesToUpdate;
        /// <summary>
        /// Entries read from the build info, holding the file name, the raw target path (which may
        /// contain {AppFolder}) and the expected CRC32.
        /// </summary>
        private List<FileInfo> _ActualVersionFiles;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar mActualizeProgressBar;
        private System.Windows.Forms.Label mCaptionLabel;

        #endregion Fields

        #region Constructors

        public MainForm()
        {
            this.InitializeComponent();
            // Replaces the designer caption with the application name followed by a fixed suffix.
            this.mCaptionLabel.Text = Program.ApplicationName + "Otpbalt.DX";
        }

        #endregion Constructors

        #region Event raised methods

        /// <summary>
        /// Handles the ProgressChanged event
        /// </summary>
        private void OnProgressChanged(int value) => this.mActualizeProgressBar.Value = value;

        #endregion Event raised methods

        #region Methods

        /// <summary>
        /// Проверяет, запущено ли приложение, и завершает его процессы
        /// </summary>
        /// <returns>Продолжать ли обновление</returns>
        private bool CloseRunningApplication()
        {
            // In silent mode no question is asked and matching processes are killed at once;
            // otherwise answering No while processes run stops the update.
            var processes = FindRunningProcesses();
            if (Program.IsSilentMode == false)
            {
                if (processes.Length != 0 && this.AskToCloseApplication() == false)
                    return false;
            }

            // Kills and rescans until a scan finds no matching process; the number of rounds has
            // no upper bound.
            while (processes.Length > 0)
            {
                foreach (var p in processes)
                {
                    try
                    {
                        p.Kill();
                    }
                    catch (InvalidOperationException)
                    {
                        // процесс по какой-то причине завершился сам
                    }
                }
                // The pause gives killed processes time to exit before the next scan.
                System.Threading.Thread.Sleep(5 * 1000);
                processes = FindRunningProcesses();
            }
            return true;
        }

        /// <summary>
        /// Exceptions from the awaited worker task surface here and are handled by the catch blocks
        /// below.
        /// </summary>
        private async void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // шаг 1: проверяем папки приложения и обновления
                VerifyInstallPaths();

                // шаг 2: закрываем запущенное приложение, если нужно
                if (!this.CloseRunningApplication())
                    return;

                // шаг 3: обновляем сами файлы
                var progressItem = new Progress<int>(this.OnProgressChanged);
                // The update runs on a thread-pool thread so the window stays responsive;
                // Progress<int> was created on the UI thread, so OnProgressChanged is posted back
                // to that thread.
                await Task.Run(() => this.UpdateApplication(progressItem));
            }
            catch (UpdaterException errs)
            {
                // UpdaterException messages are written for the user, so only the message is
                // shown; other exceptions also get their full ToString text.
                ShowMessage($"Невозможно обновить приложение {Program.ApplicationName}. {errs.Message}", MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                ShowMessage($"Невозможно обновить приложение {Program.ApplicationName}. {exception.Message} {exception.ToString()}", MessageBoxIcon.Error);
            }
            finally
            {
                // Because this is in finally, the form closes after success, after an error, and
                // also when the user declines to close the application.
                this.Close();
            }
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="buttons">The buttons.</param>
        /// <returns>Result of message box dialog.</returns>
        private DialogResult ShowMessage(string message, MessageBoxIcon icon, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            // Passing the form as owner keeps the box modal over the updater window; every caller
            // runs on the UI thread.
            return MessageBox.Show(
                this,
                message,
                "Обновление приложения",
                buttons,
                icon);
        }

        /// <summary>
        /// Updates the application.
        /// </summary>
        /// <param name="progress">The progress.</param>
        private void UpdateApplication(IProgress<int> progress)
        {
            // Progress runs 0–5 while reading the build info, 5–10 while verifying, 10–90 while
            // copying, then 90–100 while extracting.
            this.ReadBuildInfo();
            progress.Report(5);

            this.GetUpdateFileList();
            progress.Report(10);

            this.UpdateFiles(progress);
            progress.Report(90);

            this.ExtractArchives();
            progress.Report(100);
        }

        /// <summary>
        /// Reads the list of files of the new version from the build info.
        /// </summary>
        private void ReadBuildInfo()
        {
            var configDocument = new XmlDocument();
            configDocument.Load(Program.BuildInfoPath);

            this._ActualVersionFiles = new List<FileInfo>();

            // Only direct children of the root element named FileInfo are read; any other node is
            // skipped.
            foreach (XmlNode node in configDocument.DocumentElement.ChildNodes)
            {
                if (node.Name != "FileInfo")
                {
                    continue;
                }

                var fileName = node.GetAttributeValue("path");
                var filePath = node.GetAttributeValue("targetPath");
                var crc32Checksumm = node.GetUInt32AttributeValue("crc32");

                // A missing path or targetPath, or a crc32 that is absent or zero, rejects the
                // whole build info before anything is copied.
                if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(filePath) || crc32Checksumm.GetValueOrDefault() <= 0)
                {
                    throw new UpdaterException("Config: не найдены атрибуты path, targetPath или crc32");
                }

                this._ActualVersionFiles.Add(new FileInfo()
                {
                    FileName = fileName,
                    FolderPath = filePath,
                    Hash = crc32Checksumm.Value,
                });
            }
        }

        /// <summary>
        /// Gets the update file list.
        /// </summary>
        private void GetUpdateFileList()
        {
            var updateDirectory = new DirectoryInfo(Program.UpdateFolder);

            this._FilesToUpdate = new List<FileInfo>();

            // Only top-level files of the update folder are considered; subfolders are ignored.
            var updateFiles = updateDirectory.GetFiles();
            foreach (var updateFile in updateFiles)
            {
                // Names match case-insensitively, and files not listed in the build info are
                // skipped without error.
                FileInfo actualFile = this._ActualVersionFiles.Find(f => string.Equals(f.FileName, updateFile.Name, StringComparison.OrdinalIgnoreCase));
                if (actualFile == null)
                {
                    continue;
                }

                var checkSum = this.GetCrc32(updateFile.FullName);
                // A single mismatch aborts the update before any file is copied, because copying
                // only starts after this whole loop.
                if (checkSum != actualFile.Hash)
                {
                    throw new UpdaterException("Контрольная сумма файла не совпадает.");
                }

                // The target folder is resolved here, so later steps use ready absolute paths.
                this._FilesToUpdate.Add(new FileInfo()
                {
                    FileName = updateFile.Name,
                    FolderPath = this.GetTargetFolderPath(actualFile.FolderPath),
                    Hash = checkSum,
                });
            }
        }

        /// <summary>
        /// Gets the target folder path.
        /// </summary>
        /// <param name="path">The folder path from the build info.</param>
        /// <returns>Folder path ending with a separator.</returns>
        private string GetTargetFolderPath(string path)
        {
            // Example: with ApplicationFolder "C:\App\", "{AppFolder}bin" becomes "C:\App\bin" and
            // then "C:\App\bin\"; the trailing separator is needed because CopyWithRetry and
            // ExtractArchive join folder and name by plain concatenation.
            var targetPath = path.Replace("{AppFolder}", Program.ApplicationFolder ?? string.Empty);

            return targetPath.EndsWith(@"\") ? targetPath : targetPath + @"\";
        }

        /// <summary>
        /// Gets the CRC32.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        private uint GetCrc32(string filePath)
        {
            // Reads the whole file into memory before computing the checksum.
            return Crc32.Compute(File.ReadAllBytes(filePath));
        }

        /// <summary>
        /// Updates the files.
        /// </summary>
        /// <param name="progress">The progress.</param>
        private void UpdateFiles(IProgress<int> progress)
        {
            foreach (var file in this._FilesToUpdate)
            {
                CopyWithRetry(Program.UpdateFolder, file.FolderPath, file.FileName);

                // Integer arithmetic, with multiplication before division. Example: with 4 files,
                // after the second one the value is 10 + 80 * 2 / 4 = 50.
                progress.Report(10 + 80 * (this._FilesToUpdate.IndexOf(file) + 1) / this._FilesToUpdate.Count);
            }

            // The build info is copied last, after every listed file, into the application folder
            // itself.
            CopyWithRetry(Program.UpdateFolder, Program.ApplicationFolder, Path.GetFileName(Program.BuildInfoPath));

            // Deletion errors are ignored, so the update folder may remain. Extraction still works
            // afterwards because it opens the archives from their target folders, not from here.
            TryDeleteFolder(Program.UpdateFolder);
        }

        /// <summary>
        /// Extracts the archives for the current platform.
        /// </summary>
        private void ExtractArchives()
        {
            // The extension test is case-sensitive, so a name ending in ".ZIP" is copied but not
            // extracted.
            foreach (var item in this._FilesToUpdate.FindAll(f => Path.GetExtension(f.FileName) == ".zip"))
            {
                try
                {
                    // The lower-cased name ending decides: names ending in x86 are extracted only
                    // on a 32-bit OS, names ending in x64 only on a 64-bit OS, and all others
                    // always. Example: "Tools_x64.zip" gives "tools_x64", which is extracted only
                    // on 64-bit Windows.
                    var platform = Path.GetFileNameWithoutExtension(item.FileName).ToLowerInvariant();

                    if (platform.EndsWith("x86"))
                    {
                        if (!Environment.Is64BitOperatingSystem)
                        {
                            this.ExtractArchive(item);
                        }
                    }
                    else if (platform.EndsWith("x64"))
                    {
                        if (Environment.Is64BitOperatingSystem)
                        {
                            this.ExtractArchive(item);
                        }
                    }
                    else
                    {
                        this.ExtractArchive(item);
                    }
                }
                catch (Exception ex)
                {
                    // Only the original message is kept; its exception type is replaced by
                    // UpdaterException.
                    throw new UpdaterException($"Невозможно распаковать файл '{item.FileName}'. {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Extracts the archive into its target folder.
        /// </summary>
        /// <param name="item">The archive file.</param>
        private void ExtractArchive(FileInfo item)
        {
            // Normalising to a full path with a trailing separator makes the prefix check below
            // reject a sibling folder such as "C:\App\bin2" when the base is "C:\App\bin\".
            var baseFolder = Path.GetFullPath(item.FolderPath);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;

            using (var archive = ZipFile.OpenRead(item.FolderPath + item.FileName))
            {
                foreach (var entry in archive.Entries)
                {
                    // An entry that resolves outside the target folder, such as "..\x.dll", aborts
                    // this archive; entries extracted before it stay on disk.
                    var destinationPath = Path.GetFullPath(Path.Combine(item.FolderPath, entry.FullName));
                    if (!destinationPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new UpdaterException($"Элемент архива '{entry.FullName}' находится вне папки распаковки.");
                    }
                    var directory = Path.GetDirectoryName(destinationPath);
                    var fileName = Path.GetFileName(destinationPath);
                    // The folder is created for every entry, so entries with an empty file name
                    // (folder entries) only create directories.
                    Directory.CreateDirectory(directory);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        this.ExtractEntry(destinationPath, entry);
                    }
                }
            }
        }

        /// <summary>
        /// Extracts the archive entry; a locked file is accepted when it already has the same content.
        /// </summary>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="entry">The archive entry.</param>
        private void ExtractEntry(string destinationPath, ZipArchiveEntry entry)
        {
            // Extracts the entry to destinationPath + ".tmp" and compares it byte by byte with the
            // existing file; a missing file or any error counts as different.
            bool HasSameContent()
            {
                try
                {
                    if (File.Exists(destinationPath) == false)
                        return false;
                    var updFilePath = destinationPath + ".tmp";
                    entry.ExtractToFile(updFilePath, true);
                    try
                    {
                        return File.ReadAllBytes(destinationPath).SequenceEqual(File.ReadAllBytes(updFilePath));
                    }
                    finally { File.Delete(updFilePath); }
                }
                catch { return false; }
            }

            try
            {
                // Overwrites the existing file; this can fail, for example when the file is in
                // use.
                entry.ExtractToFile(destinationPath, true);
            }
            catch (Exception)
            {
                // A failed overwrite is accepted only when the file on disk already has the
                // entry's content; otherwise the original exception is rethrown with its stack
                // intact.
                if (!HasSameContent())
                    throw;
            }
        }

        /// <summary>
        /// Asks whether the running application may be closed.
        /// </summary>
        /// <returns></returns>
        private bool AskToCloseApplication()
        {
            // The application name appears three times, and the parts are joined with no extra
            // separators.
            var question = new string[]
            {
                "Для обновления ",
                Program.ApplicationName,
                " необходимо закрыть ",
                Program.ApplicationName,
                ".\r\nЗакрыть ",
                Program.ApplicationName,
                " и продолжить обновление?",
            };

            return this.ShowMessage(
                        string.Concat(question),
                        MessageBoxIcon.Question,
                        MessageBoxButtons.YesNo)
                        == DialogResult.Yes;
        }

        internal static Process[] FindRunningProcesses()
        {
            var currentProcesses = new List<Process>();
            // Candidate process names come from the executables in the top level of the
            // application folder.
            var files = new DirectoryInfo(Program.ApplicationFolder).GetFiles("*.exe");
            var names = files.Select(f => Path.GetFileNameWithoutExtension(f.Name));
            // Trailing separators are trimmed because Path.GetDirectoryName returns folders
            // without one, so both sides compare alike.
            string localPath = Path.GetFullPath(Program.ApplicationFolder)
                .TrimEnd(Path.DirectorySeparatorChar)
                .TrimEnd(Path.AltDirectorySeparatorChar);

            foreach (var name in names)
            {
                // A process counts only when its executable sits directly in the application
                // folder; same-named processes elsewhere or in subfolders are left alone.
                currentProcesses.AddRange(Process.GetProcessesByName(name)
                    .Where(process => string.Equals(Path.GetDirectoryName(GetProcessPath(process)), localPath, StringComparison.OrdinalIgnoreCase)));
            }
            return currentProcesses.ToArray();
        }

        internal static string GetProcessPath(Process process)
        {
            // Queries every process through WMI on each call and picks the one with the matching
            // id, returning null when none matches.
            using (var searcher = new ManagementObjectSearcher("SELECT ProcessId, ExecutablePath FROM Win32_Process"))
            using (var results = searcher.Get())
            {
                var firstProcessManagementObject = results.OfType<ManagementObject>().FirstOrDefault(mo => Convert.ToString(mo["ProcessId"]) == process.Id.ToString());
                if (firstProcessManagementObject == null)
                    return null;
                return Convert.ToString(firstProcessManagementObject["ExecutablePath"]);
            }
        }

        /// <summary>
        /// Checks run in order and throw for the first missing item.
        /// </summary>
        internal static void VerifyInstallPaths()
        {
            if (Directory.Exists(Program.ApplicationFolder) == false)
                throw new UpdaterException("Папка приложения не найдена");
            if (Directory.Exists(Program.UpdateFolder) == false)
                throw new UpdaterException("Папка обновлений не найдена");
            if (File.Exists(Program.BuildInfoPath) == false)
                throw new UpdaterException("Build Info не найден");
        }

        /// <summary>
        /// The result holds the inner exception's text, if any, followed by the outer stack trace,
        /// but not the outer message.
        /// </summary>
        internal static string BuildErrorMessage(Exception ex)
        {
            var msg = string.Empty;
            if (ex.InnerException != null)
                msg = msg + ex.InnerException.ToString() + Environment.NewLine;
            return msg + ex.StackTrace;
        }

        internal static void CopyWithRetry(string sourceFolder, string destinationFolder, string fileName)
        {
            // Paths are joined by plain concatenation, so both folders must already end with a
            // separator.
            var sourceFilePath = sourceFolder + fileName;
            var destinationFilePath = destinationFolder + fileName;
            try
            {
                // Any failure triggers one immediate second attempt; if that also fails, the error
                // is wrapped with the file name.
                try
                {
                    File.Copy(sourceFilePath, destinationFilePath, true);
                }
                catch
                {
                    File.Copy(sourceFilePath, destinationFilePath, true);
                }
            }
            catch (Exception ex)
            {
                throw new UpdaterException($"Невозможно скопировать файл '{fileName}' в папку приложения. {ex.Message}");
            }
        }

        internal static void TryDeleteFolder(string path)
        {
            // Deletes recursively and ignores every failure.
            try { Directory.Delete(path, true); }
            catch (Exception) { }
        }

        #endregion Methods

        #region components

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mActualizeProgressBar = new System.Windows.Forms.ProgressBar();
            this.mCaptionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mActualizeProgressBar
            // 
            this.mActualizeProgressBar.Location = new System.Drawing.Point(13, 170);
            this.mActualizeProgressBar.Name = "mActualizeProgressBar";
            this.mActualizeProgressBar.Size = new System.Drawing.Size(736, 23);
            this.mActualizeProgressBar.TabIndex = 0;
            this.mActualizeProgressBar.UseWaitCursor = true;
            // 
            // mCaptionLabel
            // 
            this.mCaptionLabel.AutoSize = true;
            this.mCaptionLabel.Location = new System.Drawing.Point(13, 123);
            this.mCaptionLabel.Name = "mCaptionLabel";
            this.mCaptionLabel.Size = new System.Drawing.Size(271, 13);
            this.mCaptionLabel.TabIndex = 1;
            this.mCaptionLabel.Text = "Обновление приложения";
            this.mCaptionLabel.UseWaitCursor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 260);
            this.ControlBox = false;
            this.Controls.Add(this.mCaptionLabel);
            this.Controls.Add(this.mActualizeProgressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(816, 299);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Обновление приложения";
            this.TopMost = true;
            this.Load += this.MainForm_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion components
    }
}
