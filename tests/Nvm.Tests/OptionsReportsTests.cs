using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Jaldevo.Nvm;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Server;
using Jaldevo.Types;
using Xunit;

namespace Nvm.Tests
{
    /// <summary>Options (the option window's view model) and the voyage report's data.</summary>
    public class OptionsReportsTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "nvm-test-" + Guid.NewGuid().ToString("N"));

        public OptionsReportsTests()
        {
            Directory.CreateDirectory(dataFolder);
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), "{}");
            NvmServer.Shared = new NvmServer(dataFolder);
        }

        public void Dispose()
        {
            Directory.Delete(dataFolder, true);
        }

        [Fact]
        public void OptionWindow_TestGivesTheServerFailureAsItsMessage()
        {
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), "{\"NoticeFile\":\"notices.json\"}");
            File.WriteAllText(Path.Combine(dataFolder, "notices.json"), "not json");
            NvmServer.Shared = new NvmServer(dataFolder);
            var vm = new OptionVM(UserSettings.Load(Path.Combine(dataFolder, "UserSettings.xml")));

            vm.OnTest();
            Assert.Contains("notices.json", Gfx.NO_ERROR_FOR_CONNECTION);

            File.WriteAllText(Path.Combine(dataFolder, "notices.json"), "[]");
            vm.OnTest();
            Assert.Equal(nameof(Gfx.NO_ERROR_FOR_CONNECTION), Gfx.NO_ERROR_FOR_CONNECTION);
        }

        [Fact]
        public void OptionWindow_OkKeepsTheEditedOptions_CancelChangesNothing()
        {
            string path = Path.Combine(dataFolder, "UserSettings.xml");
            var settings = UserSettings.Load(path);
            var general = settings.General;

            var cancelled = new OptionVM(settings);
            cancelled.General.DefaultScale = 9;
            Assert.Equal(14, settings.General.DefaultScale);
            Assert.False(File.Exists(path));

            var vm = new OptionVM(settings);
            vm.Init(OptionDialogType.WithMapNavigationOptionEca);
            vm.General.DefaultScale = 11;
            vm.MapOption.EcaSetting.IsVisible = false;
            vm.NavigationOption.TrackTimeSpan = TimeSpan.FromHours(6);
            vm.OnOK();

            Assert.Same(general, settings.General);
            Assert.Equal(11, general.DefaultScale);
            var reread = UserSettings.Load(path);
            Assert.Equal(11, reread.General.DefaultScale);
            Assert.False(reread.MapOption.EcaSetting.IsVisible);
            Assert.Equal(TimeSpan.FromHours(6), reread.NavigationOption.TrackTimeSpan);

            // OK with the maritime Wi-Fi box edits the map data file beside the program, whatever the current
            // folder; the next opening reads the box from it.
            try
            {
                Assert.Equal(0, XFile.modifyXmlTagValue(Cons._F4_MapDataFile, "<source>", "<source check=\"True\">"));
                vm.Init(OptionDialogType.WithMapNavigationOptionEca);
                Assert.True(vm.SetForMaritimeWifi);
            }
            finally
            {
                XFile.modifyXmlTagValue(Cons._F4_MapDataFile, "<source>", "<source check=\"False\">");
            }
        }

        [Fact]
        public void VoyageReport_PrintsTheCopyWithoutEmptyRows()
        {
            var voyage = new Voyage { Name = "Busan - Long Beach" };
            voyage.PortRotations.Add(new PortRotation { Port = new Port { Name = "Busan" }, ArrivalDate = new DateTime(2026, 1, 2) });
            voyage.PortRotations.Add(new PortRotation());
            voyage.PortRotations.Add(new PortRotation { Port = new Port { Name = "Tokyo" }, Distance = 640 });
            voyage.PortRotations.Add(new PortRotation { Port = new Port { Name = "Long Beach" }, DepartureDate = new DateTime(2026, 1, 9) });

            new MainVM(new VoyageClient()).PrepareVoyageReport(voyage);

            Assert.Equal(3, voyage.PortRotations.Count);
            Assert.DoesNotContain(voyage.PortRotations, p => p.IsEmpty());
            Assert.Throws<ArgumentNullException>(() => new MainVM(new VoyageClient()).PrepareVoyageReport(null));

            // What the voyage report and the voyage manager's report print, as each control leaves BeforePrint (after the
            // report's own formatters): the port cell's text and borders close the last port with a date.
            foreach (XtraReport report in new XtraReport[] { new VoyageReport(voyage), new VoyageManagerReport(voyage) })
            {
                var printed = new List<string>();
                foreach (XRControl element in Elements(report))
                    element.BeforePrint += (sender, e) => printed.Add(element.Tag is IPort ? element.Text + ": " + element.Borders : element.Text);
                report.CreateDocument();
                Assert.Contains(voyage.Name, printed);
                Assert.Contains("640", printed);
                Assert.Equal(new[] { "Busan: Left", "Tokyo: Left", "Long Beach: " + (BorderSide.Left | BorderSide.Right | BorderSide.Bottom) }, printed.Where(text => text.Contains(": ")));
            }
        }

        /// <summary>A report's elements: itself, its bands, their controls, table rows and cells.</summary>
        private static IEnumerable<XRControl> Elements(XRControl element)
        {
            IEnumerable<XRControl> children = element is XtraReportBase report ? report.Bands.Cast<XRControl>()
                : element is XRTable table ? table.Rows.Cast<XRControl>() : element is XRTableRow row ? row.Cells.Cast<XRControl>() : element.Controls;
            return new[] { element }.Concat(children.SelectMany(Elements));
        }
    }
}
