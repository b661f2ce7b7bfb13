using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

public partial class VesselReport
{
    private IContainer components;
    private string m_modelFullFileName;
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
    /// Builds the bands and labels: vessel summary, forward and after vessel, and three rows of
    /// gear labels (xrBottomPairN, xrPelagicPairN, xrTrapN) that SetGearDescription finds by name.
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
        foreach (string name in new[] { "xrBottomPair1", "xrPelagicPair1", "xrTrap1", "xrBottomPair2", "xrPelagicPair2", "xrTrap2", "xrBottomPair3", "xrPelagicPair3", "xrTrap3" })
        {
            this.detailBand.Controls.Add(new XRLabel { Name = name });
        }
        this.Bands.AddRange(new Band[] { this.topMarginBand, this.detailBand, this.bottomMarginBand });
    }

    private static void DrawConvexConcaveLine(XtraReport report, object breakOver)
    {
        throw new NotImplementedException();
    }

    private static void DrawHatchVertical(XtraReport report, object hatchVertical)
    {
        throw new NotImplementedException();
    }
}
