/*
 * Renders the connections report as HTML in its own "HTML" directory. A sessions chart image is
 * drawn from the data stream first. The stream is then rewound, and a language-specific XSLT turns
 * the same data into Report.HTML. A chart failure is only logged as a warning, so the page is
 * still produced; any other failure is logged as an error and yields null. As with the CSV format,
 * a single shared instance is used, and deserialisation resolves back to it through a helper.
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
using Obrotro.CMI.ReportCenter.ChartLibrary.Sessions.Connected;
using static global::ConnectionsReport.ConnectionsReport;

namespace ConnectionsReport
{

[Serializable]
[Description("HTMLFormatName", "HTMLFormatDescription")]
public class HTMLFormat : XsltReportFormat, IConnectionsReportFormat, ISerializable
{
	private const string CONNECTIONS_REPORT_XSLT_FILE = "ConnectionsReportHTML";
	private const string CONNECTIONS_REPORT_HTML_FILE = "Report.HTML";
	private const string CONNECTIONS_REPORT_GRAPH_FILE = "SessionsReport.png";
	
        private HTMLFormat() : base(DefaultXsltFileName)
        {
	}
	
	public override string DirectoryName
	{
		get
		{
			return "HTML";
		}
	}
	
	public virtual string RenderConnectionsReport(Stream dataSet, string path, ConnectionsReport report)
	{
		try
		{
			// The position is saved so the rewind after the chart step can restore it; a stream
			// that cannot report its position ends up in the outer error path.
			long startPos = dataSet.Position;
			
			// Create connected sessions chart

			try
			{
				Graph graph = new Graph();
				// The chart is written as SessionsReport.png in the same directory as Report.HTML.
				string reportGraphFile = Path.Combine(Path.Combine(path, DirectoryName), CONNECTIONS_REPORT_GRAPH_FILE);
				
                                graph.Generate(dataSet, reportGraphFile);
			}
			catch (Exception ex)
			{
				string message = Resources.GetString("ErrorGeneratingChart") + "\n" + ex.Message;
				report.LogWarning(message);
			}
			
			// Without this rewind the transform would start reading wherever the chart step
			// stopped. Seeking from Begin to startPos also works when the data did not start at
			// offset zero.
			dataSet.Seek(startPos, SeekOrigin.Begin);

			string outputFile = Path.Combine(Path.Combine(path, DirectoryName), CONNECTIONS_REPORT_HTML_FILE);
			
			TransformXml(dataSet, outputFile);
				
			// Only the page's file name is returned, not the chart's.
			return Path.GetFileName(outputFile);
		}
		catch(Exception e)
		{
			string message = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
			report.LogError(message);
		}
				
		return null;
	}
	
	void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
	{
		// Only the helper type is stored, so deserialising yields the shared Instance rather than
		// a new object.
		info.SetType(typeof(SerialisationHelper));
	}
	
	[Serializable]
	private class SerialisationHelper : IObjectReference
	{
		public Object GetRealObject(StreamingContext ctx)
		{
			return HTMLFormat.Instance;
		}
	}
	
	private static string DefaultXsltFileName
	{
		get
		{
			string currentDirectory = Assembly.GetExecutingAssembly().Location;
		
			return Path.Combine(Path.GetDirectoryName(currentDirectory), CONNECTIONS_REPORT_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
		}
	}
	
	/// <summary>
	/// The private constructor resolves the XSLT path here, once.
	/// </summary>
	private static HTMLFormat c_Instance = new HTMLFormat();
	
	public static HTMLFormat Instance
	{
		get
		{
			return c_Instance;
		}
	}
}

}
