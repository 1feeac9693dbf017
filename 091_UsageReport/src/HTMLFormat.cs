/*
 * Renders usage report data as HTML through a localised XSLT file, writing into a fixed HTML
 * subfolder. One shared instance is built by the static initialiser with the XSLT path beside the
 * executing assembly. RenderUsageReport transforms the incoming stream into Report.HTML.
 * Serialisation goes through a helper whose GetRealObject returns that shared instance.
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
	[DescriptionAttribute("HTMLFormatName", "HTMLFormatDescription")]
	public class HTMLFormat : XsltReportFormat, IUsageReportFormat, ISerializable
	{
		const string USAGEREPORT_XSLT_FILE = "UsageReportHTML";
		const string USAGEREPORT_HTML_FILE = "Report.HTML";
		#region Public properties

		public override string DirectoryName
		{
			get { return "HTML"; }
		}

		#endregion

		#region Public methods

		public virtual string RenderUsageReport(Stream dataSet, string path, UsageReport report)
		{
			try
			{
				// With path "out" this gives out/HTML/Report.HTML, and the caller receives just
				// "Report.HTML".
				String reportFilename = Path.Combine(Path.Combine(path, DirectoryName), USAGEREPORT_HTML_FILE);

				this.TransformXml(dataSet, reportFilename);

				return Path.GetFileName(reportFilename);
			}
			catch (Exception ex)
			{
				// Unlike the CSV format, the logged text uses the whole exception string,
				// including its type and stack trace.
				String msg = UsageReport.Resources.GetString("ErrorUnexpectedError") + "\n" + ex.ToString();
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
				return HTMLFormat.Instance;
			}
		}

		#endregion
		
		#region Construction

		private HTMLFormat() : base(DefaultXsltFileName) {}	
	
		// This is so that serialised versions from 5.1 still work
		private HTMLFormat(SerializationInfo info, StreamingContext context)
			: base(DefaultXsltFileName)
		{
			// Don't need to copy anything from serialised version
			try
			{
				info.GetString("XsltReportFormat+m_Template");  
			}
			catch {}
		}

		#endregion
		#region static
	
		public static HTMLFormat Instance
		{
			get { return c_Instance; }
		}

		static HTMLFormat c_Instance = new HTMLFormat();

		private static string DefaultXsltFileName
		{
			get
			{
				string exePath = Assembly.GetExecutingAssembly().Location;
				// With a Language resource of "en", this gives UsageReportHTML.en.xslt in the
				// assembly's folder.
				return Path.Combine(Path.GetDirectoryName(exePath), USAGEREPORT_XSLT_FILE + "." + UsageReport.Resources.GetString("Language") + ".xslt");
			}
		}

		#endregion
	}
}
