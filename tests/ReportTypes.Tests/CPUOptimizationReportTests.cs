/*
 * Tests the CPU optimization report type. It checks how Generate logs a specification it cannot
 * use and how the farm, server and detail categories reject incomplete choices. It also checks how
 * Render writes the same data as an HTML table or as CSV into a format folder. The render tests
 * feed a fixed XML data set and read back the file that Render names.
 */
using System.Collections.Generic;
using System.IO;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.ReportLog;
using Xunit;
using Report = CPUOptimizationReport.CPUOptimizationReport;

public class CPUOptimizationReportTests
{
    /// <summary>
    /// Only Name is set; these tests never use FullName.
    /// </summary>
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
        // Subscribed before Generate so every message the run logs is captured.
        report.LogMessage += (s, a) => log.Add(a);

        // A server is chosen but no farm, so generation ends with exactly one logged error.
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
        // A server count is given, but no servers are selected, so the server category still
        // fails.
        report.NumberOfServers = 10;

        ValidationError farm = ((ICategoryDescriptor)new CPUOptimizationReport.FarmParams()).Validate(report);
        ValidationError servers = ((ICategoryDescriptor)new CPUOptimizationReport.ServerParams()).Validate(report);
        ValidationError details = ((ICategoryDescriptor)new CPUOptimizationReport.ReportSelectionParams()).Validate(report);

        // Each category reports its own problem: several farms, no servers, no span.
        Assert.Equal(Report.Resources.GetString("ErrorMustChooseOneFarm"), farm.Description);
        Assert.Equal("ServerSelection", servers.InvalidProperty.Name);
        Assert.Equal("Span", details.InvalidProperty.Name);
    }
}

public class ReportRenderTests
{
    /// <summary>
    /// The first name holds a double quote to test CSV escaping; the CPU values are numeric text.
    /// </summary>
    private const string Data = "<NewDataSet><Server><Name>SRV\"1</Name><CPU>12.5</CPU></Server><Server><Name>SRV2</Name><CPU>7</CPU></Server></NewDataSet>";

    private static string RenderTo(IReportFormat format, out string dir)
    {
        dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // The format's ToString gives the folder name, HTML or CSV, which the tests join below.
        // The folder is made first so Render can write into it.
        Directory.CreateDirectory(Path.Combine(dir, format.ToString()));
        Report report = new Report();
        // Returns the written file's name relative to the format folder.
        return report.Render(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Data)), dir, format);
    }

    [Fact]
    public void Render_Html_WritesATableRowPerDataRow()
    {
        string dir;
        string file = RenderTo(CPUOptimizationReport.HTMLFormat.Instance, out dir);

        string html = File.ReadAllText(Path.Combine(Path.Combine(dir, "HTML"), file));
        Assert.Contains("<th>CPU</th>", html);
        Assert.Contains("<td>SRV2</td>", html);
    }

    [Fact]
    public void Render_Csv_QuotesValuesAndDoublesInnerQuotes()
    {
        string dir;
        string file = RenderTo(CPUOptimizationReport.CSVFormat.Instance, out dir);

        string[] lines = File.ReadAllLines(Path.Combine(Path.Combine(dir, "CSV"), file));
        Assert.Equal("\"Name\",\"CPU\"", lines[0]);
        // Every header and value is quoted and an inner quote is doubled, so SRV"1 becomes
        // "SRV""1". The number 12.5 uses the current culture's decimal separator, so in a comma
        // culture the cell reads "12,5".
        Assert.Equal("\"SRV\"\"1\",\"12" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "5\"", lines[1]);
    }
}
