using System;
using System.IO;
using System.Linq;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Server;
using JaldevoCore.Global;
using Newtonsoft.Json;
using Xunit;

namespace Nvm.Tests
{
    /// <summary>
    /// Captain reports as their windows use them: the report list of a voyage or port (add, edit, delete, warnings,
    /// stored with the voyage), received reports taken from the server and assigned to a port call, and the
    /// captain reporter link.
    /// </summary>
    public class CaptainReportTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "nvm-test-" + Guid.NewGuid().ToString("N"));

        public CaptainReportTests()
        {
            Directory.CreateDirectory(dataFolder);
            var settings = new ServerSettings
            {
                Account = new ServerAccount { UserId = "captain", Password = "s3cret", UserName = "Captain", UserCode = "U7", CompanyCode = "C7", CompanyName = "Fleet" },
            };
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), JsonConvert.SerializeObject(settings));
            NvmServer.Shared = new NvmServer(dataFolder);
            NvmServer.Shared.SignIn("captain", "s3cret");
        }

        public void Dispose()
        {
            NvmServer.Shared.SignOut();
            Directory.Delete(dataFolder, true);
        }

        private static Voyage TwoPortVoyage()
        {
            var voyage = new Voyage { Name = "Busan - Long Beach" };
            voyage.PortRotations.Add(new PortRotation { Port = new Port { Name = "Busan" } });
            voyage.PortRotations.Add(new PortRotation { Port = new Port { Name = "Long Beach" } });
            return voyage;
        }

        /// <summary>Ports get their RotationIds (1, 2) when the list opens; the noon report is of the second port.</summary>
        [Fact]
        public void ReportList_AddEditDeleteOfAPort_AreStoredWithTheVoyage()
        {
            Voyage voyage = TwoPortVoyage();
            voyage.CaptainReports.Add(new NoonReport { Id = 1, RotationId = 2, Eta = new DateTime(2026, 12, 20) });
            var list = new CaptainReportListVM();
            list.InitData(voyage, 0);
            list.LoadData();
            Assert.Equal("Busan", list.FromPort);
            Assert.Equal("Long Beach", list.ToPort);
            Assert.Empty(list.Reports);

            var departure = (DepartureReport)list.CreateReport(CaptainReportType.Departure);
            departure.DepartureLt = new DateTime(2026, 12, 1, 8, 0, 0);
            list.Add(departure);
            Assert.Equal(2, departure.Id);
            Assert.Equal(1, departure.RotationId);
            Assert.True(voyage.PortRotations[0].IsDeparted);
            Assert.Equal(departure.DepartureLt, voyage.PortRotations[0].DepartureDate);
            // A report made by hand is received at its own time, which the map labels it with.
            Assert.Equal(departure.DepartureLt, departure.GetFirstReceivedTime() + departure.GetTimeDiff());

            var noon = (NoonReport)list.CreateReport(CaptainReportType.Noon);
            list.Add(noon);
            var edited = (NoonReport)noon.Clone();
            edited.Speed = 13.5;
            list.Refresh(edited);
            Assert.Same(edited, voyage.CaptainReports.Single(r => r.Id == noon.Id));
            list.DeleteCaptainReport(edited);
            Assert.Equal(2, voyage.CaptainReports.Count);

            Voyage stored = new VoyageClient().GetVoyage(new VoyageClient().Save(voyage).Key);
            Assert.Equal(new DateTime(2026, 12, 20), Assert.IsType<NoonReport>(stored.CaptainReports[0]).Eta);
            Assert.IsType<DepartureReport>(stored.CaptainReports[1]);
        }

        /// <summary>
        /// The manager's departure cell passes the port index plus one, one more for the included start port: the
        /// selected start port and the port after it share index 2, the selection tells them apart.
        /// </summary>
        [Fact]
        public void ManagerDepartureCell_OpensTheSelectedPortsReport()
        {
            Voyage voyage = TwoPortVoyage();
            voyage.PortRotations.Add(new PortRotation { Port = new Port { Name = "Panama" } });
            voyage.IsStartPortIncluded = true;
            var vm = new VoyageManagerVM();
            vm.Initialize(voyage);
            vm.SelectedPortIndex = 0;
            Assert.Equal("Busan", vm.GetCaptainReport(2, CaptainReportType.Departure).Port.Name);
            vm.SelectedPortIndex = 1;
            Assert.Equal("Long Beach", vm.GetCaptainReport(2, CaptainReportType.Departure).Port.Name);
        }

        [Fact]
        public void ReportWarnings_AreListedUntilAccepted()
        {
            var report = new NoonReport { Id = 1, WarningType = ReportWarningType.Speed | ReportWarningType.Time };
            var voyage = TwoPortVoyage();
            voyage.CaptainReports.Add(report);
            var list = new CaptainReportListVM();
            list.InitData(voyage);
            list.LoadData();
            list.UpdateReportWarning(report);
            Assert.Equal(ReportWarningType.None, list.Reports[0].WarningType);
        }

        [Fact]
        public void ReceivedReports_AreTakenFromTheServer_AndAppliedToAPortCall()
        {
            var client = new VoyageClient();
            Voyage voyage = client.Save(TwoPortVoyage());
            var arrival = new ArrivalReport { ArrivalLt = new DateTime(2026, 12, 12, 6, 0, 0) };
            NvmServer.Shared.SaveDocument(ServerCollections.CaptainReports, new ServerDocument { Name = "Arrival", ParentKey = voyage.Key, Body = ServerJson.Serialize(arrival) });
            NvmServer.Shared.SaveDocument(ServerCollections.CaptainReports, new ServerDocument { Name = "Unknown", ParentKey = voyage.Key, Body = "{}" });

            Voyage loaded = client.GetVoyage(voyage.Key);
            CaptainReport received = Assert.IsType<ArrivalReport>(Assert.Single(loaded.UnhandledCaptainReports));
            Assert.Single(NvmServer.Shared.GetDocuments(ServerCollections.CaptainReports, voyage.Key));
            Assert.Single(client.GetVoyage(voyage.Key).UnhandledCaptainReports);

            // The Apply preview adds the report to a copy of the voyage, never to the voyage itself.
            ((Voyage)loaded.Clone()).PortRotations[1].CaptainReports.Add(received);
            Assert.Empty(loaded.PortRotations[1].CaptainReports);

            var unhandled = new UnhandledCaptainReportListVM { Voyage = loaded };
            unhandled.ApplyCaptainReport((CaptainReport)received.Clone(), loaded.PortRotations[1]);
            Assert.Empty(unhandled.CaptainReports);
            Assert.Empty(loaded.UnhandledCaptainReports);
            Assert.Equal(2, Assert.Single(loaded.CaptainReports).RotationId);
            Assert.True(loaded.PortRotations[1].IsArrived);
            Assert.Equal(arrival.ArrivalLt, loaded.PortRotations[1].ArrivalDate);
        }

        /// <summary>
        /// The main window stores the open list's changes when a refresh starts (once: the store's own refresh
        /// raises no second start); the refresh takes the received reports after that and rebuilds the list on
        /// the reloaded voyage, so the list never stores its older copy over them.
        /// </summary>
        [Fact]
        public void MainRefresh_KeepsTheListsReport_AndRebuildsTheListOnReceivedReports()
        {
            var main = new MainVM(new VoyageClient());
            string key = new VoyageClient().Save(TwoPortVoyage()).Key;
            main.Refresh();
            main.CurrentVoyage = main.CurrentUserVoyages.Single();
            var list = new CaptainReportListVM();
            list.InitData(main.CurrentVoyage);
            list.Add(new NoonReport { NoonLt = new DateTime(2026, 12, 2, 12, 0, 0) });
            int rebuilt = 0, started = 0;
            main.PropertyChanged += (s, e) =>
            {
                rebuilt += e.PropertyName == MainVM.KEY_ConstructCaptainReport ? 1 : 0;
                if (e.PropertyName == nameof(MainVM.IsLoading) && main.IsLoading && started++ == 0)
                    main.UpdateVoyage(list.Voyage);
            };

            NvmServer.Shared.SaveDocument(ServerCollections.CaptainReports, new ServerDocument { Name = "Noon", ParentKey = key, Body = "{}" });
            main.Refresh();
            Assert.Equal(1, started);
            Assert.Equal(1, rebuilt);
            Assert.Single(main.CurrentVoyage.CaptainReports);
            Assert.Single(main.CurrentVoyage.UnhandledCaptainReports);
        }

        [Fact]
        public void CaptainReporterLink_NamesTheVoyageAndVessel()
        {
            var voyage = new Voyage { Key = "v1", VesselName = "OCEAN STAR", VesselMmsi = 440123000, ReportInterval = 24 };
            Assert.Equal("voyage=v1&vessel=OCEAN STAR&mmsi=440123000&interval=24", Security.GetReporterParameterString(voyage));
        }
    }
}
