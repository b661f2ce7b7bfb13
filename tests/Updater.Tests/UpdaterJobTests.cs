using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Jaldevo.App.Updater;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Updater.Tests
{
    public class UpdaterJobTests
    {
        private static byte[] Bytes(string text) => Encoding.UTF8.GetBytes(text);

        [Fact]
        public void Update_CopiesFilesAndBuildInfo_RemovesUpdateFolder()
        {
            using (var run = new UpdaterRun())
            {
                File.WriteAllText(run.AppFolder + "TestApp.exe", "old");
                File.WriteAllText(run.AppFolder + "data.txt", "old data");
                run.AddUpdateFile("TestApp.exe", Bytes("new exe"));
                run.AddUpdateFile("data.txt", Bytes("new data"));
                run.WriteBuildInfo();

                run.Run();

                Assert.Empty(run.Messages);
                Assert.Equal("new exe", File.ReadAllText(run.AppFolder + "TestApp.exe"));
                Assert.Equal("new data", File.ReadAllText(run.AppFolder + "data.txt"));
                Assert.True(File.Exists(run.AppFolder + "BuildInfo.xml"));
                Assert.False(Directory.Exists(run.UpdateFolder));
            }
        }

        [Fact]
        public void Unpack_ExtractsCommonAndOwnPlatformArchivesOnly()
        {
            using (var run = new UpdaterRun())
            {
                run.AddUpdateFile("common.zip", Zip("readme.txt", "common"));
                run.AddUpdateFile("native_x64.zip", Zip("native.txt", "x64"));
                run.AddUpdateFile("native_x86.zip", Zip("native.txt", "x86"));
                run.WriteBuildInfo();

                run.Run();

                Assert.Empty(run.Messages);
                Assert.Equal("common", File.ReadAllText(run.AppFolder + "readme.txt"));
                Assert.Equal(System.Environment.Is64BitOperatingSystem ? "x64" : "x86", File.ReadAllText(run.AppFolder + "native.txt"));
            }
        }

        [Fact]
        public void Unpack_RefusesEntryOutsideTargetFolder()
        {
            using (var run = new UpdaterRun())
            {
                run.AddUpdateFile("evil.zip", Zip("../outside.txt", "evil"));
                run.WriteBuildInfo();

                run.Run();

                Assert.Contains(run.Messages, m => m.Contains("evil.zip") && m.Contains("../outside.txt"));
                Assert.False(File.Exists(Path.Combine(run.Root, "outside.txt")));
            }
        }

        [Theory]
        [InlineData("crc")]
        [InlineData("attribute")]
        public void Refuse_BadBuildInfo_LeavesApplicationFolderUnchanged(string fault)
        {
            using (var run = new UpdaterRun())
            {
                File.WriteAllText(run.AppFolder + "data.txt", "old data");
                if (fault == "crc")
                {
                    run.AddUpdateFile("data.txt", Bytes("new data"), crc: (Crc32.Compute(Bytes("new data")) + 1).ToString());
                    run.WriteBuildInfo();
                }
                else
                {
                    File.WriteAllText(run.UpdateFolder + "data.txt", "new data");
                    run.WriteBuildInfo("<FileInfo path=\"data.txt\" targetPath=\"{AppFolder}\" crc32=\"not-a-number\"/>");
                }

                run.Run();

                Assert.Single(run.Messages);
                Assert.Contains(fault == "crc" ? "Контрольная сумма" : "crc32", run.Messages[0]);
                Assert.Equal("old data", File.ReadAllText(run.AppFolder + "data.txt"));
                Assert.Equal(new[] { "data.txt" }, Directory.GetFiles(run.AppFolder).Select(Path.GetFileName));
            }
        }

        [Theory]
        [InlineData("app", "Папка приложения")]
        [InlineData("update", "Папка обновлений")]
        [InlineData("buildinfo", "Build Info")]
        public void Refuse_MissingPath_StopsWithMessage(string missing, string expected)
        {
            using (var run = new UpdaterRun())
            {
                run.AddUpdateFile("data.txt", Bytes("new data"));
                run.WriteBuildInfo();
                var nowhere = Path.Combine(run.Root, "missing") + Path.DirectorySeparatorChar;

                run.Run(
                    appFolder: missing == "app" ? nowhere : null,
                    updateFolder: missing == "update" ? nowhere : null,
                    buildInfo: missing == "buildinfo" ? nowhere + "BuildInfo.xml" : null);

                Assert.Single(run.Messages);
                Assert.Contains(expected, run.Messages[0]);
                Assert.Empty(Directory.GetFiles(run.AppFolder));
            }
        }

        private static byte[] Zip(string entryName, string content)
        {
            using (var stream = new MemoryStream())
            {
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                using (var writer = new StreamWriter(archive.CreateEntry(entryName).Open()))
                    writer.Write(content);
                return stream.ToArray();
            }
        }
    }
}
