/*
 * Wraps one hotfix record as a transient, serializable detail-view row whose columns read the
 * record on every access. The identifier joins the server and hotfix names, the type singleton
 * supplies tasks and description, and a roll-over control is built on request from the same
 * record. Serialization is delegated to helper classes. The deserializing constructor only stores
 * its info and context, and fields are filled later in OnDeserialization, once the whole object
 * graph has been deserialized.
 */
using Obrotro.CMI.CmiInterface;

using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.Hotfix
{
    /// <summary>
    /// Transient row of the detailed view: one hotfix installed on one server. Every column is read
    /// live from the wrapped hotfix.
    /// </summary>
    [Serializable]
    public class HotfixCmo : ICmo2, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// The only state that matters to the row; the framework object and the deserialization
        /// bookkeeping are marked NonSerialized.
        /// </summary>
        private Obrotro.CMI.HotfixInterface.Data.Hotfix m_hotfix;
        private AlarmState m_alarmState;
        [NonSerialized]
        private object m_FrameworkObject;
        [NonSerialized]
        SerializationInfo m_serializationInfo;
        [NonSerialized]
        StreamingContext m_streamingContext;

        public HotfixCmo(Obrotro.CMI.HotfixInterface.Data.Hotfix hotfix)
        {
            m_hotfix = hotfix;
        }

        [CmiDetailColumn(0, 100, "$Column_Hotfix_Name", true)]
        public string HotfixName
        {
            get { return m_hotfix.Name; }
        }

        [CmiDetailColumn(1, 70, "$Column_Hotfix_ServerName", true)]
        public string ServerName
        {
            get { return m_hotfix.ServerName; }
        }

        [CmiDetailColumn(2, 120, "$Column_Hotfix_TargetProduct", true)]
        public string TargetProductName
        {
            get { return m_hotfix.TargetProduct.Name; }
        }

        [CmiDetailColumn(3, 70, "$Column_Hotfix_InstalledBy", true)]
        public string InstalledBy
        {
            get { return m_hotfix.InstalledBy; }
        }

        [CmiDetailColumn(4, 90, "$Column_Hotfix_InstalledOn", true)]
        public string InstalledOn
        {
            // Formatted with the current culture's short date pattern, so this text is for display
            // only.
            get { return m_hotfix.InstalledOn.ToShortDateString(); }
        }

        /// <summary>The install date itself, for the date filter.</summary>
        public DateTime InstalledDate
        {
            get { return m_hotfix.InstalledOn; }
        }

        [CmiDetailColumn(5, 80, "$Column_Hotfix_HotfixType", true)]
        public string HotfixType
        {
            get { return m_hotfix.HotfixType; }
        }

        [CmiDetailColumn(6, 120, "$Column_Hotfix_Language", true)]
        public string Language
        {
            get
            {
                // 127, the invariant culture, stands for an unknown language: the column stays blank.
                if (m_hotfix.Language.LCID == 127)
                {
                    return "";
                }
                // Otherwise the language's name in its own language; for example, German (Germany)
                // shows Deutsch (Deutschland).
                return m_hotfix.Language.NativeName;
            }
        }

        [CmiDetailColumn(7, 120, "$Column_Hotfix_HotfixReplaced", false)]
        public string HotfixesReplaced
        {
            get { return m_hotfix.HotfixesReplaced; }
        }

        [CmiDetailColumn(8, 120, "$Column_Hotfix_Url", false)]
        public string Url
        {
            get { return m_hotfix.Url; }
        }

        #region ICmo2 members

        public bool CanBeRenamed { get { return false; } }
        public bool ShowLocalDiscoveryTask { get { return false; } }
        /// <summary>
        /// CanBeRenamed is false; this accepts any name without changing anything.
        /// </summary>
        public bool OnRename(string newName) { return true; }
        public void OnRenameRollback() { }
        public CollectionOfIRollOverControl RollOverControls { get { return null; } }

        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            // Builds a new control on each call, on the same hotfix object as this row.
            return new HotfixRollover(m_hotfix);
        }

        public bool HasRollOverControl(out string LocalisedName)
        {
            // The caption is the localized format string with the hotfix name filled in.
            LocalisedName = String.Format(LocalisedString.Load("Hotfix_Cmo_", "$HotfixRolloverCtrl_Name"), m_hotfix.Name);
            return true;
        }

        public bool HasActiveContentControl { get { return false; } }

        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }

        public AlarmState AlarmState
        {
            get { return m_alarmState; }
            set { m_alarmState = value; }
        }

        public bool IsTransient { get { return true; } }

        #endregion

        #region ICmo members

        public string GlobalObjectIdentifier
        {
            // The same hotfix is a row per server it is installed on.
            get { return "HOTFIX:" + m_hotfix.ServerName + ":" + m_hotfix.Name; }
        }

        public string Name { get { return m_hotfix.Name; } }
        public string LocalisedDescription { get { return CboType.LocalisedName; } }
        public ICboType CboType { get { return HotfixCmoType.Instance; } }
        /// <summary>
        /// Tasks come from the shared type, so every hotfix row offers the same ones.
        /// </summary>
        public CollectionOfICmiTask Tasks { get { return CboType.Tasks; } }
        public Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX, false); } }
        public Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX, false); } }
        /// <summary>
        /// The same icon with true as the last argument serves the 16-colour properties.
        /// </summary>
        public Image LargeIcon16Colors { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX, true); } }
        public Image SmallIcon16Colors { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX, true); } }

        public object FrameworkObject
        {
            get { return m_FrameworkObject; }
            set { m_FrameworkObject = value; }
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Nothing in this constructor sets m_hotfix; only the helper call in OnDeserialization
        /// can, so no column may be read before that runs.
        /// </summary>
        protected HotfixCmo(SerializationInfo info, StreamingContext context)
        {
            m_serializationInfo = info;
            m_streamingContext = context;
        }

        public void OnDeserialization(object sender)
        {
            // Fills this object's fields from the stored info, then drops the info reference so it
            // is not held any longer.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing the fields is left entirely to the helper; this class adds no values of its
            // own.
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }

        #endregion
    }
}
