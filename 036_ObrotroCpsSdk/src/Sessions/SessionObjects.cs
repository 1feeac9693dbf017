using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Connections;

namespace Obrotro.CpsSdk.Sessions
{
	/// <summary>
	/// Represents the Client Cache Information for a CPS Session
	/// </summary>
	[Serializable]
	public class ClientCacheInfo : PropertyObject
	{
		/// <summary>
		/// Stays null until InitPropertyGroup receives group 16, so every property getter below
		/// needs that group to have been loaded first.
		/// </summary>
		private XmlDataObj m_obj;

		#region Constructors

		/// <summary>
		/// Protected constructor. Prevents callers from constructing this directly.
		/// </summary>
		protected internal ClientCacheInfo()
		{
		}

		/// <summary>
		/// Serialisation constructor.
		/// </summary>
		protected ClientCacheInfo(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		/// <summary>
		/// Initialises property groups
		/// </summary>
		/// <param name="groupId">Property group ID</param>
		/// <param name="obj">XmlDataObj containing property value</param>
		internal void InitPropertyGroup(int groupId, XmlDataObj obj)
		{
			// Only group 16 carries cache data; any other group ID is ignored and leaves m_obj
			// unchanged.
			switch (groupId)
			{
				case 16:
					m_obj = obj;
					break;

				default:
					break;
			}
		}

		#region Public Properties

		/// <summary>
		/// Low Bitmap Cache in (KB)
		/// </summary>
		[PropertyGroup(16)]
		public virtual int Low
		{
			get
			{
				OnPropertyAccessed("Low");
				// Cache values are read from paths under the ClientCacheInfo node of the group 16
				// data.
				return m_obj.GetIntProperty("ClientCacheInfo/Low");
			}
		}

		/// <summary>
		/// Tiny Bitmap Cache in (KB)
		/// </summary>
		[PropertyGroup(16)]
		public virtual int Tiny
		{
			get
			{
				OnPropertyAccessed("Tiny");
				return m_obj.GetIntProperty("ClientCacheInfo/Tiny");
			}
		}

		/// <summary>
		/// XMS in (KB)
		/// </summary>
		[PropertyGroup(16)]
		public virtual int Xms
		{
			get
			{
				OnPropertyAccessed("Xms");
				return m_obj.GetIntProperty("ClientCacheInfo/Xms");
			}
		}

		/// <summary>
		/// Disk cache in (KB)
		/// </summary>
		[PropertyGroup(16)]
		public virtual int Disk
		{
			get
			{
				OnPropertyAccessed("Disk");
				return m_obj.GetIntProperty("ClientCacheInfo/Disk");
			}
		}

		/// <summary>
		/// Size In (KB)
		/// </summary>
		[PropertyGroup(16)]
		public virtual int Size
		{
			get
			{
				OnPropertyAccessed("Size");
				return m_obj.GetIntProperty("ClientCacheInfo/Size");
			}
		}

		/// <summary>
		/// Minimum size of bitmap size
		/// </summary>
		[PropertyGroup(16)]
		public virtual int MinBitmapSize
		{
			get
			{
				OnPropertyAccessed("MinBitmapSize");
				return m_obj.GetIntProperty("ClientCacheInfo/MinBitmapSize");
			}
		}

		/// <summary>
		/// Cache Version
		/// </summary>
		[PropertyGroup(16)]
		public virtual int Version
		{
			get
			{
				OnPropertyAccessed("Version");
				return m_obj.GetIntProperty("ClientCacheInfo/Version");
			}
		}

		#endregion

		/// <summary>
		/// Populates the serialisation data for this object
		/// </summary>
		[ComVisible(false)]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}

	/// <summary>
	/// Represents Client Information for a CPS Session
	/// </summary>
	[Serializable]
	public class ClientInfo : PropertyObject
	{
		private XmlDataObj m_obj;
		/// <summary>
		/// Starts as an empty string, so Name returns "" rather than null until one of groups 16, 2
		/// or 4 is loaded.
		/// </summary>
		private string m_clientName = "";
		private SessionProtocolType m_protocol;
		/// <summary>
		/// Starts as an empty string, so VirtualIPAddress returns "" when group 16 has no
		/// VIPAddress column.
		/// </summary>
		private string m_vipAddress = "";

		#region Constructors

		/// <summary>
		/// Protected constructor. Prevents callers from constructing an instance of this directly.
		/// </summary>
		protected internal ClientInfo()
		{
		}

