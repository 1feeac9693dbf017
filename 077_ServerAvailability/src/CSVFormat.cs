using System;
using System.Reflection;

using System.IO;
using System.Runtime.Serialization;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ServerAvailability
{
	/// <summary>
	/// Serve the data in CSV format
	/// </summary>
	[Serializable]
	[DescriptionAttribute("CSVFormatName", "CSVFormatDescription")]
	public class CSVFormat : CSVXsltReportFormat, IServerAvailabilityFormat, ISerializable
	{
		#region Serialisation helper class

		/// <summary>
		/// Used to serialise CSVFormat
		/// </summary>
		[Serializable]
		private class SerialisationHelper : IObjectReference
		{
			/// <summary>
			/// Deserialisation yields the shared singleton, so a round trip never creates a second
			/// CSVFormat.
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
			get {
				string uri = Assembly.GetExecutingAssembly().Location;
				// The stylesheet sits beside the assembly and is chosen by the resource language,
				// for example ServerAvailabilityCSV.en.xslt.
				return Path.Combine(Path.GetDirectoryName(uri), SERVER_AVAILABILITY_XSLT_FILE + "." + Resources.GetString("Language") + ".xslt");
			}
		}


		/// <summary>
		/// Private constructor - singleton class.
		/// </summary>
		private CSVFormat() : base(DefaultXsltFileName) {
		}

		/// <summary>
		/// The instance of this type
		/// </summary>
		private static CSVFormat c_Instance = new CSVFormat();

		/// <summary>
		/// Get the instance
		/// </summary>
		public static CSVFormat Instance {
			get {
				return c_Instance;
			}
		}

		#endregion

		#region XSlt parameter names

		/// <summary>
		/// Name of report xslt file
		/// </summary>
		private const string SERVER_AVAILABILITY_XSLT_FILE = "ServerAvailabilityCSV";

		/// <summary>
		/// Name of file to generate for detal report
		/// </summary>
		private const string SERVER_AVAILABILITY_CSV_FILE = "Report.CSV";

		#endregion

		#region IServerAvailabilityFormat Members

		/// <summary>
		/// Transform the CSV data into CSV format and save it.
		/// </summary>
		/// <param name="path">The output path</param>
		/// <param name="dataSet">The ServerAvailability XML dataset</param>
		/// <param name="report">The report</param>
		/// <returns>The file name of the CSV</returns>
		public virtual string RenderServerAvailability(Stream dataSet, string path, ServerAvailability report) {

			try {

				// DirectoryName comes from the base class, since it is not overridden here. Output
				// goes to path\DirectoryName\Report.CSV.
				string csvPath = Path.Combine(Path.Combine(path, this.DirectoryName), SERVER_AVAILABILITY_CSV_FILE);
				// The stream is read from its current position, with no rewind first, so the
				// caller must supply it positioned at the data.
				this.TransformXml(dataSet, csvPath);
			
				return Path.GetFileName(csvPath);

			} 
			catch (System.Exception exc) 
			{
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

			info.SetType(typeof(SerialisationHelper));

		}

		#endregion
	}
}
