using System;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Monitoring;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Events
{
    /// <summary>
    /// Event args class for the ObjectAdded managed event.
    /// </summary>
    // ReSharper disable InconsistentNaming
    public class ObjectAddedEventArgs : EventArgs, IPropertyObject, IKeyedObjectEventArgs
    // ReSharper restore InconsistentNaming
	{
	    private readonly TypedKeyBase m_key;

		#region Constructors
		internal ObjectAddedEventArgs(TypedKeyBase key)
		{
			m_key = key;
		}

		/// <summary>
		/// Create empty ObjectAddedEventArgs instance
		/// </summary>
		protected ObjectAddedEventArgs()
		{
		}

		#endregion

		#region Public properties
		/// <summary>
		/// Type of object being added
		/// </summary>
        public virtual string Key
        {
            // Key reads the virtual TypedKey rather than the field, so a subclass that overrides
            // TypedKey changes Key as well. The protected constructor leaves the field null for
            // such subclasses.
            get { return TypedKeyBase.NullableToString(TypedKey); }
        }

        /// <summary>
        /// Type of object being added
        /// </summary>
	    public virtual TypedKeyBase TypedKey
        {
            get { return m_key; }
        }

		#endregion

		#region IPropertyObject Members

		/// <summary>
		/// These are explicit interface implementations. They are reachable only through an
		/// IPropertyObject reference, and each passes this instance and the requested name to
		/// ComInvokeHelper for late-bound access.
		/// </summary>
		string IPropertyObject.GetStringProp(string propertyName)
		{
			return ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
		}

		int IPropertyObject.GetInt32Prop(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        long IPropertyObject.GetInt64Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<long>(this, propertyName);
		}

		bool IPropertyObject.GetBoolProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
		}

		object IPropertyObject.GetVarProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		void IPropertyObject.SetVarProp(string propertyName, object value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IStringCollection IPropertyObject.GetStringCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
		}

		/// <summary>
		/// Integer collections are returned as a plain object, fetched through the same untyped
		/// path as GetVarProp.
		/// </summary>
		object IPropertyObject.GetInt32CollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		IPropertyObject IPropertyObject.GetObjectProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
		}

		void IPropertyObject.SetStringProp(string propertyName, string value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetInt32Prop(string propertyName, int value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetBoolProp(string propertyName, bool value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IPropertyObjectCollection IPropertyObject.GetObjectCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
		}

        IValueCollection IPropertyObject.GetValueCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
		}

		/// <summary>
		/// The arguments are passed through unchanged as the params array.
		/// </summary>
		object IPropertyObject.ExecMethod(string methodName, params object[] args)
		{
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
		}


		#endregion
	}

    /// <summary>
    /// Event args class for the ObjectDeleted managed event.
    /// </summary>
    public class ObjectDeletedEventArgs : EventArgs, IPropertyObject, IKeyedObjectEventArgs
	{
        private readonly TypedKeyBase m_key;

		#region Constructors

        internal ObjectDeletedEventArgs(TypedKeyBase key)
		{
            m_key = key;
		}

		/// <summary>
		/// Create empty ObjectDeletedEventArgs instance
		/// </summary>
		protected ObjectDeletedEventArgs()
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Type of object being deleted
		/// </summary>
        public virtual string Key
        {
            // Key is the string form exposed to COM, while TypedKey is hidden from COM by
            // ComVisible(false).
            get { return TypedKeyBase.NullableToString(TypedKey); }
        }

        /// <summary>
        /// Type of object being deleted
        /// </summary>
        [ComVisible(false)]
        public virtual TypedKeyBase TypedKey
        {
            get { return m_key; }
        }

		#endregion

		#region IPropertyObject Members

		string IPropertyObject.GetStringProp(string propertyName)
		{
			return ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
		}

		int IPropertyObject.GetInt32Prop(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        long IPropertyObject.GetInt64Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<long>(this, propertyName);
		}

		bool IPropertyObject.GetBoolProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
		}

		object IPropertyObject.GetVarProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		void IPropertyObject.SetVarProp(string propertyName, object value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IStringCollection IPropertyObject.GetStringCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
		}

		object IPropertyObject.GetInt32CollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		IPropertyObject IPropertyObject.GetObjectProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
		}

		void IPropertyObject.SetStringProp(string propertyName, string value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetInt32Prop(string propertyName, int value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetBoolProp(string propertyName, bool value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IPropertyObjectCollection IPropertyObject.GetObjectCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
		}

        IValueCollection IPropertyObject.GetValueCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
		}

		object IPropertyObject.ExecMethod(string methodName, params object[] args)
		{
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
		}
		#endregion
	}

    /// <summary>
    /// Event args class for the ObjectChanged managed event.
    /// </summary>
    public class ObjectChangedEventArgs : EventArgs, IPropertyObject, IKeyedObjectEventArgs
	{
        private readonly TypedKeyBase m_key;
        private string m_keyString;

		#region Constructors

        /// <summary>
        /// Without an explicit hint, every property group is reported as possibly changed.
        /// </summary>
        internal ObjectChangedEventArgs(TypedKeyBase key) :
	        this(key, (int) Flags.AllSet)
	    {
	    }

        /// <summary>
        /// The field initializer runs for every constructor. The string-key and protected
        /// constructors therefore also report AllSet, meaning no narrower hint is known.
        /// </summary>
        private int m_groupIDs = (int)Flags.AllSet;
	    internal ObjectChangedEventArgs(TypedKeyBase key, int groupIDs)
	    {
	        m_key = key;
	        m_groupIDs = groupIDs;
	    }

        internal ObjectChangedEventArgs(string keyString)
        {
            m_keyString = keyString;
        }
        
		/// <summary>
		/// Create empty ObjectChangedEventArgs instance
		/// </summary>
		protected ObjectChangedEventArgs()
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Type of object that changed
		/// </summary>
        public virtual string Key
        {
            get
            {
                // A typed key takes precedence. The string key is only used when the object was
                // built from a string, which leaves TypedKey null.
                if (TypedKey != null)
                {
                    return TypedKeyBase.NullableToString(TypedKey);
                }
                return m_keyString;
            }
        }

        /// <summary>
        /// Type of object that changed
        /// </summary>
        [ComVisible(false)]
        public virtual TypedKeyBase TypedKey
        {
            get { return m_key; }
        }

	    /// <summary>
	    /// Hint about what of the object changed, not guaranteed to be complete
	    /// </summary>
	    public virtual int PropertyGroupsHint
	    {
	        get { return m_groupIDs; }
	    }
		#endregion

		#region IPropertyObject Members

		string IPropertyObject.GetStringProp(string propertyName)
		{
			return ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
		}

		int IPropertyObject.GetInt32Prop(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        long IPropertyObject.GetInt64Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<long>(this, propertyName);
		}

		bool IPropertyObject.GetBoolProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
		}

		object IPropertyObject.GetVarProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		void IPropertyObject.SetVarProp(string propertyName, object value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IStringCollection IPropertyObject.GetStringCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
		}

		object IPropertyObject.GetInt32CollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		IPropertyObject IPropertyObject.GetObjectProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
		}

		void IPropertyObject.SetStringProp(string propertyName, string value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetInt32Prop(string propertyName, int value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetBoolProp(string propertyName, bool value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IPropertyObjectCollection IPropertyObject.GetObjectCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
		}

        IValueCollection IPropertyObject.GetValueCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
		}

		object IPropertyObject.ExecMethod(string methodName, params object[] args)
		{
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
		}
		#endregion
	}

    /// <summary>
    /// Event args class for the ObjectMoved managed event.
    /// </summary>
    // ReSharper disable InconsistentNaming
    public class ObjectMovedEventArgs : EventArgs, IPropertyObject, IKeyedObjectEventArgs
    // ReSharper restore InconsistentNaming
	{
        private readonly TypedKeyBase m_key;
        private readonly TypedKeyBase m_fromFolderKey;
        private readonly TypedKeyBase m_toFolderKey;
        
		#region Constructors


        /// <summary>
        /// This constructor leaves FromTypedKey and ToTypedKey null. Consumers of FromKey and ToKey
        /// must allow for a move without folder information.
        /// </summary>
        internal ObjectMovedEventArgs(TypedKeyBase key)
		{
		    m_key = key;
		}

        internal ObjectMovedEventArgs(TypedKeyBase key, TypedKeyBase from, TypedKeyBase to)
		{
		    m_key = key;
		    m_fromFolderKey = from;
		    m_toFolderKey = to;
		}


		/// <summary>
		/// Create empty ObjectMovedEventArgs instance
		/// </summary>
		protected ObjectMovedEventArgs()
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Type of object that was moved
		/// </summary>
        public virtual string Key
        {
            get { return TypedKeyBase.NullableToString(TypedKey); }
        }

        /// <summary>
        /// Type of object that was moved
        /// </summary>
        [ComVisible(false)]
        public virtual TypedKeyBase TypedKey
        {
            get { return m_key; }
        }

		/// <summary>
		/// Type of the folder being moved from
		/// </summary>
        public virtual string FromKey
        {
            get { return TypedKeyBase.NullableToString(FromTypedKey); }
        }

        /// <summary>
        /// Type of the folder being moved from
        /// </summary>
        [ComVisible(false)]
        public virtual TypedKeyBase FromTypedKey
        {
            get { return m_fromFolderKey; }
        }

		/// <summary>
		/// Type of the folder being moved to
		/// </summary>
        public virtual string ToKey
        {
            get { return TypedKeyBase.NullableToString(ToTypedKey); }
        }

        /// <summary>
        /// Type of the folder being moved to
        /// </summary>
        [ComVisible(false)]
        public virtual TypedKeyBase ToTypedKey
        {
            get { return m_toFolderKey; }
        }

		#endregion

		#region IPropertyObject Members

		string IPropertyObject.GetStringProp(string propertyName)
		{
			return ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
		}

		int IPropertyObject.GetInt32Prop(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<int>(this, propertyName);
        }

        long IPropertyObject.GetInt64Prop(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<long>(this, propertyName);
		}

		bool IPropertyObject.GetBoolProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
		}

		object IPropertyObject.GetVarProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		void IPropertyObject.SetVarProp(string propertyName, object value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IStringCollection IPropertyObject.GetStringCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
		}

		object IPropertyObject.GetInt32CollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
		}

		IPropertyObject IPropertyObject.GetObjectProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
		}

		void IPropertyObject.SetStringProp(string propertyName, string value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetInt32Prop(string propertyName, int value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

		void IPropertyObject.SetBoolProp(string propertyName, bool value)
		{
			ComInvokeHelper.InvokeSetProp(this, propertyName, value);
		}

        IPropertyObjectCollection IPropertyObject.GetObjectCollProp(string propertyName)
		{
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
		}

        IValueCollection IPropertyObject.GetValueCollProp(string propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
		}

		object IPropertyObject.ExecMethod(string methodName, params object[] args)
		{
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
		}
		#endregion
	}

    /// <summary>
    /// Event class for monitoring profile and profile folder change events.
    /// </summary>
    // ReSharper disable InconsistentNaming
    // Service added event, internal
    // ReSharper restore InconsistentNaming
    internal class MonProfileAndFolderChanged : ImaEvent
    {
        public enum ChangeType
        {
            Unknown = 0,
            Added = 1,
            Deleted = 2,
            Modified = 3,
            Moved = 4
        };

        private ChangeType m_changeType = ChangeType.Unknown;
        private long m_objectUid;
        // Only for 'moved' events:
        private long m_sourceUid;
        private long m_destUid;
        /// <summary>
        /// AllSet is the "no hint" value, used whenever no single group was reported.
        /// </summary>
        private int m_groupHints = (int)Flags.AllSet;

        /// <summary>
        /// The wire change codes 0 to 3 map to the enum values Added to Moved, one higher each. The
        /// enum value Unknown (0) therefore only means "not decoded". The layout is one type byte
        /// and the object uid, followed by type-specific data.
        /// </summary>
        public MonProfileAndFolderChanged(bool changedProfile, byte[] data) : base(data)
        {
            dumpBuffer();
            try
            {
                byte changeType = base.ReadByte();
                // Every change type carries the object uid directly after the type byte, so it is
                // read before the switch.
                m_objectUid = ReadUid();

                switch (changeType)
                {
                    case 0:
                        m_changeType = ChangeType.Added;
                        break;

                    case 1:
                        m_changeType = ChangeType.Deleted;
                        break;

                    case 2:
                        m_changeType = ChangeType.Modified;
                        // The group-hint byte is read only for profile modifications. Folder
                        // modifications are decoded without it.
                        if (changedProfile)
                        {
                                byte groupHints = ReadByte();
                                // Hint bytes outside 1 to 4 leave the AllSet default in place, so
                                // consumers treat every group as possibly changed.
                                switch (groupHints)
                                {
                                    case (1):
                                        m_groupHints = MonitoringProfile.GroupIds.ServerPerformanceMetrics;
                                        break;
                                    case (2):
                                        m_groupHints = MonitoringProfile.GroupIds.Basic;
                                        break;
                                    case (3):
                                        m_groupHints = MonitoringProfile.GroupIds.MetricSummarySchedule | MonitoringProfile.GroupIds.IgnoredProcesses;
                                        break;
                                    case (4):
                                        m_groupHints = MonitoringProfile.GroupIds.ServerPerformanceMetrics;
                                        break;
                                }
                        }
                        break;
                    case 3:
                        m_changeType = ChangeType.Moved;
                        // Determine uids of source and dest folders--- global, since
                        // they are not guaranteed to be in the same folder.
                        m_sourceUid = ReadUid();
                        m_destUid = ReadUid();
                        break;

                    // An unrecognised change type leaves Type as Unknown, and any bytes after the
                    // uid are ignored.
                    default:
                        // This shouldn't happen
                        Tracer.Instance.TraceMsg1("Unexpected Monitoring Profile (folder) change type: " + changeType);
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                Tracer.Instance.TraceMsg1("MonProfileAndFolderChanged: Caught IndexOutOfRangeException decoding event");
            }
        }
    
        #region Exposed properties

        public virtual ChangeType Type      // both
        {
            get { return m_changeType; }
        }

        public virtual long ObjectUid      // both
        {
            get { return m_objectUid; }
        }
        public virtual long SourceUid      // 'moved' event only
        {
            get { return m_sourceUid; }
        }
        public virtual long DestinationUid  // 'moved' event only
        {
            get { return m_destUid; }
        }
        public virtual int GroupHints
        {
            get { return m_groupHints; }
        }

        #endregion
    }

    // ReSharper disable InconsistentNaming
    // Service added event, internal
    // ReSharper restore InconsistentNaming
    internal class ObjectMovedImaEvent : ImaEvent
    {
        private long m_uid;
        private long m_from;
        private long m_to;

        /// <summary>
        /// The layout is three uids in a fixed order: the moved object, the source folder, then the
        /// destination folder. Any exception is swallowed, leaving unread uids at 0.
        /// </summary>
        internal ObjectMovedImaEvent(byte[] data) : base(data)
        {
            dumpBuffer();
            try
            {
                // Find the Uids of the object moved and the source and destination folder Uids.
                m_uid = ReadUid();
                m_from = ReadUid();
                m_to = ReadUid();
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceMsg1("Caught exception decoding event: " + e);
            }
        }

        internal long Uid
        {
            get { return m_uid; }
        }

        internal long FromUid
        {
            get { return m_from; }
        }

        internal long ToUid
        {
            get { return m_to; }
        }
    }

    /// <summary>
    /// Event fired when nodes have been moved from one folder to another
    /// </summary>
    // ReSharper disable InconsistentNaming
    // Service added event, internal
    // ReSharper restore InconsistentNaming
    internal class ServerFolderElementsMoved : ImaEvent
    {
        private long m_fromUID;
        private long m_toUID;
        private short m_NodesCount;
        private long[] m_NodeUIDs;

        internal ServerFolderElementsMoved(byte[] data) : base(data)
        {
            try
            {
                dumpBuffer();
                // Find the Nodes that have been moved
                m_NodesCount = base.ReadShort();

                // The layout is a short node count, that many node uids, then the source and
                // destination folder uids. The folder uids therefore can only be read after the
                // whole node list.
                m_NodeUIDs = new long[m_NodesCount];

                for (uint i = 0; i < m_NodesCount; i++)
                {
                    m_NodeUIDs[i] = ReadUid();
                }
                // Find the Uids of the source and destination folders.
                m_fromUID = ReadUid();
                m_toUID = ReadUid();
            }
            catch (IndexOutOfRangeException)
            {
                // On a truncated buffer, NodeUIDs may be allocated but only partly filled, with
                // zeros after the last uid read. The folder uids then stay 0.
                Tracer.Instance.TraceMsg1("ServerFolderElementsMoved: Caught IndexOutOfRangeException decoding event");
            }
        }

        internal long FromFolderUID
        {
            get { return m_fromUID; }
        }

        internal long ToFolderUID
        {
            get { return m_toUID; }
        }

        internal short NodesCount
        {
            get { return m_NodesCount; }
        }

        internal long[] NodeUIDs
        {
            get { return m_NodeUIDs; }
        }
    }

    /// <summary>
    /// Event class for the AlertsSnoozeDisableEvent managed event.
    /// </summary>
    // ReSharper disable InconsistentNaming
    // Service added event, internal
    // ReSharper restore InconsistentNaming
    internal class AlertsSnoozeDisableEvent : ImaEvent
    {
        private readonly bool m_disabled;
        private readonly bool m_snoozed;
        private readonly DateTime m_wakeTimeUtc;
        private readonly long m_serverUid;

        internal AlertsSnoozeDisableEvent(byte[] data) : base(data)
        {
            try
            {
                Tracer.Instance.TraceMsg9("Decoding a AlertsSnoozeDisableEvent event");
                dumpBuffer();

                // Any nonzero byte counts as true for both flags.
                m_disabled = ReadByte() != 0;
                m_snoozed = ReadByte() != 0;                
                // The long is taken as DateTime ticks (100-nanosecond units from 0001-01-01),
                // marked UTC. A value of 0 gives DateTime.MinValue. Ticks outside the DateTime
                // range raise ArgumentOutOfRangeException, which the handler below does not catch.
                m_wakeTimeUtc = new DateTime(ReadLong(), DateTimeKind.Utc);
                m_serverUid = ReadUid();
            }
            catch (IndexOutOfRangeException)
            {
                // Readonly fields not reached before the buffer ran out keep their defaults:
                // false, DateTime.MinValue and 0.
                Tracer.Instance.TraceMsg1("Caught IndexOutOfRangeException decoding event");
            }
        }

        public virtual bool Disabled
        {
            get { return m_disabled; }
        }
        
        public virtual bool Snoozed
        {
            get { return m_snoozed; }          
        }

        public virtual long ServerUid
        {
            get { return m_serverUid;  }
        }

        public virtual DateTime WakeTimeUTC
        {
            get { return m_wakeTimeUtc; }
        }
    }
    /// <summary>
    /// Event class for the ServersAssignedToProfile event.
    /// </summary>
    // ReSharper disable InconsistentNaming
    // Service added event, internal
    // ReSharper restore InconsistentNaming
    internal class ServersAssignedToProfileEvent : ImaEvent
    {
        private readonly long m_profileUid;
        private readonly long[] m_serverUids;

        internal ServersAssignedToProfileEvent(byte[] data) : base(data)
        {
            try
            {
                Tracer.Instance.TraceMsg9("Decoding a ServersAssignedToProfile event");
                dumpBuffer();

                // The layout is a long profile uid, an int server count, then that many longs.
                // These are read with ReadLong rather than ReadUid.
                m_profileUid = base.ReadLong();
                int serverUidsNum = base.ReadInt();

                m_serverUids = new long[serverUidsNum];
                for (int i = 0; i < serverUidsNum; i++)
                {
                    m_serverUids[i] = base.ReadLong();
                }
            }
            catch (IndexOutOfRangeException)
            {
                // If the buffer ends before the count, ServerUids stays null. If it ends inside
                // the list, the remaining entries are 0.
                Tracer.Instance.TraceMsg1("Caught IndexOutOfRangeException decoding event");
            }
        }

        public virtual long[] ServerUids
        {
            get { return m_serverUids; }
        }

        public virtual long ProfileUid
        {
            get { return m_profileUid; }
        }
    }
    /// <summary>
    /// The IMA event class for 'Server Added' and 'Server Deleted'.
    /// </summary>
    // ReSharper disable InconsistentNaming
    // Service added event, internal
    // ReSharper restore InconsistentNaming
    internal class ServerAddedOrDeletedImaEvent : ImaEvent
    {
        private long m_uid;
        private bool m_added;

        /// <summary>
        /// Create a new instance from data received from service.
        /// </summary>
        /// <param name="data">Data of the event</param>
        internal ServerAddedOrDeletedImaEvent(byte[] data) : base(data)
        {
            dumpBuffer();

            try
            {
                // The layout is the server uid followed by a bool. If decoding fails, Added stays
                // false, so the event reads as a deletion of uid 0.
                m_uid = ReadUid();
                m_added = ReadBool();
            }
            catch (Exception e)
            {
                Tracer.Instance.TraceMsg1("Caught exception decoding event: " + e);
            }
        }

        /// <summary>
        /// The UID of the server
        /// </summary>
        internal long Uid
        {
            get { return m_uid; }
        }

        /// <summary>
        /// true if this event represents a server being added
        /// false if it represents a server being deleted
        /// </summary>
        internal bool Added
        {
            get { return m_added; }
        }
    }

    /// <summary>
    /// The metric collection update event
    /// </summary>
    // ReSharper disable InconsistentNaming
    // Service added event, internal
    // ReSharper restore InconsistentNaming
    internal class MetricUpdateEvent : ImaEvent
    {
        /// <summary>
        /// Is this a metric update event for a SERVER or POD ?
        /// </summary>
        internal enum MetricUpdateType : byte
        {
            /// <summary>
            /// this is a SERVER metric update event
            /// </summary>
            Server = 0,
            /// <summary>
            /// this is a POD metric update event
            /// </summary>
            Application = 1,
            /// <summary>
            /// Unknown/Unspecified
            /// </summary>
            Unknown = 255
        };

        private int m_hostId;
        /// <summary>
        /// The collection is created up front, so MetricValues is never null, even when nothing was
        /// decoded.
        /// </summary>
        private MetricValueCollection m_metricValues = new MetricValueCollection();
        /// <summary>
        /// This stays Unknown when the type byte is neither 0 nor 1, and also when reading that
        /// byte fails.
        /// </summary>
        private MetricUpdateType m_updateType = MetricUpdateType.Unknown;

        internal MetricUpdateEvent(byte[] data) : base(data)
        {
            try
            {
                dumpBuffer();
                Tracer.Instance.TraceMsg9("Decoding a graph event");
                byte ut = ReadByte();
                if (ut == 0)// machine events are 0
                {
                    m_updateType = MetricUpdateType.Server;
                }
                else if (ut == 1)// pods are 1
                {
                    m_updateType = MetricUpdateType.Application;
                }
                
                Tracer.Instance.TraceMsg9("Update type = " + m_updateType);

                // Only server updates carry a payload that is decoded. Application and unknown
                // updates leave HostId at 0 and MetricValues empty.
                if ((byte)m_updateType == (byte)MetricUpdateType.Server)
                {
                    m_hostId = ReadInt();
                    int numGraphs = ReadInt();
                    Tracer.Instance.TraceMsg9(String.Format("hostID: 0x{0:x}, num graphs= {1}", m_hostId, numGraphs));
                    for (int j = 0; j < numGraphs; j++)
                    {
                        int serverSpecificGraphId = ReadInt();
                        DateTime timestamp = ReadDateTime();
                        long total = ReadLong();
                        long count = ReadLong();
                        // Each graph record is an int graph id, a DateTime, a long total, a long
                        // count and one aggregator byte. The aggregator byte is read and discarded
                        // below, and it must still be consumed, or the next record and the
                        // trailing offset are read from the wrong position.
                        double value = ConvertToDouble(count, total);
                        Tracer.Instance.TraceMsg9("Graph " + j + ": server's id: " + serverSpecificGraphId +
                                                  ", timestamp: " + timestamp + ", value = " + value);
                        // Negative values are clamped to zero because the metric value collection
                        // treats negatives as having no data.
                        if (value < 0)
                        {
                            // This is important since the spec for metric value collection
                            // specifies that negative values indicate no data.  The event
                            // can contain -ve values.
                            value = 0;
                        }
                        // Aggregator type, not used
                        ReadByte();
                        MetricValue mv = new MetricValue(timestamp, value);
                        mv.ServerSpecificGraphID = serverSpecificGraphId;
                        m_metricValues.Add(mv);
                    }

                    TimeSpan utcOffset = TimeSpan.Zero;

                    // Offset is negative of the Bias in minutes
                    try
                    {
                        // The UTC offset is a single trailing int after all graph records, sent as
                        // a bias in minutes and negated here. For example, 300 becomes an offset
                        // of -5:00 and -60 becomes +1:00.
                        int i = ReadInt();
                        utcOffset = new TimeSpan(0, -i, 0);
                    }
                    catch (Exception)
                    {
                        // This exception happens when events have done by old server that sends events
                        // without UTC offset. We can not fix these old servers anymore, so event passed until
                        // all servers are upgraded by this message.
                        Tracer.Instance.TraceMsg9("Failed to get UTC offset, assuming same timezone!");
                        // Any failure reading the trailing offset, including a buffer that ends
                        // right after the records, falls back to this machine's current offset.
                        // Values are then treated as if they came from the local time zone.
                        utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                    }

                    // Use local timezone and roll-back the difference in order to get UTC.
                    // Other option is to write DateTime.ToUniversalTime but don't like to know how slow it is.
                    foreach (MetricValue mv in m_metricValues)
                    {
                        // The offset can only be applied after every record has been read, because
                        // it follows the records in the buffer. If decoding fails before this
                        // point, values already added keep no offset.
                        mv.SetUtcOffset(utcOffset);
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception is swallowed here. Values added before a failure remain in the
                // collection, so a truncated event can yield a partial set.
                Tracer.Instance.TraceMsg5("MetricUpdateEvent: Caught exception decoding event: " + e);
            }
        }

        /// <summary>
        /// Get the updated metric values collection
        /// </summary>
        public MetricValueCollection MetricValues
        {
            get { return m_metricValues; }
        }

        /// <summary>
        /// Get the metric update host id
        /// </summary>
        public int HostId
        {
            get { return m_hostId; }
        }

        /// <summary>
        /// Get the type of metric update
        /// </summary>
        public MetricUpdateType UpdateType
        {
            get { return m_updateType; }
        }
    }
}
