using System;
using System.IO;
using System.Reflection;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace Alerts
{
	/// <summary>
	/// Same singleton serialization as HTMLFormat. The stored helper resolves back to Instance.
	/// </summary>
	[Serializable]
	[Obrotro.CMI.ReportCentre.Interface.Description("CSVFormatName", "CSVFormatDescription")]
	public class CSVFormat : CSVXsltReportFormat, IAlertsFormat, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// The stylesheet path is built from this assembly's folder and the "Language" resource,
		/// giving AlertsCSV.&lt;Language&gt;.xslt.
		/// </summary>
		private CSVFormat() : base( DefaultXsltFileName ) {}

		#region Required Methods for Interfaces

		void System.Runtime.Serialization.ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext ctx )
		{
			info.SetType( typeof ( SerialisationHelper ) );
		}

		[Serializable]
		private class SerialisationHelper : System.Runtime.Serialization.IObjectReference
		{
			public object GetRealObject( System.Runtime.Serialization.StreamingContext ctx )
			{
				return CSVFormat.Instance;
			}
		}

		#endregion

		/// <summary>
		/// Singleton instance for this class
		/// </summary>
		public static CSVFormat Instance { get { return c_Instance; } }
		private static CSVFormat c_Instance = new CSVFormat();
		/// <summary>
		/// Default name for the XSLT file to use to convert to CSV for the Report document
		/// </summary>
		private static string DefaultXsltFileName
		{
			get
			{
				string installPath = Assembly.GetExecutingAssembly().Location;
				return Path.Combine(
					Path.GetDirectoryName( installPath ),
					ALERTS_XSLT_FILE + "." + Alerts.Resources.GetString("Language") + ".xslt" );
			}
		}

		private const string ALERTS_XSLT_FILE = "AlertsCSV";
		private const string ALERTS_CSV_FILE = "Report.CSV";

		/// <summary>
		/// Takes the data output file and post-processes it. 
		/// </summary>
		/// <param name="path">working directory</param>
		/// <returns>Path to the post-processed data.files can also be written to the same directory as 'path'</returns>
		public virtual string RenderAlerts( Stream dataSet, string path, Alerts report )
		{
			try
			{
				// No charts for CSV. The stream goes to the transform as is, and the output lands
				// in the DirectoryName subfolder.
				string fileName = Path.Combine(Path.Combine(path, this.DirectoryName), ALERTS_CSV_FILE);
				this.TransformXml(dataSet, fileName);
				return Path.GetFileName( fileName );
			}
			catch ( Exception e )
			{
				// Failures are logged and null is returned, so no exception reaches the caller.
				string error = Alerts.Resources.GetString("ErrorUnexpectedError")
					+ "\n"
					+ e.Message;
				report.LogError(error);
			}
			return null;
		}

	}
}
