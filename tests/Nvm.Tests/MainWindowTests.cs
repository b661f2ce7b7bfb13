using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jaldevo.App.Data;
using Jaldevo.App.User;
using Jaldevo.Nvm;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Server;
using Jaldevo.Types;
using Newtonsoft.Json;
using Xunit;

namespace Nvm.Tests
{
    /// <summary>
    /// The main window's data side: folder tree, list actions, search, the update check and the anchor zone tool.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "nvm-test-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(dataFolder);
            var settings = new ServerSettings
            {
                Account = new ServerAccount { UserId = "captain", Password = "s3cret", UserName = "Captain", UserCode = "U7", CompanyCode = "C7", CompanyName = "Fleet" },
                UpdateFolder = "update",
                UpdateVersion = "2.0.0.0",
                NoticeFile = "notices.json",
                TyphoonDataFile = "typhoons.json",
                PortDataFile = "ports.json",
            };
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), JsonConvert.SerializeObject(settings));
            NvmServer.Shared = new NvmServer(dataFolder);
        }

        public void Dispose()
        {
            NvmServer.Shared.SignOut();
            CurrentUser.Shared.SignOut();
            Directory.Delete(dataFolder, true);
        }

        private static MainVM SignedInMain()
        {
            var signIn = new SignInVM();
            signIn.Init(true, true);
            signIn.UserID = "captain";
            signIn.Password = "s3cret";
            Assert.True(signIn.SignIn());
            var main = new MainVM(new VoyageClient());
            main.Refresh();
            return main;
        }

        private static Folder Sub(Folder parent, string name) => parent.SubFolders.Single(f => f.Name == name);

        private static IEnumerable<Voyage> VoyagesOf(Folder folder) => (IEnumerable<Voyage>)folder.Data[MainVM.VoyagesDataKey];

        [Fact]
        public void FolderTree_CreateRenameMoveByDropAndDelete()
        {
            var main = SignedInMain();
            main.InsertFolder("Pacific", null);
            main.InsertFolder("Atlantic", null);
            main.InsertFolder("  ", null);
            Assert.Equal(2, main.RootFolder.SubFolders.Count);

            Folder pacific = Sub(main.RootFolder, "Pacific");
            main.UpdateFolder(pacific.Key, "North Pacific", Sub(main.RootFolder, "Atlantic").Key);
            Folder moved = Sub(Sub(main.RootFolder, "Atlantic"), "North Pacific");

            var voyage = new VoyageClient().Save(new Voyage { Name = "Busan - Long Beach", FolderKey = MainVM.RootFolderKey });
            main.Refresh();
            Voyage listed = main.CurrentUserVoyages.Single();
            listed.FolderKey = moved.Key;
            main.UpdateVoyage(listed);
            moved = Sub(Sub(main.RootFolder, "Atlantic"), "North Pacific");
            Assert.Equal(voyage.Key, VoyagesOf(moved).Single().Key);

            main.DeleteFolder(Sub(main.RootFolder, "Atlantic"));
            Assert.Empty(main.RootFolder.SubFolders);
            Assert.Empty(main.CurrentUserVoyages);
            main.DeleteFolder(main.RootFolder);
        }

        [Fact]
        public void ListActions_DuplicateCompleteExtendAndDelete()
        {
            var main = SignedInMain();
            new VoyageClient().Save(new Voyage { Name = "Busan - Long Beach", VesselName = "OCEAN STAR" });
            main.Refresh();
            Voyage source = main.CurrentUserVoyages.Single();

            string copyName = main.GetCopiedVoyageName(source);
            main.DuplicateVoyage(source, copyName);
            Assert.Equal(new[] { "Busan - Long Beach", "Busan - Long Beach - Copy" }, main.CurrentUserVoyages.Select(v => v.Name).OrderBy(n => n));
            Assert.Equal("Busan - Long Beach - Copy (2)", main.GetCopiedVoyageName(source));

            main.CompleteVoyage(source);
            Voyage completed = main.CurrentUserVoyages.Single(v => v.Key == source.Key);
            Assert.Equal(VoyageStatus.Completed, completed.Status);
            Assert.True(completed.EndDate.HasValue);

            main.ExtendVoyage(completed);
            Voyage extended = main.CurrentUserVoyages.Single(v => v.Key == source.Key);
            Assert.Equal(VoyageStatus.Active, extended.Status);
            Assert.Equal(VoyageStep.Active, extended.VoyageStep);
            Assert.Null(extended.EndDate);

            main.DeleteVoyage(extended);
            Assert.Equal("Busan - Long Beach - Copy", main.CurrentUserVoyages.Single().Name);
        }

        [Fact]
        public void Search_ByVesselPortsAndCommenced_SortAndBack()
        {
            var main = SignedInMain();
            var busan = new Port { PortId = 1, Name = "Busan", UnLocode = "KRPUS" };
            var longBeach = new Port { PortId = 2, Name = "Long Beach", UnLocode = "USLGB" };
            var client = new VoyageClient();
            Voyage Make(string name, string vessel, Port from, Port to, DateTime departed)
            {
                var voyage = new Voyage { Name = name, VesselName = vessel };
                voyage.PortRotations.Add(new PortRotation { Port = from, DepartureDate = departed });
                voyage.PortRotations.Add(new PortRotation { Port = to });
                return client.Save(voyage);
            }
            Make("East", "OCEAN STAR", busan, longBeach, new DateTime(2026, 3, 1, 0, 0, 0, DateTimeKind.Utc));
            Make("West", "OCEAN STAR", longBeach, busan, new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc));
            Make("Other", "SEA BIRD", busan, longBeach, new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc));

            // The search tab hands a picked result on (to Manager, Complete, Extend) in the Fleet look only.
            Assert.Equal(ELookType.Fleet, main.LookType);
            main.SearchVesselName = "ocean";
            main.SearchLoading = new Port { UnLocode = "krpus" };
            main.GetVoyageList();
            Assert.Equal("East", main.VoyageList.Single().Name);

            main.SearchLoading = null;
            main.SearchDischarging = busan;
            main.SearchCommenced = new DateTime(2026, 5, 1, 0, 0, 0, DateTimeKind.Utc);
            main.GetVoyageList();
            Assert.Equal("West", main.VoyageList.Single().Name);
            Assert.True(main.IsSearched);

            main.SearchVesselName = null;
            main.SearchDischarging = null;
            main.SearchCommenced = null;
            main.GetVoyageList();
            Assert.Equal(new[] { "East", "Other", "West" }, main.VoyageList.Select(v => v.Name));
            main.ChangeSortOrder();
            main.Search();
            Assert.Equal(new[] { "West", "Other", "East" }, main.VoyageList.Select(v => v.Name));

            main.ResetSelectedVoyage();
            Assert.False(main.IsSearched);
            Assert.Equal(3, main.VoyageList.Count);
        }

        [Fact]
        public void Map_SelectedVoyageOnly_TracksTheCurrentVoyageAndRedraws()
        {
            var main = SignedInMain();
            var client = new VoyageClient();
            client.Save(new Voyage { Name = "East" });
            client.Save(new Voyage { Name = "West" });
            main.Refresh();
            int redraws = 0;
            main.CurrentSailingVoyageListChanged += () => redraws++;
            main.CurrentVoyage = main.CurrentUserVoyages.Single(v => v.Name == "West");
            Assert.Equal(2, main.GetVoyageTrackList().Count);

            main.IsSelectedVoyageOnly = true;
            Assert.Equal(1, redraws);
            Assert.Equal("West", main.GetVoyageTrackList().Single().Name);
            main.CurrentVoyage = null;
            Assert.Equal(2, redraws);
            Assert.Equal(2, main.GetVoyageTrackList().Count);
        }

        [Fact]
        public void Update_NewerBuildStartsTheUpdaterWithItsCommandLine_OtherwiseNothing()
        {
            string updateFolder = Path.Combine(dataFolder, "update") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(updateFolder);
            File.WriteAllText(Path.Combine(updateFolder, "BuildInfo.xml"), "<BuildInfo />");
            string programFolder = Path.Combine(dataFolder, "program files");

            var current = new UpdateClient(NvmServer.Shared, "JaldevoNvm", programFolder, new Version(1, 5));
            UpdateInfo info = current.Check();
            Assert.Equal(new Version(2, 0, 0, 0), info.Version);
            Assert.Equal(
                "JaldevoNvm \"" + programFolder + Path.DirectorySeparatorChar + "\" " + updateFolder + " " + Path.Combine(updateFolder, "BuildInfo.xml") + " /silent",
                current.BuildArguments(info, true));
            Assert.Equal("\"C:\\Program Files\\Nvm\\\\\"", UpdateClient.Quote("C:\\Program Files\\Nvm\\"));
            Assert.Throws<FileNotFoundException>(() => current.StartUpdater(info, false));
            // The updater closes every program of the program folder, so it runs from a copy outside it.
            string updater = Path.Combine(Directory.CreateDirectory(programFolder).FullName, UpdateClient.UpdaterFileName);
            File.WriteAllText(updater, "#!/bin/sh\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + updater + "\"").WaitForExit();
            using (var started = current.StartUpdater(info, false))
            {
                Assert.NotEqual(programFolder, Path.GetDirectoryName(started.StartInfo.FileName));
                started.WaitForExit();
                Directory.Delete(Path.GetDirectoryName(started.StartInfo.FileName), true);
            }

            Assert.Null(new UpdateClient(NvmServer.Shared, "JaldevoNvm", programFolder, new Version(2, 0, 0, 0)).Check());
        }

        [Fact]
        public void Notices_AfterStartAreReceivedFromTheServer()
        {
            string id = Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(dataFolder, "notices.json"), "[{\"Id\":\"" + id + "\",\"Title\":\"Maintenance\",\"Message\":\"Tonight\",\"Date\":\"2026-12-18T00:00:00Z\"}]");
            var received = new System.Threading.ManualResetEventSlim();
            EventHandler onReceived = (s, e) => received.Set();
            NoticeManager.Shared.NoticeReceived += onReceived;
            try
            {
                NoticeManager.Shared.Initialize();
                NoticeManager.Shared.RequestNotices();
                Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(NoticeManager.Shared.HasNotices());
            }
            finally
            {
                NoticeManager.Shared.NoticeReceived -= onReceived;
            }
        }

        [Fact]
        public void Typhoons_FromTheServerWithTracksOldestFirst_FilteredByLevel()
        {
            var main = SignedInMain();
            File.WriteAllText(Path.Combine(dataFolder, "typhoons.json"), JsonConvert.SerializeObject(new[]
            {
                new ServerTyphoonPoint { Id = "T1", Name = "MAON", Level = "TS", Lat = 21, Lon = 131, Time = new DateTime(2026, 9, 2, 0, 0, 0, DateTimeKind.Utc), IsForecast = true },
                new ServerTyphoonPoint { Id = "T1", Name = "MAON", Level = "TY", Lat = 20, Lon = 132, Time = new DateTime(2026, 9, 1, 0, 0, 0, DateTimeKind.Utc) },
                new ServerTyphoonPoint { Id = "T2", Name = "LEKIMA", Level = "TD", Lat = 10, Lon = 140, Time = new DateTime(2026, 9, 1, 0, 0, 0, DateTimeKind.Utc) },
            }));

            main.QueryCurrentlyRunningTyphoon();
            Assert.Equal(2, main.TyphoonList.Count);
            var maon = main.TyphoonList.Single(t => t.Id == "T1");
            Assert.Equal(0, maon.CurrentIndex);
            Assert.Equal(20d, maon.CurrentPoint.Latitude);

            main.TyphoonSelectedTypes.Add("TY");
            main.QueryCurrentlyRunningTyphoon();
            Assert.Equal("T1", main.TyphoonList.Single().Id);
        }

        [Fact]
        public void AnchorZone_RingAroundTheChosenPort_UnknownPortClears()
        {
            var saved = Config.Ports;
            File.WriteAllText(Path.Combine(dataFolder, "ports.json"), "[{\"PortId\":7,\"Name\":\"Busan\",\"Lat\":35,\"Lon\":129}]");
            var main = SignedInMain();
            try
            {
                main.ShowAnchorZone(7);
                var zone = Assert.Single(main.AnchorZones);
                Assert.Equal(7, zone.PortId);
                Assert.Equal(zone.Points.First().Latitude, zone.Points.Last().Latitude, 9);
                Assert.All(zone.Points, p => Assert.InRange(Jaldevo.Geo.Types.GeoHelper.GetRhumbDistance(new Jaldevo.Geo.Types.GeoPoint(35d, 129d), p), MainVM.AnchorZoneRadiusNm - 0.05, MainVM.AnchorZoneRadiusNm + 0.05));

                main.ShowAnchorZone(99);
                Assert.Empty(main.AnchorZones);
            }
            finally
            {
                Config.Ports = saved;
            }
        }
    }
}
