/*
 * Renders the policy report as a CSV file by running the report data stream through an XSLT
 * stylesheet that sits beside the executing assembly and is picked by the "Language" resource. One
 * shared instance is built by a static field initializer and reached through Instance. When
 * serialized, only a helper type is written, and deserializing that helper hands back the same
 * Instance, so no second copy appears.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

using static global::PolicyReport.PolicyReport;

namespace PolicyReport
{
	[Serializable]
	[Description("CSVFormatName", "CSVFormatDescription")]//#res
	public class CSVFormat : CSVXsltReportFormat, IPolicyReportFormat, ISerializable
	{
		#region Data

		private const string POLICY_REPORT_XSLT_FILE = "PolicyReportCSV";
		private const string POLICY_REPORT_CSV_FILE = "Report.CSV";

		#endregion Data

		#region Ctors

		private CSVFormat()
			: base(DefaultXsltFileName)
		{
		}

		#endregion Ctors

		#region Properties

		//  render XmlDoc using XSLT
		// returns name of generated file
		public virtual string RenderPolicyReport(Stream dataSet, string path, PolicyReport report)
		{
			try
			{
				// Output goes to path/DirectoryName/Report.CSV, where DirectoryName comes from the
				// base class because this class does not override it.
				string reportPath = Path.Combine(Path.Combine(path, DirectoryName), POLICY_REPORT_CSV_FILE);
				TransformXml(dataSet, reportPath);
				return Path.GetFileName(reportPath);
			}
			catch (Exception e)
			{
				// Any failure in building the path or transforming is logged on the report through
				// the ErrorUnexpectedError format string, and the caller then gets null instead of
				// a file name.
				string errFormat = Resources.GetString("ErrorUnexpectedError");//#res
				report.LogError(String.Format(errFormat, e.Message));
			}
			return null;
		}

		#endregion Properties

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			// Writes no fields, only redirects the stored type, so deserialization builds a
			// SerialisationHelper instead of this class.
			info.SetType(typeof(SerialisationHelper));
		}

		#endregion ISerializable Members

		#region Serialisation

		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			#region IObjectReference Members

			public object GetRealObject(StreamingContext ctx)
			{
				// Returning the existing singleton makes every deserialized reference resolve to
				// the shared instance.
				return Instance;
			}

			#endregion IObjectReference Members
		}

		#endregion Serialisation

		#region Singleton

		public static CSVFormat Instance { get { return c_Instance; } }
		private static CSVFormat c_Instance = new CSVFormat();

		private static string DefaultXsltFileName
		{
			get
			{
				string path = System.Reflection.Assembly.GetExecutingAssembly().Location;

				// For a Language resource value of "en", this gives PolicyReportCSV.en.xslt in the
				// assembly's own folder.
				return Path.Combine(Path.GetDirectoryName(path), POLICY_REPORT_XSLT_FILE + "." + Resources.GetString("Language")/*#res*/ + ".xslt");
			}
		}

		#endregion Singleton
	}
}
