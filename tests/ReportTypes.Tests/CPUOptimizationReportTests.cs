using System.Collections.Generic;
using System.IO;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.ReportLog;
using Xunit;
using Report = CPUOptimizationReport.CPUOptimizationReport;

public class CPUOptimizationReportTests
{
    private static SelectedObject Obj(string name)
    {
        SelectedObject o = new SelectedObject();
        o.Name = name;
        return o;
    }

    [Fact]
    public void Generate_WithAFarmNoLongerSelectable_LogsTheInvalidSelectionError()
    {
        Report report = new Report();
        report.ServerSelection.FilteredSelection = new[] { Obj("SRV1") };
        List<LogMessageArgs> log = new List<LogMessageArgs>();
        report.LogMessage += (s, a) => log.Add(a);

        report.Generate(new MemoryStream());

        Assert.Single(log);
        Assert.Equal(Status.Error, log[0].Status);
        Assert.Equal(Report.Resources.GetString("ErrorInvalidSpec"), log[0].Message);
    }

    [Fact]
    public void Categories_RejectSeveralFarmsNoServersAndNoSpan()
    {
        Report report = new Report();
        report.Farm.FilteredSelection = new[] { Obj("FarmA"), Obj("FarmB") };
        report.NumberOfServers = 10;

        ValidationError farm = ((ICategoryDescriptor)new CPUOptimizationReport.FarmParams()).Validate(report);
        ValidationError servers = ((ICategoryDescriptor)new CPUOptimizationReport.ServerParams()).Validate(report);
        ValidationError details = ((ICategoryDescriptor)new CPUOptimizationReport.ReportSelectionParams()).Validate(report);

        Assert.Equal(Report.Resources.GetString("ErrorMustChooseOneFarm"), farm.Description);
        Assert.Equal("ServerSelection", servers.InvalidProperty.Name);
        Assert.Equal("Span", details.InvalidProperty.Name);
    }
}
