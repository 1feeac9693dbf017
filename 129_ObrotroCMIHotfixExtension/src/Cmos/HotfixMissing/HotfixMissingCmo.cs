/*
 * Wraps one MissingHotfixConfiguration, which pairs a server name with a hotfix configuration, as
 * a read-only, transient management object. Five CmiDetailColumn properties read the hotfix name,
 * server, product, platform and language. The name and identifier combine the server and the
 * hotfix name. The type, description and tasks come from the shared HotfixMissingCmoType instance,
 * and the icons from the HOTFIX_MISSING entries. There is no rename and no rollover control, and
 * restoring the fields waits until the object graph has been deserialized.
 */
using Obrotro.CMI.CmiInterface;

using System;
using System.Windows.Forms;
using System.Drawing;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using Obrotro.CMI.HotfixInterface.Data;
using System.Runtime.Serialization;
using Ironring.Management.MMC;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixMissing
{
    [Serializable]
    public class HotfixMissingCmo : ICmo2, ISerializable, IDeserializationCallback
    {
        #region Instance Data
        /// <summary>
        /// Most members dereference both this field and its HotfixConfiguration, so neither may be
        /// null while the object is in use.
        /// </summary>
        private MissingHotfixConfiguration m_configuration;
        private AlarmState m_alarmState;
                
        #endregion
        public HotfixMissingCmo(MissingHotfixConfiguration configuration)
        {
            m_configuration = configuration;
        }

        /// <summary>
        /// Across the properties below, the first attribute argument runs from 0 to 4.
        /// </summary>
        [CmiDetailColumn(0, 100, "$Column_HotfixConfig_Name", true)]
        public string ConfigName
        {
            get
            {
                return m_configuration.HotfixConfiguration.HotfixName;
            }
        }

        [CmiDetailColumn(1, 100, "$Column_HotfixMissingConfig_Server", true)]
        public string ServerName
        {
            get
            {
                return m_configuration.ServerName;
            }
        }

        [CmiDetailColumn(2, 70, "$Column_HotfixConfig_Product", true)]
        public string ProductName
        {
            get
            {
                return m_configuration.HotfixConfiguration.ProductName;
            }
        }

        [CmiDetailColumn(3, 120, "$Column_HotfixConfig_Platform", true)]
        public string Platform
        {
            get
            {
                return m_configuration.HotfixConfiguration.OSPlatform;
            }
        }

        [CmiDetailColumn(4, 70, "$Column_HotfixConfig_Language", true)]
        public string Language
        {
            get
            {
                // The check reads HotfixConfiguration.LCID. Every other value displays
                // HotfixConfiguration.Language.NativeName.
                if (m_configuration.HotfixConfiguration.LCID == 127)
                {
                    // 127 added by boot.wim mediabuilder for hotfixes with unknown language
                    return "";
                }

                return m_configuration.HotfixConfiguration.Language.NativeName;
            }
        }

        #region ICmo2 members

        /// <summary>
        /// Renaming is refused. OnRename still returns true and changes nothing, and the rollback
        /// is empty.
        /// </summary>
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
        /// Returns an empty name rather than null, together with false. This matches
        /// CreateRollOverControl, which returns null.
        /// </summary>
        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = "";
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

        /// <summary>
        /// Transient, like the extra-hotfix object and unlike the container object.
        /// </summary>
        public bool IsTransient
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region ICmo members

        /// <summary>
        /// The server and hotfix name are joined with no separator: server SRV1 with hotfix KB1
        /// gives HOTFIX_MISSING:SRV1KB1.
        /// </summary>
        public string GlobalObjectIdentifier
        {
            get
            {
                return "HOTFIX_MISSING:" + m_configuration.ServerName + m_configuration.HotfixConfiguration.HotfixName;
            }
        }

        /// <summary>
        /// The same example gives the display name SRV1:KB1, so one hotfix missing on several
        /// servers shows as separate names.
        /// </summary>
        public string Name
        {
            get
            {
                return m_configuration.ServerName + ":" + m_configuration.HotfixConfiguration.HotfixName;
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
        /// All objects of this class share one type object. Its task collection starts empty, and
        /// Tasks returns that collection.
        /// </summary>
        public ICboType CboType
        {
            get
            {
                return HotfixMissingCmoType.Instance;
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
                // The second argument is false for the normal icons and true for the 16-colour
                // variants below.
                return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_MISSING, false);
            }
        }
        
        public Image SmallIcon
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_MISSING, false);
            }
        }

        public Image LargeIcon16Colors
        {
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_MISSING, true);
            }
        }
        
        public Image SmallIcon16Colors
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_MISSING, true);
            }
        }
        /// <summary>
        /// The framework sets this. Unlike m_configuration and m_alarmState, it carries
        /// NonSerialized.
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

        #region Non-Public Members

        #region ISerializable Members

        [NonSerialized]
        SerializationInfo m_serializationInfo;

        [NonSerialized]
        StreamingContext m_streamingContext;

        /// <summary>
        /// Only keeps the info and context. m_configuration stays null until OnDeserialization has
        /// run, so Name and the columns cannot be read before then.
        /// </summary>
        protected HotfixMissingCmo(SerializationInfo info, StreamingContext context)
        {
            m_serializationInfo = info;
            m_streamingContext = context;
        }

        /// <summary>
        /// Runs once the formatter has finished the whole graph, then drops the info reference.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        /// <summary>
        /// Writes the state through SerialisationHelper, which pairs with the DeserialisationHelper
        /// call above.
        /// </summary>
        public void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }

        #endregion

        #endregion
    }
}
