using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;

using static Obrotro.CMI.DWExtension.DWIconLibrary;
using Ironring.Management.MMC;

using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.CmiInterface;


namespace Obrotro.CMI.DWExtension.BaseTypes
{
	/// <summary>
	/// A CMO that must be subclassed.
	/// </summary>
	[Serializable]
	public abstract class CmoBase : ICmo2, ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// Only stores the extension. InitCmoBase must run before Tasks is read, because Tasks
		/// reads the task list from CboType.
		/// </summary>
		protected CmoBase(DWCmiExtension extension)
		{
			m_extension = extension;
		}

		/// <summary>
		/// Extension to which this object belongs (contain it).
		/// </summary>
		public DWCmiExtension Extension
		{
			get
			{
				return m_extension;
			}
			set
			{
				m_extension = value;
			}
		}
        
		/// <summary>
		/// Navigate DWC/PLV catalogue tree to this object.
		/// </summary>
		internal void NavigateToCmo()
		{
			// Needs CmoTreeNode to be set. The cast throws unless DiscoveryManager is a
			// BaseDiscoveryManager.
			Extension.Framework.NavigateToPath(Extension.DiscoveryManager.GetPathForNode(m_CmoTreeNode), null);
		}

		public virtual CmoTreeNode CmoTreeNode
		{
			get
			{
				return m_CmoTreeNode;
			}
			set
			{
				m_CmoTreeNode = value;
			}
		}

		internal StringCollection Path
		{
			get
			{
                // Null while the object has no tree node.
                return m_CmoTreeNode != null ? m_extension.DiscoveryManager.GetPathForNode(m_CmoTreeNode) : null;
			}
		}

		#region Core

		/// <summary>
		/// Do not call until after the data is statically defined.
		/// </summary>
		protected void InitCmoBase(ICboType type)
		{
			// No icon, not transient, and the description defaults to the type's localised name.
			InitCmoBase(type, false, IconId.NONE, type.LocalisedName);
		}

		/// <summary>
		/// Do not call until after the data is statically defined.
		/// </summary>
		protected void InitCmoBase(ICboType type, bool isTransient)
		{
			InitCmoBase(type, isTransient, IconId.NONE, type.LocalisedName);
		}

		protected void InitCmoBase(ICboType type, bool isTransient, IconId IconId)
		{
			InitCmoBase(type, isTransient, IconId, type.LocalisedName);
		}

		protected void InitCmoBase(ICboType type, bool isTransient, string localisedDescription)
		{
			InitCmoBase(type, isTransient, IconId.NONE, localisedDescription);
		}

		protected void InitCmoBase(ICboType type, bool isTransient, IconId iconId, string localisedDescription)
		{
			// Init runs first and resets alarm state, framework object and the task collection
			// before the type data is stored.
			Init();
			m_CboType = type;
			m_IsTransient = isTransient;
			m_IconId = iconId;
			m_LocalisedDescription = localisedDescription;
		}

		protected IconId IconId
		{
			get
			{
				return m_IconId;
			}
			set
			{
				m_IconId = value;
			}
		}

		private void Init()
		{
			m_AlarmState = AlarmState.None;
			m_FrameworkObject = null;
			m_Tasks = new CollectionOfICmiTask();
		}
		#endregion

		#region Serialisation & Persistance
		protected CmoBase(SerializationInfo info, StreamingContext context)
		{
			m_deserializeInfo = new DeserializeInfo(info, context);
			// Don't do anything else we can't guarantee that things
			// have been predefined for this object yet.
			// Call SetObjectData(info, context) in the
			// OnDeserialization() call back.
		}

		public virtual void OnDeserialization(object sender)
		{
			// The fields are NonSerialized and the deserialization constructor skips InitCmoBase,
			// so Init has to run here.
			Init();
			// Uses the info stored by the deserialization constructor. The formatter calls this
			// only after all objects in the graph are deserialized.
			m_deserializeInfo.SetObjectData(this);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
		}

