using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Specialized;
using Obrotro.CMI.ReportCentre.Globalisation;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using ServerSnapshot.UI;

namespace ServerSnapshot
{
    /// <summary>
    /// Report type for one server at one point in time. ISerializable is implemented by hand, so
    /// every field that must survive a save needs a matching entry in GetObjectData and in the
    /// serialization constructor.
    /// </summary>
    [
    Serializable ,
    ReportType(),
    Obrotro.CMI.ReportCentre.Interface.Description("ReportName", "ReportDescription"),
    ]
	
    public class ServerSnapshot : DataSetReportType, ISerializable
    {

        /// <summary>
        /// Constructor - must have one with no sideffects for it to be valid report type.
        /// Clone() internally uses this to create a pristine object.
        /// </summary>
        public ServerSnapshot() 
        {
            // A ValueGMT of DateTime.MinValue means "now". The converter shows it as the floating
            // text, and RetrieveDataSet resolves it to the current time on each run.
            m_SnapshotTime = new LocalisedDateTime();
            m_SnapshotTime.ValueGMT = DateTime.MinValue;
        }

        public static ResourceManager Resources
        {
            get { return c_Resources; }
        }

        #region Overrides of RenderReportType

        /// <summary>
        /// The format must implement IServerSnapshotFormat or the cast throws InvalidCastException.
        /// HTMLFormat and CSVFormat are the only entries in c_AllFormats.
        /// </summary>
        public override string Render(System.IO.Stream dataSet, string path, IReportFormat format)
        {
            return ((IServerSnapshotFormat)format).RenderServerSnapshot(dataSet,path,this);
        }

        #endregion

        #region Overrides of ReportType
        /// <summary>
        /// Checks on the server and the time are made by the ServerParams and ReportSelectionParams
        /// categories, not here.
        /// </summary>
        public override ValidationError Validate()
        {
            return null;
        }

        #endregion

        #region Overrides of RenderDataSetReportType

        /// <summary>
        /// Index 0 is HTMLFormat, so reordering c_AllFormats changes the default format.
        /// </summary>
        public override IReportFormat DefaultFormat { get { return c_AllFormats[0]; } }
        public override IReportFormat[] Formats { get { return c_AllFormats; } }

        #endregion

        #region Overrides of DataSetReportType

        /// <summary>
        /// Any exception is logged with the localised prefix, and null is returned instead of a
        /// partial DataSet.
        /// </summary>
        protected override DataSet RetrieveDataSet()
        {
            try
            {
                DataSet dataSet = new DataSet(RootElementName);
                // Captured before collection starts, so "generated-at" marks when the run began,
                // in this machine's local time.
                DateTime beforeQueryTime = DateTime.Now;
                DateTime gmtSnapshotTime = m_SnapshotTime.ValueGMT;
                // A stored time is resolved afresh on every run, while MinValue always tracks the
                // clock, 20 seconds behind current UTC.
                if (gmtSnapshotTime == DateTime.MinValue)
                {
                    //set it to slightly more recent than now
                    gmtSnapshotTime = DateTime.UtcNow - new TimeSpan(0 /*d*/, 0 /*h*/, 0 /*m*/, 20 /*s*/);
                }
                else
                {
                    // the user entered time will be interpreted as local time at the server     
                    gmtSnapshotTime += AmbiguousUtcCorrection(m_SnapshotTime);
                }

                // With no remote time zone the offset stays zero, and the displayed snapshot time
                // is the GMT value.
                TimeSpan remoteOffset = new TimeSpan(0);
                DateTime booleanTime=gmtSnapshotTime;
                if (m_RemoteTZ != null) 
                {
                    // obtain the localised version of the time based on the remote timezone
                    booleanTime = m_RemoteTZ.GetLocalTimeFromGMT (gmtSnapshotTime);
                    // The offset is server-local minus GMT. Rounding to whole seconds drops
                    // sub-second residue from the conversion, so 1:00:00.0004 becomes 1:00:00.
                    remoteOffset = booleanTime - gmtSnapshotTime;
                    remoteOffset = new TimeSpan(0,0,(int)Math.Round(remoteOffset.TotalSeconds));

                    //if the remote timezone is the same as the locale's timezone, the user's entered TZ aborts the 
                    //    remote TZ settings
                    if (m_RemoteTZ == m_SnapshotTime.TimeZone)
                    {
                        // localise the data using the user's TZ, override the remote bias
                        LocalisedDateTime localTime=m_SnapshotTime.Clone() as LocalisedDateTime;
                        // Recomputes the bias for the resolved moment, so the DST state is judged
                        // at the snapshot time and an ambiguous hour follows ResolveUsingDST.
                        localTime.ValueGMT = gmtSnapshotTime;
                        remoteOffset = GetDisplayBias (localTime);
                    }
                    // From here the offset is GMT minus server-local: a server two hours ahead of
                    // GMT gives -2:00. CollectData and FormatGenerationTime both receive it in
                    // this sign.
                    remoteOffset = remoteOffset.Negate();
                }
                ReportData reportData = new ReportData(this);
                reportData.CollectData(dataSet, ServerName, gmtSnapshotTime, remoteOffset);

                // append a table for the parameters, using the local time (set by user or bias)
                DataTable reportParamsTable = new DataTable("report-parameters");
                reportParamsTable.Columns.Add("rpt-ver", typeof(int));
                reportParamsTable.Columns.Add("generated-at", typeof(string));
                reportParamsTable.Columns.Add("generated-by", typeof(string));
                reportParamsTable.Columns.Add("server-name", typeof(string));
                reportParamsTable.Columns.Add("snapshot-time", typeof(string));

                DataRow reportParamsRow = reportParamsTable.NewRow();
                reportParamsRow["generated-at"] = ReportParams.FormatGenerationTime(beforeQueryTime);
                reportParamsRow["generated-by"] = ReportParams.UserString();

                reportParamsRow["rpt-ver"] = c_CurrentVersion;
                reportParamsRow["server-name"] = ServerName;
                // Uses the server-local time when a remote time zone is known, otherwise GMT.
                reportParamsRow["snapshot-time"] = ReportParams.FormatGenerationTime(booleanTime, remoteOffset);

                reportParamsTable.Rows.Add(reportParamsRow);
                dataSet.Tables.Add(reportParamsTable);


                return dataSet;
            }
            catch (Exception e)
            {
                // The null return tells the caller that retrieval failed; the message carries only
                // e.Message, without the stack trace.
                string errorMessage = Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message;
                LogError(errorMessage);

                return null;
            }
        }

