/*
 * Wraps one raised alert, as received in its alert details, as a browsable object with tasks and
 * rollover panels. The static factory picks a plain alert or one of three capped-alert subtypes by
 * type id and severity. The private constructor copies the details and resolves the raising
 * server, affected object and prototype through the scope's farm. It then builds the task and
 * rollover collections, and rebuilds them each time the prototype raises its updated event.
 * Singleton bookkeeping lets one alert absorb later duplicates: it records their keys and takes on
 * their raise time.
 */
using System;
using System.Collections;
using System.Resources;
using System.Reflection;
using MetaFrameCOM;

using Obrotro.SMA;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Alert
{
    /// <summary>
    /// Alert class.
    /// </summary>
    public class Cmo : Obrotro.CMI.CmiLib.Types.Alerts.Alert, IAlert2
    {
        #region Variables
        /// <summary>
        /// Looked up by alert type id in the scope's prototypes; stays null when no prototype
        /// matches, and most members check for that.
        /// </summary>
        private SmaAlertPrototypeCmo m_smaAlertPrototypeCmo;
        private AlertScope m_alertScope;
        private CollectionOfICmiTask m_allTasks;
        private CollectionOfIRollOverControl m_rolloverControls;

        /// <summary>
        /// Result of the server-name lookup; its presence gates the resolve task and the
        /// server-name suffix of the singleton key.
        /// </summary>
        private ICmo m_AlertRaisedBy;
        private ICmo m_AffectedObject;
        private ICmo m_alertRoot;

        private DateTime m_timeRaised; 
        private DateTime m_firstTimeRaised; 
        /// <summary>
        /// Set only when the prototype is marked singleton; otherwise it remains null.
        /// </summary>
        private string m_singletonKey; 
        /// <summary>
        /// Keys of the alerts folded into this one by AddSingleton, in call order; duplicate keys
        /// are not filtered.
        /// </summary>
        private ArrayList m_singletonAlertKeys = new ArrayList();

        /// <summary>
        /// Serialises task rebuilds triggered by prototype update events.
        /// </summary>
        private object m_lock = new object();
      
        //data from alert details
        private int m_alertID; 
        private short m_bias;
        /// <summary>
        /// Left null when the details carry no extra info or an empty array.
        /// </summary>
        private string[] m_extraInfo;
        private Guid m_kbId;
        private string m_owningObject;
        private string m_serverName;
        private short m_severity;
        private string m_source;
        /// <summary>
        /// Raw value from the details, later read as DateTime ticks.
        /// </summary>
        private long m_smaTimeRaised; 
        private Guid m_typeId;
        #endregion Variables


        #region Constructors/Deconstructor
        /// <summary>
        /// Hides the base factory. Capped alerts are split by severity: 5 or 10 gives the warning
        /// subtype, 15 or 20 the error subtype, 25 the unreachable subtype. Every other type id
        /// gets a plain Cmo. The type-id comparison is an exact string match.
        /// </summary>
        new public static Cmo CreateInstance(AlertDetails alertDetails,AlertScope alertScope)
        {
            Cmo newAlert;
            
            if ( alertDetails.TypeId == CMIExtension.CAP_ALERT_GUID_STRING)
            {             
                if (alertDetails.Severity <= 10)
                {
                    newAlert = new CmoForCapWarningAlert(alertDetails, alertScope);
                }
                else if (alertDetails.Severity <=20)
                {
                    newAlert = new CmoForCapErrorAlert(alertDetails, alertScope);
                }
                else
                {
                    newAlert = new CmoForCapUnreachableAlert(alertDetails, alertScope);
                } 

            }
            else
            {
                newAlert = new Cmo(alertDetails, alertScope);        

            }


            return newAlert;
        }

        /// <summary>
        /// Private, so only this factory and the nested capped types can create instances.
        /// </summary>
        private Cmo(AlertDetails alertDetails, AlertScope alertScope)
        {
            m_alertScope = alertScope;

            m_alertID = alertDetails.AlertId;
            m_bias = alertDetails.Bias;

            if(alertDetails.ExtraInfo!=null && alertDetails.ExtraInfo.Length >0)
            {
                m_extraInfo = alertDetails.ExtraInfo;
            }

            // Guid(string) throws when the id is null or not a valid GUID, so malformed details
            // fail construction here.
            m_kbId = new Guid(alertDetails.KbId);
            m_owningObject = alertDetails.OwningObject;
            m_serverName = alertDetails.ServerName;
            m_severity = alertDetails.Severity;
            m_source = alertDetails.Source;
            m_smaTimeRaised = alertDetails.TimeRaised;
            m_typeId = new Guid(alertDetails.TypeId);

            // The number is taken as 100-nanosecond ticks since 0001-01-01. Values outside
            // DateTime's range throw ArgumentOutOfRangeException.
            m_timeRaised = new DateTime(m_smaTimeRaised);
            // FirstTimeRaised keeps this value even after AddSingleton moves m_timeRaised on.
            m_firstTimeRaised = m_timeRaised;

            m_AlertRaisedBy = m_alertScope.Farm.DiscoveredObjectLookup.GetServerCmoByName(m_serverName);
            m_AffectedObject = m_alertScope.Farm.DiscoveredObjectLookup.GetCmoByObjectString(m_owningObject);

            m_alertRoot = m_alertScope.Farm;

            m_smaAlertPrototypeCmo = m_alertScope.SmaAlertPrototypes[m_typeId] as SmaAlertPrototypeCmo;
            if (m_smaAlertPrototypeCmo != null)
            {
                // The prototype keeps a reference to this alert through the handler until Dispose
                // removes it.
                m_smaAlertPrototypeCmo.IAlertPrototypeUpdated += new EventHandler(AlertPrototypeUpdated);
            }

            

            if (m_smaAlertPrototypeCmo != null && m_smaAlertPrototypeCmo.Singleton)
            {
                // Built from the upper-case type GUID, owning object string and severity, plus the
                // server name when found. For owning object "X", severity 20 and server "S" this
                // gives "<GUID>X20S". Later AlarmState changes do not update it.
                m_singletonKey = m_typeId.ToString().ToUpper() + m_owningObject + m_severity.ToString();
                if (m_AlertRaisedBy != null)
                {
                    m_singletonKey += m_AlertRaisedBy.Name;
                }

            }

            //// Add all the Tasks
            m_allTasks = new CollectionOfICmiTask();
            // Fresh empty collections first; UpdateTasksAndRollovers then replaces both fields.
            m_rolloverControls = new CollectionOfIRollOverControl();
            UpdateTasksAndRollovers();
        

        }

        /// <summary>
        /// Removing a newly created delegate works because delegates for the same method and target
        /// compare equal.
        /// </summary>
        public void  Dispose()
        {
            if (m_smaAlertPrototypeCmo != null)
            {
                m_smaAlertPrototypeCmo.IAlertPrototypeUpdated -= new EventHandler(AlertPrototypeUpdated);
            }
        }
        /// <summary>
        /// Builds new collections and only then assigns them to the fields. Readers of Tasks
        /// therefore get either the old or the new complete collection, never one being filled.
        /// </summary>
        private void UpdateTasksAndRollovers()
        {
            CollectionOfICmiTask tasks = new CollectionOfICmiTask();
            CollectionOfIRollOverControl rolloverControls = new CollectionOfIRollOverControl();

            

            // Enable, disable and configure are offered only with a prototype and the
            // alert-configuration privilege.
            if (m_smaAlertPrototypeCmo != null && m_alertScope.AdministratorInformation.HasPrivilege(MetaFrameAdminPrivilege.MetaFrameAdminPrivilege_Alert_General_Configuration))
            {
                // A prototype that is EnabledButNotNotifying gets neither an enable nor a disable
                // task.
                if (m_smaAlertPrototypeCmo.Status == AlertPrototypeStatus.Enabled)
                {
                    tasks.Add(DisableAlertTask.Instance);
                }
                else if (m_smaAlertPrototypeCmo.Status == AlertPrototypeStatus.Disabled)
                {
                    tasks.Add(EnableAlertTask.Instance);
                }

                if (Configurable)
                {
                    tasks.Add(ConfigureAlertTask.Instance );
                    rolloverControls.Add(new ConfigurationRollover(m_smaAlertPrototypeCmo));
                }
            }

            if (m_AlertRaisedBy != null)
            {
                tasks.Add(ResolveAlertTask.Instance);
            }

            // The subtype hook runs last, so it can add to or remove from everything added above.
            ConfigureTypeSpecificTasks(tasks);

            m_allTasks = tasks;
            m_rolloverControls = rolloverControls; 
        }
        /// <summary>
        /// Called from the base constructor, so overrides run before any subtype constructor body.
        /// Fields set earlier in the base constructor, such as m_alertScope, are already available.
        /// </summary>
        protected virtual void ConfigureTypeSpecificTasks(CollectionOfICmiTask tasks)
        {

        }
        #endregion  Constructors/Deconstructor


        #region IAlert Members

        ///<summary>
        ///The knowledge base article
        ///</summary>
        public string ObrotroKnowledgeBaseArticle
        {
            get
            {
                // Returned when no prototype matches.
                String kbArticle = "no article";

                if (m_smaAlertPrototypeCmo != null)
                {
                    kbArticle = m_smaAlertPrototypeCmo.ObrotroKnowledgeBaseArticle(m_extraInfo);
                }

                return kbArticle;
            }
        }

        ///<summary>
        ///The ID of the alert
        ///</summary>
        public int AlertID
        {
            get { return m_alertID; }
        }

        /// <summary>
        /// The name of the server that the alert was raised on
        /// </summary>
        public string ServerName
        {
            get{return m_serverName;}
        }

        /// <summary>
        /// The alertkey
        /// </summary>
        public string AlertKey
        {
            // For server "SRV1" and id 42 this gives "SRV1:42".
            get { return GenerateAlertKey(ServerName, AlertID);}    
        }

        ///<summary>
        ///The object on which the alert was raised
        ///</summary>
        public override ICmo AffectedObject
        {
            get { return m_AffectedObject;}
        }

        /// <summary>
        /// The Default Task to be performed On the AffectedObject
        /// </summary>
        public override ICmiTask AffectedObjectDefaultTask
        {
            get { return m_smaAlertPrototypeCmo.AffectedObjectTask;}
        }

        /// <summary>
        /// The date / time the alert was raised
        /// </summary>
        public override DateTime TimeRaised
        {
            get { return m_timeRaised; }
        }

        /// <summary>
        /// The AlarmState of the alert
        /// </summary>
        public override AlarmState AlarmState
        {
            // Severity values are cast directly to AlarmState; the setter writes the cast value
            // back into m_severity.
            get { return (AlarmState)m_severity; }
            set { m_severity = (short)value; }
        }

        #endregion


        #region Public Members

        /// <summary>
        /// The underlying AlertPrototypeCmo
        /// </summary>
        public SmaAlertPrototypeCmo SmaAlertPrototypeCmo
        {
            get { return m_smaAlertPrototypeCmo; }
        }

        /// <summary>
        /// The key that is used to identify singleton alerts
        /// </summary>
        public string SingletonKey
        {
            get { return m_singletonKey; }
        }

        /// <summary>
        /// An arraylist of alertkeys that have been singletoned
        /// </summary>
        public ArrayList SingletonAlertKeys
        {
            get { return m_singletonAlertKeys; }
        }
        
        /// <summary>
        /// The CboType of this Alert type
        /// </summary>
        public override ICboType CboType
        {
            get
            {
                return CmoType.Instance;
            }
        }

        private bool m_beingResolved;

        public bool IsBeingResolved
        {
            get
            {
                return m_beingResolved;
            }
            set
            {
                m_beingResolved = value;
            }
        }

        /// <summary>
        /// This method singletons this alert and then adds the alertkey of the 
        /// singletoned alert within the 
        /// AlertKeysOfSingletonedAlerts property
        /// </summary>
        /// <param name="singleton"></param>
        public void AddSingleton(Cmo singleton)
        {
            // The surviving alert takes the absorbed alert's raise time and records its key.
            // Repeated calls append again.
            m_timeRaised = singleton.m_timeRaised;
            m_singletonAlertKeys.Add(singleton.AlertKey);
        }
        #endregion

        #region 6.2

        public virtual bool HasObrotroKnowledge
        {
            get
            {
                return true;
            }
        }

        public virtual string KnowledgeBaseArticle   
        {
            get
            {
                // Prototype text wins; the embedded resource table is read only when no prototype
                // matched.
                if (m_smaAlertPrototypeCmo != null)
                {
                    return m_smaAlertPrototypeCmo.ObrotroKnowledgeBaseArticle(m_extraInfo);
                }


                // Keys are the upper-case KB GUID, and lookups ignore case. GetString returns null
                // when no entry exists.
                ResourceManager rm = new ResourceManager("Obrotro.CMI.KnowledgeBaseExtension.KBArticles.KBArticles", Assembly.GetExecutingAssembly());
                rm.IgnoreCase = true;
                string kbArticle =rm.GetString(m_kbId.ToString().ToUpper());
                
                return SmaAlertPrototypeCmo.ApplyParameters(kbArticle,m_extraInfo);
            }
        }

        public virtual ICmo AlertRaisedBy
        {
            get
            {
                return m_AlertRaisedBy;
            }
        }

        public virtual DateTime FirstTimeRaised
        {
            get
            {
                return m_firstTimeRaised;
            }
        }

        public virtual Guid AlertTypeGUID
        {
            get
            {
                return m_typeId;
            }
        }

        public virtual ICmo AlertRoot 
        {
            get
            {
                return m_alertRoot;
            }
        }

        public virtual AlertScope AlertScope
        {
            get
            {
                return m_alertScope;
            }
        }

        public virtual bool Configurable
        {
            get
            {
                return m_smaAlertPrototypeCmo.Configurable;
            }
        }

        public AlertStatus Status
        {
            get
            {
                // Statuses other than Enabled and EnabledButNotNotifying map to Disabled.
                switch (m_smaAlertPrototypeCmo.Status)
                {
                    case AlertPrototypeStatus.Enabled :
                        return AlertStatus.Enabled;
                    case AlertPrototypeStatus.EnabledButNotNotifying: 
                        return AlertStatus.EnabledButNotNotifying;
                    case AlertPrototypeStatus.Disabled :
                    default :
                        return AlertStatus.Disabled;
                }
            }


        }
        #endregion

        #region Staticluff
        /// <summary>
        /// Static so a key can be computed from a server name and id without an instance; AlertKey
        /// uses it.
        /// </summary>
        static public string GenerateAlertKey(string serverName,int alertID)
        {
            return serverName + ":" + alertID.ToString();
        }
        #endregion  Staticluff 
		
        public void AlertPrototypeUpdated(object sender, EventArgs args)
        {
            // Without the lock, two update events could rebuild at once and leave the two fields
            // from different rebuilds.
            lock (m_lock)
            {
                UpdateTasksAndRollovers();
            }
        }

        #region ICmo Overrides

        public override string GlobalObjectIdentifier
        {
            get 
            {
                // With CboType.Name "KBGENERICALERT", farm identifier "F", server "SRV1" and id 42
                // this gives "KBGENERICALERT:F_SRV1:42".
                return CboType.Name + ":" + m_alertScope.Farm.GlobalObjectIdentifier + "_" + AlertKey;
            }
        }

        public override string Name
        {
            get
            {
                return m_smaAlertPrototypeCmo.Name;

            }
        }

        public override string LocalisedDescription
        {
            get
            {
                return m_smaAlertPrototypeCmo.LocalisedDescription;

            }
        }
        #endregion  ICmo Overrides

        #region ICbo Overrides

        public override CollectionOfICmiTask Tasks
        {
            get
            {
                return m_allTasks;
            }
        }

        public override CollectionOfIRollOverControl RollOverControls
        {
            get
            {
                return m_rolloverControls;
            }
        }

        #endregion ICbo Overrides

        #region Object Overrides
        /// <summary>
        /// Compares seven values. AffectedObject and AlertRoot are compared by reference through
        /// the interface. Name goes through the virtual getter, so capped subtypes compare their
        /// formatted names.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Cmo)
            {
                Cmo a = obj as Cmo;
                if ( AlertID == a.AlertID &&
                    Name == a.Name &&
                    AffectedObject == a.AffectedObject &&
                    AlertRoot == a.AlertRoot &&
                    AlertTypeGUID == a.AlertTypeGUID &&
                    GlobalObjectIdentifier == a.GlobalObjectIdentifier &&
                    ServerName == a.ServerName )
                {
                    return true;
                }
            }

            return false;
        }
        #endregion  Object Overrides 

        /// <summary>
        /// Nesting gives these subtypes access to Cmo's private constructor and fields, such as
        /// m_extraInfo and m_serverName.
        /// </summary>
        private abstract class CmoForCapAlert :  Cmo 
        {
            public CmoForCapAlert(AlertDetails alertDetails, AlertScope alertScope)
                : base(alertDetails, alertScope)
            {
            }

            protected override void ConfigureTypeSpecificTasks(CollectionOfICmiTask tasks)
            {
                // Release is offered only when the scope's alert collection reports support for
                // releasing capped alerts.
                if ( AlertScope.Alerts.ReleaseCappedAlertsSupported )
                {
                    tasks.Add(ReleaseCappedAlert.Instance);
                }

                // Capped alerts never show the disable task, even when the base rules added it.
                if (tasks.Contains(DisableAlertTask.Instance))
                {
                    tasks.Remove(DisableAlertTask.Instance);
                }
            
            }
        }
        private class CmoForCapWarningAlert : CmoForCapAlert  
        {
            public CmoForCapWarningAlert(AlertDetails alertDetails, AlertScope alertScope)
                :base(alertDetails,alertScope)
            {
            }

            /// <summary>
            /// Loaded once, when the type initialises. Placeholder {0} receives extra info 0 and
            /// {1} the server name; the description uses the same text as the name.
            /// </summary>
            static string c_name = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$CapAlertNameForSeverity10");   

            public override string Name
            {
                get
                {
                    return string.Format(
                        c_name,
                        m_extraInfo[0],
                        m_serverName);

                }
            }

            public override string LocalisedDescription
            {
                get
                {

                    return string.Format(
                        c_name,
                        m_extraInfo[0],
                        m_serverName);

                }
            }
        }

        private class CmoForCapErrorAlert : CmoForCapAlert  
        {
            public CmoForCapErrorAlert(AlertDetails alertDetails, AlertScope alertScope)
                :base(alertDetails,alertScope)
            {
            }

            /// <summary>
            /// Here {0} is extra info 1, {1} is extra info 0 and {2} is the server name.
            /// </summary>
            static string c_name = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$CapAlertNameForSeverity20");   

            public override string Name
            {
                get
                {
                    return string.Format(
                            c_name,
                            m_extraInfo[1],
                            m_extraInfo[0],
                            m_serverName);

                }
            }

            public override string LocalisedDescription
            {
                get
                {

                    return string.Format(
                        c_name,
                            m_extraInfo[1],
                            m_extraInfo[0],
                            m_serverName);

                }
            }
        }

        private class CmoForCapUnreachableAlert : CmoForCapAlert    
        {
            public CmoForCapUnreachableAlert(AlertDetails alertDetails, AlertScope alertScope)
                :base(alertDetails,alertScope)
            {
            }

            /// <summary>
            /// Here the first three extra-info values fill placeholders {0} to {2} in reverse
            /// order, and {3} is the server name.
            /// </summary>
            static string c_name = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$CapAlertNameForSeverity30");   

            public override string Name
            {
                get
                {
                    return string.Format(
                            c_name,
                            m_extraInfo[2],
                            m_extraInfo[1],
                            m_extraInfo[0],
                            m_serverName);

                }
            }

            public override string LocalisedDescription
            {
                get
                {

                    return string.Format(
                        c_name,
                        m_extraInfo[2],
                        m_extraInfo[1],
                        m_extraInfo[0],
                        m_serverName);

                }
            }
        }
    }
}
