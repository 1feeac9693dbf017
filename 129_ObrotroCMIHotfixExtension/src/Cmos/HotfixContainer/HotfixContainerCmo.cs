/*
 * Represents a hotfix container as a renamable, persistable management object whose type is looked
 * up by name each time it is used. The constructor copies the identifier and name of an existing
 * object, plus the name, localised name and collection flag of its type, so no type reference is
 * kept. CboType looks that name up in the extension's type dictionary and otherwise falls back to
 * a cached UnknownCmoType built from the copied values. LocalisedDescription and Tasks both go
 * through CboType. One previous name is kept for rename rollback, and restoring the fields waits
 * until the whole object graph has been deserialized.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixInterface.Data;
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Ironring.Management.MMC;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixContainer
{
    [Serializable]
    public class HotfixContainerCmo : ICmo2, ISerializable, IDeserializationCallback
    {
        #region Construction

        /// <summary>
        /// Both arguments are dereferenced at once, so neither may be null. Only strings and a bool
        /// are kept from the type, which is enough for CboType to build a fallback type later.
        /// </summary>
        public HotfixContainerCmo(ICmo cmo, ICboType cboType)
        {
            m_goid = cmo.GlobalObjectIdentifier;
            m_name = cmo.Name;
            m_cboTypeName = cboType.Name;
            m_cboTypeLocalisedName = cboType.LocalisedName;
            m_cboTypeIsCollection = cboType.IsCollection;

            // With no saved name, OnRenameRollback does nothing until a rename with a non-empty
            // name has happened.
            m_oldName = null;
        }





        #endregion
        
        
        #region Public Instance Methods/Properties

        private string m_goid;
        private string m_name;
        private string m_cboTypeName;
        private string m_cboTypeLocalisedName;
        private bool m_cboTypeIsCollection;
        /// <summary>
        /// CboType creates this on first need and then reuses it, so repeated misses return the
        /// same UnknownCmoType instance.
        /// </summary>
        private ICboType m_unkCboType;

        private string m_oldName;
        private AlarmState m_alarmState;
        
        #region ICmo2 members

        public bool CanBeRenamed
        {
            get
            {
                return true;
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
        /// A null or empty name leaves m_name and m_oldName untouched, yet the rename is still
        /// reported as accepted. Otherwise the current name is saved first: with name "A",
        /// OnRename("B") gives m_name "B" and m_oldName "A". Only one level is kept, so a second
        /// rename overwrites the saved name.
        /// </summary>
        public bool OnRename(string newName)
        {
            if ((newName != null) && (newName != string.Empty))
            {
                m_oldName = m_name;
                m_name = newName;
            }

            return true;
        }

        /// <summary>
        /// Continuing the example, a rollback gives m_name "A" and m_oldName null, so a second
        /// rollback changes nothing.
        /// </summary>
        public void OnRenameRollback()
        {
            if (m_oldName != null)
            {
                m_name = m_oldName;
                m_oldName = null;
            }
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

        #endregion

        #region ICmo members

        public string GlobalObjectIdentifier
        {
            get
            {
                return m_goid;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public string LocalisedDescription
        {
            get
            {
                return CboType.LocalisedName;
            }
        }

        /// <summary>
        /// The type is looked up again on every call, so a type registered after this object was
        /// created or deserialized is picked up. The fallback is used only when the lookup yields
        /// null. Its task collection starts empty and is never filled, so such objects show no
        /// tasks.
        /// </summary>
        public ICboType CboType
        {
            get
            {
                ICboType cboType = GetCmoTypeInstance(m_cboTypeName);
                if (cboType != null)
                {
                    return cboType;
                }

                if (m_unkCboType == null)
                {
                    m_unkCboType = new UnknownCmoType(m_cboTypeName,
                                                      m_cboTypeLocalisedName,
                                                      m_cboTypeIsCollection);
                }

                return m_unkCboType;
            }
        }

        public CollectionOfICmiTask Tasks
        {
            get
            {
                return CboType.Tasks;
            }
        }

        public Image LargeIcon
        {
            get
            {
                return null;
            }
        }

        public Image SmallIcon
        {
            get
            {
                return null;
            }
        }

        public Image LargeIcon16Colors
        {
            get
            {
                return null;
            }
        }

        public Image SmallIcon16Colors
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// The framework assigns this. Unlike the data fields above, it carries the NonSerialized
        /// attribute.
        /// </summary>
        [NonSerialized]
        private object m_FrameworkObject;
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

        #endregion

        #region Non-Public Members

        #region ISerializable Members

        [NonSerialized]
        SerializationInfo m_serializationInfo;

        [NonSerialized]
        StreamingContext m_streamingContext;

        /// <summary>
        /// Only stores the info and context. Every data field stays at its default until
        /// OnDeserialization runs, so Name, for instance, returns null before then.
        /// </summary>
        protected HotfixContainerCmo(SerializationInfo info, StreamingContext context)
        {
            m_serializationInfo = info;
            m_streamingContext = context;
        }

        /// <summary>
        /// The formatter calls this once the whole graph is deserialized, which is why the fields
        /// are filled here rather than in the constructor. The info reference is dropped
        /// afterwards.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        public void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }

        #endregion

        #region Other methods

        /// <summary>
        /// The cast requires the dictionary to hold ICboType values. A non-null entry of any other
        /// type makes it throw InvalidCastException.
        /// </summary>
        private ICboType GetCmoTypeInstance(string cmoTypeName)
        {
            return (ICboType) HotfixExtension.Extension.CboTypeDictionary[cmoTypeName];
        }

        #endregion

        #endregion
    }
}
