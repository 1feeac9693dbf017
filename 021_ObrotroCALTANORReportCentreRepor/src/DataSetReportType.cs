using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Xml;
using System.Text;

using Obrotro.CMI.ReportCentre.Interface;
using ReportLog = Obrotro.CMI.ReportCentre.Interface.ReportLog;


namespace Obrotro.CMI.ReportCentre.ReportTypes.ReportLib
{
	/// <summary>
	/// An abstract class providing the basic hooks to generate XML data sets for reports.
	/// Derive from this class and implement the abstract methods to fill a dataset and report on it.
	/// </summary>
	[Serializable]
	public abstract class DataSetReportType : IReportType
	{
		/// <summary>
		/// The event handler allowing you to give feedback on the status of the generation process.
		/// </summary>
		private ReportLog.LogMessage m_Log;

		/// <summary>
		/// Output a document in the specified format.
		/// </summary>
		/// <param name="dataSet">The data set to be rendered and used to generate the document. (The data set that is produced by DataSetReportType.Generate(System.IO.Stream)).</param>
		/// <param name="path">The path and filename of the document to generate.</param>
		/// <param name="format">The desired format of the document to be returned.</param>
		/// <returns>The path of the documentation describing the document layout. Empty if none provided.</returns>
		/// <exception cref="ApplicationException">Thrown when document generation failed for some reason.</exception>
		/// <seealso cref="Obrotro.CMI.ReportCentre.Interface.IReportType.Render(System.IO.Stream, System.String, Obrotro.CMI.ReportCentre.Interface.IReportFormat)" />
		public abstract string Render(Stream dataSet, string path, IReportFormat format);

		/// <summary>
		/// An array of <see cref="Obrotro.CMI.ReportCentre.Interface.IReportFormat" /> implementations that specify
		/// the formats supported by this report type.
		/// </summary>
		public abstract IReportFormat[] Formats { get; }

		/// <summary>
		/// The default <see cref="Obrotro.CMI.ReportCentre.Interface.IReportFormat" /> this report generation.
		/// </summary>
		public abstract IReportFormat DefaultFormat { get; }

		/// <summary>
		/// Validate that the necesay components required to run the report exist.
		/// </summary>
		/// <returns>Null if everything is present, or an instance of <see cref="Obrotro.CMI.ReportCentre.Interface.ValidationError" /> describing the problem.</returns>
		public abstract ValidationError Validate();

		/// <summary>
		/// Called by Generate() to get the DataSet.
		/// </summary>
		/// <returns>DataSet object encapsulation this reports data.</returns>
		/// <seealso cref="DataSetReportType.Generate" />
		protected abstract DataSet RetrieveDataSet();

		/// <summary>
		/// Returns the Xml element that is used to start and end the Xml content created by RetrieveDataSet(). (mandatory)
		/// </summary>
		protected abstract string RootElementName{ get; }



		/// <summary>
		/// Calls RetrieveDataSet() and writes the results to the provided Stream.
		/// </summary>
		/// <param name="o">The stream that will be written to.</param>
		/// <seealso cref="Obrotro.CMI.ReportCentre.Interface.IReportType.Generate" />
		public virtual void Generate(Stream o)
		{
			//Write stuff to Xml
			try
			{
				DataSet ds = RetrieveDataSet();
				// A null data set is the report type's failure signal, and it has logged why.
				if (ds == null)
				{
					return;
				}

				// The writer comes from the virtual CreateXmlWriter, so a subclass can change
				// encoding or layout without overriding Generate.
				XmlWriter writer = CreateXmlWriter(o);

				// The XML declaration goes out first; WriteXml with WriteSchema then puts an
				// inline schema ahead of the rows, so a reader can rebuild column types from the
				// stream alone.
				writer.WriteStartDocument();

				// let the dataset do its thing...
				ds.WriteXml(writer, XmlWriteMode.WriteSchema);

				writer.WriteEndDocument();
				// Flush pushes buffered text into the caller's stream; the writer is not closed,
				// so the stream stays open and remains the caller's to close.
				writer.Flush();
			}
			catch(Exception e)
			{
				LogError(e.Message);
			}
		}

		/// <summary>
		/// Convenience method just calls render using the default format.
		/// </summary>
		/// <seealso cref="Obrotro.CMI.ReportCentre.Interface.IReportType.Render(System.IO.Stream, System.String)" />
		/// <seealso cref="DataSetReportType.Render(System.IO.Stream, System.String, Obrotro.CMI.ReportCentre.Interface.IReportFormat)" />
		public virtual string Render(Stream dataSet, string path)
		{
			// Uses whatever DefaultFormat the derived class returns; Formats is not consulted
			// here.
			return Render(dataSet, path, DefaultFormat);
		}

		/// <summary>
		/// If the plug-in supports it, a preview of the report that will be displayed 
		/// to the user to show an example of what will be included in the report.
		/// </summary>
		public virtual System.Drawing.Image Preview
		{
			get
			{
				// Please return an appropriately sized image that encapsulates this report type.
				return null;
			}
		}

		/// <summary>
		/// Event for logging
		/// </summary>
		public event ReportLog.LogMessage LogMessage
		{
			add
			{
				// Handlers are kept in the private m_Log delegate so only Log, and through it
				// LogWarning and LogError, can raise the event.
				m_Log += value;
			}
			remove
			{
				m_Log -= value;
			}
		}

		/// <summary>
		/// UTF-8 output indented by two spaces per level; override to change the XML layout of
		/// Generate without touching the data.
		/// </summary>
		protected virtual XmlWriter CreateXmlWriter(Stream output)
		{
			XmlTextWriter writer = new XmlTextWriter(output, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.Indentation=2;
			return writer;
		}

		/// <summary>
		/// Runs all attached log objects through the Log method.
		/// </summary>
		/// <param name="args"> The arguments to be passed into the Log method.</param>
		protected virtual void Log(ReportLog.LogMessageArgs args)
		{
			// if the warning event has been requested
			if (m_Log != null)
				m_Log(this, args);
		}

		/// <summary>
		/// Calls Log with a warning status message 
		/// </summary>
		/// <param name="msg">The message to be logged.</param>
		public virtual void LogWarning(string msg)
		{
			// Messages are dropped silently when no handler is attached to LogMessage.
			Log(new ReportLog.LogMessageArgs(msg, ReportLog.Status.Warning ));
		}

		/// <summary>
		/// Calls Log with an error status message
		/// </summary>
		/// <param name="msg">The message to be logged.</param>
		public virtual void LogError(string msg)
		{
			Log(new ReportLog.LogMessageArgs( msg, ReportLog.Status.Error ));
		}
	} // class DataSetReportType
	
}
