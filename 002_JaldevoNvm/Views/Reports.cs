using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm
{
    /// <summary>
    /// Printed voyage report: the voyage's port rotation report, with the actual (reported) and
    /// the forecast times.
    /// </summary>
    public partial class VoyageReport : PortRotationReport
    {
        public VoyageReport(Voyage voyage) : base(voyage, true, true)
        {
            Voyage = voyage;
        }

        public Voyage Voyage { get; }
    }

    /// <summary>
    /// Printed report of the voyage manager: the voyage report of the voyage being edited.
    /// </summary>
    public partial class VoyageManagerReport : VoyageReport
    {
        public VoyageManagerReport(Voyage voyage) : base(voyage)
        {
        }
    }

    /// <summary>
    /// Printed vessel detail: the vessel report of the vessel. A vessel without forward or after
    /// version prints those rows empty (on a copy, the vessel itself is left as it is).
    /// </summary>
    public partial class VesselDetailReport : VesselReport
    {
        public VesselDetailReport(VesselData vessel) : base(WithVersions(vessel))
        {
            Vessel = vessel;
        }

        private static VesselData WithVersions(VesselData vessel)
        {
            if (vessel.ForwardVessel != null && vessel.AfterVessel != null)
                return vessel;
            var copy = (VesselData)vessel.Clone();
            copy.ForwardVessel = copy.ForwardVessel ?? new VesselVersionInfo();
            copy.AfterVessel = copy.AfterVessel ?? new VesselVersionInfo();
            return copy;
        }

        public VesselData Vessel { get; }
    }
}

namespace Jaldevo.Nvm.Report
{
    /// <summary>
    /// Data of a voyage report: the voyage it prints.
    /// </summary>
    public partial class VoyageReportSource
    {
        public VoyageReportSource(Voyage voyage)
        {
            Voyage = voyage;
        }

        public Voyage Voyage { get; }
    }
}
