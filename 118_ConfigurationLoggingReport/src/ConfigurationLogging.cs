/*
 * Defines a report type that reads configuration-log entries from a logging database and renders
 * them as HTML or CSV. The static constructor loads one string resource manager and four log
 * resource managers, then builds the formats. The user chooses the database, farm, time span,
 * logged object and user name through the argument properties, and Validate checks the database
 * parameters. The report can be serialized: GetObjectData writes the arguments and the farm's
 * schema record, and the deserializing constructor reads them back into this object and into
 * LogDBConnection. ResourceIDHandler turns numeric resource IDs from log rows into text, and
 * extractPropertyValue uses it to choose one display value per row.
 */
using System;
using System.IO;
using System.Xml.Xsl;
using System.Data;
using System.Text;
using System.Resources;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;


using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

namespace ConfigurationLoggingReport
{
	[ReportType, Description("ReportName", "ReportDescription"), Serializable()]
	public partial class ConfigurationLogging : DataSetReportType, ISerializable
	{
		LDBDatabaseConnection m_LDB;
		string m_UserName;
		Interval m_Span;

		public string m_ObjName = null;
		public string m_loName = null;
		public SchemaInfoRec m_SchemaInfo;

		ObjectSelection m_loUISel = new ObjectSelection();
		internal string m_FarmName = "FARM(placeholder)";

		public System.Collections.ArrayList m_FarmList = new System.Collections.ArrayList();
		public FarmSelection m_FarmUISel;

		const int c_CurrentVersion = 2;
		public LogObjectType m_ObjType = LogObjectType.NONE;
		/// <summary>
		/// Holds 2 for new instances; the deserializing constructor sets it to 1 first and replaces
		/// it only once the stored value has been read.
		/// </summary>
		private int m_Version = c_CurrentVersion;

		internal int[] recLimits = { 500, 100, 100 };

		const int IDS_SETMPCOLLECTIONSCHEDULESETTINGS_ADD_FMT = 700039;
		const int IDS_SETMPCOLLECTIONSCHEDULESETTINGS_MOD_FMT = 700040;
		const int IDS_SETMPCOLLECTIONSCHEDULESETTINGS_DEL_FMT = 700041;
		const int IDS_MPCOLLECTIONSCHEDULE_GRID_NEW = 700108;
		const int IDS_MPCOLLECTIONSCHEDULE_GRID_OLD = 700109;

		public bool s_DeserialziationDone = false;
		static IReportFormat[] c_AllFormats;

		internal bool persistAllProperties;
		internal bool showingAllEntries;

		internal enum LogEntryStatus
		{
			Success = 0,
			Unconfirmed = 1,
		
			Failure = 2,
		}

		internal enum LogEventType
		{
			None = 0,
			Created = 1,
			Cleared = 2
		}

		internal enum LogAdminTaskType
		{
			None = 0,
			Created = 1,
			Modified = 2,
			Removed = 3,
		}

		#region Overrides
		public override string Render(Stream dataSet, string path, IReportFormat format)
		{
			// The cast throws InvalidCastException for any format that does not implement
			// IConfigurationLoggingFormat, so every entry in c_AllFormats must implement it.
			return ((IConfigurationLoggingFormat)format).RenderConfigurationLogging(dataSet, path, this);
		}

		public override ValidationError Validate()
		{
			ValidationError valErr;
			ValidationError cannotContinueErr = null;
			LDBParams ldbParams = new LDBParams();

			// Only the database-connection category is checked. An error that cannot continue is
			// returned at once, and an error that can continue is returned at the end so the
			// caller can still go ahead.
			valErr = ((ICategoryDescriptor)ldbParams).Validate(this);
			if (valErr != null)
			{
				if (!valErr.CanContinue)
				{
					return valErr;
				}
				if (cannotContinueErr == null)
				{
					cannotContinueErr = valErr;
				}
			}

			return cannotContinueErr;
		}

		public override IReportFormat DefaultFormat
		{
			get { return c_AllFormats[0]; }
		}

		public override IReportFormat[] Formats
		{
			get { return c_AllFormats; }
		}

		public override void Generate(Stream o)
		{
			base.Generate(o);
		}
		#endregion

