/*
 * Tests several more report types on their own. It covers HTML rendering with a chart and detail
 * pages, the wizard pages and category checks that validate choices, and how choosing one farm
 * scopes the later server and application selections. Pages are hosted in a shown Form so their
 * controls exist before validation. One test replaces a static schema list by reflection so the
 * farm page has farms without a logging database; that list is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.ReportLog;
using Xunit;

namespace ReportTypes2.Tests
{
	public class MoreReportTypeTests
	{
		/// <summary>
		/// FullName is "/" plus the name, for example "/FarmA".
		/// </summary>
		static SelectedObject Obj(string name)
		{
			SelectedObject o = new SelectedObject();
			o.Name = name;
			o.FullName = "/" + name;
			return o;
		}

		/// <summary>
		/// Creates a random temporary folder that already holds the named subfolder, since the
		/// renders here write into the format folder.
		/// </summary>
		static string TempDir(string sub)
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(dir, sub));
			return dir;
		}

		[Fact]
		public void ClientTypeHtmlFormatDrawsTheChartAndWritesThePage()
		{
			DataSet ds = new DataSet("client-type-output");
			DataTable proportion = ds.Tables.Add("ClientTypeProportion");
			proportion.Columns.Add("CLIENT", typeof(string));
			proportion.Columns.Add("USECOUNT", typeof(int));
			proportion.Columns.Add("USEPERCENT", typeof(double));
			proportion.Rows.Add("Win32", 3, 75.0);
			proportion.Rows.Add("Java", 1, 25.0);
			MemoryStream data = new MemoryStream();
			// The schema is written along with the data so the renderer reads typed columns such
			// as the integer USECOUNT and the double USEPERCENT.
			ds.WriteXml(data, XmlWriteMode.WriteSchema);
			// Rewinds the stream so Render reads it from the start.
			data.Position = 0;
			string dir = TempDir("HTML");

			// The returned name is the page file in the HTML folder; the chart image is written
			// beside it.
			string page = new ClientType.ClientType().Render(data, dir, ClientType.HTMLFormat.Instance);

			Assert.Equal("Report.HTML", page);
			Assert.Contains("Win32", File.ReadAllText(Path.Combine(dir, "HTML", "Report.HTML")));
			Assert.True(new FileInfo(Path.Combine(dir, "HTML", "ClientType.png")).Length > 0);
		}

		[Fact]
		public void ClientTypeServerCategoryNeedsServersAndRejectsOtherReports()
		{
			ClientType.ClientType report = new ClientType.ClientType();
			ValidationError servers = ((ICategoryDescriptor)new ClientType.ServerParams()).Validate(report);
			Assert.Equal("ServerSelection", servers.InvalidProperty.Name);
			// Given a report of another type, the same category refuses it with
			// ErrorInvalidReportType.
			Assert.Equal(ClientType.ClientType.Resources.GetString("ErrorInvalidReportType"),
				((ICategoryDescriptor)new ClientType.ServerParams()).Validate(new DLLOptimization.DLLOptimization()).Description);
		}

		[Fact]
		public void ConfigurationLoggingWritesAPageForEachEventWithDetails()
		{
			// Two events: the first has PLINK "entry1." and a property row, so it gets the detail
			// page entry1.HTML; the second has an empty PLINK and gets none. Together with
			// Report.HTML that makes two files.
			const string data = "<configuration-logging-output><report-parameters><farm>FarmA</farm></report-parameters>"
				+ "<TADMINEVENT><KEY>k1</KEY><ACTION>Modified</ACTION><PLINK>entry1.</PLINK><TPROPERTY><KEY>k1</KEY><NAME>Port</NAME><VALUE>1494</VALUE></TPROPERTY></TADMINEVENT>"
				+ "<TADMINEVENT><KEY>k2</KEY><ACTION>Logging started</ACTION><PLINK /></TADMINEVENT></configuration-logging-output>";
			string dir = TempDir("HTML");
			ConfigurationLoggingReport.ConfigurationLogging report = new ConfigurationLoggingReport.ConfigurationLogging();

			string page = report.Render(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(data)), dir, ConfigurationLoggingReport.HTMLFormat.Instance);

			Assert.Equal("Report.HTML", page);
			Assert.True(File.Exists(Path.Combine(dir, "HTML", "Report.HTML")));
			Assert.Contains("1494", File.ReadAllText(Path.Combine(dir, "HTML", "entry1.HTML")));
			Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "HTML")).Length);
		}

		[Fact]
		public void ConfigurationLoggingFarmPageKeepsTheStoredFarmAndValidates()
		{
			// The farm list that the page shows is the logging database's schema list.
			System.Collections.ArrayList schemas = (System.Collections.ArrayList)typeof(ConfigurationLoggingReport.SchemaInfoRec).Assembly
				.GetType("ConfigurationLoggingReport.LogDBConnection").GetField("m_arrSchemaInfoRecs").GetValue(null);
			// The static list is emptied and refilled with FarmA and FarmB records in place of the
			// database's schema list; it stays that way for the rest of the process.
			schemas.Clear();
			foreach (string farm in new[] { "FarmA", "FarmB" })
			{
				ConfigurationLoggingReport.SchemaInfoRec rec = new ConfigurationLoggingReport.SchemaInfoRec();
				rec.farmName = farm;
				schemas.Add(rec);
			}
			ConfigurationLoggingReport.ConfigurationLogging report = new ConfigurationLoggingReport.ConfigurationLogging();
			// The stored choice is FarmB, the second entry, so a page that fell back to the first
			// farm would fail the final check.
			report.FarmSelArg = new ConfigurationLoggingReport.FarmSelection();
			report.FarmSelArg.m_SchemaInfoFarmSel = new ConfigurationLoggingReport.SchemaInfoRec();
			report.FarmSelArg.m_SchemaInfoFarmSel.farmName = "FarmB";

			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				ConfigurationLoggingReport.FarmListUIControl page = new ConfigurationLoggingReport.FarmListUIControl();
				page.EditableObject = report;
				page.EditableProperty = typeof(ConfigurationLoggingReport.ConfigurationLogging).GetProperty("FarmSelArg");
				form.Controls.Add(page);
				// Showing the form creates the page's controls, so the page has loaded the farms
				// and the stored choice before Validate runs.
				form.Show();

				Assert.Null(((ICategoryDescriptor)page).Validate(report));
				Assert.Equal("FarmB", report.FarmSelArg.m_SchemaInfoFarmSel.farmName);
			}
		}

		[Fact]
		public void ConfigurationLoggingObjectPageKeepsTheChosenTypeAndName()
		{
			ConfigurationLoggingReport.ConfigurationLogging report = new ConfigurationLoggingReport.ConfigurationLogging();
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				ConfigurationLoggingReport.LogObjectUIControl page = new ConfigurationLoggingReport.LogObjectUIControl();
				page.EditableObject = report;
				page.EditableProperty = typeof(ConfigurationLoggingReport.ConfigurationLogging).GetProperty("LogObjSelArg");
				form.Controls.Add(page);
				form.Show();

				// The controls are found by name, and the loop selects the entry whose Actual is
				// SERVER wherever it sits in the list.
				System.Windows.Forms.ComboBox types = (System.Windows.Forms.ComboBox)page.Controls["cbObjType"];
				for (int i = 0; i < types.Items.Count; i++)
				{
					if (((ConfigurationLoggingReport.LogObjTypHelper)types.Items[i]).Actual == ConfigurationLoggingReport.ConfigurationLogging.LogObjectType.SERVER)
						types.SelectedIndex = i;
				}
				page.Controls["tbObjName"].Text = "S1";

				// The assertions after Validate show the page's type and name reaching
				// LogObjSelArg.
				Assert.Null(((ICategoryDescriptor)page).Validate(report));
				Assert.Equal(ConfigurationLoggingReport.ConfigurationLogging.LogObjectType.SERVER, report.LogObjSelArg.m_ObjType);
				Assert.Equal("S1", report.LogObjSelArg.m_ObjName);
			}
		}

		[Fact]
		public void ConfigurationLoggingDetailsRejectLongNamesAndBackwardSpans()
		{
			ICategoryDescriptor details = new ConfigurationLoggingReport.ReportSelectionParams();
			ConfigurationLoggingReport.ConfigurationLogging report = new ConfigurationLoggingReport.ConfigurationLogging();
			report.Span = new FixedSpan(TimeSpan.FromDays(1));

			// A name of 259 characters is too long, so the details check reports ItemNameTooLong.
			report.LogObjSelArg.m_ObjName = new string('x', 259);
			Assert.Equal(ConfigurationLoggingReport.ConfigurationLogging.ProgramResources.GetString("ItemNameTooLong"), details.Validate(report).Description);

			report.LogObjSelArg.m_ObjName = "";
			// The name is cleared so it passes. With a length of minus one hour, FixedSpan puts
			// the start an hour after the end, giving ErrorBadEndDate.
			report.Span = new FixedSpan(TimeSpan.FromHours(-1));
			Assert.Equal(ConfigurationLoggingReport.ConfigurationLogging.ProgramResources.GetString("ErrorBadEndDate"), details.Validate(report).Description);
		}

		[Fact]
		public void ConfigurationLoggingObjectShowsItsNameOnlyWhenSet()
		{
			ConfigurationLoggingReport.ObjectSelection selection = new ConfigurationLoggingReport.ObjectSelection();
			selection.ObjTypeDesc = "Server";
			// With no name set only the type description shows; once a name is set it follows in
			// single quotes.
			Assert.Equal("Server", selection.ToString());
			selection.ObjName = "S1";
			Assert.Equal("Server, 'S1'", selection.ToString());
		}

		[Fact]
		public void PolicyFarmCategoryScopesTheServerChoiceToTheOneFarm()
		{
			PolicyReport.PolicyReport report = new PolicyReport.PolicyReport();
			report.Farm.FilteredSelection = new[] { Obj("FarmA"), Obj("FarmB") };
			// Two farms are refused, and the error names the Farm property.
			Assert.Equal("Farm", ((ICategoryDescriptor)new PolicyReport.FarmParams()).Validate(report).InvalidProperty.Name);

			SelectedObject farm = Obj("FarmA");
			report.Farm.FilteredSelection = new[] { farm };
			// With one farm the check passes and makes that same farm object the scope of the
			// server selection.
			Assert.Null(((ICategoryDescriptor)new PolicyReport.FarmParams()).Validate(report));
			Assert.Same(farm, report.MFCOMServerSelection.Scope);
			// The report's full Validate still fails, because no servers were chosen within that
			// farm.
			Assert.Equal("MFCOMServerSelection", report.Validate().InvalidProperty.Name);
		}

		[Fact]
		public void DllOptimizationNeedsServersOfTheChosenFarm()
		{
			DLLOptimization.DLLOptimization report = new DLLOptimization.DLLOptimization();
			SelectedObject farm = Obj("FarmA");
			report.Farm.FilteredSelection = new[] { farm };

			// Validate on the report alone scopes the server selection to the farm, then fails
			// because that selection is empty.
			ValidationError error = report.Validate();

			Assert.Same(farm, report.MFCOMServerSelection.Scope);
			Assert.Equal(DLLOptimization.DLLOptimization.Resources.GetString("ErrorNoServersSpecified"), error.Description);
		}

		[Fact]
		public void ApplicationFarmCategoryScopesApplicationsAndServers()
		{
			ApplicationReport.ApplicationReport report = new ApplicationReport.ApplicationReport();
			SelectedObject farm = Obj("FarmA");
			report.Farm.FilteredSelection = new[] { farm };

			// The farm check scopes both the application and the server selection to the single
			// farm, so the application category then fails on its empty selection.
			Assert.Null(((ICategoryDescriptor)new ApplicationReport.FarmParams()).Validate(report));
			Assert.Same(farm, report.ApplicationSelection.Scope);
			Assert.Same(farm, report.MFCOMServerSelection.Scope);
			Assert.Equal("ApplicationSelection", ((ICategoryDescriptor)new ApplicationReport.ApplicationParams()).Validate(report).InvalidProperty.Name);
		}

		[Fact]
		public void UsageReportNeedsAUserOrGroup()
		{
			UsageReport.UsageReport report = new UsageReport.UsageReport();
			UsageReport.UserGroupSelectionParams users = new UsageReport.UserGroupSelectionParams();
			// A new report has no user or group, and adding one domain-qualified name clears the
			// error.
			Assert.Equal(UsageReport.UsageReport.Resources.GetString("ErrorNoUserSelected"), users.Validate(report).Description);

			report.UserGroupSelection.Selection.Add(new UsageReport.GroupUser("DOMAIN\\someone"));
			Assert.Null(users.Validate(report));
		}
	}
}
