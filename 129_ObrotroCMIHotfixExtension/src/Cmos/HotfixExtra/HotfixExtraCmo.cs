/*
 * Wraps one Hotfix data record as a read-only, transient management object. Each CmiDetailColumn
 * property reads one field of the record, formatting dates and turning the validity flag and
 * language into display text. The identifier is built from the server and hotfix name. The type,
 * tasks and description come from the shared HotfixExtraCmoType instance, and the icons from the
 * HOTFIX_EXTRA entries of IconLibrary. Renaming is refused, a HotfixRollover control is offered
 * for the hotfix, and restoring the fields waits until the object graph has been deserialized.
 */
using Obrotro.CMI.CmiInterface;

using System;
using System.Windows.Forms;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension.Localisation;
using System.Drawing;
using System.Runtime.Serialization;
using Obrotro.CMI.HotfixExtension.Cmos.Hotfix;
using Ironring.Management.MMC;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixExtra
{
    [Serializable]
    public class HotfixExtraCmo : ICmo2, ISerializable, IDeserializationCallback
    {
        #region Instance Data

        /// <summary>
        /// Every column and identity member dereferences this field, so it must not be null while
        /// the object is in use.
        /// </summary>
        private Obrotro.CMI.HotfixInterface.Data.Hotfix m_hotfix;
        private AlarmState m_alarmState;
        
        #endregion

        #region Public Instance Methods/Properties

        public HotfixExtraCmo(Obrotro.CMI.HotfixInterface.Data.Hotfix hotfix)
        {
            m_hotfix = hotfix;
        }

        /// <summary>
        /// Across the properties below, the first attribute argument runs from 0 to 10 and the
        /// third is a resource key.
        /// </summary>
        [CmiDetailColumn(0, 100, "$Column_Hotfix_Name", true)]
        public string HotfixName
        {
            get
            {
                return m_hotfix.Name;
            }
        }

        [CmiDetailColumn(1, 70, "$Column_Hotfix_ServerName", true)]
        public string ServerName
        {
            get
            {
                return m_hotfix.ServerName;
            }
        }

        [CmiDetailColumn(2, 120, "$Column_Hotfix_TargetProduct", true)]
        public string TargetProductName
        {
            get
            {
                // TargetProduct is dereferenced, so it must be set on the hotfix.
                return m_hotfix.TargetProduct.Name;
            }
        }

        [CmiDetailColumn(3, 70, "$Column_Hotfix_InstalledBy", true)]
        public string InstalledBy
        {
            get
            {
                return m_hotfix.InstalledBy;
            }
        }

        [CmiDetailColumn(4, 90, "$Column_Hotfix_InstalledOn", true)]
        public string InstalledOn
        {
            get
            {
                // Only the date part is shown, in the current culture's short date pattern.
                return m_hotfix.InstalledOn.ToShortDateString();
            }
        }

        [CmiDetailColumn(5, 80, "$Column_Hotfix_HotfixType", true)]
        public string HotfixType
        {
            get
            {
                return m_hotfix.HotfixType;
            }
        }

        [CmiDetailColumn(6, 120, "$Column_Hotfix_Language", true)]
        public string Language
        {
            get
            {
                // Any other value shows Language.NativeName.
                if (m_hotfix.Language.LCID == 127)
                {
                    // 127 added by boot.wim mediabuilder for hotfixes with unknown language
                    return "";
                }

                return m_hotfix.Language.NativeName;
            }
        }

        [CmiDetailColumn(7, 40, "$Column_Hotfix_Valid", false)]
        public string Valid
        {
            get
            {
                // Both texts come from localised resources, so they follow the UI language rather
                // than a fixed true or false.
                if (m_hotfix.Valid)
                {
                    return LocalisedString.Load("Hotfix_Cmo_", "$HotfixValid_True");
                }
                
                return LocalisedString.Load("Hotfix_Cmo_", "$HotfixValid_False");
            }
        }

        [CmiDetailColumn(8, 120, "$Column_Hotfix_HotfixReplaced", false)]
        public string HotfixesReplaced
        {
            get
            {
                return m_hotfix.HotfixesReplaced;
            }
        }

        [CmiDetailColumn(9, 120, "$Column_Hotfix_Url", false)]
        public string Url
        {
            get
            {
                return m_hotfix.Url;
            }
        }

        [CmiDetailColumn(10, 110, "$Column_Hotfix_LastRefreshDate", true)]
        public string LastRefreshDate
        {
            get
            {
                DateTime lastUpdated = m_hotfix.LastUpdateDate;
                // The date and time are joined with a single space, each in the current culture's
                // short pattern. LastUpdateDate is read from the hotfix twice.
                return lastUpdated.ToShortDateString() + " " + m_hotfix.LastUpdateDate.ToShortTimeString();
            }
        }

        #region ICmo2 members

        /// <summary>
        /// Renaming is refused. OnRename still returns true without changing anything, so the
        /// rollback has nothing to undo.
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

        /// <summary>
        /// Each call builds a new HotfixRollover from the wrapped hotfix.
        /// </summary>
        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            return new HotfixRollover(m_hotfix);
        }

        /// <summary>
        /// The out name is the localised rollover template formatted with the hotfix name as its
        /// only argument. The method always returns true, which matches CreateRollOverControl
        /// always returning a control.
        /// </summary>
        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = String.Format(LocalisedString.Load("Hotfix_Cmo_", "$HotfixRolloverCtrl_Name"), m_hotfix.Name);
            return true;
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
        /// Transient, unlike the container object, which returns false.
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
        /// For server SRV1 and hotfix KB1 the identifier is HOTFIX_EXTRA:SRV1:KB1, while Name
        /// returns only KB1.
        /// </summary>
        public string GlobalObjectIdentifier
        {
            get
            {
                // Built from the server name and the hotfix name, so extra hotfixes with the same
                // name on different servers get distinct identifiers.
                return "HOTFIX_EXTRA:" + m_hotfix.ServerName + ":" + m_hotfix.Name;
            }
        }

        public string Name
        {
            get
            {
                return m_hotfix.Name;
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
        /// its localised name is also what LocalisedDescription returns.
        /// </summary>
        public ICboType CboType
        {
            get
            {
                return HotfixExtraCmoType.Instance;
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
                // The second argument is false for the normal icons and true for the two 16-colour
                // variants below.
                return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_EXTRA, false);
            }
        }
        
        public Image SmallIcon
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_EXTRA, false);
            }
        }

        public Image LargeIcon16Colors
        {
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_EXTRA, true);
            }
        }
        
        public Image SmallIcon16Colors
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_EXTRA, true);
            }
        }

        /// <summary>
        /// The framework sets this. Unlike the hotfix and alarm fields, it carries NonSerialized.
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
        /// Only keeps the info and context. m_hotfix stays null until OnDeserialization has run, so
        /// the column properties cannot be read before then.
        /// </summary>
        protected HotfixExtraCmo(SerializationInfo info, StreamingContext context)
        {
            m_serializationInfo = info;
            m_streamingContext = context;
        }

        /// <summary>
        /// Runs after the formatter has finished the whole graph. The info reference is dropped
        /// afterwards.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        /// <summary>
        /// Writes the state through SerialisationHelper, the counterpart of the
        /// DeserialisationHelper call above.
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
