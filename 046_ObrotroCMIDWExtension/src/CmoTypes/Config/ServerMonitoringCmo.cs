using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using System.Runtime.Serialization;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    /// <summary>
    /// Singleton type descriptor for the server monitoring folder; the private constructor leaves
    /// Instance as the only one.
    /// </summary>
    public class ServerMonitoringCmoType : CmoTypeBase
    {
        private ServerMonitoringCmoType()
            : base(typeof(ServerMonitoringCmo), "SERVER_MONITORING_FOLDER", "$ServerMonitoringFolderTitle", true)
        {
        }

        public static ServerMonitoringCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }

        private static ServerMonitoringCmoType s_instance = new ServerMonitoringCmoType();
    }

    [Serializable]
    public class ServerMonitoringCmo : CmoBase
    {
        internal ServerMonitoringCmo(Cmo farmCmo, DWCmiExtension extension)
            : base(extension)
        {
            InitCmoBase(ServerMonitoringCmoType.Instance, false, DWIconLibrary.IconId.SERVER_DEFAULT_MONITORING);
            // Not serialized and assigned only in this constructor, so a deserialized instance has
            // a null farm. FarmCmo then returns that null.
            m_farmCmo = farmCmo;
        }

        internal override string CreateGlobalObjectIdentifier()
        {
            // Only the farm name varies, so two of these folders under one farm would share an
            // identifier. Farm "Sales" gives "<type name>:Sales"; a deserialized instance, which has
            // no farm, gives "<type name>:".
            return String.Format("{0}:{1}",
                ServerMonitoringCmoType.Instance.Name,
                m_farmCmo != null ? m_farmCmo.Name : null
                );
        }

        #region Serialisation

        protected ServerMonitoringCmo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// This must be overriden as this is where we recover objects which can't be 
        /// serialized
        /// </summary>
        /// <param name="sender"></param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(this);
            // Runs on both deserialization calls, unlike the initialisation below.
            GetDeserializeInfo(sender);
            if (sender == null)
            {
                // This is called twice, believe it or not
                // We only want to handle this once
                InitCmoBase(ServerMonitoringCmoType.Instance, false, DWIconLibrary.IconId.SERVER_DEFAULT_MONITORING);
            }
        }

        #endregion

        #region Public Interface

        [CmiDetailColumn(0, 120, "MonitoringConfigName")]
        public override string Name
        {
            get
            {
                // Not stored: always the localised title, so every farm's folder shows the same
                // name.
                return LocalisedString.Load("$ServerMonitoringFolderTitle");
            }
        }

        internal Cmo FarmCmo
        {
            get
            {
                return m_farmCmo;
            }
        }
        #endregion

        #region Member Variables

        [NonSerialized]
        private Cmo m_farmCmo;
        #endregion Member variables
    }
}
