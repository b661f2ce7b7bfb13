using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm
{
    /// <summary>
    /// The voyage calculation of the voyage managers: leg distances, sea and port days, ETA/ETD,
    /// consumption and ROB per port. Port times are local times of their port.
    /// </summary>
    public partial class VoyageCalculator
    {
        private const double EarthRadiusNm = 3440.065;

        /// <summary>Sets every leg's distance (and ECA part) from the port positions and routing points.</summary>
        public void CalculateDistances(Voyage voyage)
        {
            PortRotation previous = null;
            foreach (PortRotation port in voyage.RouteRotations.Where(p => p.Port != null))
            {
                if (previous != null)
                    SetLegDistance(voyage, previous, port);
                previous = port;
            }
        }

        /// <summary>
        /// Calculates times, consumption and ROBs from the start port on. Legs without a distance
        /// get one first; arrived, departed or fixed times are kept.
        /// </summary>
        public void Calculate(Voyage voyage)
        {
            VesselSection vessel = voyage.Vessel ?? new VesselSection();
            PortRotation previous = null;
            BunkerQuantities rob = new BunkerQuantities();
            foreach (PortRotation port in voyage.RouteRotations.Where(p => p.Port != null))
            {
                PortBunker bunker = port.Bunker ?? (port.Bunker = new PortBunker());
                SpeedType speedType = GetSpeedType(vessel, port);
                VesselCondition condition = GetCondition(voyage, vessel);
                BunkerQuantities seaConsumption = new BunkerQuantities();
                if (previous == null)
                {
                    port.SeaDays = null;
                    rob = new BunkerQuantities(bunker.ArrivalActualRob.Count > 0 ? bunker.ArrivalActualRob : bunker.ArrivalRob);
                }
                else
                {
                    if (port.Distance <= 0)
                        SetLegDistance(voyage, previous, port);
                    double? speed = GetSpeed(vessel, port, speedType, condition);
                    port.SeaDays = speed > 0 ? port.Distance / (speed.Value * 24) : (double?)null;
                    if (port.SeaDays.HasValue && previous.DepartureDate.HasValue && !port.IsArrived && !port.IsArrivalTimeFixed)
                        port.ArrivalDate = ToLocal(ToUtc(previous.DepartureDate.Value, previous.Port).AddDays(port.SeaDays.Value), port.Port);
                    Add(seaConsumption, GetSeaConsumptionPerDay(vessel, speedType, condition), port.SeaDays ?? 0);
                    bunker.ArrivalEstimatedRob = Subtract(rob, seaConsumption);
                    rob = Pick(bunker.ArrivalActualRob, bunker.ArrivalRob, bunker.ArrivalEstimatedRob);
                }
                bunker.ArrivalTotalConsumptions = seaConsumption;
                bunker.ArrivalLadenConsumptions = condition == VesselCondition.Laden ? seaConsumption : new BunkerQuantities();
                bunker.ArrivalBallastConsumptions = condition == VesselCondition.Ballast ? seaConsumption : new BunkerQuantities();

                double portDays = GetPortDays(port);
                if (port.ArrivalDate.HasValue && !port.IsDeparted && !port.IsDepartureTimeFixed && !(port.IsStartPort && port.DepartureDate.HasValue))
                    port.DepartureDate = port.ArrivalDate.Value.AddDays(portDays + port.DelayDays);
                BunkerQuantities portConsumption = GetPortConsumption(vessel, port, speedType, portDays);
                bunker.DepartureTotalConsumptions = portConsumption;
                BunkerQuantities departureRob = Subtract(rob, portConsumption);
                Add(departureRob, bunker.SupplyQuantities, 1);
                Add(departureRob, bunker.DeliveryQuantities, -1);
                bunker.DepartureEstimatedRob = departureRob;
                rob = Pick(bunker.DepartureActualRob, bunker.DepartureRob, departureRob);

                BunkerQuantities consumed = new BunkerQuantities(seaConsumption);
                Add(consumed, portConsumption, 1);
                port.ConsumedBunkers = consumed;
                previous = port;
            }
            PortRotation last = voyage.RouteRotations.LastOrDefault(p => p.Port != null);
            voyage.ArriveDate = last?.ArrivalDate;
            UpdateAlerts(voyage);
        }

        /// <summary>
        /// Sets the alerts the calculation decides: BunkerShortage while an estimated ROB falls
        /// below zero, LastReport once the vessel has left the last port. Other alerts are kept.
        /// </summary>
        public void UpdateAlerts(Voyage voyage)
        {
            VoyageAlertType alerts = voyage.AlertType & ~(VoyageAlertType.BunkerShortage | VoyageAlertType.LastReport);
            List<PortRotation> ports = voyage.RouteRotations.Where(p => p.Port != null).ToList();
            if (ports.Any(p => p.Bunker != null && p.Bunker.ArrivalEstimatedRob.Values.Concat(p.Bunker.DepartureEstimatedRob.Values).Any(v => v < 0)))
                alerts |= VoyageAlertType.BunkerShortage;
            if (ports.Count > 1 && ports[ports.Count - 1].IsDeparted)
                alerts |= VoyageAlertType.LastReport;
            voyage.AlertType = alerts;
        }

        /// <summary>Great-circle distance (NM) along the earth's surface.</summary>
        public static double GetGreatCircleDistance(GeoPoint from, GeoPoint to)
        {
            double phi1 = from.Latitude * Math.PI / 180, phi2 = to.Latitude * Math.PI / 180;
            double dPhi = phi2 - phi1, dLambda = (to.Longitude - from.Longitude) * Math.PI / 180;
            double a = Math.Sin(dPhi / 2) * Math.Sin(dPhi / 2) + Math.Cos(phi1) * Math.Cos(phi2) * Math.Sin(dLambda / 2) * Math.Sin(dLambda / 2);
            return 2 * EarthRadiusNm * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        private void SetLegDistance(Voyage voyage, PortRotation from, PortRotation to)
        {
            List<IPort> points = GetLegPoints(from, to);
            double distance = 0, ecaDistance = 0;
            for (int i = 1; i < points.Count; i++)
            {
                double part = GetDistance(voyage, points[i - 1], points[i]);
                distance += part;
                if ((points[i - 1] as Port)?.IsEca == true && (points[i] as Port)?.IsEca == true)
                    ecaDistance += part;
            }
            to.Distance = to.OriginalDistance = Math.Round(distance, 1);
            to.EcaDistance = to.OriginalEcaDistance = Math.Round(ecaDistance, 1);
        }

        private static List<IPort> GetLegPoints(PortRotation from, PortRotation to)
        {
            List<IPort> points = new List<IPort> { from.Port };
            points.AddRange((from.RoutingPoints ?? new List<IPort>()).Where(p => p != null));
            points.Add(to.Port);
            return points;
        }

        private static double GetDistance(Voyage voyage, IPort from, IPort to)
        {
            GeoPoint a = new GeoPoint(from.Latitude, from.Longitude), b = new GeoPoint(to.Latitude, to.Longitude);
            return voyage.UseNavigationFormula && voyage.NavigationFormula == NavigationFormula.GreatCircle
                ? GetGreatCircleDistance(a, b)
                : GeoHelper.GetRhumbDistance(a, b);
        }

        private static DateTime ToUtc(DateTime local, IPort port) => local - (port?.UtcOffset ?? TimeSpan.Zero);

        private static DateTime ToLocal(DateTime utc, IPort port) => utc + (port?.UtcOffset ?? TimeSpan.Zero);

        /// <summary>The leg's own profile, else the vessel section's.</summary>
        private static SpeedType GetSpeedType(VesselSection vessel, PortRotation port)
        {
            return port.SpeedConsumption ?? port.SpeedType ?? vessel.SpeedType;
        }

        private static VesselCondition GetCondition(Voyage voyage, VesselSection vessel)
        {
            return voyage.Type == VoyageType.Ballast ? VesselCondition.Ballast : vessel.Condition;
        }

        /// <summary>The leg's own speed, else the profile's speed for the condition (the other condition's when missing).</summary>
        public static double? GetSpeed(VesselSection vessel, PortRotation port, SpeedType speedType, VesselCondition condition)
        {
            if (port.Speed > 0)
                return port.Speed;
            VesselSpeedItem item = vessel.VesselSpeed.Speed(speedType);
            return condition == VesselCondition.Laden ? item.Laden ?? item.Ballast : item.Ballast ?? item.Laden;
        }

        /// <summary>Days in port: the entered days, else the idle and working days of its port consumption.</summary>
        private static double GetPortDays(PortRotation port)
        {
            if (port.PortDays.HasValue)
                return port.PortDays.Value;
            PortConsumption consumption = port.PortConsumption;
            return consumption == null ? 0 : consumption.IdleDays + consumption.WorkDays;
        }

        /// <summary>Consumption per day at sea: main engine fuels for the condition plus generator fuels.</summary>
        public static BunkerQuantities GetSeaConsumptionPerDay(VesselSection vessel, SpeedType speedType, VesselCondition condition)
        {
            VesselDataBunkerConsumption consumption = GetConsumption(vessel, speedType);
            BunkerQuantities result = new BunkerQuantities();
            foreach (VesselDataMainConsumption main in new[] { consumption.MainFirst, consumption.MainSecond })
                if (main?.Type != null)
                    AddOne(result, main.Type.Value, condition == VesselCondition.Laden ? main.LadenConsumption : main.BallastConsumption);
            foreach (VesselDataSubConsumption sub in new[] { consumption.SubFirst, consumption.SubSecond })
                if (sub?.Type != null)
                    AddOne(result, sub.Type.Value, sub.SeaConsumption);
            return result;
        }

        /// <summary>The call's own port consumption when entered, else the vessel's idle (or working, with cargo work) rates.</summary>
        private static BunkerQuantities GetPortConsumption(VesselSection vessel, PortRotation port, SpeedType speedType, double portDays)
        {
            BunkerQuantities result = new BunkerQuantities();
            if (port.PortConsumption != null && !port.PortConsumption.IsEmpty)
            {
                foreach (BunkerType type in port.PortConsumption.Idle.Keys.Union(port.PortConsumption.Work.Keys))
                    result[type] = port.PortConsumption.GetTotal(type);
                return result;
            }
            // The call's idle and working days when entered, else all days idle (working with cargo work).
            double idleDays = port.PortConsumption?.IdleDays ?? 0, workDays = port.PortConsumption?.WorkDays ?? 0;
            if (idleDays + workDays <= 0)
            {
                if (port.HasCargoWork)
                    workDays = portDays;
                else
                    idleDays = portDays;
            }
            VesselDataBunkerConsumption consumption = GetConsumption(vessel, speedType);
            foreach (VesselDataMainConsumption main in new[] { consumption.MainFirst, consumption.MainSecond })
                if (main?.Type != null)
                    AddOne(result, main.Type.Value, main.IdleConsumption * idleDays + main.WorkConsumption * workDays);
            foreach (VesselDataSubConsumption sub in new[] { consumption.SubFirst, consumption.SubSecond })
                if (sub?.Type != null)
                    AddOne(result, sub.Type.Value, sub.IdleConsumption * idleDays + sub.WorkConsumption * workDays);
            return result;
        }

        private static VesselDataBunkerConsumption GetConsumption(VesselSection vessel, SpeedType speedType)
        {
            VesselConsumption consumption = vessel.Consumption ?? new VesselConsumption();
            return consumption.GetSpeedConsumption(consumption.GetFFConsumptionOption(speedType) ?? speedType);
        }

        private static void AddOne(BunkerQuantities quantities, BunkerType type, double value)
        {
            if (value == 0)
                return;
            quantities.TryGetValue(type, out double current);
            quantities[type] = current + value;
        }

        private static void Add(BunkerQuantities target, BunkerQuantities source, double factor)
        {
            foreach (KeyValuePair<BunkerType, double> pair in source ?? new BunkerQuantities())
                AddOne(target, pair.Key, pair.Value * factor);
        }

        private static BunkerQuantities Subtract(BunkerQuantities rob, BunkerQuantities consumption)
        {
            BunkerQuantities result = new BunkerQuantities(rob);
            Add(result, consumption, -1);
            return result;
        }

        /// <summary>Per fuel: the actual ROB, else the entered one, else the estimate.</summary>
        private static BunkerQuantities Pick(BunkerQuantities actual, BunkerQuantities entered, BunkerQuantities estimated)
        {
            BunkerQuantities result = new BunkerQuantities(estimated);
            foreach (KeyValuePair<BunkerType, double> pair in entered ?? new BunkerQuantities())
                result[pair.Key] = pair.Value;
            foreach (KeyValuePair<BunkerType, double> pair in actual ?? new BunkerQuantities())
                result[pair.Key] = pair.Value;
            return result;
        }
    }

    public static partial class VoyageFactory
    {
        /// <summary>
        /// The voyage after this one, not yet stored: same vessel, folder and options, starting at
        /// this voyage's last port at its departure (or arrival) time.
        /// </summary>
        public static Voyage CreateNextVoyage(Voyage previous, VoyageType voyageType)
        {
            Voyage next = new Voyage
            {
                Type = voyageType,
                Step = VoyageStep.CreateVoyage,
                Index = previous.Index + 1,
                FolderId = previous.FolderId,
                FolderKey = previous.FolderKey,
                VoyageGroupId = previous.VoyageGroupId,
                VesselId = previous.VesselId,
                VesselMmsi = previous.VesselMmsi,
                VesselName = previous.VesselName,
                Vessel = (VesselSection)previous.Vessel?.Clone(),
                ReportInterval = previous.ReportInterval,
                TimeZone = previous.TimeZone,
                UseEca = previous.UseEca,
                EcaFuelType = previous.EcaFuelType,
                EcaMarginDistance = previous.EcaMarginDistance,
                EcaStrategy = previous.EcaStrategy,
                UseNavigationFormula = previous.UseNavigationFormula,
                NavigationFormula = previous.NavigationFormula,
                AntiPiracyType = previous.AntiPiracyType,
                CreatedDate = DateTime.Now,
            };
            next.SetAisVessel(previous.AisVessel);
            next.Name = previous.VesselName ?? previous.Name;
            PortRotation last = previous.PortRotations.LastOrDefault(p => p.Port != null);
            if (last != null)
            {
                PortRotation start = new PortRotation
                {
                    Port = last.Port,
                    IsStartPort = true,
                    ArrivalDate = last.ArrivalDate,
                    DepartureDate = last.DepartureDate ?? last.ArrivalDate,
                };
                start.Bunker.ArrivalRob = new BunkerQuantities(last.Bunker?.DepartureActualRob?.Count > 0 ? last.Bunker.DepartureActualRob : last.Bunker?.DepartureEstimatedRob);
                next.PortRotations.Add(start);
            }
            return next;
        }
    }
}
