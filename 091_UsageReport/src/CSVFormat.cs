/*
 * Renders usage report data as CSV through a localised XSLT file, using one shared instance that
 * the static initialiser builds with the XSLT path beside the executing assembly.
 * RenderUsageReport writes a fixed file name under the output folder. Serialisation goes through a
 * helper, so deserialising yields the shared instance.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Reflection;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace UsageReport
{	
	[Serializable]
	[DescriptionAttribute("CSVFormatName", "CSVFormatDescription")]
	public class CSVFormat : CSVXsltReportFormat, IUsageReportFormat, ISerializable
	{
		private const string USAGEREPORT_XSLT_FILE = "UsageReportCSV";
		private const string USAGEREPORT_CSV_FILE = "Report.CSV";


		#region Public methods

		public virtual string RenderUsageReport(Stream dataSet, string path, UsageReport report)
		{
			try
			{
				// With path "out", the file is out/<DirectoryName>/Report.CSV, and only
				// "Report.CSV" is returned to the caller.
				String reportFilename = Path.Combine(Path.Combine(path, this.DirectoryName), USAGEREPORT_CSV_FILE);

				this.TransformXml(dataSet, reportFilename);

				return Path.GetFileName(reportFilename);
			}
			catch (Exception ex)
			{
				// Failures are logged on the report with only the exception message, and the
				// caller gets null instead of a file name.
				String msg = UsageReport.Resources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
				report.LogError(msg);
			}

			return null;
		}

		#endregion
			
		#region ISerializable members
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			info.SetType(typeof(SerialisationHelper));
		}

		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			public object GetRealObject(StreamingContext ctx)
			{
				return CSVFormat.Instance;
			}
		}

		#endregion
		
		#region Construction

		private CSVFormat() : base(DefaultXsltFileName) {}	
	
		// This is so that serialised versions from 5.1 still work
		private CSVFormat(SerializationInfo info, StreamingContext context) : base(DefaultXsltFileName)
		{
			// Don't need to copy anything from serialised version
			try
			{
				// The entry is read and discarded; if it is absent, the exception is ignored, so
				// either kind of payload builds the default XSLT path.
				info.GetString("XsltReportFormat+m_Template");   
			}
			catch {}
		}

		#endregion
		#region static
	
		public static CSVFormat Instance
		{
			get { return c_Instance; }
		}

		static CSVFormat c_Instance = new CSVFormat();

		private static string DefaultXsltFileName
		{
			get
			{
				string exePath = Assembly.GetExecutingAssembly().Location;
				return Path.Combine(Path.GetDirectoryName(exePath), USAGEREPORT_XSLT_FILE + "." + UsageReport.Resources.GetString("Language") + ".xslt");
			}
		}
		#endregion
	}
}
