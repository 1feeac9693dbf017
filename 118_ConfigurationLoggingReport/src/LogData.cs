/*
 * Holds plain record types for the logging report: a serialisable schema record with property
 * accessors, and two internal field-only classes for an administrative event and a reference list
 * change. The event and reference classes both carry RefList_RecordID, RefList_ObjectType and
 * RefList_SeqID fields with the same names and types. Names stored next to _Len fields are kept as
 * plain strings.
 */
using System;


using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using Obrotro.CMI;


namespace ConfigurationLoggingReport
{
    [Serializable]
    public class SchemaInfoRec
    {
        string m_owner;
        string m_FarmName;
        int m_DatabaseType;
        int m_SchemaVersion;




        /// <summary>
        /// Starts strings empty and numbers at zero, so the getters return no null unless a null is
        /// assigned.
        /// </summary>
        public SchemaInfoRec()
        {
            m_owner = "";
            m_FarmName = "";
            m_DatabaseType = 0;
            m_SchemaVersion = 0;
        }

        public string owner
        {
            get
            {
                return m_owner;
            }
            set
            {
                m_owner = value;
            }
        }


        public string farmName
        {
            get
            {
                return m_FarmName;
            }
            set
            {
                m_FarmName = value;
            }
        }


        public int databaseType
        {
            get
            {
                return m_DatabaseType;
            }
            set
            {
                m_DatabaseType = value;
            }
        }


        public int schemaVersion
        {
            get
            {
                return m_SchemaVersion;
            }
            set
            {
                m_SchemaVersion = value;
            }
        }

        /// <summary>
        /// Adds nothing to Object.ToString, so it yields the type name rather than the field
        /// values.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }

    //support classes
    internal class AdminEventDetail
    {
        /// <summary>
        /// Fields are set directly by code in this assembly; no property or check guards their
        /// values.
        /// </summary>
        internal long LogEntry_RecordID;
        internal long SiteId;
        internal int LogEvent;
        internal DateTime Date_Time;
        internal string LogOnUserName;
        internal int Status;
        internal int Object_Type;
        internal string Object_Name;
        internal int Admin_TaskType;
        internal long Admin_Task_FormatResId;
        internal int Property_List_Len;
        /// <summary>
        /// Kept next to Property_List_Len; nothing here ties that length to this string's actual
        /// length.
        /// </summary>
        internal string Property_List;
        internal long Object_RecordId;
        internal long RefList_RecordID;
        internal int   RefList_ObjectType;
        internal int   RefList_SeqID;
    }

    /// <summary>
    /// Holds names added and removed for one reference list, each with its own length and format
    /// resource id.
    /// </summary>
    internal class ReferenceDetail 
    {
        internal long RefList_RecordID;
        internal int  RefList_ObjectType;
        internal int  NamesAdded_Len;
        internal string RefList_NamesAdded;
        internal long RefList_FormatResId_Added;
        internal int  NamesRemoved_Len;
        internal string RefList_NamesRemoved;
        internal long RefList_FormatResId_Removed;
        internal int  RefList_SeqID;
    }
}
