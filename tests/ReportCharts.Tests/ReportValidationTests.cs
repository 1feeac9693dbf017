/*
 * Runs the category checks of several report types directly against report objects, with no
 * database involved. Each test makes one field invalid and expects the returned ValidationError to
 * name that property. For application selections it also checks CanContinue, which tells a warning
 * from a hard error. FixedSpan supplies a time span, and App builds application proxies by
 * reflection because each report assembly has its own ApplicationProxy type.
 */
using System;
using System.Collections;
using System.Reflection;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Xunit;

namespace ReportCharts.Tests
{
	// A fixed span for the tests: the report centre's own interval types live in the console extension.
	[Serializable]
	class FixedSpan : Interval
	{
		readonly TimeSpan m_Length;
		public FixedSpan(TimeSpan length) { m_Length = length; }
		/// <summary>
		/// Start is relative minus the length and end is relative, so a one-hour span ending at
		/// 10:00 starts at 09:00. A negative length puts the start after the end.
		/// </summary>
		public override DateTime GetStart(DateTime relative) { return relative - m_Length; }
		public override DateTime GetEnd(DateTime relative) { return relative; }
		public override TimeSpan GetDuration(DateTime relative) { return m_Length; }
	}

	// The wizard's category checks of each report type, which run before any database is touched.
	public class ReportValidationTests
	{
		// The report's own application entries, as its selector fills them in.
		static SelectedObject App(Type report, bool content, bool streamed)
		{
			// The proxy type is looked up by name in the report's own namespace; passing true
			// makes a missing type throw instead of returning null.
			Type proxyType = report.Assembly.GetType(report.Namespace + ".ApplicationProxy", true);
			// Passing true allows a non-public parameterless constructor to be used.
			SelectedObject app = (SelectedObject)Activator.CreateInstance(proxyType, true);
			proxyType.GetProperty("IsContent").SetValue(app, content, null);
			proxyType.GetProperty("IsStreamed").SetValue(app, streamed, null);
			return app;
		}

		[Fact]
		public void Alerts_AnEmptyAlertSelectionIsRejected()
		{
			Alerts.Alerts report = new Alerts.Alerts();
			// An empty Hashtable means no alert is chosen.
			report.AlertSelection = new Hashtable();

			ValidationError error = ((ICategoryDescriptor)new Alerts.AlertParams()).Validate(report);

			Assert.Equal("AlertSelection", error.InvalidProperty.Name);
		}

		[Fact]
		public void ServerAvailability_AnSlaOverAHundredPercentIsRejected()
		{
			ServerAvailability.ServerAvailability report = new ServerAvailability.ServerAvailability();
			// A valid span is given so that SLA is the only field left to fail.
			report.Span = new FixedSpan(TimeSpan.FromHours(1));
			// 100.5 is just above one hundred percent.
			report.SLA = 100.5;

			ValidationError error = ((ICategoryDescriptor)new ServerAvailability.ReportSelectionParams()).Validate(report);

			Assert.Equal("SLA", error.InvalidProperty.Name);
		}

		[Fact]
		public void ConnectionsReport_ATopCountBelowOneIsRejected()
		{
			ConnectionsReport.ConnectionsReport report = new ConnectionsReport.ConnectionsReport();
			report.Span = new FixedSpan(TimeSpan.FromDays(1));
			// Zero is below the lowest allowed count of one.
			report.TopN = 0;

			ValidationError error = ((ICategoryDescriptor)new ConnectionsReport.ReportSelectionParams()).Validate(report);

			Assert.Equal("TopN", error.InvalidProperty.Name);
		}

		[Fact]
		public void ApplicationAvailability_MixingContentWithOrdinaryAppsOnlyWarns()
		{
			ApplicationAvailability.ApplicationAvailability report = new ApplicationAvailability.ApplicationAvailability();
			Type type = typeof(ApplicationAvailability.ApplicationAvailability);
			// One ordinary and one content application in the same selection.
			report.ApplicationSelection.FilteredSelection = new[] { App(type, false, false), App(type, true, false) };

			ValidationError error = new ApplicationAvailability.ApplicationParams().Validate(report);

			Assert.Equal("ApplicationSelection", error.InvalidProperty.Name);
			// This mix gives a warning that the user may continue past.
			Assert.True(error.CanContinue);
		}

		[Fact]
		public void DisconnectedSessions_NoServersFromTheFarmStepIsRejected()
		{
			// A new report has no servers chosen.
			DisconnectedSessionsReport.DisconnectedSessionsReport report = new DisconnectedSessionsReport.DisconnectedSessionsReport();

			ValidationError error = ((ICategoryDescriptor)new DisconnectedSessionsReport.ServerParams()).Validate(report);

			Assert.Equal("ServerSelection", error.InvalidProperty.Name);
		}

		[Fact]
		public void ApplicationUsage_OnlyStreamedAppsIsAHardError()
		{
			ApplicationUsage.ApplicationUsage report = new ApplicationUsage.ApplicationUsage();
			Type type = typeof(ApplicationUsage.ApplicationUsage);
			report.ApplicationSelection.FilteredSelection = new[] { App(type, false, true) };

			ValidationError error = ((ICategoryDescriptor)new ApplicationUsage.ApplicationParams()).Validate(report);

			Assert.Equal("ApplicationSelection", error.InvalidProperty.Name);
			// A selection of only streamed applications cannot be continued past.
			Assert.False(error.CanContinue);
		}
	}
}
