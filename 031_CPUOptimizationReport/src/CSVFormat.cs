using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace CPUOptimizationReport
{
	/// <summary>
	/// Serve the data in CSV format
	/// </summary>
	[Serializable]
	[Description("CSVFormatName", "CSVFormatDescription")]
	public class CSVFormat : CSVXsltReportFormat, ICPUOptimizationReportFormat, ISerializable
	{
		/// <summary>
		/// Deserialisation yields the shared singleton.
		/// </summary>
		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			public object GetRealObject(StreamingContext ctx)
			{
				return Instance;
			}
		}

		/// <summary>
		/// Name of report xslt file; the stylesheet sits beside the assembly and is chosen by the
		/// resource language, for example CPUOptimizationReportCSV.en.xslt.
		/// </summary>
		private const string XSLT_FILE = "CPUOptimizationReportCSV";

		/// <summary>
		/// Name of file to generate
		/// </summary>
		private const string OUTPUT_FILE = "Report.CSV";

		private static string DefaultXsltFileName
		{
			get
			{
				string uri = Assembly.GetExecutingAssembly().Location;
				return Path.Combine(Path.GetDirectoryName(uri), XSLT_FILE + "." + CPUOptimizationReport.Resources.GetString("Language") + ".xslt");
			}
		}

		private CSVFormat() : base(DefaultXsltFileName)
		{
		}

		private static CSVFormat c_Instance = new CSVFormat();

		public static CSVFormat Instance
		{
			get
			{
				return c_Instance;
			}
		}

		/// <summary>
		/// Transform the data into CSV format and save it under path\DirectoryName.
		/// </summary>
		/// <returns>The file name of the output, or null if it failed</returns>
		public virtual string RenderCPUOptimizationReport(Stream dataSet, string path, CPUOptimizationReport report)
		{
			try
			{
				string outputPath = Path.Combine(Path.Combine(path, DirectoryName), OUTPUT_FILE);
				TransformXml(dataSet, outputPath);
				return Path.GetFileName(outputPath);
			}
			catch (Exception exc)
			{
				report.LogWarning(CPUOptimizationReport.Resources.GetString("ErrorUnexpectedError") + "\n" + exc.Message);
			}
			return null;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			info.SetType(typeof(SerialisationHelper));
		}
	}
}