		/// <summary>
		/// Serialisation constructor.
		/// </summary>
		protected ClientInfo(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		/// <summary>
		/// Groups 16, 2 and 4 can each set the client name, and the group loaded last wins. Only
		/// group 16 sets m_obj, so the getters that read m_obj need group 16 even when Name is
		/// already filled from group 2 or 4.
		/// </summary>
		internal void InitPropertyGroup(int groupId, XmlDataObj obj)
		{
			switch (groupId)
			{
				case 16:
					
					m_obj = obj;
					// Group 16 holds the name under ClientInfo/Name, while groups 2 and 4 use a
					// flat ClientName column.
					m_clientName = obj.GetStringProperty("ClientInfo/Name");
					m_protocol = ImaUtil.ConvertToProtocol(obj.GetIntProperty("Protocol"));
					
					// VIPAddress is optional in this data. When the column is absent, the earlier
					// value is kept, which is "" unless a previous load set it.
					if (obj.IsColumnValid("VIPAddress"))
					{
						m_vipAddress = obj.GetStringProperty("VIPAddress");
					}

					
					// Runs after the fields are assigned, so the owning Session gets the same name
					// this object now returns.
					GetSession().UpdateClientName(m_clientName);
					break;

				// Group 2 carries only the name, so the protocol keeps whatever value an earlier
				// group 16 or 4 load left.
				case 2:
					m_clientName = obj.GetStringProperty("ClientName");
					GetSession().UpdateClientName(m_clientName);
					break;

				// Group 4 carries the name and protocol but no other client details.
				case 4:

					m_clientName = obj.GetStringProperty("ClientName");
					m_protocol = ImaUtil.ConvertToProtocol(obj.GetIntProperty("Protocol"));
					GetSession().UpdateClientName(m_clientName);
					break;

				default:
					break;
			}
		}

		#region Public Properties

		/// <summary>
		/// Name of the client
		/// </summary>
		[PropertyGroup(16, Default=true)]
		[PropertyGroup(2)]
		[PropertyGroup(4)]
		public virtual string Name
		{
			get
			{
				OnPropertyAccessed("Name");
				return m_clientName;
			}
		}

		/// <summary>
		/// Build number of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual string BuildNumber
		{
			get
			{
				OnPropertyAccessed("BuildNumber");
				return m_obj.GetStringProperty("ClientInfo/BuildNumber");
			}
		}

		/// <summary>
		/// Protocol type of the client
		/// </summary>
		[PropertyGroup(4)]
		[PropertyGroup(16, Default=true)]
		public virtual SessionProtocolType Protocol
		{
			get
			{
				OnPropertyAccessed("Protocol");
				return m_protocol;
			}
		}


		/// <summary>
		/// The encrypton level of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual string Encryption
		{
			get
			{
				OnPropertyAccessed("Encryption");
				return m_obj.GetStringProperty("Encryption");
			}
		}

		/// <summary>
		/// Name of the modem
		/// </summary>
		[PropertyGroup(16)]
		public virtual string ModemName
		{
			get
			{
				OnPropertyAccessed("ModemName");
				return m_obj.GetStringProperty("ModemName");
			}
		}

		/// <summary>
		/// Client Licence
		/// </summary>
		[PropertyGroup(16)]
		public virtual string License
		{
			get
			{
				OnPropertyAccessed("License");
				return m_obj.GetStringProperty("ClientLicense");
			}
		}

		/// <summary>
		/// UNC Path to the client software on the client machine
		/// </summary>
		[PropertyGroup(16)]
		public virtual string Directory
		{
			get
			{
				OnPropertyAccessed("Directory");
				return m_obj.GetStringProperty("ClientInfo/Directory");
			}
		}

		/// <summary>
		/// Product ID of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual int ProductId
		{
			get
			{
				OnPropertyAccessed("ProductId");
				return m_obj.GetIntProperty("ClientInfo/ProductID");
			}
		}

		/// <summary>
		/// ID of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual int ClientId
		{
			get
			{
				OnPropertyAccessed("ClientId");
				// The unsigned ID is cast to int. In an unchecked context, values above
				// int.MaxValue come back negative, for example 4294967295 becomes -1.
				return (int)m_obj.GetUIntProperty("ClientInfo/ClientID");
			}
		}

		/// <summary>
		/// Address of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual string Address
		{
			get
			{
				OnPropertyAccessed("Address");
				return m_obj.GetStringProperty("ClientInfo/Address");
			}
		}

		/// <summary>
		/// Colour depth of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual ColorDepths ColorDepth
		{
			get
			{
				OnPropertyAccessed("ColorDepth");
			    return ImaUtil.ConvertToColorDepth(m_obj.GetIntProperty("ClientInfo/ColorDepth"));
			}
		}

		/// <summary>
		/// Client buffers
		/// </summary>
		[PropertyGroup(16)]
		public virtual string Buffers
		{
			get
			{
				OnPropertyAccessed("Buffers");
				return m_obj.GetStringProperty("ClientInfo/Buffers");
			}
		}

		/// <summary>
		/// Server buffers
		/// </summary>
		[PropertyGroup(16)]
		public virtual string ServerBuffers
		{
			get
			{
				OnPropertyAccessed("ServerBuffers");
				return m_obj.GetStringProperty("ServerBuffers");
			}
		}

		/// <summary>
		/// Horizontal resolution of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual int ResHorizontal
		{
			get
			{
				OnPropertyAccessed("ResHorizontal");
				return m_obj.GetIntProperty("ClientInfo/ResHorizontal");
			}
		}

		/// <summary>
		/// Vertical resolution of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual int ResVertical
		{
			get
			{
				OnPropertyAccessed("ResVertical");
				return m_obj.GetIntProperty("ClientInfo/ResVertical");
			}
		}

		/// <summary>
		/// The VIP IP Address of the client
		/// </summary>
		[PropertyGroup(16)]
		public virtual string VirtualIPAddress
		{
			get
			{
				OnPropertyAccessed("VirtualIPAddress");
				return m_vipAddress;
			}
		}

		#endregion

		/// <summary>
		/// This requires Parent to be a CpsSession; any other parent type makes the cast throw
		/// InvalidCastException. Both InitPropertyGroup and name updates depend on it.
		/// </summary>
		private Session GetSession()
		{
           return (Session)((CpsSession)Parent).Parent;
		}

		/// <summary>
		/// Populates the serialisation data for this object
		/// </summary>
		[ComVisible(false)]
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}

