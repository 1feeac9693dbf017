/*
 * Renders the policy report as an HTML file by passing the report data stream through a
 * language-specific XSLT stylesheet loaded from the assembly's folder. The output is written to a
 * fixed file name inside an "HTML" subfolder of the caller's path. The class is a singleton: the
 * private constructor runs once from a static field initializer. Its serialization hook writes
 * only a helper type whose deserialization returns that same Instance, so object identity survives
 * a serialize/deserialize round trip.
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
	[Description("HTMLFormatName", "HTMLFormatDescription")]//#res
	public class HTMLFormat : XsltReportFormat, IPolicyReportFormat, ISerializable
	{
		#region Data

		private const string POLICY_REPORT_XSLT_FILE = "PolicyReportHTML";
		private const string POLICY_REPORT_HTML_FILE = "Report.HTML";

		#endregion Data

		#region Ctors

		private HTMLFormat()
			: base(DefaultXsltFileName)
		{
		}

		#endregion Ctors

		#region Properties

		// return the directory name to write stuff to 
		public override string DirectoryName
		{
			// Overrides the base folder name, so HTML output lands in an HTML subfolder of the
			// path passed to RenderPolicyReport.
			get { return "HTML"; }
		}

		//  render XmlDoc using XSLT
		// returns name of generated file
		public virtual string RenderPolicyReport(Stream dataSet, string path, PolicyReport report)
		{
			try
			{
				// With path "out" this writes out/HTML/Report.HTML and returns just "Report.HTML".
				string reportPath = Path.Combine(Path.Combine(path, DirectoryName), POLICY_REPORT_HTML_FILE);
				TransformXml(dataSet, reportPath);
				return Path.GetFileName(reportPath);
			}
			catch (Exception e)
			{
				string errFormat = Resources.GetString("ErrorUnexpectedError");//#res
				// On any exception the message is logged through the report and null is returned,
				// so callers must treat null as failure.
				report.LogError(String.Format(errFormat, e.Message));
			}
			return null;
		}

		#endregion Properties

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			// Only the helper type is recorded; no instance data is written.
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
				// Deserialization resolves to the shared singleton instead of a fresh HTMLFormat.
				return Instance;
			}

			#endregion IObjectReference Members
		}

		#endregion Serialisation

		#region Singleton

		public static HTMLFormat Instance { get { return c_Instance; } }
		private static HTMLFormat c_Instance = new HTMLFormat();

		private static string DefaultXsltFileName
		{
			get
			{
				string path = System.Reflection.Assembly.GetExecutingAssembly().Location;

				// The stylesheet name is PolicyReportHTML plus the Language resource plus .xslt,
				// resolved against the directory of the executing assembly.
				return Path.Combine(Path.GetDirectoryName(path), POLICY_REPORT_XSLT_FILE + "." + Resources.GetString("Language")/*#res*/ + ".xslt");
			}
		}

		#endregion Singleton
	}
}
