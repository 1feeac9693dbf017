/*
 * Represents the single top-level management node, which cannot be renamed and is not transient,
 * and takes its name and task list from the shared ManagementCmoType.Instance. Its icons come from
 * IconLibrary's SNAPIN entry, in full-colour and 16-colour variants. Serialisation runs in two
 * steps. The protected constructor only stores the SerializationInfo and StreamingContext.
 * OnDeserialization, called once the whole object graph is rebuilt, passes them to
 * DeserialisationHelper and drops the stored info. GetObjectData hands all outgoing data to
 * SerialisationHelper.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management
{
	using System;
    using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.HotfixExtension.Localisation;

	[ Serializable ]
    public class ManagementCmo : ICmo2, ISerializable, IDeserializationCallback
	{
		public ManagementCmo()
		{
		}

		#region ICmo members

        /// <summary>
        /// Registers this as detail column 0, 120 wide, under the given header key; the text is a
        /// fixed resource, so every instance shows the same value.
        /// </summary>
        [CmiDetailColumn(0, 120, "$Column_Mgmt_Desc")]
        public string Description
        {
            get
            {
                return LocalisedString.Load("Hotfix_Cmo_", "$Mgmt_Desc");
            }
        }

        public bool CanBeRenamed
        {
            get
            {
                return false;
            }
        }

        public bool ShowLocalDiscoveryTask
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts any name and keeps nothing, so there is never anything for OnRenameRollback to
        /// undo.
        /// </summary>
        public bool OnRename(string newName)
        {
            return true;
        }

        public void OnRenameRollback()
        {
        }

        public CollectionOfIRollOverControl RollOverControls                
        {
            get                
            {
                return null;
            }
        }

        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            return null;
        }

        /// <summary>
        /// Sets the out name to null and returns false, so this node offers no rollover;
        /// CreateRollOverControl likewise returns null.
        /// </summary>
        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;
            return false;
        }

        public bool HasActiveContentControl
        {
            get
            {
                return false;
            }
        }

        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }

        /// <summary>
        /// Backed by m_alarmState, the only instance field not marked NonSerialized.
        /// </summary>
        public AlarmState AlarmState
		{
			get
			{
				return m_alarmState;
			}
			set
			{
				m_alarmState = value;
			}
		}

		public bool IsTransient
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// A constant, so every ManagementCmo instance reports the same identifier.
		/// </summary>
		public string GlobalObjectIdentifier
		{
			get
			{
				return "CMIEXT:66D4C53B-3FD8-426B-97D6-DC945D7957AF";
			}
		}

		/// <summary>
		/// Taken from the type's localised name, so the node name follows the current resource
		/// language.
		/// </summary>
		public string Name
		{
			get
			{
				return CboType.LocalisedName;
			}
		}

		public string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("SnapinGlobal_","$ManagementDescription");
			}
		}

		public ICboType CboType
		{
			get
			{
				return ManagementCmoType.Instance;
			}
		}

		/// <summary>
		/// Returns the type singleton's collection itself, so all instances share the same seven
		/// tasks, and any change to it affects every one of them.
		/// </summary>
		public CollectionOfICmiTask Tasks
		{
			get
			{
				return this.CboType.Tasks;
			}
		}

		public Image LargeIcon
		{
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.SNAPIN, false);
            }
		}	

		public Image SmallIcon
		{
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.SNAPIN, false);
            }
		}

		/// <summary>
		/// The 16-colour variants pass true as the second IconLibrary argument; the normal ones
		/// pass false.
		/// </summary>
		public Image LargeIcon16Colors
		{
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.SNAPIN, true);
            }
		}

		public Image SmallIcon16Colors
		{
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.SNAPIN, true);
            }
		}

		/// <summary>
		/// Stored in a NonSerialized field, so it is null again after deserialization until the
		/// framework sets it.
		/// </summary>
		public object FrameworkObject
		{
			get
			{
				return m_FrameworkObject;
			}
			set
			{
				m_FrameworkObject = value;
			}
		}
		#endregion

		#region Serialisation Members
		/// <summary>
		/// Fields are not filled here; restoring is deferred to OnDeserialization, when the rest of
		/// the graph is available.
		/// </summary>
		protected ManagementCmo(SerializationInfo info, StreamingContext context)
		{
			m_serializationInfo = info;
			m_streamingContext = context;
		}

		public void OnDeserialization(Object sender)
		{
			// Needs the info and context saved by the constructor; the info is cleared afterwards
			// so this object no longer holds it.
			Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
			m_serializationInfo = null;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
		}
		#endregion Serialisation Members

		#region Protected instance fields
		[NonSerialized]
		private Object m_FrameworkObject = null;
		[NonSerialized]
		private SerializationInfo m_serializationInfo = null;
		[NonSerialized]
		private StreamingContext m_streamingContext;
		private AlarmState m_alarmState;
		#endregion


	}
}