	/// <summary>
	/// Represents the Session Status for a CPS Session
	/// </summary>
	[Serializable]
	public class SessionStatus : PropertyObject
	{
		/// <summary>
		/// Set only by group 32; until then every status getter has no data to read.
		/// </summary>
		private XmlDataObj m_obj;

		#region COnstructors

		/// <summary>
		/// Protected constructor. Prevents callers from constructing this directly.
		/// </summary>
		protected internal SessionStatus()
		{
		}

		/// <summary>
		/// Serialisation constructor.
		/// </summary>
		protected SessionStatus(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		/// <summary>
		/// Initialises property groups
		/// </summary>
		/// <param name="groupId">Property group ID</param>
		/// <param name="obj">XmlDataObj containing property value</param>
		internal void InitPropertyGroup(int groupId, XmlDataObj obj)
		{
			// Only group 32 carries traffic counters; other group IDs are ignored.
			switch (groupId)
			{
				case 32:
					m_obj = obj;
					break;

				default:
					break;
			}
		}

		#region Public Properties

		/// <summary>
		/// LAN Adapter
		/// </summary>
		[PropertyGroup(32)]
		public virtual string LanAdapter
		{
			get
			{
				OnPropertyAccessed("LanAdapter");
				// Unlike ClientCacheInfo, these columns are read from the top level of the group
				// data, with no node prefix.
				return m_obj.GetStringProperty("LanAdapter");
			}
		}

		/// <summary>
		///  Input Frames
		/// </summary>
		[PropertyGroup(32)]
		public virtual int InputFrames
		{
			get
			{
				OnPropertyAccessed("InputFrames");
				return m_obj.GetIntProperty("InputFrames");
			}
		}

		/// <summary>
		/// Number of Input Bytes
		/// </summary>
		[PropertyGroup(32)]
		public virtual int InputBytes
		{
			get
			{
				OnPropertyAccessed("InputBytes");
				return m_obj.GetIntProperty("InputBytes");
			}
		}

		/// <summary>
		/// Number of Input Compressed Bytes
		/// </summary>
		[PropertyGroup(32)]
		public virtual int InputCompressedBytes
		{
			get
			{
				OnPropertyAccessed("InputCompressedBytes");
				return m_obj.GetIntProperty("InputCompressedBytes");
			}
		}

		/// <summary>
		/// Number of Input Errors
		/// </summary>
		[PropertyGroup(32)]
		public virtual int InputErrors
		{
			get
			{
				OnPropertyAccessed("InputErrors");
				return m_obj.GetIntProperty("InputErrors");
			}
		}

		/// <summary>
		/// Number of Input Timeouts
		/// </summary>
		[PropertyGroup(32)]
		public virtual int InputTimeouts
		{
			get
			{
				OnPropertyAccessed("InputTimeouts");
				return m_obj.GetIntProperty("InputTimeouts");
			}
		}

		/// <summary>
		///  Output Frames
		/// </summary>
		[PropertyGroup(32)]
		public virtual int OutputFrames
		{
			get
			{
				OnPropertyAccessed("OutputFrames");
				return m_obj.GetIntProperty("OutputFrames");
			}
		}

		/// <summary>
		/// Number of Output Bytes
		/// </summary>
		[PropertyGroup(32)]
		public virtual int OutputBytes
		{
			get
			{
				OnPropertyAccessed("OutputBytes");
				return m_obj.GetIntProperty("OutputBytes");
			}
		}

		/// <summary>
		/// Number of Output Compressed Bytes
		/// </summary>
		[PropertyGroup(32)]
		public virtual int OutputCompressedBytes
		{
			get
			{
				OnPropertyAccessed("OutputCompressedBytes");
				return m_obj.GetIntProperty("OutputCompressedBytes");
			}
		}

		/// <summary>
		/// Number of Output Errors
		/// </summary>
		[PropertyGroup(32)]
		public virtual int OutputErrors
		{
			get
			{
				OnPropertyAccessed("OutputErrors");
				return m_obj.GetIntProperty("OutputErrors");
			}
		}

		/// <summary>
		/// Number of Output Timeouts
		/// </summary>
		[PropertyGroup(32)]
		public virtual int OutputTimeouts
		{
			get
			{
				OnPropertyAccessed("OutputTimeouts");
				return m_obj.GetIntProperty("OutputTimeouts");
			}
		}

		#endregion

		/// <summary>
		/// Populates the serialisation data for this object
		/// </summary>
		[ComVisible(false)]
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
