namespace Jaldevo.App.Updater
{
    /// <summary>
    /// A file of the update: its name, the folder it goes to and its CRC32.
    /// </summary>
    public class FileInfo
    {
        public string FileName { get; set; }

        public string FolderPath { get; set; }

        public uint Hash { get; set; }
    }
}
