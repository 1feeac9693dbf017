/*
 * Two report formats, HTML and CSV, each a single shared instance that writes a report file by
 * running an XSLT stylesheet over the data stream. The stylesheet sits beside the executing
 * assembly and is picked by the "Language" resource string. RenderDLLOptimization builds the
 * target path, calls the inherited TransformXml and returns the bare file name; on any exception
 * it logs to the report and returns null. Serialization writes a helper type whose GetRealObject
 * returns the shared instance, so deserializing never creates a second object.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

using static global::DLLOptimization.DLLOptimization;

namespace DLLOptimization
{
	/// <summary>
	/// The report as HTML: Report.HTML in the HTML folder under the output path, from
	/// DLLOptimizationHTML.&lt;Language&gt;.xslt beside the assembly.
	/// </summary>
	[Serializable]
	[Description("HTMLFormatName", "HTMLFormatDescription")]
	public class HTMLFormat : XsltReportFormat, IDLLOptimizationFormat, ISerializable
	{
		private const string DLL_OPTIMIZATION_XSLT_FILE = "DLLOptimizationHTML";
		private const string DLL_OPTIMIZATION_HTML_FILE = "Report.HTML";

		/// <summary>
		/// The initializer calls the constructor once, so the stylesheet name and its Language
		/// lookup are fixed when the type is first initialized.
		/// </summary>
		private static HTMLFormat c_Instance = new HTMLFormat();

		private HTMLFormat() : base(DefaultXsltFileName) { }

		public static HTMLFormat Instance
		{
			get { return c_Instance; }
		}

		public override string DirectoryName
		{
			get { return "HTML"; }
		}

		/// <summary>The file name written under path, or null after the error is logged.</summary>
		public virtual string RenderDLLOptimization(Stream dataSet, string path, DLLOptimization report)
		{
			try
			{
				// For example, path "C:\out" gives "C:\out\HTML\Report.HTML".
				string reportPath = Path.Combine(Path.Combine(path, DirectoryName), DLL_OPTIMIZATION_HTML_FILE);
				TransformXml(dataSet, reportPath);
				// Only the file name, e.g. "Report.HTML", is returned, not the folder.
				return Path.GetFileName(reportPath);
			}
			catch (Exception e)
			{
				// The exception is not rethrown, so callers must treat null as failure.
				report.LogError(Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message);
			}
			return null;
		}

		// Only the helper type is written, so loading yields the shared Instance.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			info.SetType(typeof(SerialisationHelper));
		}

		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			public object GetRealObject(StreamingContext ctx)
			{
				// Every deserialized reference resolves to the same object as Instance.
				return Instance;
			}
		}

		private static string DefaultXsltFileName
		{
			get
			{
				string location = Assembly.GetExecutingAssembly().Location;
				// For example, Language "en" gives "DLLOptimizationHTML.en.xslt" in the assembly's
				// folder.
				return Path.Combine(Path.GetDirectoryName(location), DLL_OPTIMIZATION_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
			}
		}
	}

	/// <summary>
	/// The report as CSV: Report.CSV, from DLLOptimizationCSV.&lt;Language&gt;.xslt beside the
	/// assembly.
	/// </summary>
	[Serializable]
	[Description("CSVFormatName", "CSVFormatDescription")]
	public class CSVFormat : CSVXsltReportFormat, IDLLOptimizationFormat, ISerializable
	{
		private const string DLL_OPTIMIZATION_XSLT_FILE = "DLLOptimizationCSV";
		private const string DLL_OPTIMIZATION_CSV_FILE = "Report.CSV";

		private static CSVFormat c_Instance = new CSVFormat();

		private CSVFormat() : base(DefaultXsltFileName) { }

		public static CSVFormat Instance
		{
			get { return c_Instance; }
		}

		public virtual string RenderDLLOptimization(Stream dataSet, string path, DLLOptimization report)
		{
			try
			{
				// The folder name comes from the inherited DirectoryName, which this class does
				// not override.
				string reportPath = Path.Combine(Path.Combine(path, DirectoryName), DLL_OPTIMIZATION_CSV_FILE);
				TransformXml(dataSet, reportPath);
				return Path.GetFileName(reportPath);
			}
			catch (Exception e)
			{
				// As in HTMLFormat, the error is logged and null is returned.
				report.LogError(Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message);
			}
			return null;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			info.SetType(typeof(SerialisationHelper));
		}

		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			public object GetRealObject(StreamingContext ctx)
			{
				return Instance;
			}
		}

		private static string DefaultXsltFileName
		{
			get
			{
				string location = Assembly.GetExecutingAssembly().Location;
				return Path.Combine(Path.GetDirectoryName(location), DLL_OPTIMIZATION_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
			}
		}
	}
}
