/*
 * Exports vessels to a folder the user picks, as soon as the window loads: either every vessel of
 * a given folder or a list of vessel ids, depending on which constructor was used. The load
 * handler asks for a target directory and passes the path to the view model. It also passes
 * whether that directory exists and whether it already holds vessel content, then awaits the view
 * model's export. Afterwards a summary built from the view model's counters is shown and
 * DialogResult closes the window. While exporting, a close request becomes a stop request, and
 * duplicates reported by the view model are settled through a modal dialog.
 */
namespace Jaldevo.Nvm.Windows.Vessel
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using Jaldevo.App.Data;
    using Jaldevo.App.Common;
    using Jaldevo.App.Windows;
    using Jaldevo.Nvm.Types;
    using Jaldevo.Nvm.ViewModel.Vessel;
    using Jaldevo.Nvm.Dialogs.Vessel;
    
    public partial class ExportVesselWindow : BaseWindow
    {
        #region 변수 및 속성

        /// <summary>
        /// Null when built from vessel ids; its presence alone makes the Loaded handler choose
        /// folder export.
        /// </summary>
        private readonly Folder folder;

        /// <summary>
        /// Filled only by the id constructor, so it stays empty in folder mode.
        /// </summary>
        private readonly List<int> vesselIds = new List<int>();
        
        /// <summary>
        /// Start location of the folder browser: the source folder's own path in folder mode,
        /// otherwise a subfolder named by VMessage.M_26 on the desktop.
        /// </summary>
        private string DefaultFolderPath => folder is null
            ? $"{Environment.GetFolderPath(Environment.SpecialFolder.Desktop)}\\{VMessage.M_26}"
            : folder.FolderPath;

        private ExportVesselVM ViewModel => (ExportVesselVM)DataContext;  // ExportVesselWindow은 BaseWindow를 상속받았지만, DataContext 명칭을 사용한다.
       
        #endregion


        #region ctors

        /// <summary>
        /// Shared setup of the public constructors: the XAML (and its view model) first, then the
        /// position.
        /// </summary>
        private ExportVesselWindow(WindowPosition windowPosition)
        {
            // Must run before the subscription because it sets DataContext, which the ViewModel
            // cast reads.
            InitializeComponent();
            ViewModel.VesselDuplicated += ViewModel_VesselDuplicated;
            ApplyWindowPosition(windowPosition);
        }

        // 폴더 내보내기용
        public ExportVesselWindow(WindowPosition windowPosition, Folder folder) 
            : this(windowPosition)
        {
            // Assigned after the shared constructor has run, which is early enough because it is
            // first read in the Loaded handler.
            this.folder = folder;
        }

        // 선박 또는 flm 내보내기용
        public ExportVesselWindow(WindowPosition windowPosition, IEnumerable<int> vesselIds)
            : this(windowPosition)
            => this.vesselIds.AddRange(vesselIds);
        #endregion


        #region Event Handlers

        private async void WExportVessel_Loaded(object sender, RoutedEventArgs e)  // async void 허용
        {
            // The same folder check as DefaultFolderPath decides between the two export paths.
            if (folder is null)
                await ExportFromVesselIds();
            else
                await ExportFromFolder();
        }

        private async Task ExportFromFolder()
        {
            string exportFolderPath = GetExportFolderPath();

            // An empty path means the browser was cancelled or returned a blank selection;
            // DialogResult false closes the window without exporting.
            if (string.IsNullOrEmpty(exportFolderPath))
            {
                DialogResult = false;
                return;
            }

            ExportVesselDirectory directory = ViewModel.GetExportVesselDirectory(folder);

            ViewModel.ExportFolderPath = exportFolderPath;
            ViewModel.IsExistingFolder = Directory.Exists(exportFolderPath);
            ViewModel.IsEmptyFolder = GetIsEmptyFolder(exportFolderPath);

            // While this await is pending, the window can still receive close requests, which the
            // Closing handler turns into StopExporting.
            await ViewModel.ExportVesselsFromDirectory(directory, VMessage.M_27219);

            ShowResultMessage(exportFolderPath);
            DialogResult = true;
        }

        private async Task ExportFromVesselIds()
        {
            string exportFolderPath = GetExportFolderPath();

            if (string.IsNullOrEmpty(exportFolderPath))
            {
                DialogResult = false;
                return;
            }

            ViewModel.ExportFolderPath = exportFolderPath;
            ViewModel.IsExistingFolder = Directory.Exists(exportFolderPath);
            ViewModel.IsEmptyFolder = GetIsEmptyFolder(exportFolderPath);

            await ViewModel.ExportVesselsFromIds(vesselIds, VMessage.M_27244);

            ShowResultMessage(exportFolderPath);
            DialogResult = true;
        }
       
        /// <summary>
        /// Returns the chosen path, or an empty string on cancel; a blank selection after OK also
        /// shows a warning first.
        /// </summary>
        private string GetExportFolderPath()
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                ShowNewFolderButton = true,  // 새폴더 만들기 버튼 활성화
                SelectedPath = DefaultFolderPath,  // 기본 폴더 경로
            };

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(dialog.SelectedPath))
                    return dialog.SelectedPath;
                
                MessageHelper.ShowWarning(this, VMessage.M_29278);
                                
            }

            return string.Empty;
        }

        /// <summary>
        /// Counts a folder as non-empty if it has a file named VesselFileName (ignoring case) or
        /// any non-hidden subdirectory; for example, a folder with only a readme and a hidden
        /// subfolder counts as empty.
        /// </summary>
        private bool GetIsEmptyFolder(string folderPath)
        {
            var directory = new DirectoryInfo(folderPath);
            foreach (var file in directory.GetFiles())
            {
                if (IsValidVesselFile(file))
                    return false;
            }

            foreach (var subDirectory in directory.GetDirectories())
            {
                if (IsValidVesselFolder(subDirectory))
                    return false;
            }
            return true;
        }

        private bool IsValidVesselFile(FileInfo file)
        {
            if (!file.Exists)
                return false;

            return file.Name.Equals(VesselFileConstructor.VesselFileName, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsValidVesselFolder(DirectoryInfo directory)
        {
            if (!directory.Exists)
                return false;

            if (!directory.Attributes.HasFlag(FileAttributes.Directory))
                return false;

            if (directory.Attributes.HasFlag(FileAttributes.Hidden))
                return false;

            return true;
        }

        private void ShowResultMessage(string folderPath)
        {
            // After the summary, the target folder opens in the shell only if it exists and at
            // least one vessel was exported.
            string result = GetResultMessage();
            MessageHelper.ShowInformation(this, result);

            //폴더 경로 잡은 후 폴더 창 열기(내보내기 취소 or 내보내기 성공)
            if (EasyIO.IsExistFolder(folderPath) && ViewModel.ExportedVesselCount > 0)
                System.Diagnostics.Process.Start(folderPath);
        }

        /// <summary>
        /// Picks a message by precedence: skipped, then failed, then exported, then cancelled; for
        /// example 10 total, 7 exported, 1 failed and 2 skipped uses M_29133 with all four counts,
        /// while 0 of everything gives the cancellation text.
        /// </summary>
        private string GetResultMessage()
        {
            if (ViewModel.SkippedVesselCount > 0)
                return string.Format(VMessage.M_29133, ViewModel.TotalVesselCount, ViewModel.ExportedVesselCount, ViewModel.FailedVesselCount, ViewModel.SkippedVesselCount);

            if (ViewModel.FailedVesselCount > 0)
                return string.Format(VMessage.M_18593, ViewModel.TotalVesselCount, ViewModel.ExportedVesselCount, ViewModel.FailedVesselCount);

            if (ViewModel.ExportedVesselCount > 0)
                return string.Format(VMessage.M_20817, ViewModel.TotalVesselCount, ViewModel.ExportedVesselCount);

            return VMessage.M_20645;  // 사용자께서 취소하셨습니다.
        }

        private void WExportVessel_Closing(object sender, CancelEventArgs e)
        {
            // Closing proceeds normally only when neither export flag is set.
            if (!ViewModel.ExportVesselProgress && !ViewModel.IsExporting)
                return;
            
            ViewModel.StopExporting();

            // The close is cancelled and a stop is requested instead, so the window stays open
            // until a later close.
            e.Cancel = true;
        }

        private void WExportVessel_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through Close so the same Closing guard applies.
            if (e.Key == Key.Escape)
                Close();
        }

        /// <summary>
        /// Raised by the view model when a vessel already exists at the target; the dialog is
        /// modal, so export waits on the answer.
        /// </summary>
        private void ViewModel_VesselDuplicated(object sender, EventArgs e)
        {
            var duplicatedVesselDialog = new DuplicatedVesselDialog(new WindowPosition(this, WindowStartupLocation.CenterOwner), VMessage.M_20680, ViewModel.DuplicatedVesselCount.ToString(), ViewModel.CurrentVessel?.Name);

            bool? dialogResult = duplicatedVesselDialog.ShowDialog();  // null 또는 true or false

            // Any result other than an explicit true, including closing the dialog, skips this
            // vessel and does not keep the decision for later ones.
            if (dialogResult != true)
            {
                ViewModel.PermitOverwrite = false;
                ViewModel.CurrentDecision = DuplicationHandlingType.Skip;
                return;
            }

            // PermitOverwrite takes the dialog's UseSameDuplicationHandlingType value, and
            // CurrentDecision takes the chosen handling type.
            ViewModel.PermitOverwrite = duplicatedVesselDialog.UseSameDuplicationHandlingType;
            ViewModel.CurrentDecision = duplicatedVesselDialog.SelectedType;
        }


        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Goes through Close so a running export is stopped rather than the window closing.
            Close();
        }

        #endregion
    }
}
