/*
 * Wraps a hotfix configuration record as a serializable CMI object for list display. Four detail
 * columns read straight from the wrapped record. The global identifier combines the record's name,
 * platform and product. The type, description and task list come from the shared
 * HotfixConfigurationCmoType instance, and the icons come from IconLibrary. Renaming, roll-over
 * and active content are turned off. Deserialization happens in two steps: the special constructor
 * only stores the SerializationInfo and context, OnDeserialization later applies them through
 * DeserialisationHelper and drops the info, and GetObjectData hands saving to SerialisationHelper.
 */
using System;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using System.Windows.Forms;
using Obrotro.CMI;
using Ironring.Management.MMC;
using System.Drawing;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixConfiguration
{
    [Serializable]
    public class HotfixConfigurationCmo : ICmo2, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback
    {        
        #region private member variable
        /// <summary>
        /// The wrapped record; the column, name and identifier getters all read from it directly.
        /// </summary>
        HotfixLibraryWorker.HotfixConfiguration m_configuration;
        #endregion

        #region constructor and destructor
        public HotfixConfigurationCmo(HotfixLibraryWorker.HotfixConfiguration configuration)
        {
            m_configuration = configuration;
        }
        #endregion

        #region Coulmn properties
        /// <summary>
        /// The four detail column attributes are numbered 0 to 3 and each refers to a localisation
        /// key.
        /// </summary>
        [CmiDetailColumn(0, 100, "$Column_HotfixConfig_Name", true)]
        public string ConfigName
        {
            get { return m_configuration.HotfixName; }
        }
        [CmiDetailColumn(1, 70, "$Column_HotfixConfig_Product", true)]
        public string ProductName
        {
            get { return m_configuration.ProductName; }
        }
        [CmiDetailColumn(2, 120, "$Column_HotfixConfig_Platform", true)]
        public string Platform
        {
            get { return m_configuration.OSPlatform; }
        }
        [CmiDetailColumn(3, 70, "$Column_HotfixConfig_Language", true)]
        public string Language
        {
            get
            {
                // For LCID 0x7f the cell is left blank and Language is never read.
                if (m_configuration.LCID == 0x7f)
                {
                    return "";
                }
                return m_configuration.Language.NativeName;
            }
        }
        #endregion

        #region ICmo Members

        public bool CanBeRenamed
        {
            get 
            {
                // should not be able to rename hotfix cmo , as none of the actions (sort / occlude) can be rollback
                return false; 
            }
        }

        public bool ShowLocalDiscoveryTask
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true without changing anything; CanBeRenamed is false, so a rename is not
        /// offered in the first place.
        /// </summary>
        public bool OnRename(string newName)
        {
            //do nothing
            return true;
        }

        public void OnRenameRollback()
        {
            // do nothing
        }

        /// <summary>
        /// New roll over control not know for v1.0. no need to return anything
        /// </summary>
        public CollectionOfIRollOverControl RollOverControls
        {
            get
            {
                //there is no control in the role over control
                return null;
            }
        }

        public UserControl CreateRollOverControl(ICmiExtension extension)
        {
            //there is no control in the role over control
            return null;
        }

        /// <summary>
        /// Always reports no roll-over control and sets the out name to null.
        /// </summary>
        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;
            return false;
        }

        //active contentis not supported for obrotro pub
        public bool HasActiveContentControl
        {
            get { return false; }
        }

        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }

        #endregion


        #region ICmo Members

        /// <summary>
        /// Held only for the AlarmState property; nothing in this class reads or sets it.
        /// </summary>
        AlarmState m_alarmState;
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
        /// Always true for every configuration object.
        /// </summary>
        public bool IsTransient
        {
            get { return true; }
        }

        public string GlobalObjectIdentifier
        {
            // The parts are joined with no separator: name "A1", platform "B" and product "C" give
            // "HOTFIXCONFIGURATION:A1BC".
            get { return "HOTFIXCONFIGURATION:" + m_configuration.HotfixName + m_configuration.OSPlatform + m_configuration.ProductName; }
        }

        #endregion

        #region ICbo Members

        public string Name
        {
            get { return m_configuration.HotfixName; }
        }

        public string LocalisedDescription
        {
            // Every instance reports the same text, the type's localised name.
            get { return CboType.LocalisedName; }
        }

        public ICboType CboType
        {
            get { return HotfixConfigurationCmoType.Instance; }
        }

        public CollectionOfICmiTask Tasks
        {
            // Returns the shared type's collection, so every configuration object exposes one
            // common task list.
            get { return CboType.Tasks; }
        }

        public Image LargeIcon
        {
            get
            {
                // The second argument is false for the normal icons and true for the two 16-colour
                // variants below.
                return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_CONFIG, false);
            }
        }

        public Image SmallIcon
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_CONFIG, false);
            }
        }

        public Image LargeIcon16Colors
        {
            get
            {
                return IconLibrary.GetLargeImage(IconLibrary.IconId.HOTFIX_CONFIG, true);
            }
        }

        public Image SmallIcon16Colors
        {
            get
            {
                return IconLibrary.GetSmallImage(IconLibrary.IconId.HOTFIX_CONFIG, true);
            }
        }
        #endregion

        #region internal stuff
         /// <summary>
         /// Stores the info and context for OnDeserialization; no field is restored here.
         /// </summary>
         protected HotfixConfigurationCmo( System.Runtime.Serialization.SerializationInfo info,
                        System.Runtime.Serialization.StreamingContext context)
        {
            this.m_serializationInfo = info;
            this.m_streamingContext = context;
        }

        /// <summary>
        /// Part of the IDeserializationCallback contract, which runs after the whole object graph
        /// has been deserialized. The stored info is applied at that point and then released, while
        /// the context is kept.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }
        /// <summary>
        /// Saving is handed entirely to the helper; no field is written here directly.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Serialise any automatic columns from this object and all it's parent classes
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }
        #endregion

        /// <summary>
        /// Not saved, and the deserialization constructor does not set it, so it is null after
        /// loading until it is assigned again.
        /// </summary>
        [NonSerialized]
        object m_FrameworkObject;
        [NonSerialized]
        System.Runtime.Serialization.SerializationInfo m_serializationInfo;    // This member saves the serialization information
        [NonSerialized]
        System.Runtime.Serialization.StreamingContext m_streamingContext;    // This member saves the serialization context

        /// <summary>
        /// Only stores and returns the value; nothing in this class reads it.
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
    }
}
