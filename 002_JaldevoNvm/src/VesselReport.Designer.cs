using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

public partial class VesselReport
{
    private const int GearRowCount = 20;
    private IContainer components;
    private string m_reportCaption;
    private TopMarginBand topMarginBand;
    private DetailBand detailBand;
    private BottomMarginBand bottomMarginBand;
    private XRLabel xrVesselSummary;
    private XRLabel lblForward_VesselName;
    private XRLabel lblForward_IMO;
    private XRLabel lblForward_Ver;
    private XRLabel lblForward_Speed;
    private XRLabel lblAfter_VesselName;
    private XRLabel lblAfter_IMO;
    private XRLabel lblAfter_Ver;
    private XRLabel lblAfter_Speed;

    /// <summary>
    /// Builds the bands and labels: vessel summary, forward and after vessel, and rows of gear
    /// labels (xrBottomPairN, xrPelagicPairN, xrTrapN) that SetGearDescription finds by name.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.topMarginBand = new TopMarginBand();
        this.detailBand = new DetailBand();
        this.bottomMarginBand = new BottomMarginBand();
        this.xrVesselSummary = new XRLabel { Name = nameof(xrVesselSummary) };
        this.lblForward_VesselName = new XRLabel { Name = nameof(lblForward_VesselName) };
        this.lblForward_IMO = new XRLabel { Name = nameof(lblForward_IMO) };
        this.lblForward_Ver = new XRLabel { Name = nameof(lblForward_Ver) };
        this.lblForward_Speed = new XRLabel { Name = nameof(lblForward_Speed) };
        this.lblAfter_VesselName = new XRLabel { Name = nameof(lblAfter_VesselName) };
        this.lblAfter_IMO = new XRLabel { Name = nameof(lblAfter_IMO) };
        this.lblAfter_Ver = new XRLabel { Name = nameof(lblAfter_Ver) };
        this.lblAfter_Speed = new XRLabel { Name = nameof(lblAfter_Speed) };
        this.detailBand.Controls.AddRange(new XRControl[] { this.xrVesselSummary, this.lblForward_VesselName, this.lblForward_IMO, this.lblForward_Ver, this.lblForward_Speed, this.lblAfter_VesselName, this.lblAfter_IMO, this.lblAfter_Ver, this.lblAfter_Speed });
        foreach (string name in new[] { "xrConvexConcaveLine", "xrHatchVertical", "xrHatchHorizontal" })
        {
            this.detailBand.Controls.Add(new XRLabel { Name = name });
        }
        // One gear row per '/'-separated segment of the gear description (up to GearRowCount).
        for (int i = 1; i <= GearRowCount; i++)
        {
            this.detailBand.Controls.AddRange(new XRControl[] { new XRLabel { Name = "xrBottomPair" + i }, new XRLabel { Name = "xrPelagicPair" + i }, new XRLabel { Name = "xrTrap" + i } });
        }
        this.Bands.AddRange(new Band[] { this.topMarginBand, this.detailBand, this.bottomMarginBand });
    }

    /// <summary>The convex-concave deck line prints only for a vessel with a break-over.</summary>
    private static void DrawConvexConcaveLine(XtraReport report, object breakOver)
    {
        report.FindControl("xrConvexConcaveLine", true).Visible = breakOver is bool b && b;
    }

    /// <summary>Hatches print vertically or horizontally, as the personal option says.</summary>
    private static void DrawHatchVertical(XtraReport report, object hatchVertical)
    {
        bool vertical = hatchVertical is bool b && b;
        report.FindControl("xrHatchVertical", true).Visible = vertical;
        report.FindControl("xrHatchHorizontal", true).Visible = !vertical;
    }
}
