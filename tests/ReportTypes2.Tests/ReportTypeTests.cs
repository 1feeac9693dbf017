/*
 * Checks the report types through the report centre interface. Each report takes its display name
 * from its own localised strings. A report survives a BinaryFormatter round trip with its settings
 * and its shared format. Category descriptors reject bad settings. FixedSpan gives a fixed-length
 * interval, so the span checks do not depend on the clock, and the validation tests change one
 * property at a time and read the failing property's name from the returned error.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Xunit;

namespace ReportTypes2.Tests
{
	// A fixed span for the tests: the report centre's own interval types live in the console extension.
	[Serializable]
	class FixedSpan : Interval
	{
		/// <summary>
		/// The length is the only state, and it is written with the report's Span when the
		/// round-trip test serialises the report.
		/// </summary>
		readonly TimeSpan m_Length;
		public FixedSpan(TimeSpan length) { m_Length = length; }
		/// <summary>
		/// The interval ends at the given moment and starts m_Length before it, so GetDuration is
		/// the same for any relative time: two days before 10:00 on a Friday is 10:00 on the
		/// Wednesday.
		/// </summary>
		public override DateTime GetStart(DateTime relative) { return relative - m_Length; }
		public override DateTime GetEnd(DateTime relative) { return relative; }
		public override TimeSpan GetDuration(DateTime relative) { return m_Length; }
	}

	public class ReportTypeTests
	{
		[Fact]
		public void ReportNamesComeFromEachReportsOwnStrings()
		{
			Assert.Equal("Server Reboot", DescriptionAttribute.GetLocalisedName(typeof(ServerReboot.ServerReboot)));
			Assert.Equal("Server Utilisation", DescriptionAttribute.GetLocalisedName(typeof(ServerUtilisation.ServerUtilisation)));
			Assert.Equal("Usage Report", DescriptionAttribute.GetLocalisedName(typeof(UsageReport.UsageReport)));
			Assert.Equal("Policy Report", DescriptionAttribute.GetLocalisedName(typeof(PolicyReport.PolicyReport)));
			Assert.Equal("Application Report", DescriptionAttribute.GetLocalisedName(typeof(ApplicationReport.ApplicationReport)));
			Assert.Equal("Client Type", DescriptionAttribute.GetLocalisedName(typeof(ClientType.ClientType)));
			Assert.Equal("DLL Optimization", DescriptionAttribute.GetLocalisedName(typeof(DLLOptimization.DLLOptimization)));
			Assert.Equal("Configuration Logging Report", DescriptionAttribute.GetLocalisedName(typeof(ConfigurationLoggingReport.ConfigurationLogging)));
		}

		[Fact]
		public void SavedReportKeepsItsSettingsAndSharedFormats()
		{
			ServerReboot.ServerReboot report = new ServerReboot.ServerReboot();
			report.EnumArg = ServerReboot.ServerReboot.OrderByEnum.ServerNameEnum;
			report.ShowFolderContents = true;
			report.Span = new FixedSpan(TimeSpan.FromDays(2));

			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			// The report and its DefaultFormat are serialised as one object graph and read back in
			// the same pass.
			formatter.Serialize(stream, new object[] { report, report.DefaultFormat });
			stream.Position = 0;
			object[] loaded = (object[])formatter.Deserialize(stream);

			ServerReboot.ServerReboot copy = (ServerReboot.ServerReboot)loaded[0];
			Assert.Equal(ServerReboot.ServerReboot.OrderByEnum.ServerNameEnum, copy.EnumArg);
			Assert.True(copy.ShowFolderContents);
			Assert.Equal(TimeSpan.FromDays(2), copy.Span.GetDuration(DateTime.Now));
			// Same, not Equal: the deserialised format must be the shared HTMLFormat.Instance
			// itself rather than a second copy.
			Assert.Same(ServerReboot.HTMLFormat.Instance, loaded[1]);
		}

		[Fact]
		public void FarmCategoryRejectsAReportWithoutExactlyOneFarm()
		{
			ICategoryDescriptor farm = new ServerPerformance.FarmParams();
			ValidationError error = farm.Validate(new ServerPerformance.ServerPerformance());
			Assert.NotNull(error);
			Assert.Equal(ServerPerformance.ServerPerformance.Resources.GetString("ErrorMustChooseOneFarm"), error.Description);
		}

		[Fact]
		public void SelectionCategoryNeedsAnHourAndAPositiveCount()
		{
			ICategoryDescriptor details = new ServerMemoryUtilisation.ReportSelectionParams();
			ServerMemoryUtilisation.ServerMemoryUtilisation report = new ServerMemoryUtilisation.ServerMemoryUtilisation();

			report.Span = new FixedSpan(TimeSpan.FromMinutes(59));
			// 59 minutes is one short of the hour the selection needs, so the error names the Span
			// property.
			Assert.Equal("Span", details.Validate(report).InvalidProperty.Name);

			report.Span = new FixedSpan(TimeSpan.FromHours(1));
			// Exactly one hour passes, so the limit is inclusive, and the report's starting TopN
			// is accepted.
			Assert.Null(details.Validate(report));

			report.TopN = 0;
			// The span is valid here, so the failing check is TopN; zero does not count as
			// positive.
			Assert.Equal("TopN", details.Validate(report).InvalidProperty.Name);
		}
	}
}
