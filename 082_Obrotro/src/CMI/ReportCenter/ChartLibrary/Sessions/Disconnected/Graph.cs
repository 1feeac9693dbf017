namespace Obrotro.CMI.ReportCenter.ChartLibrary.Sessions.Disconnected
{
    using System;
    using System.Data;
    using System.IO;
    using System.Xml;

    using Obrotro.CMI.ReportCenter.ChartLibrary.Localisation;

    using SolvoTro.IxsaVex.Charting;
    using SolvoTro.IxsaVex.SeriesData;


    /// <summary>
    /// Chart of disconnected sessions. The "DS_" prefix selects its localised strings.
    /// </summary>
    public class Graph : GraphBase
    {
        /// <summary>
        /// Prefix to localised strings
        /// </summary>
        private const string Prefix = "DS_";

        /// <summary>
        /// The base constructor only initialises the chart and never reads the configuration, so
        /// assigning it here is early enough.
        /// </summary>
        public Graph()
            : base(Prefix)
        {
            // Load in the configuration options.
            m_Configuration = new Configuration();
        }
        
        /****
         * This method will parse the xml and retrieve the disconnected session info.
         *
         * The returned boolean result signifies whether or not the parse was successful or not.
         *  <param>inputStream</param> stream containing the disconnected session data
         *  <param>reportStart</param> the start time for the report
         *  <param>reportEnd</param> the end time for the report
         *  <param>graphData</param> the disconnected session data to be plotted
         ****/
        protected override Boolean ParseXml( Stream inputStream,
                                             ref DateTime reportStart,
                                             ref DateTime reportEnd,
                                             ref GraphData graphData)
        {
            // Everything is done in a safe container
            try
            {
                // Reset the stream
                inputStream.Seek(0, SeekOrigin.Begin);

                // Read the data into a dataset.
                DataSet data = new DataSet();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Prohibiting DTDs and clearing the resolver stop the reader from expanding
                // entities or fetching external resources named in the input.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(inputStream, settings))
                {
                    // ReadSchema takes column types from an inline schema. The DateTime casts
                    // below depend on those types; a failed cast is caught and makes the parse
                    // return false.
                    data.ReadXml(reader,XmlReadMode.ReadSchema);
                }

                // Check to make sure the data is in the correct format.
                if( data != null &&
                    data.DataSetName.Equals("disconnected-sessions-report-output") &&
                    data.Tables.Contains("report-parameters") &&
                    data.Tables.Contains("DisconnectedSessions"))
                {
                    // Find the report parameters.
                    DataTable reportParameters = data.Tables["report-parameters"];
                    // Exactly one parameter row is required; zero rows or several rows fail the
                    // parse.
                    if( reportParameters.Rows.Count == 1 )
                    {
                        // Get the row.
                        DataRow row = reportParameters.Rows[0];

                        // Find the start and end time for the report from the report-parameters table.
                        if( reportParameters.Columns.Contains("start-time-datetime") && reportParameters.Columns.Contains("end-time-datetime") )
                        {
                            // Extract the report start and end times
                            reportStart = (DateTime)row["start-time-datetime"];
                            // A DBNull or non-DateTime value throws here, and the catch turns that
                            // into a failed parse.
                            reportEnd = (DateTime)row["end-time-datetime"];

                            // Get the data in the disconnected sessions table
                            DataTable connections = data.Tables["DisconnectedSessions"];
                            // An empty DisconnectedSessions table fails the parse, so no chart is
                            // produced without samples.
                            if( connections.Rows.Count > 0 &&
                                connections.Columns.Contains("TIMESTAMP") &&
                                connections.Columns.Contains("DISCONNECTED"))
                            {

                                // These upper-case column names differ from the Connected chart's;
                                // GraphData reads each sample from them by name.
                                graphData = new GraphData(connections, "TIMESTAMP", "DISCONNECTED");
                                return true;
                            }
                        }

                    }
                }
            }
            catch(Exception)
            {
                // Any exception is treated as a failure to parse.
            }

            // Failed to extract the info from the xml.
            return false;
        }
    }
}
