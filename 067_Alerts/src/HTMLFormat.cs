using System;
using System.IO;
using System.Reflection;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCenter.ChartLibrary.Alerts;

namespace Alerts
{
	/// <summary>
	/// Serializable singleton. Serialization stores a SerialisationHelper in its place, so
	/// deserializing gives back the shared Instance and never a second copy.
	/// </summary>
	[Serializable]
	[Obrotro.CMI.ReportCentre.Interface.Description("HTMLFormatName", "HTMLFormatDescription")]
	public class HTMLFormat : Obrotro.CMI.ReportCentre.ReportTypes.ReportLib.XsltReportFormat, IAlertsFormat, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Private so that Instance is the only object. The XSLT path is fixed when the static
		/// field is initialised.
		/// </summary>
		private HTMLFormat() : base( DefaultXsltFileName ) {}

		[Serializable]
		private class SerialisationHelper : System.Runtime.Serialization.IObjectReference
		{
			public object GetRealObject( System.Runtime.Serialization.StreamingContext ctx )
			{
				// Every deserialized reference resolves to the one shared instance.
				return HTMLFormat.Instance;
			}
		}
		#region Required Methods for Interfaces

		void System.Runtime.Serialization.ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext ctx )
		{
			info.SetType( typeof ( SerialisationHelper ) );
		}

		#endregion

		/// <summary>
		/// Singleton instance for this class
		/// </summary>
		public static HTMLFormat Instance { get { return c_Instance; } }
		private static HTMLFormat c_Instance = new HTMLFormat();
		/// <summary>
		/// Default name for the XSLT file to use to convert to HTML for the Report document
		/// </summary>
		private static string DefaultXsltFileName
		{
			get
			{
				// The stylesheet sits beside this assembly and carries the "Language" resource in
				// its name, giving AlertsHTML.<Language>.xslt.
				string installPath = Assembly.GetExecutingAssembly().Location;
				return Path.Combine(
					Path.GetDirectoryName( installPath ),
					ALERTS_XSLT_FILE + "." + Alerts.Resources.GetString("Language") + ".xslt" );
			}
		}
		/// <summary>
		/// Update Directory
		/// </summary>
		public override string DirectoryName { get { return "HTML"; } }

		private const string ALERTS_XSLT_FILE = "AlertsHTML";
		private const string ALERTS_HTML_FILE = "Report.HTML";
		private const string ALERTS_GRAPH_FILE1 = "Alerts1.png";
		private const string ALERTS_GRAPH_FILE2 = "Alerts2.png";

		/// <summary>
		/// Takes the data output file and post-processes it. 
		/// </summary>
		/// <param name="path">working directory</param>
		/// <returns>Path to the post-processed data.files can also be written to the same directory as 'path'</returns>
		public virtual string RenderAlerts( Stream dataSet, string path, Alerts report )
		{
			try
			{
				long initialPos = dataSet.Position;	// as we use the same dataSet for both the Graph and the XSLT transform
				// it is important that we reset the Position to the orginal state before we exit.
				// If the chart fails, recover
				try 
				{
					// First generate the Chart
					Graph chart = new Graph();
					// The charts go into the same DirectoryName subfolder as Report.HTML, so the
					// HTML can use their bare file names.
					string chartFileName = Path.Combine(Path.Combine(path,DirectoryName), ALERTS_GRAPH_FILE1);
					chart.Generate( dataSet, chartFileName );
					// If we managed to create a chart, continue,
				}
				catch ( Exception ce )
				{
					// A chart failure only logs a warning. The HTML report is still written
					// without that image.
					string warning = Alerts.Resources.GetString("ErrorGeneratingChart")
						+ "\n"
						+ ce.Message;
					report.LogWarning(warning);
					// don't return, attempt to continue without the graph
				}

				// If the chart fails, recover
				try 
				{
					// Then generate the second Chart
					Graph2 chart = new Graph2();
					string chartFileName = Path.Combine(Path.Combine(path,DirectoryName), ALERTS_GRAPH_FILE2);
					chart.Generate( dataSet, chartFileName );
					// If we managed to create a chart, continue,
				}
				catch ( Exception ce )
				{
					string warning = Alerts.Resources.GetString("ErrorGeneratingChart")
						+ "\n"
						+ ce.Message;
					report.LogWarning(warning);
					// don't return, attempt to continue without the graph
				}

				// Reset the Position so that we pass the document to the XSLT transform in the original state
				dataSet.Seek( initialPos, SeekOrigin.Begin);

				// Then transform to the HTML report
				string fileName = Path.Combine(Path.Combine(path, DirectoryName), ALERTS_HTML_FILE);
				TransformXml(dataSet, fileName);
				// Only the file name is returned, as IAlertsFormat requires.
				return Path.GetFileName( fileName );
			}
			catch ( Exception e )
			{
				// Any other failure is logged, and null is returned instead of throwing. Callers
				// must treat null as no report.
				string error = Alerts.Resources.GetString("ErrorUnexpectedError")
					+ "\n"
					+ e.Message;
				report.LogError(error);
			}
			return null;
		}

	}
}
