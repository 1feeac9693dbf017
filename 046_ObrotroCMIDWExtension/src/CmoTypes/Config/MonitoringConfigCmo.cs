namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    using Farm = Obrotro.CMI.DWExtension.CmoTypes.Farm;
    using System;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CpsSdk.Base;
    using Obrotro.CMI.DWExtension.BaseTypes;
    using Obrotro.CpsSdk;
    using Obrotro.CpsSdk.Exceptions;
    using Obrotro.CMI.DWExtension.CmoTypes.Farm;
    using Obrotro.CMI.DWExtension.Localisation;
    using Obrotro.CMI.DWExtension.Tasks;
    using Obrotro.CMI.DWExtension.Permissions;

    /// <summary>
    /// Represents the type of user Monitoring config farm root CMO.
    /// </summary>
    public class MonitoringConfigCmoType : CmoTypeBase
    {
        /// <summary>
        /// Created once at type initialisation and shared by every MonitoringConfigCmo.
        /// </summary>
        private static MonitoringConfigCmoType s_instance = new MonitoringConfigCmoType();

        private MonitoringConfigCmoType()
            : base(typeof(MonitoringConfigCmo),
            "MONITORING_CONFIG", "$MonitoringConfigTitle", true)
        {
        }
        
        /// <summary>
        /// Singleton instance of MonitoringConfigCmoType.
        /// </summary>
        public static MonitoringConfigCmoType Instance
        {
            get { return s_instance; }
        }
    } // MonitoringConfigCmoType

    #region Monitoring Config Cmo definition

    /// <summary>
    /// Root Cmo for monitoring config folder
    /// </summary>
    [Serializable]
    public class MonitoringConfigCmo
        : CmoBase, IExtendedInfoView

    {
        /// <summary>
        /// The farm Cmo, this folder belongs to.
        /// </summary>
        [NonSerialized]
        private Farm.Cmo m_farmCmo;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="extension">back pointer to extension</param>
        internal MonitoringConfigCmo(Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo, DWCmiExtension extension)
            : base(extension)
        {
            // Same type, flag and icon as the deserialization path.
            InitCmoBase(
                MonitoringConfigCmoType.Instance, false,
                DWIconLibrary.IconId.MONITORING_CONFIG
                );

            // The farm is kept by reference, so the identifier uses the farm's name at the time it
            // is built.
            m_farmCmo = farmCmo;
        } // Cmo::Cmo

        /// <summary>
        /// Create the Global Object Identifier for this object
        /// </summary>
        /// <returns></returns>
        internal override string CreateGlobalObjectIdentifier()
        {
            // Type name and the farm's current name are joined by a colon, e.g. '<type
            // name>:Farm1'; a deserialized instance, which has no farm, gives '<type name>:'.
            return string.Format("{0}:{1}",
                MonitoringConfigCmoType.Instance.Name,
                m_farmCmo != null ? m_farmCmo.Name : null);
        } // Cmo::CreateGlobalObjectIdentifier


        #region serialisation stuff

        /// <summary>
        /// Serialiser Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MonitoringConfigCmo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        /// <summary>
        /// Cmo's IDeserializeCallback interface
        /// </summary>
        /// <param name="sender"></param>
        public override void OnDeserialization(Object sender)
        {
            // Base state is restored first, passing this object rather than the sender.
            base.OnDeserialization(this);

            GetDeserializeInfo(sender);

            // The base is set up again only when no sender is given.
            if (sender == null)
            {
                InitCmoBase(
                    MonitoringConfigCmoType.Instance, false,
                    DWIconLibrary.IconId.MONITORING_CONFIG
                    );
            }
        } // Cmo::OnDeserialization


        #endregion serialisation stuff


        #region CMI Interfaces

        /// <summary>
        /// Gets the name to be displayed in the management console for this CMO.
        /// </summary>
        [CmiDetailColumn(0, 120, "MonitoringConfigName")]
        public override string Name
        {
            get
            {
                // Loaded on every read, so it follows the current localisation.
                return LocalisedString.Load("$MonitoringConfigTitle");
            }
        }

        /// <summary>
        /// Null on a deserialized instance, since m_farmCmo is not serialized and nothing here
        /// restores it.
        /// </summary>
        internal Farm.Cmo FarmCmo
        {
            get
            {
                return m_farmCmo;
            }
        }

        /// <summary>
        /// Get additional control. Nothing is returned here
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public Control GetAdditionalControl(ICmiExtension extension)
        {
            return null;
        } // GetAdditionalControl


        /// <summary>
        /// Gets the "On Screen Help" string
        /// </summary>
        /// <value>String.</value>
        public string OnScreenHelp
        {
            get
            {
                return LocalisedString.Load("$MonitoringConfigNode_Information");
            } // OnScreenHelp::get
        } // OnScreenHelp

        /// <summary>
        /// No extra properties documents are desired
        /// </summary>
        public bool SupressProperties
        {
            get { return true; }
        } // SupressProperties

        #endregion CMI Interfaces

    } // class MonitoringConfigCmo

    #endregion Monitoring Config Cmo definition
}
