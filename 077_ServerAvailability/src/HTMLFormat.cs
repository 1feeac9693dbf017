using System;
using System.Reflection;

using System.IO;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Server;

namespace ServerAvailability
{
	/// <summary>
	/// Serve the data in the HTML format
	/// </summary>
	[Serializable]
	[DescriptionAttribute("HTMLFormatName", "HTMLFormatDescription")]
	public class HTMLFormat : XsltReportFormat, IServerAvailabilityFormat, ISerializable
	{
		#region Serialisation helper class

		/// <summary>
		/// Used to serialise HTMLFormat
		/// </summary>
		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			/// <summary>
			/// Deserialisation yields the shared singleton, so a round trip never creates a second
			/// HTMLFormat.
			/// </summary>
			public object GetRealObject(StreamingContext ctx)
			{
				return Instance;
			}
		}

		#endregion

		#region Constructor and Instance members

		/// <summary>
		/// The path to the xslt file that defines this format
		/// </summary>
		private static string DefaultXsltFileName
		{
			get
			{
				string uri = Assembly.GetExecutingAssembly().Location;
				// The stylesheet sits beside the assembly and is chosen by the resource language.
				// If Language is "en", the file is ServerAvailabilityHTML.en.xslt.
				return Path.Combine(Path.GetDirectoryName(uri), SERVER_AVAILABILITY_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
			}
		}


		/// <summary>
		/// Private constructor - singleton class.
		/// </summary>
		private HTMLFormat() : base(DefaultXsltFileName) {
		}

		/// <summary>
		/// The name of the directory the output is written to
		/// </summary>
		public override string DirectoryName {
			get {
				return "HTML";
			}
		}

		/// <summary>
		/// The instance of this type
		/// </summary>
		private static HTMLFormat c_Instance = new HTMLFormat();
		
		/// <summary>
		/// Get the instance
		/// </summary>
		public static HTMLFormat Instance {
			get {
				return c_Instance;
			}
		}
	
		#endregion
		
		#region XSlt parameter names

		/// <summary>
		/// Name of report xslt file
		/// </summary>
		private const string SERVER_AVAILABILITY_XSLT_FILE = "ServerAvailabilityHTML";

		/// <summary>
		/// Name of file to generate for detail report
		/// </summary>
		private const string SERVER_AVAILABILITY_HTML_FILE = "Report.HTML";

		/// <summary>
		/// Name of pie chart file for image format
		/// </summary>
		private const string SERVER_AVAILABILITY_GRAPH_FILE = "ServerAvailability.png";
			
		#endregion

		#region IServerAvailabilityFormat Members

		/// <summary>
		/// Transform the HTML data into HTML format and save it.
		/// Also create a pie chart for html form.
		/// </summary>
		/// <param name="path">The output path</param>
		/// <param name="dataSet">The ServerAvailability XML dataset</param>
		/// <param name="report">The report</param>
		/// <returns>The file name of the HTML</returns>
		public virtual string RenderServerAvailability(Stream dataSet, string path, ServerAvailability report) {
			
			try {

				// The chart generator reads the same stream as the transform, so the start
				// position is saved for rewinding. The stream must be seekable.
				long pos = dataSet.Position;

				// A chart failure only logs a warning, so the HTML report is still produced
				// without the image.
				try {
					Graph serverAvailabilityGraph = new Graph();
					string graphPath = Path.Combine(Path.Combine(path, DirectoryName), SERVER_AVAILABILITY_GRAPH_FILE);
					serverAvailabilityGraph.Generate(dataSet, graphPath);
				} catch(System.Exception exc) {
					string err = Resources.GetString("ErrorGeneratingChart") + "\n" + exc.Message;
					report.LogWarning(err);
				}

				// This rewind runs even when the chart failed, because Generate may have consumed
				// part of the stream.
				dataSet.Seek(pos, SeekOrigin.Begin);

				string detailPath = Path.Combine(Path.Combine(path, DirectoryName), SERVER_AVAILABILITY_HTML_FILE);	

				TransformXml(dataSet, detailPath);
			
				// Only the file name is returned. The file itself is under path\HTML.
				return Path.GetFileName(detailPath);

			} catch (System.Exception exc) {

				string err = Resources.GetString("ErrorUnexpectedError") + "\n" + exc.Message;
				report.LogWarning(err);

			}

			return null;

		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Return a helper object to represent this object during serialisation.
		/// </summary>
		/// <param name="info">The serialisation info object</param>
		/// <param name="ctx">The serialisation context object</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx) {

			// No data is stored, only the helper type, whose GetRealObject maps back to Instance.
			info.SetType(typeof(SerialisationHelper));

		}

		#endregion
	}
}
