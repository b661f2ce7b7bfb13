using System;
using System.IO;
using System.Linq;
using Jaldevo.App.Dialogs;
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
    /// The voyage managers' data side: port rotation, distance and calculation (ETA/ETD, consumption,
    /// ROB), the next voyage and the AIS history import.
    /// </summary>
    public class VoyageManagerTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "nvm-voyage-" + Guid.NewGuid().ToString("N"));

        public VoyageManagerTests()
        {
            Directory.CreateDirectory(dataFolder);
            var settings = new ServerSettings { Account = new ServerAccount { UserId = "captain", Password = "s3cret", UserName = "Captain" }, AisDataFile = "ais.json" };
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), JsonConvert.SerializeObject(settings));
            File.WriteAllText(Path.Combine(dataFolder, "ais.json"), "[" +
                "{\"Mmsi\":440123000,\"Name\":\"SHIP\",\"Lat\":9.0,\"Lon\":120.0,\"Speed\":12.0,\"Time\":\"2026-01-01T06:00:00Z\"}," +
                "{\"Mmsi\":440123000,\"Name\":\"SHIP\",\"Lat\":8.0,\"Lon\":120.0,\"Speed\":12.0,\"Time\":\"2026-01-01T12:00:00Z\"}," +
                "{\"Mmsi\":440123000,\"Name\":\"SHIP\",\"Lat\":7.0,\"Lon\":120.0,\"Speed\":12.0,\"Time\":\"2026-01-03T12:00:00Z\"}]");
            NvmServer.Shared = new NvmServer(dataFolder);
            Assert.True(NvmServer.Shared.SignIn("captain", "s3cret").Succeeded);
        }

        public void Dispose()
        {
            NvmServer.Shared.SignOut();
            Directory.Delete(dataFolder, true);
        }

        /// <summary>A voyage from A (10N 120E, UTC+9) to B (0N 120E, UTC+8), leaving A at 2026-01-01 00:00 local.</summary>
        private static Voyage NewVoyage()
        {
            var voyage = new Voyage { Name = "A - B", Type = VoyageType.Normal };
            voyage.SetAisVessel(new AisVessel { Mmsi = 440123000, VesselName = "SHIP" });
            VesselSection vessel = voyage.Vessel;
            vessel.SpeedType = SpeedType.Eco;
            vessel.VesselSpeed.Speed(SpeedType.Eco).Ballast = 12.5;
            VesselDataBunkerConsumption consumption = vessel.Consumption.GetSpeedConsumption(SpeedType.Eco);
            consumption.MainFirst = new VesselDataMainConsumption { Type = BunkerType.HFO, Ballast = 30, Idle = 5 };
            consumption.SubFirst = new VesselDataSubConsumption { Type = BunkerType.MGO, Sea = 2, Idle = 1 };
            voyage.PortRotations.Add(new PortRotation { RotationId = 1, IsStartPort = true, DepartureDate = new DateTime(2026, 1, 1),
                Port = new Port { Name = "A", Latitude = 10, Longitude = 120, UtcOffset = TimeSpan.FromHours(9) } });
            return voyage;
        }

        [Fact]
        public void PortRotation_GetDistanceAndCalculate_GiveEtaEtdConsumptionAndRob()
        {
            var vm = new VoyageManagerVM();
            vm.Initialize(NewVoyage());
            vm.SetDefaultPorts(new System.Collections.Generic.List<IPort> { new Port { Name = "B", Latitude = 0, Longitude = 120, UtcOffset = TimeSpan.FromHours(8) } });
            vm.AppendPort();
            vm.RemovePort();
            vm.SelectedPortIndex = 0;
            vm.RemovePort();
            vm.InsertPort();
            Assert.Equal(1, vm.StartPortIndex);
            vm.RemovePort();
            Assert.Equal(0, vm.StartPortIndex);
            Assert.Equal(2, vm.Voyage.PortRotations.Count);
            vm.UpdateRob(0, false, BunkerType.HFO, 500);
            vm.UpdateRob(0, false, BunkerType.MGO, 50);
            PortRotation b = vm.Voyage.PortRotations[1];
            b.PortDays = 2;
            b.Bunker.SupplyQuantities[BunkerType.HFO] = 100;

            vm.GetDistance();
            Assert.Equal(600.4, b.Distance, 1);
            Assert.True(vm.IsCalculationRequired);

            vm.Calculate();
            Assert.False(vm.IsCalculationRequired);
            double seaDays = 600.4 / (12.5 * 24);
            Assert.Equal(seaDays, b.SeaDays.Value, 6);
            // 00:00 at UTC+9 is 15:00 UTC the day before; the arrival is shown at B's UTC+8.
            DateTime eta = new DateTime(2025, 12, 31, 15, 0, 0).AddDays(seaDays).AddHours(8);
            Assert.True(Math.Abs((b.ArrivalDate.Value - eta).TotalMinutes) < 0.1);
            Assert.Equal(eta.AddDays(2), b.DepartureDate.Value, TimeSpan.FromSeconds(1));
            Assert.Equal(500 - 30 * seaDays, b.Bunker.ArrivalEstimatedRob[BunkerType.HFO], 6);
            Assert.Equal(50 - 2 * seaDays, b.Bunker.ArrivalEstimatedRob[BunkerType.MGO], 6);
            Assert.Equal(500 - 30 * seaDays - 5 * 2 + 100, b.Bunker.DepartureEstimatedRob[BunkerType.HFO], 6);
            Assert.Equal(30 * seaDays + 10, b.ConsumedBunkers[BunkerType.HFO], 6);
            Assert.False(vm.Voyage.AlertType.HasFlag(VoyageAlertType.BunkerShortage));

            // A routing point and then the great circle change the measured leg.
            vm.SetRoutingPoints(0, new[] { new Port { Latitude = 40, Longitude = 160 } });
            vm.Calculate();
            Assert.Equal(6052.9, b.Distance, 1);
            vm.SetNavigationFormula(true, NavigationFormula.GreatCircle);
            vm.Calculate();
            Assert.Equal(6032.6, b.Distance, 1);
        }

        /// <summary>The port cell's Coordinate item puts a position in place of a port: the leg is measured to it and the voyage keeps it.</summary>
        [Fact]
        public void CoordinateInThePortCell_IsMeasuredTo_AndStoredWithTheVoyage()
        {
            Voyage voyage = NewVoyage();
            voyage.PortRotations.Add(new PortRotation { RotationId = 2, Port = new Coordinate(5, 120) });
            var vm = new VoyageManagerVM();
            vm.Initialize(voyage);
            vm.GetDistance();
            Assert.Equal(300.2, voyage.PortRotations[1].Distance, 1);

            var stored = Assert.IsType<Coordinate>(new VoyageClient().GetVoyage(new VoyageClient().Save(voyage).Key).PortRotations[1].Port);
            Assert.Equal(new[] { 5.0, 120.0 }, new[] { stored.Latitude, stored.Longitude });
        }

        [Fact]
        public void StartPosition_IsAddedBeforeThePorts_RollbackRestoresThem()
        {
            var vm = new VoyageManagerVM();
            vm.Initialize(new Voyage { Name = "B - C", Type = VoyageType.Normal });
            vm.SetDefaultPorts(new System.Collections.Generic.List<IPort> { new Port { Name = "B" }, new Port { Name = "C", Latitude = -5 } });
            vm.SetStartPort(new Port { Name = "Position", Latitude = 10 }, new DateTime(2026, 1, 1));
            Assert.Equal(new[] { "Position", "B", "C" }, vm.Voyage.PortRotations.Select(p => p.Port.Name));
            vm.RollbackStartPosition();
            Assert.Equal(new[] { "B", "C" }, vm.Voyage.PortRotations.Select(p => p.Port.Name));
        }

        [Fact]
        public void PickedVessel_BringsItsSpeedsAndConsumptionToTheVoyage()
        {
            var vm = new VoyageManagerVM();
            vm.Initialize(NewVoyage());
            var vessel = new VesselData { Id = 7, VesselName = "OTHER" };
            vessel.Speed(SpeedType.Eco).Ballast = 14;
            vessel.GetBunkerConsumption(SpeedType.Eco).MainFirst.Ballast = 25;
            vm.SetVessel(vessel);
            Assert.Equal(14, vm.Voyage.Vessel.VesselSpeed.Speed(SpeedType.Eco).Ballast);
            Assert.Equal(25, vm.Voyage.Vessel.Consumption.GetSpeedConsumption(SpeedType.Eco).MainFirst.Ballast);
        }

        [Fact]
        public void StartMonitoring_ListsTheVoyageAsActive_CompleteVoyageEndsIt()
        {
            var client = new VoyageClient();
            Voyage voyage = NewVoyage();
            client.Save(voyage);
            var vm = new SimpleVoyageManagerVM();
            vm.Initialize(voyage);

            vm.StartMonitoring();
            Assert.True(vm.IsSaved);
            var main = new MainVM(client);
            main.RefreshVoyages(VoyageStep.Active);
            Assert.Contains(main.VoyageList, v => v.Key == voyage.Key);
            vm.CompleteVoyage();
            Assert.NotNull(client.GetVoyage(voyage.Key).EndDate);
        }

        [Fact]
        public void SimpleCalculate_SailsAtTheInitialSpeed_RouteThroughEcaAsksForTheBypassCountUntilOneIsSet()
        {
            var vm = new SimpleVoyageManagerVM();
            Voyage voyage = NewVoyage();
            ((Port)voyage.PortRotations[0].Port).IsEca = true;
            voyage.PortRotations.Add(new PortRotation { RotationId = 2, Port = new Port { Name = "B", Latitude = 0, Longitude = 120, IsEca = true } });
            voyage.EcaStrategy = EcaStrategy.ShortestDistance;
            vm.Initialize(voyage);
            int asked = 0;
            vm.BypassEca += (s, e) => asked++;

            // The initial speed editor edits the section's speed for its condition, which the calculation sails at.
            Assert.Equal(12.5, vm.InitialSpeed);
            vm.InitialSpeed = 10;
            vm.Calculate();
            Assert.Equal(1, asked);
            Assert.Equal(voyage.PortRotations[1].Distance / (10 * 24), voyage.PortRotations[1].SeaDays.Value, 6);
            vm.OnBypassEcaChanged(2);
            vm.Calculate();
            Assert.Equal(1, asked);
            Assert.Equal(2, voyage.BypassEcaCount);
        }

        [Fact]
        public void Calculate_KeepsActualTimesAndEnteredRobs_RecalculateAfterRollbackFollowsTheLastConfirmedTime()
        {
            var vm = new VoyageManagerVM();
            Voyage voyage = NewVoyage();
            voyage.PortRotations.Add(new PortRotation { RotationId = 2, Port = new Port { Name = "B", Latitude = 0, Longitude = 120, UtcOffset = TimeSpan.FromHours(8) } });
            voyage.PortRotations.Add(new PortRotation { RotationId = 3, Port = new Port { Name = "C", Latitude = -5, Longitude = 120, UtcOffset = TimeSpan.FromHours(8) } });
            vm.Initialize(voyage);
            PortRotation b = voyage.PortRotations[1], c = voyage.PortRotations[2];
            b.IsArrived = true;
            b.ArrivalDate = new DateTime(2026, 1, 5, 12, 0, 0);
            vm.UpdateRob(1, true, BunkerType.HFO, 300);

            vm.Calculate();
            Assert.Equal(new DateTime(2026, 1, 5, 12, 0, 0), b.ArrivalDate);
            Assert.Equal(b.ArrivalDate, b.DepartureDate);
            Assert.Equal(300 - 30 * c.SeaDays.Value, c.Bunker.ArrivalEstimatedRob[BunkerType.HFO], 6);
            // No ROB was entered at A, so the estimate at B is below zero.
            Assert.True(voyage.AlertType.HasFlag(VoyageAlertType.BunkerShortage));

            b.IsArrived = false;
            vm.RecalculateVoyage();
            Assert.True(b.ArrivalDate < new DateTime(2026, 1, 5));
            Assert.True(c.ArrivalDate > b.DepartureDate);
        }

        [Fact]
        public void NextVoyage_IsStoredAndLinked_ImportHistoryAddsAisPositionsOnce()
        {
            var vm = new VoyageManagerVM();
            Voyage voyage = NewVoyage();
            voyage.PortRotations.Add(new PortRotation { RotationId = 2, ArrivalDate = new DateTime(2026, 1, 3), DepartureDate = new DateTime(2026, 1, 4),
                Port = new Port { Name = "B", Latitude = 0, Longitude = 120, UtcOffset = TimeSpan.FromHours(8) } });
            new VoyageClient().Save(voyage);
            vm.Initialize(voyage);

            vm.ImportHistory(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc));
            Assert.Equal(2, voyage.CaptainReports.OfType<AisReport>().Count());
            vm.ImportHistory(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2026, 1, 4, 0, 0, 0, DateTimeKind.Utc));
            Assert.Equal(3, new VoyageClient().GetVoyage(voyage.Key).CaptainReports.OfType<AisReport>().Count());
            // The vessel's speeds and consumption are stored with the voyage; an empty cell stays empty.
            VesselSection stored = new VoyageClient().GetVoyage(voyage.Key).Vessel;
            Assert.Equal(12.5, stored.VesselSpeed.Speed(SpeedType.Eco).Ballast);
            Assert.Equal(30, stored.Consumption.GetSpeedConsumption(SpeedType.Eco).MainFirst.Ballast);
            Assert.Null(stored.Consumption.GetSpeedConsumption(SpeedType.Eco).MainFirst.Laden);
            Assert.False(vm.IsModified);

            vm.CreateNextVoyage(VoyageType.Ballast);
            Voyage next = vm.NextVoyage;
            Assert.True(next.Id > 0);
            Assert.Equal(next.Id, new VoyageClient().GetVoyage(voyage.Key).NextVoyageId);
            Assert.Equal(VoyageType.Ballast, next.Type);
            Assert.Equal("B", next.PortRotations.Single().Port.Name);
            Assert.Equal(new DateTime(2026, 1, 4), next.PortRotations[0].DepartureDate);
        }

        [Fact]
        public void ScheduledCompletion_CompletesTheVoyageWhenItsTimeHasPassed()
        {
            var client = new VoyageClient();
            Voyage due = NewVoyage(), later = NewVoyage();
            due.ReservedCompleteDate = DateTime.UtcNow.AddHours(-1);
            later.ReservedCompleteDate = DateTime.UtcNow.AddDays(1);
            client.Save(due);
            client.Save(later);

            new MainVM(client).Refresh();
            Voyage stored = client.GetVoyage(due.Key);
            Assert.Equal(VoyageStatus.Completed, stored.Status);
            Assert.NotNull(stored.EndDate);
            Assert.Null(stored.ReservedCompleteDate);
            Assert.Null(client.GetVoyage(later.Key).EndDate);
        }

        [Fact]
        public void SpeedConsumptionOption_RowZeroIsNoOption_OtherRowsFollowTheSpeedTypes()
        {
            var section = new VesselSection();
            section.VesselSpeed.Speed(SpeedType.Eco).Ballast = 11.5;
            section.Consumption.GetSpeedConsumption(SpeedType.Full).MainFirst.Laden = 30;
            var vm = new SpeedConsumptionOptionVM();
            vm.Reset(SpeedType.Eco, section);

            // The window focuses row (int)type + 1, so every speed type, None included, has its row.
            SpeedConsumptionOptionViewData eco = vm.Options[(int)SpeedType.Eco + 1];
            Assert.Equal(Enum.GetValues(typeof(SpeedType)).Length + 1, vm.Options.Count);
            Assert.Equal(SpeedType.Eco, eco.UsedFFOption);
            Assert.Equal(11.5, eco.SpeedBallast);
            Assert.Equal(30, vm.MainConsumptions[(int)SpeedType.Full].ConsumptionLaden);
            vm.SelectedItem = vm.Options[0];
            Assert.Null(vm.SpeedConsumptionOption);
            vm.SelectedItem = vm.Options[(int)SpeedType.None + 1];
            Assert.Equal(SpeedType.None, vm.SpeedConsumptionOption);
        }

        [Fact]
        public void ConsumptionGrid_EditIsWrittenToTheVoyage_SyncedSecondRowTakesTheFirst()
        {
            var vm = new VoyageManagerVM();
            vm.Initialize(NewVoyage());
            vm.Voyage.Vessel.BunkerType = BunkerType.HFO;
            vm.Voyage.Vessel.Consumption.GetConsumptionOption(BunkerType.HFO).IsSyncMainConsumption = true;
            VesselDataBunkerConsumption consumption = vm.Voyage.Vessel.Consumption.GetSpeedConsumption(SpeedType.Eco);

            var main = vm.MainConsumptions;
            Assert.Equal(30, main[0].BallastConsumption);
            main[0].LadenConsumption = 28;
            main[1].LadenConsumption = 99;
            vm.ChangeConsumption(VesselConsumptionAreaType.MainConsumption, VesselConsumptionItemType.ME_Laden);
            Assert.Equal(28, consumption.MainFirst.Laden);
            Assert.Equal(28, consumption.MainSecond.Laden);
            Assert.True(vm.IsModified);

            var sub = vm.SubConsumptions;
            sub[1].SeaConsumption = 0.5;
            vm.ChangeConsumption(VesselConsumptionAreaType.SubConsumption, VesselConsumptionItemType.DG_Sea);
            Assert.Equal(2, consumption.SubFirst.Sea);
            Assert.Equal(0.5, consumption.SubSecond.Sea);
        }
    }
}