        /// <summary>
        /// Gets the root element name.
        /// </summary>
        protected override string RootElementName
        {
            // Root element of the XML handed to the stylesheets.
            get { return "server-snapshot-output"; }
        }

        #endregion

        static ServerSnapshot()
        {
            // initialize the properties that are constant across instances
            c_Resources = new ResourceManager("ServerSnapshot.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());
            // c_Resources is assigned first because both format constructors read
            // ServerSnapshot.Resources to build their stylesheet path.
            IReportFormat[] formats = {
                                   HTMLFormat.Instance,
                                   CSVFormat.Instance
                               };
            c_AllFormats = formats;
            
        }

        #region Public parameters --- These will be serialised

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>The server.</value>
        [
        Obrotro.CMI.ReportCentre.Interface.Description("SnapshotServerName", "SnapshotServerDescription"),
        ArgumentCategory(typeof(ServerParams)),
        ArgumentOrdinal(10),
        SelectionType("SERVER"),
        FilteredType("SERVER")
        ]
        public ObjectSingleSelection Server
        {
			// ServerParams validation reads this selection and sets RemoteTZ from its first
			// filtered entry.
			get { return m_Server; }
            set { m_Server = value; }
        }

        /// <summary>
        /// Hidden field that gets set during Category validation
        /// </summary>
        [AutoGenerateUI(false)]
        public string ServerName
        {
            // A filtered selection takes precedence. The stored name is used only when the
            // selection is empty.
            get
            {
                if (m_Server.FilteredSelection.Length > 0)
                    return m_Server.FilteredSelection[0].Name;
                else 
                    return m_ServerName;
            }
            set 
            {
                // Replacing the selection with an empty one lets the assigned name be what the
                // getter returns.
                m_ServerName = value;
                m_Server = new ObjectSingleSelection();
            }

        }


        /// <summary>
        /// Edited through TimeControl and displayed by DateAndTimeConverter, with a UTC offset
        /// suffix.
        /// </summary>
        [TypeConverter(typeof(ServerSnapshot.DateAndTimeConverter))]
        [Obrotro.CMI.ReportCentre.Interface.Description ("ReportTimeGMTName")]
        [ArgumentCategory (typeof (ReportSelectionParams))]
        [ArgumentOrdinal (20)]
        [CustomUI(typeof (TimeControl))]
        public LocalisedDateTime ReportTime
        {
            get { return m_SnapshotTime; }
            set { m_SnapshotTime = value; }
        }

        /// <summary>
        /// Read-only to callers. Entries are changed through the collection itself.
        /// </summary>
        [AutoGenerateUI(false)]
        public ContextCollection ReportTimeContext
        {
            get { return m_Context; }
        }

        /// <summary>
        /// Null until ServerParams validation succeeds; while null, RetrieveDataSet applies no
        /// time-zone conversion.
        /// </summary>
        [AutoGenerateUI(false)]
        public TimeZoneInformation RemoteTZ
        {
            get { return m_RemoteTZ; }
            set { m_RemoteTZ = value; }
        }

        #endregion

        #region helpers
        /// <summary>
        /// Converter for freely displaying edits of time in local timezone format
        /// </summary>
        private class DateAndTimeConverter : TypeConverter
        {
            /// <summary>
            /// Stays null if the resources cannot be loaded; the "Now" text then matches nothing
            /// and is parsed as a date.
            /// </summary>
            private static string c_FloatingTimeText;

            /// <summary>
            ///  If the target type is a string, allow it
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Check if converting from a string
                if (sourceType == typeof(string))
                    return true;
                
                // Call the base class
                return base.CanConvertFrom(context, sourceType);
            }


            /// <summary>
            ///  Convert the string to a DateTime
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // Returns a plain DateTime, not a LocalisedDateTime. The floating text maps to
                // MinValue, and other text goes through DateTime.Parse, which throws
                // FormatException on unparseable input.
                if (value is string)
                {
					//if it's "Now", return resolved
					if (value.Equals(c_FloatingTimeText))
					    return DateTime.MinValue;

                    return DateTime.Parse((value as string), culture);
                }
                
                return base.ConvertFrom(context, culture, value);
            }


