using System;
using System.IO;
using System.Web;
using System.Web.Configuration;
using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// Reads the default schedules from the file named by the defaultSchedulesXmlFile attribute of
	/// the reporting section: an XML array of <see cref="RPScheduleDefinition"/>.
	/// </summary>
	internal static class ScheduleParser
	{
		public static RPScheduleDefinition[] GetDefaultSchedules()
		{
			ReportingConfiguration configuration = (ReportingConfiguration)WebConfigurationManager.GetSection(RSConstants.WebConfigSection);
			string file = HttpContext.Current.Server.MapPath(configuration.DefaultSchedulesXmlFile);
			XmlSerializer serializer = new XmlSerializer(typeof(RPScheduleDefinition[]), new Type[] {
				typeof(RPMinuteRecurrence), typeof(RPDailyRecurrence), typeof(RPWeeklyRecurrence),
				typeof(RPMonthlyRecurrence), typeof(RPMonthlyDOWRecurrence) });
			using (Stream stream = File.OpenRead(file))
			{
				return (RPScheduleDefinition[])serializer.Deserialize(stream);
			}
		}
	}
}
