/*
 * Drives report generation end to end. A test report type builds a small data set and renders it,
 * a specification holding it is serialized into a job directory, and Genrep.exe runs as a child
 * process on that directory. The tests then read the job's status through Indicator and inspect
 * the rendered output or the failed stage recorded. Other tests save, list, load and delete
 * specifications in the user data store. The whole run points that store at one temporary root
 * through XDG_DATA_HOME before anything reads it, and each test also gets its own subdirectory,
 * deleted in Dispose.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Configuration;
using Obrotro.CMI.ReportCentre.GenerateReport.JobStatus;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCentreExtension;
using Xunit;

namespace ReportCentreExtension.Tests
{
    /// <summary>A format that the report type below renders as plain text rows.</summary>
    [Serializable]
    public class TextFormat : IReportFormat
    {
        /// <summary>
        /// Render uses this name as the folder under the job directory where text output goes.
        /// </summary>
        public string DirectoryName { get { return "Text"; } }
        public override string ToString() { return "Text"; }
        /// <summary>
        /// Every TextFormat equals every other, and the constant hash keeps that consistent, so a
        /// format loaded from a saved specification compares equal to a new one.
        /// </summary>
        public override bool Equals(object obj) { return obj is TextFormat; }
        public override int GetHashCode() { return 1; }
    }

    /// <summary>A report type as the console loads one: a data set of servers, rendered as text.</summary>
    [Serializable]
    public class ServerListReport : DataSetReportType
    {
        /// <summary>
        /// Three servers unless Servers is set; the value is serialized with the report, so Genrep
        /// sees the count the test chose.
        /// </summary>
        private int m_Servers = 3;

        public int Servers { get { return m_Servers; } set { m_Servers = value; } }

        public override IReportFormat[] Formats { get { return new IReportFormat[] { new TextFormat() }; } }
        public override IReportFormat DefaultFormat { get { return new TextFormat(); } }
        public override ValidationError Validate() { return null; }
        protected override string RootElementName { get { return "Servers"; } }

        /// <summary>
        /// Builds one "Server" table with a Name per server: with Servers at 2 the rows are Server0
        /// and Server1, which the first Genrep test expects in report.txt.
        /// </summary>
        protected override DataSet RetrieveDataSet()
        {
            DataSet ds = new DataSet("Servers");
            DataTable table = ds.Tables.Add("Server");
            table.Columns.Add("Name");
            for (int i = 0; i < m_Servers; i++)
            {
                table.Rows.Add("Server" + i);
            }
            return ds;
        }

        /// <summary>
        /// Reads the data set back from its XML stream and writes each Name on its own line into
        /// report.txt inside the format's folder. The folder is not created here, so it must
        /// already exist. Returns the file's full path.
        /// </summary>
        public override string Render(Stream dataSet, string path, IReportFormat format)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(dataSet);
            string file = Path.Combine(Path.Combine(path, format.DirectoryName), "report.txt");
            using (StreamWriter writer = new StreamWriter(file))
            {
                foreach (DataRow row in ds.Tables["Server"].Rows)
                {
                    writer.WriteLine(row["Name"]);
                }
            }
            return file;
        }
    }

    /// <summary>The server availability report with the data set that its summary database query fills (no SQL Server here).</summary>
    [Serializable]
    public class ServerAvailabilityData : global::ServerAvailability.ServerAvailability
    {
        /// <summary>
        /// The specification is written to a file and read back by Genrep, and this serialization
        /// constructor passes through to the base report type's own.
        /// </summary>
        public ServerAvailabilityData() { }
        protected ServerAvailabilityData(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Supplies fixed tables in place of the database query. Section1 holds per-server rows,
        /// Chart holds the timed rows for the chart, and report-parameters gives the span and SLA.
        /// </summary>
        protected override DataSet RetrieveDataSet()
        {
            DataSet ds = new DataSet("server-availability-output");
            DataTable section = ds.Tables.Add("Section1");
            section.Columns.Add("ServerName");
            section.Columns.Add("Up", typeof(double));
            section.Rows.Add("srv1", 75.0);
            section.Rows.Add("srv2", 100.0);
            DataTable chart = ds.Tables.Add("Chart");
            chart.Columns.Add("ServerName");
            chart.Columns.Add("EventCode", typeof(short));
            chart.Columns.Add("EventTime", typeof(DateTime));
            chart.Columns.Add("PercentAvailable", typeof(double));
            chart.Rows.Add("srv1", (short)0, new DateTime(2026, 1, 1), 75.0);
            chart.Rows.Add("srv1", (short)2, new DateTime(2026, 1, 1, 18, 0, 0), 75.0);
            chart.Rows.Add("srv2", (short)0, new DateTime(2026, 1, 1), 100.0);
            DataTable parameters = ds.Tables.Add("report-parameters");
            parameters.Columns.Add("start-time-datetime", typeof(DateTime));
            parameters.Columns.Add("end-time-datetime", typeof(DateTime));
            parameters.Columns.Add("SLA", typeof(double));
            parameters.Rows.Add(new DateTime(2026, 1, 1), new DateTime(2026, 1, 2), 90.0);
            return ds;
        }
    }

    public class ReportGenerationTests : IDisposable
    {
        // The report centre keeps its specifications and jobs under the user's local data; the
        // whole run keeps them in one temporary place, set before the report centre first reads it.
        private static readonly string c_Root = CreateRoot();
        /// <summary>
        /// Per instance: xUnit creates a new class instance for every test, so each test gets its
        /// own fresh folder under the shared root.
        /// </summary>
        private readonly string m_Root = Path.Combine(c_Root, Guid.NewGuid().ToString("N"));

        private static string CreateRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "rcext-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            // Sets the variable in this process so the report centre's own lookups of the data
            // folder land in the temporary root.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            return root;
        }

        public ReportGenerationTests()
        {
            Directory.CreateDirectory(m_Root);
        }

        public void Dispose()
        {
            // IOException on deletion is ignored so leftover files cannot fail an otherwise
            // passing test.
            try { Directory.Delete(m_Root, true); } catch (IOException) { }
        }

        private static ReportSpecification NewSpecification(string name, int servers)
        {
            ServerListReport report = new ServerListReport();
            report.Servers = servers;
            ReportSpecification spec = new ReportSpecification();
            spec.Name = name;
            spec.ReportType = report;
            return spec;
        }

        /// <summary>Runs Genrep.exe on a saved report directory as the console's jobs do.</summary>
        private int RunGenrep(string reportDir)
        {
            // Starts the current process's own executable with Genrep.exe as its argument, so
            // Genrep runs under the same runtime as the tests.
            string genrep = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Genrep.exe");
            ProcessStartInfo start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + genrep + "\" \"" + reportDir + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            // The child gets the same data root, loads its assemblies from the test output folder,
            // and keeps its event log in a local folder under this test's root.
            start.EnvironmentVariables["XDG_DATA_HOME"] = c_Root;
            start.EnvironmentVariables["MONO_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(m_Root, "events");
            using (Process p = Process.Start(start))
            {
                // Standard error is drained before waiting, because waiting first could block for
                // good once the child fills the pipe.
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void Genrep_GeneratesAndRendersASavedReport_AndRecordsItFinished()
        {
            string reportDir = Path.Combine(m_Root, "job");
            Directory.CreateDirectory(reportDir);
            // The specification must use the file name StorageRoot expects; with no such file
            // Genrep finds nothing, as the empty-directory test shows.
            using (FileStream fs = File.Create(Path.Combine(reportDir, StorageRoot.SpecificationFileName)))
            {
                ReportSpecification.Serialize(fs, NewSpecification("Servers", 2));
            }

            Assert.Equal(0, RunGenrep(reportDir));

            Status status = new Indicator(reportDir).ReadStatus();
            Assert.Equal(Stage.Finished, status.Stage);
            // A finished run leaves both the generated data in Results.xml and the rendered text
            // file in the Text folder.
            Assert.True(File.Exists(Path.Combine(reportDir, "Results.xml")));
            Assert.Equal(new[] { "Server0", "Server1" }, File.ReadAllLines(Path.Combine(reportDir, "Text", "report.txt")));
        }

        [Fact]
        public void Genrep_RendersAChartReport_AsItsDataTablesAndItsChart()
        {
            string reportDir = Path.Combine(m_Root, "chart");
            Directory.CreateDirectory(reportDir);
            ReportSpecification spec = new ReportSpecification();
            spec.Name = "Availability";
            spec.ReportType = new ServerAvailabilityData();
            using (FileStream fs = File.Create(Path.Combine(reportDir, StorageRoot.SpecificationFileName)))
            {
                ReportSpecification.Serialize(fs, spec);
            }

            Assert.Equal(0, RunGenrep(reportDir));

            Assert.Equal(Stage.Finished, new Indicator(reportDir).ReadStatus().Stage);
            string html = File.ReadAllText(Path.Combine(reportDir, "HTML", "Report.HTML"));
            // Cuts the page from the first h2 heading to the first closing table tag, so the
            // checks below see only the first data table. Section1 must come first and hold srv1.
            string firstTable = html.Substring(html.IndexOf("<h2>"), html.IndexOf("</table>") - html.IndexOf("<h2>"));
            Assert.Contains("<h2>Section1</h2>", firstTable);
            Assert.Contains("<td>srv1</td>", firstTable);
            // The data set's schema must not appear anywhere in the page.
            Assert.DoesNotContain("schema", html);
            Assert.Contains("<img src=\"ServerAvailability.png\">", html);
            Assert.True(File.Exists(Path.Combine(reportDir, "HTML", "ServerAvailability.png")));
        }

        [Fact]
        public void Genrep_WithoutASpecification_MarksTheJobFailedAtLoading()
        {
            string reportDir = Path.Combine(m_Root, "empty");
            Directory.CreateDirectory(reportDir);

            // The exit code is not checked here; only the recorded stage matters.
            RunGenrep(reportDir);

            Status status = new Indicator(reportDir).ReadStatus();
            Assert.True(status.Failed);
            // With no specification file the job stops while loading, which FailedAtStage maps to
            // READING_FAILED.
            Assert.Equal(Status.FailedAtStage(Stage.LoadReport), status.Stage);
        }

        [Fact]
        public void Genrep_WhenTheFormatFolderCannotBeMade_MarksTheJobFailedAtRendering()
        {
            string reportDir = Path.Combine(m_Root, "blocked");
            Directory.CreateDirectory(reportDir);
            using (FileStream fs = File.Create(Path.Combine(reportDir, StorageRoot.SpecificationFileName)))
            {
                ReportSpecification.Serialize(fs, NewSpecification("Servers", 2));
            }
            // A file takes the name of the text format's folder.
            File.WriteAllText(Path.Combine(reportDir, "Text"), "");

            RunGenrep(reportDir);

            Status status = new Indicator(reportDir).ReadStatus();
            Assert.True(status.Failed);
            // Rendering is the stage that writes into the Text folder, so the blocked folder is
            // recorded as RENDERING_FAILED.
            Assert.Equal(Status.FailedAtStage(Stage.Render), status.Stage);
        }

        [Fact]
        public void SavedSpecification_IsListedAndLoadsBack_AndItsNameIsThenTaken()
        {
            ReportSpecification spec = NewSpecification("Weekly", 5);
            Assert.Null(spec.ValidateName());
            // Saving writes into the temporary user data root that CreateRoot set up.
            Assert.True(spec.SaveToFile());

            // Saved specifications are looked up by the report type's class name together with the
            // specification name.
            Assert.True(ReportSpecification.Exists("ServerListReport", "Weekly"));
            ReportSpecification[] listed = ReportSpecification.GetSpecifications("ServerListReport");
            Assert.Single(listed);
            ReportSpecification loaded = ReportSpecification.Load("ServerListReport", "Weekly");
            Assert.Equal("Weekly", loaded.Name);
            Assert.Equal(5, ((ServerListReport)loaded.ReportType).Servers);
            // The loaded specification carries the report type's default format, a TextFormat.
            Assert.IsType<TextFormat>(loaded.Format);

            // A second specification of the same name would overwrite the first.
            Assert.NotNull(NewSpecification("Weekly", 1).ValidateName());
            // Deleting removes the file, so the name no longer exists.
            Assert.True(loaded.DeleteFile());
            Assert.False(ReportSpecification.Exists("ServerListReport", "Weekly"));
        }

        [Fact]
        public void SpecificationNames_RefuseEmptyPathAndWildcardNames()
        {
            // Names with spaces are accepted. An empty name, a leading dot, a path separator and a
            // wildcard are each refused.
            Assert.True(ReportSpecification.IsValidName("Monthly servers"));
            Assert.False(ReportSpecification.IsValidName(""));
            Assert.False(ReportSpecification.IsValidName(".hidden"));
            Assert.False(ReportSpecification.IsValidName("a/b"));
            Assert.False(ReportSpecification.IsValidName("all*"));
            Assert.NotNull(NewSpecification("", 1).ValidateName());
        }
    }
}
