/*
 * Renders the connections report as CSV. It runs a language-specific XSLT over the report data
 * stream, writes the result into this format's directory under the output path, and returns only
 * the file name. One shared instance is created when the type is initialised. Serialisation
 * records a helper type that resolves back to that instance, so deserialising never builds a
 * second copy. Failures are logged on the report instead of being thrown.
 */
using System;
using System.Resources;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using static global::ConnectionsReport.ConnectionsReport;

namespace ConnectionsReport
{

[Serializable]
[Description("CSVFormatName", "CSVFormatDescription")]
public class CSVFormat : CSVXsltReportFormat, IConnectionsReportFormat, ISerializable
{
	private const string CONNECTIONS_REPORT_XSLT_FILE = "ConnectionsReportCSV";
	private const string CONNECTIONS_REPORT_CSV_FILE = "Report.CSV";
	
        private CSVFormat() : base(DefaultXsltFileName)
        {
	}
	
	public virtual string RenderConnectionsReport(Stream dataSet, string path, ConnectionsReport report)
	{
		try
		{
			// DirectoryName is inherited from the base class, so the output lands at
			// path/DirectoryName/Report.CSV.
			string outputFile = Path.Combine(Path.Combine(path, this.DirectoryName), CONNECTIONS_REPORT_CSV_FILE);
			
			this.TransformXml(dataSet, outputFile);
				
			return Path.GetFileName(outputFile);
		}
		catch(Exception e)
		{
			string message = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
			report.LogError(message);
		}
				
		// This is reached only after the error has been logged, so callers get either a bare file
		// name or null.
		return null;
	}
	
	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
	{
		// Only the helper type is recorded and no field data is written; the helper's
		// GetRealObject supplies the object on deserialisation.
		info.SetType(typeof(SerialisationHelper));
	}
	
	[Serializable]
	private class SerialisationHelper : IObjectReference
	{
		public Object GetRealObject(StreamingContext ctx)
		{
			return CSVFormat.Instance;
		}
	}
	
	private static string DefaultXsltFileName
	{
		get
		{
			string currentDirectory = Assembly.GetExecutingAssembly().Location;
		
			// For example, a "Language" resource of "en" gives ConnectionsReportCSV.en.xslt in the
			// executing assembly's directory.
			return Path.Combine(Path.GetDirectoryName(currentDirectory), CONNECTIONS_REPORT_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
		}
	}
	
	/// <summary>
	/// The private constructor reads DefaultXsltFileName, so the XSLT path is fixed once, when this
	/// field is initialised.
	/// </summary>
	private static CSVFormat c_Instance = new CSVFormat();
	
	public static CSVFormat Instance
	{
		get
		{
			return c_Instance;
		}
	}
}

}
