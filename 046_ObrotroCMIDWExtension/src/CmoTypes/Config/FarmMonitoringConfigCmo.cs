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

    /// <summary>
    /// Represents the type of user Farm root farmwide monitoring CMO.
    /// </summary>
    public class FarmMonitoringConfigCmoType : CmoTypeBase
    {
        /// <summary>
        /// Created once at type initialisation and shared by every FarmMonitoringConfigCmo.
        /// </summary>
        private static FarmMonitoringConfigCmoType s_instance = new FarmMonitoringConfigCmoType();

        private FarmMonitoringConfigCmoType()
            : base(typeof(FarmMonitoringConfigCmo),
            "FARM_MONITORING", "$FarmWideMonitoringConfigTitle")
        {
        }
        
        /// <summary>
        /// Singleton instance of FarmMonitoringConfigCmoType.
        /// </summary>
        public static FarmMonitoringConfigCmoType Instance
        {
            get { return s_instance; }
        }
    } // FarmMonitoringConfigCmoType

    #region FarmWide Monitoring Config Cmo definition

    /// <summary>
    /// Cmo for the farm wide monitoring config folder
    /// </summary>
    [Serializable]
    public class FarmMonitoringConfigCmo
        : CmoBase, IExtendedInfoView

    {
        /// <summary>
        /// Farm name
        /// </summary>
        [NonSerialized]
        private string m_farmName;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="extension">back pointer to extension</param>
        internal FarmMonitoringConfigCmo(Farm.Cmo farmCmo, DWCmiExtension extension)
            : base(extension)
        {
            // The farm name is read once, so the identifier does not follow later renames of the
            // farm. The field is not serialized, so it is null after deserialization.
            m_farmName = farmCmo.Name;

            // Same type, flag and icon as the deserialization path, so both paths set up the base
            // identically.
            InitCmoBase(
                FarmMonitoringConfigCmoType.Instance, false,
                DWIconLibrary.IconId.FARM_WIDE_MONITORING
                );
        } // Cmo::Cmo

        /// <summary>
        /// Create the Global Object Identifier for this object
        /// </summary>
        /// <returns></returns>
        internal override string CreateGlobalObjectIdentifier()
        {
            // Type name and farm name are joined by a colon, which gives one identifier per farm,
            // e.g. '<type name>:Farm1'.
            return string.Format("{0}:{1}",
                FarmMonitoringConfigCmoType.Instance.Name,
                m_farmName);
        } // Cmo::CreateGlobalObjectIdentifier


        #region serialisation stuff

        /// <summary>
        /// Serialiser Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected FarmMonitoringConfigCmo(SerializationInfo info, StreamingContext context)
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

            // The base is set up again only when no sender is given; otherwise the state restored
            // above is kept.
            if (sender == null)
            {
                InitCmoBase(
                    FarmMonitoringConfigCmoType.Instance, false,
                    DWIconLibrary.IconId.FARM_WIDE_MONITORING
                    );
            }
        } // Cmo::OnDeserialization


        #endregion serialisation stuff


        #region CMI Interfaces

        /// <summary>
        /// Gets the name to be displayed in the management console for this CMO.
        /// </summary>
        [CmiDetailColumn(0, 120, "FarmWideMonitoringConfigName")]
        public override string Name
        {
            get
            {
                // Loaded on every read, so the name follows the current localisation.
                return LocalisedString.Load("$FarmWideMonitoringConfigTitle");
            }
        }

        /// <summary>
        /// Gets the "On Screen Help" string
        /// </summary>
        /// <value>String.</value>
        public string OnScreenHelp
        {
            get
            {
                return LocalisedString.Load("$FarmwideMonitoringNode_Information");
            } // OnScreenHelp::get
        } // OnScreenHelp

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
        /// No extra properties documents are desired
        /// </summary>
        public bool SupressProperties
        {
            get { return true; }
        } // SupressProperties

        #endregion CMI Interfaces

    } // class FarmMonitoringConfigCmo

    #endregion FarmWide Monitoring Config Cmo definition
}
