using System;
using System.Data;
using System.Runtime.Serialization;
using System.IO;
using System.Reflection;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application;
using static global::ApplicationAvailability.ApplicationAvailability;

namespace ApplicationAvailability
{
	/// <summary>
	/// HTML output format for the report.
	/// </summary>
	[Serializable, Description("HTMLFormatName", "HTMLFormatDescription")]
	public class HTMLFormat: XsltReportFormat, IApplicationAvailabilityFormat, ISerializable
	{
		private const string APPLICATION_AVAILABILITY_XSLT_FILE = "ApplicationAvailabilityHTML";
		private const string APPLICATION_AVAILABILITY_HTML_FILE = "Report.HTML";
		private const string APPLICATION_AVAILABILITY_GRAPH_FILE = "ApplicationAvailability.png";

		/// <summary>
		/// The constructor is private, so this is the only instance. Building it reads the Language
		/// resource to find the stylesheet.
		/// </summary>
		private static HTMLFormat c_Instance = new HTMLFormat();

		/// <summary>
		/// The directory name where the report will be put
		/// </summary>
		public override string DirectoryName { get  { return "HTML"; }}

		/// <summary>
		/// The stylesheet sits next to the assembly and depends on the language, e.g. Language "en"
		/// gives ApplicationAvailabilityHTML.en.xslt.
		/// </summary>
		private HTMLFormat() : base(DefaultXsltFileName)  {}

		/// <summary>
		/// Transform the given stream to the report HTML
		/// </summary>
		/// <param name="dataSet">Stream containing the report data</param>
		/// <param name="path">Path where to put the report</param>
		/// <returns>File name of the report</returns>
		public virtual string RenderApplicationAvailability(Stream dataSet, string path, ApplicationAvailability report)
		{
			try
			{
				// Construct the graph
				long pos = dataSet.Position;
				// A chart failure is logged only as a warning, so Report.HTML is still written
				// without the image.
				try
				{
					Graph g = new Graph();
					// The chart is written into the same HTML subdirectory as the report.
					string draw_to = Path.Combine(Path.Combine(path, DirectoryName), APPLICATION_AVAILABILITY_GRAPH_FILE);
					// Generate reads from the stream. The position saved above lets the transform
					// read the same data again from the start.
					g.Generate(dataSet, draw_to);
				}
				catch (Exception ge)
				{
					string msg = Resources.GetString("ErrorGeneratingChart") + "\n" + ge.Message;
					report.LogWarning(msg);
				}

				// Do the general HTML
				dataSet.Seek(pos, SeekOrigin.Begin);
                string fileName = Path.Combine(Path.Combine(path, DirectoryName), APPLICATION_AVAILABILITY_HTML_FILE);
                TransformXml(dataSet, fileName);

				// Only the file name is returned, not the full path. Null means failure, and an
				// error has already been logged.
				return Path.GetFileName(fileName);
			}
			catch (Exception e)
			{
				string msg = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
				report.LogError(msg);
			}

			return null;
		}

		/// <summary>
		/// <see cref="ISerializable"/>
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			// Only the helper type is written, with no state. Deserialising therefore resolves to
			// the existing singleton through GetRealObject instead of creating a second instance.
			info.SetType(typeof(SerialisationHelper));
		}

		/// <summary>
		/// Path to the default .xslt file
		/// </summary>
		private static string DefaultXsltFileName
		{
			get	
			{
				string path = Assembly.GetExecutingAssembly().Location;
				return Path.Combine(Path.GetDirectoryName(path), APPLICATION_AVAILABILITY_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
			}
		}

		/// <summary>
		/// The singleton HTMLFormat class
		/// </summary>
		public static HTMLFormat Instance
		{
			get { return c_Instance; }
		}

		/// <summary>
		/// Object was serialised. When deserialised we need to recreate the singleton.
		/// </summary>
		[Serializable]
		private class SerialisationHelper: IObjectReference
		{
			/// <summary>
			/// <see cref="IObjectReference.GetRealObject"/>
			/// </summary>
			public object GetRealObject(StreamingContext ctx)
			{
				return Instance;
			}
		}
	}

	/// <summary>
	/// CSV output format for the report.
	/// </summary>
	[Serializable, Description("CSVFormatName", "CSVFormatDescription")]
	public class CSVFormat: CSVXsltReportFormat, IApplicationAvailabilityFormat, ISerializable
	{
		private const string APPLICATION_AVAILABILITY_XSLT_FILE = "ApplicationAvailabilityCSV";
		private const string APPLICATION_AVAILABILITY_CSV_FILE = "Report.CSV";

		private static CSVFormat c_Instance = new CSVFormat();

		/// <summary>
		/// The stylesheet is ApplicationAvailabilityCSV.&lt;Language&gt;.xslt beside the assembly.
		/// Building the instance reads the Language resource.
		/// </summary>
		private CSVFormat() : base(DefaultXsltFileName)  {}

		/// <summary>
		/// Transform the given stream to the report CSV
		/// </summary>
		/// <param name="dataSet">Stream containing the report data</param>
		/// <param name="path">Path where to put the report</param>
		/// <returns>File name of the report</returns>
		public virtual string RenderApplicationAvailability(Stream dataSet, string path, ApplicationAvailability report)
		{
			try
			{
				string fileName = Path.Combine(Path.Combine(path, DirectoryName), APPLICATION_AVAILABILITY_CSV_FILE);
				// There is no chart here, so the stream is read once from its current position.
				TransformXml(dataSet, fileName);
				return Path.GetFileName(fileName);
			}
			catch (Exception e)
			{
				string msg = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
				report.LogError(msg);
			}

			return null;
		}

		/// <summary>
		/// <see cref="ISerializable"/>
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			// As in HTMLFormat, deserialising yields Instance rather than a copy.
			info.SetType(typeof(SerialisationHelper));
		}

		/// <summary>
		/// Path to the default .xslt file
		/// </summary>
		private static string DefaultXsltFileName
		{
			get	
			{
				string path = Assembly.GetExecutingAssembly().Location;
				return Path.Combine(Path.GetDirectoryName(path), APPLICATION_AVAILABILITY_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
			}
		}

		/// <summary>
		/// The singleton CSVFormat class
		/// </summary>
		public static CSVFormat Instance
		{
			get { return c_Instance; }
		}

		/// <summary>
		/// Object was serialised. When deserialised we need to recreate the singleton.
		/// </summary>
		[Serializable]
		private class SerialisationHelper: IObjectReference
		{
			/// <summary>
			/// <see cref="IObjectReference.GetRealObject"/>
			/// </summary>
			public object GetRealObject(StreamingContext ctx)
			{
				return Instance;
			}
		}
	}
}
