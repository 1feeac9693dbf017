/*
 * Wraps one hotfix summary as a row for the console's detail view. The four column properties read
 * the wrapped summary on every call, so a row always shows what the summary holds now. The row
 * reports itself as transient and supports no rename, roll-over or active content. It takes its
 * description and tasks from the shared summary type object and its icons from the icon library.
 * Serialisation goes through helpers: the deserialising constructor only keeps the info and
 * context, and OnDeserialization fills the fields from them later.
 */
using Obrotro.CMI.CmiInterface;

using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixSummary
{
    /// <summary>
    /// Transient row of the summary view: the number of hotfixes of one product on one server,
    /// read live from the wrapped summary.
    /// </summary>
    [Serializable]
    public class HotfixSummaryCmo : ICmo2, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Must not be null, because every column property, Name and GlobalObjectIdentifier
        /// dereference it.
        /// </summary>
        private Obrotro.CMI.HotfixInterface.Data.HotfixSummary m_summary;
        /// <summary>
        /// Holds only what is assigned through AlarmState, since nothing here computes it; it
        /// starts at the enum's default value.
        /// </summary>
        private AlarmState m_alarmState;
        /// <summary>
        /// Not serialised: the framework object belongs to the running console, and the info and
        /// context are only held between the deserialising constructor and OnDeserialization.
        /// </summary>
        [NonSerialized]
        private object m_FrameworkObject;
        [NonSerialized]
        SerializationInfo m_serializationInfo;
        [NonSerialized]
        StreamingContext m_streamingContext;

        public HotfixSummaryCmo(Obrotro.CMI.HotfixInterface.Data.HotfixSummary summary)
        {
            m_summary = summary;
        }

        [CmiDetailColumn(0, 100, "$Column_HotfixSummary_Server", true)]
        public string ServerName
        {
            get { return m_summary.ServerName; }
        }

        [CmiDetailColumn(1, 150, "$Column_HotfixSummary_Product", true)]
        public string ProductName
        {
            get { return m_summary.ProductName; }
        }

        [CmiDetailColumn(2, 80, "$Column_HotfixSummary_Version", true)]
        public string Version
        {
            get { return m_summary.Version; }
        }

        [CmiDetailColumn(3, 80, "$Column_HotfixSummary_Count", true)]
        public int HotfixCount
        {
            get { return m_summary.HotfixCount; }
        }

        #region ICmo2 members

        /// <summary>
        /// Renaming is refused up front. OnRename still answers true and the rollback does nothing,
        /// since no rename can have happened.
        /// </summary>
        public bool CanBeRenamed { get { return false; } }
        public bool ShowLocalDiscoveryTask { get { return false; } }
        public bool OnRename(string newName) { return true; }
        public void OnRenameRollback() { }
        /// <summary>
        /// No roll-over support: the collection and the factory both give null, and
        /// HasRollOverControl reports false with a null name.
        /// </summary>
        public CollectionOfIRollOverControl RollOverControls { get { return null; } }
        public UserControl CreateRollOverControl(ICmiExtension extension) { return null; }

        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;
            return false;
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
            // Server, product and version are joined by colons: "S1", "P" and "2" give
            // "HOTFIX_SUMMARY:S1:P:2". Two summaries with the same three values therefore share
            // one identifier.
            get { return "HOTFIX_SUMMARY:" + m_summary.ServerName + ":" + m_summary.ProductName + ":" + m_summary.Version; }
        }

        /// <summary>
        /// Name leaves out the version, so two versions of one product on one server share a Name
        /// but not a GlobalObjectIdentifier.
        /// </summary>
        public string Name { get { return m_summary.ServerName + ":" + m_summary.ProductName; } }
        public string LocalisedDescription { get { return CboType.LocalisedName; } }
        public ICboType CboType { get { return HotfixSummaryCmoType.Instance; } }
        public CollectionOfICmiTask Tasks { get { return CboType.Tasks; } }
        /// <summary>
        /// The bool passed to the icon library is false for the full-colour images and true for the
        /// 16-colour ones.
        /// </summary>
        public Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_SUMMARY, false); } }
        public Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_SUMMARY, false); } }
        public Image LargeIcon16Colors { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_SUMMARY, true); } }
        public Image SmallIcon16Colors { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_SUMMARY, true); } }

        public object FrameworkObject
        {
            get { return m_FrameworkObject; }
            set { m_FrameworkObject = value; }
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Only keeps info and context, because IDeserializationCallback runs OnDeserialization
        /// after the whole object graph is read. Until then m_summary is null and the properties
        /// can't be read.
        /// </summary>
        protected HotfixSummaryCmo(SerializationInfo info, StreamingContext context)
        {
            m_serializationInfo = info;
            m_streamingContext = context;
        }

        public void OnDeserialization(object sender)
        {
            // The helper sets the fields from the kept info; the info reference is then dropped,
            // while the context stays.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing also goes through the helper, so the set of stored fields is decided by the
            // helper pair rather than by this class.
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }

        #endregion
    }
}