            /// <summary>
            ///  Convert the localised time into a string
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType.Equals(typeof(string)) && value is LocalisedDateTime)
                {
                    LocalisedDateTime time = (LocalisedDateTime)value;
                    DateTime gmtTime = time.ValueGMT;
                    if (gmtTime.CompareTo(DateTime.MinValue) == 0)
                        return c_FloatingTimeText;

                    DateTime dt = time.Value;
                    string str = dt.ToString( culture);
                    TimeSpan bias = ServerSnapshot.GetDisplayBias(time);
                    // Appends the UTC offset as sign, hours, separator and two-digit minutes. A
                    // bias of 5:30 gives "+5:30" and a zero bias gives "+0:00". Negative hours
                    // carry their own minus sign.
                    string os = string.Format("{0} {1}{2}{4}{3:D2}", str, (bias >= TimeSpan.Zero) ? "+" : "", bias.Hours, bias.Minutes, System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator);
                    return os;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            ///  Can convert to a DateTime instance
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(DateTime))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            static DateAndTimeConverter()
            {
                // initialize the properties that are constant across instances

                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                string resourceBaseString = thisAssembly.GetName().Name + ".Localisation.LocalisedStrings";
                ResourceManager resources = null;

                try { resources = new ResourceManager(resourceBaseString, thisAssembly); }
                catch (MissingManifestResourceException) 
                {
                    return;
                }

                c_FloatingTimeText = GetString(resources, "FloatingTimeText");
            }

