using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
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
    /// AIS (search, port area), weather, voyage sharing (link, apply, unshare) and the licence and points answers,
    /// as the main window's handlers and the share/licence windows drive them.
    /// </summary>
    public class AisWeatherSharingLicenceTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "nvm-test-" + Guid.NewGuid().ToString("N"));

        public AisWeatherSharingLicenceTests()
        {
            Directory.CreateDirectory(dataFolder);
            var ais = new[]
            {
                new AisPosition { Mmsi = 440100001, Name = "STELLA MARIS", VesselType = "Cargo", Flag = "KR", Lat = 35.05, Lon = 129.05, Heading = 90, Time = new DateTime(2026, 12, 18, 0, 0, 0, DateTimeKind.Utc) },
                new AisPosition { Mmsi = 440100002, Name = "OCEAN STAR", VesselType = "Tanker", Lat = 35.10, Lon = 128.95, Time = new DateTime(2026, 12, 18, 0, 0, 0, DateTimeKind.Utc) },
                new AisPosition { Mmsi = 440100003, Name = "FAR AWAY", VesselType = "Cargo", Lat = 10.0, Lon = 100.0, Time = new DateTime(2026, 12, 18, 0, 0, 0, DateTimeKind.Utc) },
            };
            File.WriteAllText(Path.Combine(dataFolder, "ais.json"), JsonConvert.SerializeObject(ais));
            var weather = new[]
            {
                new WeatherPoint { Time = DateTime.UtcNow, Lat = 35, Lon = 129, WindSpeed = 12 },
                new WeatherPoint { Time = DateTime.UtcNow.AddHours(24), Lat = 35, Lon = 129, WindSpeed = 20 },
                new WeatherPoint { Time = DateTime.UtcNow, Lat = -20, Lon = 60, WindSpeed = 30 },
            };
            File.WriteAllText(Path.Combine(dataFolder, "weather.json"), JsonConvert.SerializeObject(weather));
            UseAccount("captain", "U7");
        }

        public void Dispose()
        {
            NvmServer.Shared.SignOut();
            Config.Ports = new List<Port>();
            Directory.Delete(dataFolder, true);
        }

        /// <summary>The server of the data folder with this account as its only one, signed in.</summary>
        private void UseAccount(string userId, string userCode)
        {
            var settings = new ServerSettings
            {
                Account = new ServerAccount { UserId = userId, Password = "pw", UserName = userId, UserCode = userCode, CompanyCode = "C7" },
                AisDataFile = "ais.json",
                WeatherDataFile = "weather.json",
            };
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), JsonConvert.SerializeObject(settings));
            NvmServer.Shared = new NvmServer(dataFolder);
            Assert.True(NvmServer.Shared.SignIn(userId, "pw").Succeeded);
        }

        [Fact]
        public void AisSearch_FindsByNameAndCategory_SuggestsNames()
        {
            var found = Assert.Single(SearchHelper.SearchAisVessels(new[] { "Cargo" }, "mar"));
            Assert.Equal("STELLA MARIS", found.VesselName);
            Assert.Equal("KR", found.FlagName);
            Assert.Empty(SearchHelper.SearchAisVessels(new[] { "Tanker" }, "stella"));
            Assert.Equal(new[] { "FAR AWAY", "STELLA MARIS" }, SearchHelper.SearchAisVesselList(new[] { "Cargo" }));
        }

        [Fact]
        public void PortArea_ListsTheVesselsNearThePort_SelectsOneById()
        {
            Config.Ports = new List<Port> { new Port { PortId = 7, Name = "Busan", Latitude = 35.08, Longitude = 129.0 } };
            var main = new MainVM(new VoyageClient());

            main.ShowPortArea(7);
            Assert.Equal(new[] { "STELLA MARIS", "OCEAN STAR" }, main.PortAreaVessels.Vessels.Select(v => v.VesselName));
            Assert.Equal(new[] { 1, 2 }, main.PortAreaVessels.Vessels.Select(v => v.Id));

            AisVessel chosen = main.SelectPortAreaVessel(2);
            Assert.Equal(440100002, chosen.Mmsi);
            Assert.Same(chosen, main.SelectedPortAreaVessel);
            Assert.Null(main.SelectPortAreaVessel(9));

            main.ShowPortArea(99);
            Assert.Empty(main.PortAreaVessels.Vessels);
        }

        [Fact]
        public void AisHistory_FollowsTheSelectedVoyagesVessel()
        {
            var main = new MainVM(new VoyageClient());
            main.CurrentVoyage = new Voyage { Name = "V", VesselMmsi = 440100001 };
            AisReport point = Assert.Single(main.AisHistoryPoints);
            Assert.Equal(35.05, point.Latitude);

            main.CurrentVoyage = new Voyage { Name = "No AIS" };
            Assert.Empty(main.AisHistoryPoints);
        }

        [Fact]
        public async Task Weather_TakesThePointsOfTheMapArea()
        {
            var main = new MainVM(new VoyageClient());
            ForecastParam area = main.ForecastMapParam;
            area.TopLat = 40; area.BottomLat = 30; area.LeftLon = 120; area.RightLon = 135;

            await main.ShowWeatherAsync();

            Assert.Equal(12, Assert.Single(main.ForecastResult.WeatherInfos).WindSpeed);

            // The forecast slider's hour is announced (the main window shows that time's weather).
            int selected = 0;
            main.WeatherMap.ForecastTimeSelected += (s, e) => selected++;
            main.WeatherMap.SelectForecastTime(24);
            main.WeatherMap.SelectForecastTime(24);
            Assert.Equal(1, selected);
            await main.ShowWeatherAsync();
            Assert.Equal(20, Assert.Single(main.ForecastResult.WeatherInfos).WindSpeed);
        }

        [Fact]
        public void Sharing_CodeIsAppliedByAnotherUser_UnsharedByUserThenAll()
        {
            var voyage = new VoyageClient().Save(new Voyage { Name = "Busan - Long Beach", VesselName = "STELLA MARIS" });
            var owner = new VoyageShareManagerVM();
            owner.CbShareSearchType_EditValueChanged(true);
            Assert.Equal(1, owner.CurrentData.ChartID);
            string code = owner.GetNewCode();

            UseAccount("mate", "U8");
            var receiver = new VoyageShareManagerVM { TxtCode = "NO-SUCH-CODE" };
            Assert.Equal(0, receiver.ApplyCode());
            receiver.TxtCode = code;
            Assert.Equal(1, receiver.ApplyCode());
            Voyage copy = Assert.Single(new VoyageClient().GetVoyages());
            Assert.Equal("Busan - Long Beach", copy.Name);
            Assert.False(copy.Shared);

            UseAccount("captain", "U7");
            Assert.Equal(0, new VoyageShareManagerVM { TxtCode = code }.ApplyCode());
            var manager = new VoyageShareManagerVM();
            manager.CbUnshareSearchTypeChangedAsync();
            manager.CurrentUnshareVoyage = Assert.Single(manager.UnshareVoyages);
            manager.SetAssignedUserListGrid();
            Assert.Equal("mate", Assert.Single(manager.UnshareUsers).UserId);
            manager.CeUnshareUser_CheckedAsync();
            manager.UnshareAsync();
            Assert.Empty(NvmServer.Shared.GetShares(ServerCollections.Voyages).SelectMany(r => r.Recipients));
            Assert.True(new VoyageClient().GetVoyage(voyage.Key).Shared);

            manager.UnshareAllAsync();
            Assert.False(new VoyageClient().GetVoyage(voyage.Key).Shared);
            Assert.Empty(manager.UnshareVoyages);
        }

        [Fact]
        public void LicenceAndPoints_AreRefused_ShareNeedsALicence()
        {
            new VoyageClient().Save(new Voyage { Name = "V1", VesselName = "S1" });
            var share = new VoyageShareManagerVM();
            share.CbShareSearchType_EditValueChanged(true);
            share.ExecShareUrlCheckAsync();
            Assert.True(share.CurrentData.VesselColCount < share.CurrentData.ChartID);

            var detail = new LicenseDetailVM();
            detail.Initialize();
            Assert.Null(detail.License);
            Assert.Empty(detail.Schedule);
            Assert.Empty(detail.Voyages);

            var main = new MainVM(new VoyageClient());
            Assert.Null(main.CurrentLicense);
            var points = new JaldevoCoinInfo();
            points.PointUpdatedByManagerMachine(100);
            Assert.False(main.ChargeJaldevoPoint(points));
            Assert.False(main.LastPointCharge.Paid);
        }
    }
}