		protected DeserializeInfo GetDeserializeInfo(object sender)
		{
			// A null sender hands back the stored info and clears it, so a second call with null
			// returns null. A non-null sender keeps it.
			DeserializeInfo di = m_deserializeInfo;
			if (sender == null)
			{
				m_deserializeInfo = null;
			}
			return di;
		}
		#endregion

		#region ICbo Members

		public string GlobalObjectIdentifier
		{
			get
			{
				// We cache the goid because it can get looked up a lot
				// (e.g. when aquiring permissions or menu items).
				if (m_goid == null)
				{
					// Computed on first read and never recomputed in this class.
					m_goid = CreateGlobalObjectIdentifier();
				}
				return m_goid;
			}
		}

        internal abstract string CreateGlobalObjectIdentifier();

		public virtual Image SmallIcon
		{
			get
			{
				// IconId.NONE gives no image in all four icon properties. The bool argument
				// selects the 16-color image.
				if (m_IconId == IconId.NONE)
				{
					return null;
				}
				return DWIconLibrary.GetSmallImage(m_IconId, false);
			}
		}

		public virtual Image LargeIcon
		{
			get
			{
				if (m_IconId == IconId.NONE)
				{
					return null;
				}
				return DWIconLibrary.GetLargeImage(m_IconId, false);
			}
		}

		public virtual Image SmallIcon16Colors
		{
			get
			{
				if (m_IconId == IconId.NONE)
				{
					return null;
				}
				return DWIconLibrary.GetSmallImage(m_IconId, true);
			}
		}

		public virtual Image LargeIcon16Colors
		{
			get
			{
				if (m_IconId == IconId.NONE)
				{
					return null;
				}
				return DWIconLibrary.GetLargeImage(m_IconId, true);
			}
		}

