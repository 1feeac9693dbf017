/*
 * Defines a serializable report type that keeps three user arguments: a farm selection, a server
 * selection and a "hide unconfigured" flag. These are saved through ISerializable together with a
 * version number, and the constructor used for deserialization tolerates older saved profiles.
 * Validate runs three argument-category validators in turn. RetrieveDataSet checks that the
 * selections still resolve, lets GetPolicyDetails fill a DataSet, and adds a one-row
 * "report-parameters" table. Render then passes the stream on to the chosen format.
 */
using System;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Data;
using System.Resources;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace PolicyReport
{
	/// <summary>
	/// Policy Report
	/// </summary>
	[Serializable, ReportType, Description("ReportName", "ReportDescription")]
	public class PolicyReport : DataSetReportType, ISerializable
	{
        // bit me once, do not simply remove this
        private const int c_CurrentVersion = 2; 
        private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
        private ObjectSelection m_MFCOMServerSelection = new ObjectSelection();
        private bool m_hideUnconfigured = true;
        /// <summary>
        /// A new instance starts at the current version; only the deserialization constructor
        /// lowers or overwrites this.
        /// </summary>
        private int m_Version = c_CurrentVersion;

        // provide access to the resources (not necessary - just convenient)
        private static ResourceManager c_Resources =
            new ResourceManager("PolicyReport.Localisation.LocalisedStrings",
            Assembly.GetExecutingAssembly());

        // what report formats do we have
        private static IReportFormat[] c_AllFormats = 
            new IReportFormat[] { HTMLFormat.Instance, CSVFormat.Instance };
        
		public PolicyReport()
		{
			// Only the server selection's filter is set here; the farm selection keeps the
			// defaults of its own constructor.
			m_MFCOMServerSelection.FilterType = FilterType.None;
        }

        // provide resource access
        public static ResourceManager Resources
        {
            get
            {
                return c_Resources;
            }
        }

        // << Serialisation and versioning >>

        /// <summary>
        /// Class constructor.
        /// Needed to deserialise and upgrade an existing report type.
        /// </summary>
        /// <remarks>
        /// DO NOT DELETE THIS - BITTER EXPERIENCE - oh dear 
        /// </remarks>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PolicyReport(SerializationInfo info, StreamingContext context)
        {
            // See if we are an old version - new members appear as default
            m_Version = 1;
            // GetValue, GetBoolean and GetInt32 throw SerializationException when a name is
            // missing from the stream. An older profile therefore stops at its first absent
            // member: fields read before it keep their saved values, later fields keep their
            // initializer defaults, and because m_Version is read last it stays 1. Other
            // exceptions, such as a failed cast, are not caught.
            try
            {
                m_Farm = (ObjectSingleSelection)
                    info.GetValue("m_Farm", typeof(ObjectSingleSelection));
                m_MFCOMServerSelection = (ObjectSelection)
                    info.GetValue("m_MFCOMServerSelection", typeof(ObjectSelection));
                m_hideUnconfigured = info.GetBoolean("m_hideUnconfigured");
                m_Version = info.GetInt32("m_Version");
            }
            catch (SerializationException)
            {
                // do nothing if not the current version
            }
        }

        /// <summary>
        /// Implements ISerializable to serialize the Report Profile
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_Farm", m_Farm);
            info.AddValue("m_MFCOMServerSelection", m_MFCOMServerSelection);
            info.AddValue("m_hideUnconfigured", m_hideUnconfigured);
            // The constant is written rather than m_Version, so a profile loaded as version 1 is
            // saved again as version 2 with all members present.
            info.AddValue("m_Version", c_CurrentVersion);
        }

        //  << Arguments >>

        /// <summary>
        /// Gets and sets the Farm selection
        /// </summary>
        [ArgumentCategory(typeof(FarmParams)),
         ArgumentOrdinal(10),
         Description("FarmSelectionName", "FarmSelectionDescription"),
         SelectionType("FARM"), FilteredType("FARM") ]
        public ObjectSingleSelection Farm
        {
            get
            {
                return m_Farm;
            }
            set
            {
                m_Farm = value;
            }
        }

        /// <summary>
        /// Gets and sets the MFCOM servers selection.
        /// </summary>
        [ArgumentCategory(typeof(ServerParams)),
         ArgumentOrdinal(30),
         Description("MFCOMServersName", "MFCOMServersDescription"),
         SelectionType("SERVER"), SelectionType("SERVERFOLDER"), FilteredType("SERVER")]
        public ObjectSelection MFCOMServerSelection
        {
            get
            {
                return m_MFCOMServerSelection;
            }
            set
            {
                m_MFCOMServerSelection = value;
            }
        }

        /// <summary>
        /// Gets and sets the "Hide Unconfigured" flag.
        /// </summary>
        [ArgumentCategory(typeof(ReportSelectionParams)),
         ArgumentOrdinal(40),
         Description("HideUnconfigured", "HideUnconfiguredDescription")]
        public bool HideServers
        {
            get
            {
                return m_hideUnconfigured;
            }
            set
            {
                m_hideUnconfigured = value;
            }
        }

        public override string Render(System.IO.Stream dataSet, string path, IReportFormat format)
        {
            // The cast throws InvalidCastException for any format that does not implement
            // IPolicyReportFormat.
            return ((IPolicyReportFormat)format).RenderPolicyReport(dataSet, path, this);
        }

        public override ValidationError Validate()
        {

            // we will answer with the first validation error, or if there is no error, any warning
            ValidationError error;
            ValidationError errorOrWarning = null;

            // Categories are checked in a fixed order: farm, server, report selection. A result
            // with CanContinue false returns at once. A continuable result is kept only if nothing
            // was kept before. Example: if the farm check warns and the server check gives a
            // blocking error, the server error is returned. If all three only warn, the farm
            // warning wins.
            error = ((ICategoryDescriptor)new FarmParams()).Validate(this);
            if (error != null)
            {
                if (!error.CanContinue)
                    return error;
                else if (errorOrWarning == null)
                    errorOrWarning = error;
            }

            error = ((ICategoryDescriptor)new ServerParams()).Validate(this);
            if (error != null)
            {
                if (!error.CanContinue)
                    return error;
                else if (errorOrWarning == null)
                    errorOrWarning = error;
            }

            error = ((ICategoryDescriptor)new ReportSelectionParams()).Validate(this);
            if (error != null)
            {
                if (!error.CanContinue)
                    return error;
                else if (errorOrWarning == null)
                    errorOrWarning = error;
            }

            return errorOrWarning;
        }

        public override IReportFormat DefaultFormat
        {
            get
            {
                // The first array entry, HTMLFormat, is the default.
                return c_AllFormats[0];
            }
        }

        public override IReportFormat[] Formats
        {
            get
            {
                // Every caller receives the same static array instance.
                return c_AllFormats;
            }
        }

        protected override DataSet RetrieveDataSet()
       {
            try
            {
                ObjectSelection[] selList =
                new ObjectSelection[]
                    {
                        this.Farm,
                        this.MFCOMServerSelection
                   };

                // Both selections are rechecked before use; if either no longer holds, the failure
                // is logged and null is returned instead of throwing.
                if (!ReportParams.SelectionsStillValid(selList))
                {
                    LogError(Resources.GetString("ErrorInvalidSpec"));
                    return null;
                }

                // capture selections in parameters
                string farmName = Farm.FilteredSelection[0].Name;

                // Create the policy report XML
                DataSet ds = new DataSet(RootElementName);

                // populate it with the Policy Details
                new GetPolicyDetails().FillResultSet(this, ds, MFCOMServerSelection, m_hideUnconfigured);

                // start building the report parameters
                DataTable table = ds.Tables.Add("report-parameters");
                // Each column holds one value describing how and when the report was produced,
                // alongside the policy data in the same DataSet.
                table.Columns.Add("rpt-ver", typeof(int));
                table.Columns.Add("farm", typeof(string));
                table.Columns.Add("generated-at", typeof(string));
                table.Columns.Add("generated-by", typeof(string));
                DataRow row = table.NewRow();
                // This report-data version is fixed at 1 and is separate from the serialization
                // version c_CurrentVersion.
                row["rpt-ver"] = 1;
                row["farm"] = farmName;
                // The generation time uses local time, not UTC.
                row["generated-at"] = ReportParams.FormatGenerationTime(DateTime.Now);
                row["generated-by"] = ReportParams.UserString();
                table.Rows.Add(row);

                // The DataSet is named after RootElementName and holds the policy tables plus the
                // parameters table.
                return ds;
            }
            catch (Exception ex)
            {
                // Any failure in the block, including one inside GetPolicyDetails or an empty farm
                // selection, ends here. The localized text is used as a format string with the
                // exception message as its only argument, and null is returned as in the
                // invalid-selection case.
                string errorText = Resources.GetString("ErrorUnexpectedError");
                LogError( String.Format(errorText, ex.Message) );
                return null;
            }
        }

        protected override string RootElementName
        {
            get
            {
                // This name is also given to the DataSet that RetrieveDataSet creates.
                return "policy-report-output";
            }
        }

	}
}
