/*
 * Builds a printable vessel report from a VesselData object. The constructor fills the summary
 * subreport and the forward and after vessel labels, writes gear entries into numbered controls,
 * and then draws the figures using the user's personal options. At print time, a BeforePrint
 * handler replaces a vessel type stored in a cell's Tag with localized text.
 */
using DevExpress.XtraReports.UI;
using Jaldevo.Nvm;
using Jaldevo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Option;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

public partial class VesselReport : XtraReport, IReportHost
{
    public string ReportCaption
    {
        get { return m_reportCaption; }
        set
        {
            m_reportCaption = value;
        }
    }

    public VesselReport(VesselData vessel)
    {
        InitializeComponent();

        VesselFunction.SetVesselSummary(xrVesselSummary, vessel);

        lblForward_VesselName.Text = Convert.ToString(vessel.ForwardVessel.ShipNameKor);
        lblForward_IMO.Text = vessel.ForwardVessel.IMONumber.ToString();
        lblForward_Ver.Text = Convert.ToString(vessel.ForwardVessel.VersionString);
        lblForward_Speed.Text = vessel.ForwardVessel.DesignSpeedKnot.ToString();

        lblAfter_VesselName.Text = Convert.ToString(vessel.AfterVessel.ShipNameKor);
        lblAfter_IMO.Text = vessel.AfterVessel.IMONumber.ToString();
        lblAfter_Ver.Text = Convert.ToString(vessel.AfterVessel.VersionString);
        lblAfter_Speed.Text = vessel.AfterVessel.DesignSpeedKnot.ToString();

        SetGearDescription(vessel.GearDescription);

        // Options are read once, when the report is constructed, so later changes do not affect
        // this instance.
        PersonalOptions po = ViewSession.Env.GetOption<PersonalOptions>();
        Figures(vessel, po);
    }

    private void SetGearDescription(string GearDescription)
    {
        // With no gear description, the gear labels keep their designer text.
        if (string.IsNullOrEmpty(GearDescription)) return;

        var xrLabelValue = new List<string>(GearDescription.Split('/').ToList());

        // The last split segment is never used; for example, "A/B/" splits into "A", "B" and "",
        // and only controls 1 and 2 are filled.
        for (int i = 0; i < xrLabelValue.Count - 1; i++)
        {
            VesselGearDesc _VesselGearDesc = new VesselGearDesc(xrLabelValue[i]);
            int number = i + 1;

            // Control names are 1-based, so a control such as xrBottomPair1 must exist for each
            // segment that is used.
            FindControl("xrBottomPair" + number.ToString(), false).Text = string.Concat(new string[]
            {
                _VesselGearDesc.BottomPairName(),
                " / ",
                _VesselGearDesc.BottomPairCode(),
                " / ",
                _VesselGearDesc.BottomPairSize()
            });
            FindControl("xrPelagicPair" + number.ToString(), false).Text = _VesselGearDesc.PelagicPairText();
            FindControl("xrTrap" + number.ToString(), false).Text = _VesselGearDesc.TrapText();
        }
    }

    private void Figures(VesselData vessel, PersonalOptions po)
    {
        DrawConvexConcaveLine(this, VesselFunction.ApplyBreakOver(vessel));

        DrawHatchVertical(this, po.hatchVertical);
    }

    private void XrTableCell19_BeforePrint(object sender, CancelEventArgs e)
    {
        XRTableCell cell = sender as XRTableCell;
        if (cell == null) return;

        object value = cell.Tag;
        if (!(value is CiiVesselType)) return;

        CiiVesselType shipType = (CiiVesselType)value;
        cell.Text = shipType.ToStringLanguage();
        // Once the Tag holds the text, the type check fails on any later BeforePrint, so the
        // already converted text is kept.
        cell.Tag = cell.Text;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