        /// <summary>
        /// Defaults to false. Types can override.
        /// </summary>
        public virtual bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;
            return false;
        }

        /// <summary>
        /// Default behaviour is to return null.
        /// </summary>
        public virtual UserControl CreateRollOverControl(ICmiExtension extension)
        {
            return null;
        }

        public virtual CollectionOfIRollOverControl RollOverControls
        {
            get
            {
                return null;
            }
        }

		public virtual bool ShowLocalDiscoveryTask
		{
			get
			{
				return false;
			}
		}

		public virtual bool HasActiveContentControl
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// For details see ICmo.CreateActiveContentControl
		/// </summary>
		public virtual IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
		{
            return null;
        }

        public virtual bool CanBeRenamed
		{
			get { return false; }
		}

		public virtual bool OnRename(string newName)
		{
			return false;
		}

		public virtual void OnRenameRollback()
		{
			return;
		}

		public abstract string Name
		{
			get;
		}

		public bool IsTransient
		{
			get
			{
				return m_IsTransient;
			}
		}

		public string LocalisedDescription
		{
			get
			{
				return m_LocalisedDescription;
			}
		}

		internal void SetLocalisedDescription(string description)
		{
			m_LocalisedDescription = description;
		}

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

		public ICboType CboType
		{
			get
			{
				return m_CboType;
			}
		}

		/// <summary>
		/// Returns the set of tasks, filtered for permissions and for the state of this object.
		/// </summary>
		/// <remarks>
		/// Sub-types may override FilterTasks
		/// </remarks>
		public CollectionOfICmiTask Tasks
		{
			get
			{
				lock (this)
				{
					// While the alarm state is being calculated, an empty list is returned and
					// both caches stay as they are.
					if (AlarmState == AlarmState.CurrentlyCalculating)
					{
                        return new CollectionOfICmiTask();
					}
					
					bool refiltered = false;
					// Two caches: tasks allowed by permissions, built from the type's tasks, and
					// the state-specific subset derived from it. Rebuilding the first always
					// rebuilds the second.
					if (m_filteredTasks == null)
					{
						m_filteredTasks = new CollectionOfICmiTask();
						PLVCheck.FilterTasksForPermissions(m_CboType.Tasks, m_filteredTasks, PLVContext);
						refiltered = true;
					}

					if (refiltered || m_stateSpecificTasks == null)
					{
						// Copied into a new collection, so FilterTasks may return its input
						// without sharing the cached permission list.
						m_stateSpecificTasks = new CollectionOfICmiTask(FilterTasks(m_filteredTasks));
					}

					return m_stateSpecificTasks;
				}
			}
		}

		/// <summary>
		/// Clears only the state-specific cache. The permission cache is kept.
		/// </summary>
		internal void StateSpecificTasksChanged()
		{
			m_stateSpecificTasks = null;
		}

		internal virtual IPLVContext PLVContext 
		{ 
			get 
			{
				return null;
			} 
		}

		protected virtual CollectionOfICmiTask FilterTasks(CollectionOfICmiTask allTasks)
		{
			return allTasks;
		}

		internal void ReFilterTasks()
		{
			lock (this)
			{
				// The next read of Tasks then rebuilds both caches, because refiltering forces the
				// state-specific rebuild.
				m_filteredTasks = null;
			}
		}

		public virtual AlarmState AlarmState
		{
			get
			{
				return m_AlarmState;
			}
			set
			{
				m_AlarmState = value;
			}
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal static readonly char[] INVALID_NAME_CHARS = new char[] { '\\', '/', ';', ':', '.', '*', '?', '=', '<', '>', '|', '[', ']', '(', ')', '\'', '\"', '#' };
		
		/// <summary> See the GlobalObjectIdentifier-property. </summary>
        [NonSerialized]
        private string m_goid;

		[NonSerialized]
		private bool m_IsTransient;

		[NonSerialized]
		private ICboType m_CboType;

		[NonSerialized]
		private string m_LocalisedDescription;

		[NonSerialized]
		private IconId m_IconId;

		[NonSerialized]
		private object m_FrameworkObject;

		[NonSerialized]
		protected AlarmState m_AlarmState;

		[NonSerialized]
		private CollectionOfICmiTask m_Tasks;

		[NonSerialized]
		private CollectionOfICmiTask m_filteredTasks;
		
        [NonSerialized]
		private CollectionOfICmiTask m_stateSpecificTasks;
		
        [NonSerialized]
		private CmoTreeNode m_CmoTreeNode;

		/// <summary>
		/// Not serialized as Obrotro.CMI.DWExtension.Extension is never removed
		/// from the framework...
		/// </summary>
		[NonSerialized]
		private DWCmiExtension m_extension;

		/// <summary>
		/// When this object is initially deserialized, it cannot be used, since its base class (most likely)
		/// hasn't been deserialized and initialized yet. So, just store the deserialized values.  These will then be
		/// used to initialize this object in the OnDeserialization function which gets called once
		/// all the objects being serialized have been deserialized.
		/// </summary>
		[NonSerialized]
		private DeserializeInfo m_deserializeInfo;

		/// <summary>
		/// Holds the deserialization data until OnDeserialization. MemberInfo is null until
		/// SetObjectData has run.
		/// </summary>
		protected class DeserializeInfo
		{
			private SerializationInfo m_serializationInfo;
			private StreamingContext m_streamingContext;
			private MemberInfo[] m_memberInfo;

			internal DeserializeInfo(SerializationInfo info, StreamingContext context)
			{
				m_serializationInfo = info;
				m_streamingContext = context;
			}

			public SerializationInfo SerializationInfo
			{
				get
				{
					return m_serializationInfo;
				}
			}

			public StreamingContext StreamingContext
			{
				get
				{
					return m_streamingContext;
				}
			}

			public MemberInfo[] MemberInfo
			{
				get
				{
					return m_memberInfo;
				}
			}

			internal void SetObjectData(CmoBase baseClass)
			{
				m_memberInfo = Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(baseClass, m_serializationInfo, m_streamingContext);
			}
		}
		#endregion
	}
}