            /// <summary>
            /// Returns null when the resource is missing, so callers must handle a null phrase.
            /// </summary>
            static string GetString(ResourceManager mgr, string id)
            {
                // Get the phrase
                try 
                {
                    string phrase = mgr.GetString(id);
                    return phrase;
                }
                catch (MissingManifestResourceException) 
                {
                    // The resource is missing...
                }
                return null;
            }
        }

        /// <summary>
        /// Gives the offset to add to GMT for local display. Bias, plus DaylightBias in daylight or
        /// in an ambiguous hour resolved to DST, is negated, so a Bias of 5 hours shows as -5:00.
        /// </summary>
        protected static TimeSpan GetDisplayBias (LocalisedDateTime dt)
        {
            TimeSpan bias = dt.TimeZone.Bias;
            TimeZoneInformation.DSTState dstState = dt.TimeZone.GetDSTState(dt.Value);
            if (dstState == TimeZoneInformation.DSTState.Ambiguous)
            {
                //if ambiguous, need to check whether DST was chosen
                if (dt.ResolveUsingDST)
                    bias += dt.TimeZone.DaylightBias;
            }
            else if (dstState == TimeZoneInformation.DSTState.Daylight)
            {
                bias += dt.TimeZone.DaylightBias;
            }
            bias = bias.Negate();
            return bias;
        }

        /// <summary>
        /// Zero except in an ambiguous local hour where the user chose the DST reading; there
        /// DaylightBias is added to the stored GMT value.
        /// </summary>
        protected static TimeSpan AmbiguousUtcCorrection (LocalisedDateTime dt)
        {
            TimeSpan correct = new TimeSpan (0);
            TimeZoneInformation.DSTState dstState = dt.TimeZone.GetDSTState(dt.Value);
            if ((dstState == TimeZoneInformation.DSTState.Ambiguous) && dt.ResolveUsingDST)
            {
                //if ambiguous, need to check whether DST was chosen
                correct = dt.TimeZone.DaylightBias; 
            }

            return correct;
        }

        #endregion


        #region Fields

        /// <summary>
        /// Written both as "rpt-ver" in the parameters table and as m_Version when serialising.
        /// </summary>
        private const int c_CurrentVersion = 1;
        // these are the parameters for the report
        private ObjectSingleSelection m_Server = new ObjectSingleSelection();
        private string m_ServerName;
        private LocalisedDateTime m_SnapshotTime;

        private ContextCollection m_Context = new ContextCollection();

        // member variables for serialisation support
        private int m_Version = c_CurrentVersion;

        /// <summary>
        /// Set by ServerParams.Validate, not by the user.
        /// </summary>
        private TimeZoneInformation m_RemoteTZ;

        // These are the formats this report supports. DO NOT CHANGE !!!!
        private static IReportFormat[] c_AllFormats;

        private static ResourceManager c_Resources;
        #endregion
  
        #region ISerializable implementation

        /// <summary>
        /// Create the object from serialized data.
        /// </summary>
        public ServerSnapshot(SerializationInfo info, StreamingContext context)
        {

            // Each key is read in order. A missing key raises SerializationException and leaves
            // that field and all later ones unset. m_Server and m_Context then keep their
            // initialisers, but m_SnapshotTime stays null because the parameterless constructor
            // does not run here.
            m_Version = c_CurrentVersion;

            try
            {
                m_Version = info.GetInt32("m_Version");

                m_Server = (ObjectSingleSelection)info.GetValue("m_Server", typeof(ObjectSingleSelection));
                m_ServerName = (string)info.GetValue("m_ServerName", typeof(string));

                m_SnapshotTime = (LocalisedDateTime)info.GetValue("m_SnapshotTime", typeof(LocalisedDateTime));

                m_Context = (ContextCollection)info.GetValue("m_Context", typeof(ContextCollection));
                m_RemoteTZ = (TimeZoneInformation)info.GetValue("m_RemoteTZ", typeof(TimeZoneInformation));
            }
            catch (SerializationException)
            {
            }

        }

        /// <summary>
        /// Serialize the report type
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes c_CurrentVersion rather than m_Version. Key names must match those read in
            // the serialization constructor.
            info.AddValue("m_Version", c_CurrentVersion);
            info.AddValue("m_Server", m_Server);
            info.AddValue("m_ServerName", m_ServerName);
            info.AddValue("m_SnapshotTime", m_SnapshotTime);
            info.AddValue("m_Context", m_Context);
            info.AddValue("m_RemoteTZ", m_RemoteTZ);
        }

        #endregion

    }


    /// <summary>
    /// Specialised collection for the context object passed to the launcher when
    /// invoked from other trees in Ops Console.
    /// Essentially the same as a StringDictionary, but with readonly support.
    /// </summary>
    [Serializable]
    public class ContextCollection : NameObjectCollectionBase
    {
        public ContextCollection()
            :
            base()
        {
        }

        /// <summary>
        /// NameObjectCollectionBase implements ISerializable, so this constructor is required to
        /// deserialise a ContextCollection.
        /// </summary>
        protected ContextCollection(SerializationInfo info, StreamingContext ctx)
            : base(info, ctx)
        {
        }

        /// <summary>
        /// Keys must be strings or the cast throws InvalidCastException. IsReadOnly is set after
        /// the copy because BaseAdd throws NotSupportedException on a read-only collection.
        /// </summary>
        public ContextCollection(IDictionary src, bool bReadOnly)
        {
            foreach (DictionaryEntry de in src)
            {
                BaseAdd((string)de.Key, de.Value);
            }

            IsReadOnly = bReadOnly;
        }


        /// <summary>
        /// The getter returns null for an unknown key. The setter adds a missing key or replaces
        /// the first match, and throws NotSupportedException when read-only.
        /// </summary>
        public object this[string key]
        {
            get { return BaseGet(key); }
            set { BaseSet(key, value); }
        }

        /// <summary>
        /// Add a new entry
        /// </summary>
        public void Add(string key, object value)
        {
            // A duplicate key adds a second entry, and lookups by key return the first one.
            BaseAdd(key, value);
        }

        /// <summary>
        /// Remove an entry
        /// </summary>
        public void Remove(string key)
        {
            // Removes every entry with this key.
            BaseRemove(key);
        }

        /// <summary>
        /// Clear the collection
        /// </summary>
        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// All the values in the collection
        /// </summary>
        public object[] Values
        {
            get { return BaseGetAllValues(); }
        }
    }
}
