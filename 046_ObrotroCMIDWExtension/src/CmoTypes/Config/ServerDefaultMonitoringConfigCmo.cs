namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    using Farm = Obrotro.CMI.DWExtension.CmoTypes.Farm;
    using System;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.DWExtension.Interfaces;
    using Obrotro.CpsSdk.Base;
    using Obrotro.CMI.DWExtension.BaseTypes;
    using Obrotro.CpsSdk;
    using Obrotro.CpsSdk.Monitoring;
    using Obrotro.CpsSdk.Exceptions;
    using Obrotro.CMI.DWExtension.CmoTypes.Farm;
    using Obrotro.CMI.DWExtension.Localisation;
    using Obrotro.CMI.DWExtension.Tasks;
    using Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring;
    using Obrotro.CMI.DWExtension.Permissions;

    /// <summary>
    /// Static class for ServerDefaultMonitoringConfigCmo type instance.
    /// </summary>
    public class ServerDefaultMonitoringConfigCmoType : CmoTypeBase
    {
        /// <summary>
        /// Created once at type initialisation; the tasks added here are shared by every server
        /// default profile Cmo.
        /// </summary>
        private static ServerDefaultMonitoringConfigCmoType s_instance = new ServerDefaultMonitoringConfigCmoType();

        private ServerDefaultMonitoringConfigCmoType()
            : base(typeof(ServerDefaultMonitoringConfigCmo), "SERVER_DEFAULT_MONITORING", "$ServerDefaultTitle")
        {
            // Unlike the profile type, this set offers restore and modify default properties. It
            // has no delete, move, duplicate or add/remove servers tasks.
            AddTask(AddPerfmonMetricTask.Instance);
            AddTask(ExportToXmlFileTask.Instance);
            AddTask(ImportFromXmlFileTask.Instance);
            AddTask(PerfmonMetricsTask.Instance);
            AddTask(ServersTask.Instance);
            AddTask(RestoreTask.Instance);
            AddTask(ModifyDefaultPropertiesTask.Instance);
        }
        /// <summary>
        /// Singleton instance of CmoType{ServerDefaultMonitoringConfigCmo}.
        /// </summary>
        public static ServerDefaultMonitoringConfigCmoType Instance
        {
            get { return s_instance; }
        }
    } // ServerDefaultMonitoringConfigCmoType

    #region Monitoring Profile abstract CMO

    /// <summary>
    /// MonitoringProfileCmoBase abstract class is the base class for ServerDefaultMonitoringConfigCmo and MonitoringProfileCmo classes.
    /// </summary>
    [Serializable]
    public abstract class MonitoringProfileCmoBase : CmoBase, IKeyHolder, IDisposable
    {
        #region private fields

        /// <summary>
        /// The farm Cmo, this CMO belongs to.
        /// </summary>
        [NonSerialized]
        private Farm.Cmo m_farmCmo;

        #endregion private fields

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="farmCmo">The Farm Cmo for this CMO.</param>
        /// <param name="extenstion"></param>
        /// <returns></returns>
        internal MonitoringProfileCmoBase(Farm.Cmo farmCmo, DWCmiExtension extension)
            : base(extension)
        {
            // The farm reference is not serialized, and the deserialization constructor does not
            // restore it. Dispose also clears it, so FarmCmo may be null later.
            m_farmCmo = farmCmo;
        } // Cmo()

        /// <summary>
        /// Used only for deserialization.
        /// </summary>
        /// <param name="info">Serialize data</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext for this serialization.</param>
        protected MonitoringProfileCmoBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion constructors

        #region properties

        /// <summary>
        /// The farm Cmo.
        /// </summary>
        internal Farm.Cmo FarmCmo
        {
            get
            {
                return m_farmCmo;
            } // get
        } // FarmCmo
        
        /// <summary>
        /// The name of the profile is abstract and is implemented at the derived class level (by ServerDefaultMonitoringConfigCmo and MonitoringProfileCmo).
        /// </summary>
        public abstract override string Name
        {
            get;
        }

        internal abstract Obrotro.CpsSdk.MonitoringProfile SdkObject { get; set; }

        internal abstract long Uid { get; }

        /// <summary>
        /// Default implementation that retrieves a collection of servers from SDK object.
        /// </summary>
        internal CollectionOfICmo Servers
        {
            get
            {
                // Built fresh on every read.
                CollectionOfICmo servers = new CollectionOfICmo();

                try
                {
                    // Loads property group 4 before reading server keys. Any failure, including a
                    // null SdkObject, goes to HandleEx, and the servers gathered so far are
                    // returned.
                    SdkObject.LoadPropertyGroups(4, true);

                    foreach (TypedKey<Server> serverKey in SdkObject.ServerTypedKeys)
                    {
                        // A key that does not map to a Server.Cmo yields null, and that null is
                        // still added.
                        Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo server = FarmCmo.DiscoveredObjectsLookup.GetCmo(serverKey) as Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo;

                        servers.Add(server);
                    } // foreach
                } // try
                catch (Exception e)
                {
                    HandleEx(e);
                } // catch
                return servers;
            } // get
        } // Servers

        /// <summary>
        /// Retrieves the perfmon metrics from SDK object.
        /// Implemented by the derived classes.
        /// </summary>
        internal abstract CollectionOfICmo PerfmonMetrics
        {
            get;
        } // PerfmonMetrics
        #endregion properties

        #region public methods

        /// <summary>
        /// Implementation of IKeyHolder interface.
        /// </summary>
        public abstract TypedKeyBase Key
        {
            get;
        }
        /// <summary>
        /// Implementation of IKeyHolder interface.
        /// </summary>
        public abstract TypedKeyBase ParentKey
        {
            get;
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Handles and displays exceptions returned from the SDK
        /// </summary>
        /// <param name="ex">Exception.</param> 
        protected void HandleEx(Exception ex)
        {
            // Errors are reported through the extension's SDK error handler and not rethrown here,
            // so callers carry on with their fallback value.
            Extension.SDKErrorHandler.HandleSdkException(ex);
        } // HandleEx

        #endregion internal methods

        #region IDisposable Members

        /// <see cref="IDisposable.Dispose()"/>
        public virtual void Dispose()
        {
            // Only drops the farm reference; later reads of FarmCmo return null.
            m_farmCmo = null;
        }
        #endregion IDisposable Members

    } // Cmo

    #endregion Monitoring Profile abstract CMO

    #region Server Default Monitoring Config CMO definition

    /// <summary>
    /// ServerDefaultMonitoringConfigCmo represents the CMO for Server Default Monitoring Profile.
    /// </summary>
    [Serializable]
    public class ServerDefaultMonitoringConfigCmo
        : MonitoringProfileCmoBase, IExtendedInfoView, ICpsSdkUpdate, ICmoComparable

    {
        #region private fields

        /// <summary>
        /// The monitoring profile object from the SDK.
        /// </summary>
        [NonSerialized]
        private MonitoringProfile m_sdkObject;

        #endregion private fields

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="farmCmo">The Farm Cmo for this CMO.</param>
        /// <param name="extension">Reference to extension</param>
        /// 
        internal ServerDefaultMonitoringConfigCmo(Farm.Cmo farmCmo, DWCmiExtension extension)
            : base(farmCmo, extension)
        {
            // Same base setup as the deserialization path.
            InitializeBaseObject();

            UpdateDetailsColumns();
        } // Cmo()

        /// <summary>
        /// Used only for deserialization.
        /// </summary>
        /// <param name="info">Serialize data</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext for this serialization.</param>
        protected ServerDefaultMonitoringConfigCmo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion constructors

        /// <summary>
        /// Update details columns.
        /// </summary>
        public void UpdateDetailsColumns()
        {
        }

        #region serialisation stuff

        /// <summary>
        /// Cmo's IDeserializeCallback interface
        /// </summary>
        /// <param name="sender"></param>
        public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(this);

            // InitCmoBase is run again only when no sender is given.
            if (sender == null)
            {
                InitializeBaseObject();
            } // if (sender == null)
        } // Cmo::OnDeserialization

        #endregion serialisation stuff

        #region CMI Interfaces

        /// <summary>
        /// Gets the name to be displayed in the management console for this CMO.
        /// </summary>
        [CmiDetailColumn(0, 120, "ServerDefaultName")]
        public override string Name
        {
            get
            {
                return LocalisedString.Load("$ServerDefaultTitle");
            }
        }

        /// <summary>
        /// The SDK object for this Cmoe.
        /// </summary>
        internal override Obrotro.CpsSdk.MonitoringProfile SdkObject
        {
            get
            {
                // Fetched lazily from the farm's server default profile key and cached. If the
                // fetch fails, the error is reported, null is returned, and the next read tries
                // again.
                if (m_sdkObject == null)
                {
                    try
                    {
                        m_sdkObject = FarmCmo.SdkObject.GetObject<MonitoringProfile>(FarmCmo.SdkObject.GetFarm().Monitoring.ServerDefaultMonitoringProfileTypedKey);
                    } // try
                    catch (Exception e)
                    {
                        HandleEx(e);
                    } // catch
                } // if (m_sdkObject == null)
                return m_sdkObject;
            }
            set
            {
                // Replaces the cached object; setting null makes the next read fetch again.
                m_sdkObject = value;
            }
        }

        /// <summary>
        /// Returns the Server Default Server Config SDK Object UID.
        /// </summary>
        internal override long Uid
        {
            get
            {
                // A failed read, including one on a null SdkObject, is reported and gives 0.
                try
                {
                    return SdkObject.Uid;
                } // try
                catch (Exception e)
                {
                    HandleEx(e);
                } // catch

                return 0;
            } // get
        } // Uid

        /// <summary>
        /// The typed key that identifies the server default monitoring profile.
        /// </summary>
        public override TypedKeyBase Key
        {
            get
            {
                // A failed read is reported and gives null instead of a key.
                try
                {
                    return SdkObject.TypedKey;
                } // try
                catch(Exception e)
                {
                    HandleEx(e);
                } // catch

                return null;
            } // get
        } // Key

        /// <summary>
        /// The parent typed key for the server default monitoring profile = null.
        /// </summary>
        public override TypedKeyBase ParentKey
        {
            get
            {
                // The server default profile has no parent key.
                return null;
            } // get
        } // ParentKey

        /// <summary>
        /// Create the Global Object Identifier for this object
        /// </summary>
        /// <returns></returns>
        internal override string CreateGlobalObjectIdentifier()
        {
            // Type name and the farm's current name are joined by a colon, using the farm's name
            // at the time of the call; a deserialized instance, which has no farm, gives '<type name>:'.
            return string.Format("{0}:{1}", ServerDefaultMonitoringConfigCmoType.Instance.Name, FarmCmo != null ? FarmCmo.Name : null);
        } // Cmo::CreateGlobalObjectIdentifier

        /// <summary>
        /// Returns the PL View Context for server default monitoring configuration.
        /// </summary>
        internal override IPLVContext PLVContext
        {
            get
            {
                // A new context is created on every read.
                return new PLVContext(FarmCmo);
            } // get
        } // PLV_Context

        internal override CollectionOfICmo PerfmonMetrics
        {
            get
            {
                // Built fresh on every read, with a new PerfmonMetricCmo per metric.
                CollectionOfICmo perfmonMetrics = new CollectionOfICmo();

                try
                {
                    // Group 2 is the group whose arrival refreshes the perfmon metrics view in
                    // Update. On failure, the error is reported and the metrics gathered so far
                    // are returned.
                    SdkObject.LoadPropertyGroups(2, true);

                    foreach (ServerPerformanceMetric perfmon in SdkObject.ServerPerformanceMetrics)
                    {
                        perfmonMetrics.Add(new PerfmonMetricCmo(perfmon, this, Extension));
                    } // foreach (ServerPerformanceMetric perfmon in SdkObject.ServerPerformanceMetrics)
                } // try
                catch (Exception e)
                {
                    HandleEx(e);
                } // catch
                return perfmonMetrics;
            } // get
        }


        /// <summary>
        /// Performs uninitialized object initialization.
        /// </summary>
        private void InitializeBaseObject()
        {
            // Used by both the constructor and deserialization so that the two set up the base
            // identically.
            InitCmoBase(ServerDefaultMonitoringConfigCmoType.Instance, false, DWIconLibrary.IconId.MONITORING_PROFILE);
        } // InitializeBaseObject

        /// <summary>
        /// Gets the "On Screen Help" string
        /// </summary>
        /// <value>String.</value>
        public string OnScreenHelp
        {
            get
            {
                return LocalisedString.Load("$ServerDefaultNode_Information");
            } // get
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

        
        #region ICpsSdkUpdate Members

            /// <summary>
            /// Update object when property set has changed
            /// </summary>
            /// <param name="updatedGroupIdHint"></param>
        public void Update(Int32 updatedGroupIdHint)
        {
            //Let sdk object reload any property sets have come through
            try
            {
                // The reload comes before the view refreshes below so that they read the new data.
                // A failed reload is reported, and the refreshes still run.
                SdkObject.LoadPropertyGroups(updatedGroupIdHint, true);
            }
            catch (Exception e)
            {
                this.Extension.SDKErrorHandler.HandleSdkException(e);
            }

            //The Performance tab needs refreshed if group 2 is received.
            if ((updatedGroupIdHint & 2) > 0)
            {
                // The hint is a bit mask. For example, 3 triggers both refreshes, 2 only this one,
                // and 4 neither.
                Extension.Framework.RefreshView(this, PerfmonMetricsTask.Instance);
            }


            // Group 1 changes this node's presentation, so the discovery manager is told to
            // refresh the view and the presentation list. Extension.DiscoveryManager must be a
            // BaseDiscoveryManager for the cast to succeed.
            if ((updatedGroupIdHint & 1) > 0)
            {
                 // Update PL Node for ServersCmo name and number of servers
                Extension.DiscoveryManager.NoteCmoChanged(this, NotificationFlags.RefreshView | NotificationFlags.UpdatePresentationList);
            } // if ((updatedGroupIdHint & 1) > 0)
        } // Update
        #endregion

        #region ICmoComparable Members

        /// <summary>
        /// Serverdefault monitoring config cmo will allways be the first in the sort order.
        /// </summary>
        public int CompareToCmo( Obrotro.CMI.CmiInterface.ICmo cmo )
        {
            // Returns -1 for every argument, itself included, so this node sorts before its
            // siblings.
            return -1;
        } // CompareToCmo

        #endregion

        #region IDisposable Members

        /// <see cref="IDisposable.Dispose()"/>
        public override void Dispose()
        {
            // Drops the cached SDK object before the base clears the farm reference.
            m_sdkObject = null;
            base.Dispose();
        }
        #endregion IDisposable Members


    } // ServerDefaultMonitoringConfigCmo

    #endregion Server Default Monitoring Config CMO definition

} // Obrotro.CMI.DWExtension.CmoTypes.Config