		#region Constructors and Destructors
		static ConfigurationLogging()
		{
			c_ProgramResources = new ResourceManager("ConfigurationLoggingReport.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());
			
			c_LogResources = new ResourceManager[4];
			// ResourceIDHandler.getResourceString searches these managers in index order and takes
			// the first match, so an ID found in more than one file resolves from the earliest
			// entry.
			c_LogResources[0] = new ResourceManager("ConfigurationLoggingReport.Localisation.MfLogResource", Assembly.GetExecutingAssembly());
			c_LogResources[1] = new ResourceManager("ConfigurationLoggingReport.Localisation.SMALogResource", Assembly.GetExecutingAssembly());
			c_LogResources[2] = new ResourceManager("ConfigurationLoggingReport.Localisation.RMLogResource", Assembly.GetExecutingAssembly());
			c_LogResources[3] = new ResourceManager("ConfigurationLoggingReport.Localisation.IMLogResource", Assembly.GetExecutingAssembly());
			// The formats read the strings while they are built.
			c_AllFormats = new IReportFormat[] { HTMLFormat.Instance, CSVFormat.Instance };

		}

		#region LogObjectType
		[Serializable]
		[TypeConverter(  "Obrotro.CMI.ReportCentre.Interface.GlobalisedEnumConverter, RCInterfaceV1" )]
		public enum LogObjectType
		{
			/// <summary>
			/// The numbers skip 3 and 7, so casting either value to this enum gives a value with no
			/// declared name and no description.
			/// </summary>
			[Description("NONEENUM")] NONE = -1,
			[Description("APPENUM")] APPLICATION = 0,
			[Description("AIEENUM")] AIE = 1,
			[Description("AIEAPPENUM")] AIEAPPLICATION = 2,
			[Description("FARMENUM")] FARM = 4,
			[Description("FILEASSOCENUM")] FILEASSOCIATION = 5,
			[Description("FOLDERENUM")] FOLDER = 6,
			[Description("PRINTERENUM")] PRINTER = 8,
			[Description("SERVERENUM")] SERVER = 9,
			[Description("SERVERGROUPENUM")] SERVERGROUP = 10,
			[Description("USERENUM")] USER = 11,
			[Description("POLICYENUM")] POLICY = 12,
			[Description("MONPROFENUM")] MONITORINGPROFILE = 13,
			[Description("LOADMGRENUM")] LOADMANAGER = 14,
			[Description("FARMRANGEENUM")] VIPFARMRANGE = 15,
			[Description("SERVERRANGEENUM")] VIPSERVERRANGE = 16,
			[Description("PRINTERDRIVERENUM")] PRINTERDRIVER = 17,
			[Description("DATABASEENUM")] DATABASE = 18,
			[Description("ZONEENUM")] ZONE = 19,
			[Description("REBOOTENUM")] REBOOT = 20
		}


		#endregion

		public ConfigurationLogging(){}
		#endregion

		#region ISerializable Members
		public ConfigurationLogging(SerializationInfo info, StreamingContext context)
		{ 
			// If any read below throws, the exception is logged and swallowed, so the object keeps
			// 1 here and any fields not yet read. The deserialization flag is already set by then.
			m_Version = 1;
			s_DeserialziationDone = true;

			try 
			{
				m_LDB = (LDBDatabaseConnection)info.GetValue("m_LDB", typeof(LDBDatabaseConnection));
				m_Span = (Interval)info.GetValue("m_Span", typeof(Interval));
				this.m_loUISel = (ObjectSelection)info.GetValue("m_loUISel", typeof(ObjectSelection));
				// The type and name are copied out of the selection only here; assigning
				// LogObjSelArg later does not refresh m_ObjType or m_ObjName.
				this.m_ObjType = this.m_loUISel.m_ObjType;
				this.m_ObjName = this.m_loUISel.m_ObjName;
				// Common Properties
				m_UserName = info.GetString("m_UserName");
				// dset specific props.
				m_FarmName = info.GetString("m_FarmName");

				// Init runs before the schema fields are assigned, so the restored values are not
				// overwritten. The owner prefix is taken from "owner", and the "m_OwnerPrefix"
				// entry written by GetObjectData is not read back.
				LogDBConnection.Init();
				LogDBConnection.m_SchemaInfo.owner = info.GetString("owner");
				LogDBConnection.m_SchemaInfo.databaseType = info.GetInt32("databaseType");
				LogDBConnection.m_DatabaseType = (LogDatabaseType)LogDBConnection.m_SchemaInfo.databaseType;
				LogDBConnection.m_SchemaInfo.schemaVersion = info.GetInt32("schemaVersion");
				LogDBConnection.m_SchemaInfo.farmName = info.GetString("farmName");
				LogDBConnection.m_OwnerPrefix = LogDBConnection.m_SchemaInfo.owner;

				// The farm selection is rebuilt from the same schema values, so a later
				// GetObjectData writes them out again unchanged.
				FarmSelArg = new FarmSelection();
				FarmSelArg.m_SchemaInfoFarmSel = new SchemaInfoRec();
				FarmSelArg.m_SchemaInfoFarmSel.owner = LogDBConnection.m_SchemaInfo.owner;
				FarmSelArg.m_SchemaInfoFarmSel.databaseType = (int)LogDBConnection.m_DatabaseType;
				FarmSelArg.m_SchemaInfoFarmSel.schemaVersion = LogDBConnection.m_SchemaInfo.schemaVersion;
				FarmSelArg.m_SchemaInfoFarmSel.farmName = LogDBConnection.m_SchemaInfo.farmName;

				m_Version = info.GetInt32("m_Version");
			}
			catch (SerializationException se)
			{
				string sErrMsg = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + se.Message;
				Trace.WriteLine("Exception in RetrieveDataSet. Source='" + se.Source + "', Message = '" + se.Message+"'");
				LogError(sErrMsg);
			}
			catch (SystemException se)
			{
				string sErrMsg = ProgramResources.GetString("ErrorUnexpectedError") + "\n" + se.Message;
				Trace.WriteLine("Exception in RetrieveDataSet. Source='" + se.Source + "', Message = '" + se.Message+"'");
				LogError(sErrMsg);
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_LDB", m_LDB);
			info.AddValue("m_Span", m_Span);
			info.AddValue("m_loUISel", m_loUISel);
			info.AddValue("m_UserName", m_UserName);
			info.AddValue("m_FarmName", m_FarmName);
			
			// The schema entries come from the farm selection and not from LogDBConnection. With
			// no selection or no record, a blank SchemaInfoRec supplies default values so all four
			// keys are still written.
			SchemaInfoRec farmSchema = (FarmSelArg != null && FarmSelArg.m_SchemaInfoFarmSel != null) ? FarmSelArg.m_SchemaInfoFarmSel : new SchemaInfoRec();
			info.AddValue("owner", farmSchema.owner);
			info.AddValue("databaseType", farmSchema.databaseType);
			info.AddValue("schemaVersion", farmSchema.schemaVersion);
			info.AddValue("farmName", farmSchema.farmName);
			info.AddValue("m_OwnerPrefix", LogDBConnection.m_OwnerPrefix);
			// The current version constant is always written, whatever m_Version holds.
			info.AddValue("m_Version", c_CurrentVersion);
		}
		#endregion

		#region Report Arguments
		[ArgumentCategory(typeof(LDBConnectionPage)),ArgumentOrdinal(1),Description("LDBName", "LDBDescription")]
		public LDBDatabaseConnection LDB
		{
			get
			{
				return m_LDB;
			}
			set
			{
				m_LDB = value;
			}
		}

		[ArgumentCategory(typeof(FarmCategory)), ArgumentOrdinal(15), Description("Farm", "FarmDescription"), CustomUI(typeof(FarmListUIControl))]
		public FarmSelection FarmSelArg
		{
			get{return m_FarmUISel;}
			set{m_FarmUISel = value;}
		}

		[ArgumentCategory(typeof(ReportSelectionParams)),ArgumentOrdinal(20),Description("SpanName", "SpanDescription")]
		public Interval Span
		{
			get{ return m_Span; }
			set { m_Span = value; }
		}

		[ArgumentCategory(typeof(ReportSelectionParams)),ArgumentOrdinal(25),Description("ObjectType", "ObjectTypeDescription"), CustomUI(typeof(LogObjectUIControl))]
		public ObjectSelection LogObjSelArg
		{
			get{return m_loUISel;}
			set{m_loUISel = value;}
		}

		[ArgumentCategory(typeof(ReportSelectionParams)),ArgumentOrdinal(40),Description("UserName", "UserNDescription")]
		public string UserName
		{
			get { return m_UserName; }
			set { m_UserName = value; }
		}

		/// <summary>
		/// Looks for a public member of the enum type whose name equals the value's name and
		/// returns that member's localised description. For example, FARM matches the member FARM,
		/// whose description key is "FARMENUM". A value with no declared name, such as 3, matches
		/// nothing and returns an empty string.
		/// </summary>
		internal string GetResFromLOTEnum(LogObjectType p_LOT)
		{
			string retStr = "";
			Type enm = p_LOT.GetType();
			MemberInfo[] mi = enm.GetMembers();
			for (int i=0 ; i < mi.Length; i++)
			{
				if(p_LOT.ToString().Equals(mi[i].Name))
				{
					retStr = DescriptionAttribute.GetLocalisedName(mi[i]);
				}
			}
			return retStr;
		}

		#endregion

		protected override string RootElementName
		{
			get
			{
				return "configuration-logging-output";
			}
		}

		#region Resources
		static public ResourceManager ProgramResources
		{
			get { return c_ProgramResources; }
		}
		static public ResourceManager LogResources
		{
			// Only the first log resource manager is exposed here; lookups across all four go
			// through ResourceIDHandler.
			get { return c_LogResources[0]; }
		}

		internal static System.Resources.ResourceManager c_ProgramResources;
		internal static System.Resources.ResourceManager[] c_LogResources;	//multiple resource DLLs - MF, SMA, RM, IM
		#endregion

		#region helper
		/// <summary>
		/// Builds one display string from a log row. Each later non-null column overwrites the
		/// earlier result, so the order of precedence from lowest to highest is ValStr, ValResId,
		/// ValDateTime, ValDouble, ValInteger, ValBoolean. For example, ValStr "abc" with
		/// ValInteger 5 gives "5".
		/// </summary>
		internal string extractPropertyValue(DataRow p_r)
		{
			ResourceIDHandler rh= new ResourceIDHandler();

			string propVal="";
			string tmpStr = "";
			string strVal = p_r["ValStr"].ToString();
			if(strVal.Length != 0)
			{
				tmpStr = strVal;
			}
			else
			{
				// An empty string column becomes a single space rather than an empty value.
				tmpStr = " ";
			}
			propVal = tmpStr;
			if(p_r["ValResId"] != System.DBNull.Value)
			{
				string strResId = p_r["ValResId"].ToString();
				// This ID is returned as it is, skipping the resource lookup and every typed
				// column that follows.
				if(strResId.Equals("5002"))
				{
					return strResId;
				}
				// Int32.Parse throws on text that is not an integer; the parsed value is widened
				// to long for the lookup.
				propVal = rh.getPropertyName(Int32.Parse(strResId));
				// A null result, meaning no resource matched or the lookup failed, falls back to
				// the numeric ID as text.
				if(propVal == null)
				{
					//	get whatever we can get 
					propVal = strResId;
				}
			}
			if(p_r["ValDateTime"] != System.DBNull.Value)
			{
				// The stored time is parsed as UTC, which Parse converts to local time; it is then
				// formatted in the current culture.
				propVal = DateTime.Parse(p_r["ValDateTime"].ToString(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal).ToString();
			}
			if(p_r["ValDouble"] != System.DBNull.Value)
			{
				propVal = Double.Parse(p_r["ValDouble"].ToString()).ToString();
			}
			if(p_r["ValInteger"] != System.DBNull.Value)
			{
				propVal = Int32.Parse(p_r["ValInteger"].ToString()).ToString();
			}
			if(p_r["ValBoolean"] != System.DBNull.Value)
			{
				propVal = Boolean.Parse(p_r["ValBoolean"].ToString()).ToString();
			}
			return propVal;
		}
		#endregion
	}

	#region Classes

	#region ResourceIDHandler
	internal class ResourceIDHandler
	{
		public string txtObjectType;
		public string txtObjectName;
		internal string getPropertyName(long propResId)
		{
			return getResourceString(propResId);
		}
		internal string getFormatResString(long fmtResId)
		{
			return getResourceString(fmtResId);
		}
		internal string getValueResString(long valResId)
		{
			return getResourceString(valResId);
		}
		/// <summary>
		/// Tries each log resource manager in order until one returns a string. It then replaces %T
		/// and %N with txtObjectType and txtObjectName, so those fields must be set before the call
		/// for the text to be filled in. Any exception is traced with the manager index and the ID,
		/// and null is returned.
		/// </summary>
		internal string getResourceString(long someID)
		{
			string resString = null;
			string resLongToString = null;
			int index = 0;
			try 
			{
				resLongToString = someID.ToString();
				for(index=0; (index<ConfigurationLogging.c_LogResources.Length) && (resString==null); ++index)
				{
					resString = ConfigurationLogging.c_LogResources[index].GetString(resLongToString);
				}
				if(resString != null)
				{
					if(resString.Contains("%T"))
					{
						resString = resString.Replace("%T",txtObjectType);
					}
					if(resString.Contains("%N"))
					{
						resString = resString.Replace("%N",txtObjectName);
					}
				}
			} 
			catch(Exception e)
			{
				Trace.WriteLine("Exception in LogResources.GetString: IDX=" + index + ", ID:'" + resLongToString + "', Source:'" + e.Source+"', Message:'" + e.Message + "'");
				return null;
			}
			return resString;
		}
	}
	#endregion

	#region ObjectSelection
	[Serializable, Description("ObjectType", "ObjectTypeDescription")]
	public class ObjectSelection
	{
		public ConfigurationLogging.LogObjectType m_ObjType = ConfigurationLogging.LogObjectType.NONE;
		public string m_ObjName = "";
		public string m_ObjTypeDesc = "";
		public int m_ObjIndex = -1;

		public ConfigurationLogging.LogObjectType ObjTypArg
		{
			get { return m_ObjType; }
			set{m_ObjType = value;}
		}
		public string ObjName
		{
			get { return m_ObjName; }
			set { m_ObjName = value; }
		}
		/// <summary>
		/// Shows the type description, with the quoted name appended when a name is set. For
		/// example, the description "Server" with the name "S1" gives "Server, 'S1'".
		/// </summary>
		public override string ToString()
		{
			object o = Enum.ToObject(typeof(ConfigurationLogging.LogObjectType), m_ObjType);
			string enumText = o.ToString();
			string objTypeDisplay = ConfigurationLogging.ProgramResources.GetString(enumText);
			if((m_ObjName == null) || (m_ObjName.Length == 0))
			{
				// m_ObjTypeDesc is returned as set, not the resource text looked up above.
				return m_ObjTypeDesc;
			}
			else
			{
					return m_ObjTypeDesc + ", '" + m_ObjName + "'";
			}
		}
		public string ObjTypeDesc
		{
			get { return m_ObjTypeDesc; }
			set{m_ObjTypeDesc = value;}
		}

		public int ObjIndex
		{
			get { return m_ObjIndex; }
			set{m_ObjIndex = value;}
		}
	}
	#endregion

	#region FarmSelection
	[Serializable, Description("FarmList", "FarmListDescription")]
	public class FarmSelection
	{
		public string m_farmName;
		public string m_schemaName;
		public SchemaInfoRec m_SchemaInfoFarmSel;

		public FarmSelection()
		{ 
			m_farmName = "";
			m_schemaName = "";
		}

		public SchemaInfoRec SchemaInfoArg
		{
			get { return m_SchemaInfoFarmSel; }
			set{m_SchemaInfoFarmSel = value;}
		}
		/// <summary>
		/// Both branches return the farm name from the schema record, so the owner does not change
		/// the text.
		/// </summary>
		public override string ToString()
		{
			string retStr = "";
			if((m_SchemaInfoFarmSel.owner == null) || (m_SchemaInfoFarmSel.owner.Length == 0))
			{
				retStr = m_SchemaInfoFarmSel.farmName;
			}
			else
			{
				retStr = m_SchemaInfoFarmSel.farmName;
			}
			return retStr;
		}
	}
	#endregion
	#endregion
}
