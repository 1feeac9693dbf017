/*
 * Provides the shared behaviour of the extension's alerts, which are read-only, transient failure
 * alerts tied to one affected object. A derived class supplies only the alert type GUID and its
 * CboType. The name, description and task list all come from that CboType, and the knowledge base
 * link is looked up by the type GUID in an embedded resource table. Everything else is fixed by
 * the constructor or by constants: rename, rollover and active content are refused and icons are
 * null. The alarm state and the framework object slot are the only values that can change.
 */
using System;
using System.Resources;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.Cmo.Alert
{
    /// <summary>
    /// Alert base class implementing the alert interfaces of the extension model.
    /// </summary>
    public abstract class AlertBaseCmo : IAlert2, IAlertPrototype
    {
        /// <summary>
        /// Opaque slot for the framework; FrameworkObject stores it and returns it unchanged.
        /// </summary>
        private Object m_FrameworkObject;
        WIExtension m_Extension;
        private ICmo m_Cmo;
        private ICmo m_AlertRoot;
        private ICmo m_AlertRaisedBy;
        private string m_GoidPrefix;
        /// <summary>
        /// Backs both AlarmState and Severity, so setting one changes the other; it starts as None.
        /// </summary>
        private AlarmState m_alarmState;
        /// <summary>
        /// Set in UTC when the object is constructed; TimeRaised and FirstTimeRaised both return
        /// it, and nothing changes it afterwards.
        /// </summary>
        private DateTime m_TimeRaised = DateTime.UtcNow;
        /// <summary>
        /// The same empty collection for the object's whole life in the shown code;
        /// RollOverControls hands out this instance.
        /// </summary>
        private CollectionOfIRollOverControl m_Rollovers = new CollectionOfIRollOverControl();
        /// <summary>
        /// Null until Tasks is first read, then cached.
        /// </summary>
        private CollectionOfICmiTask m_Tasks;

        /// <summary>
        /// Internal, so only this assembly creates alerts; target becomes AffectedObject and
        /// goidPrefix becomes the start of GlobalObjectIdentifier.
        /// </summary>
        internal AlertBaseCmo(
            WIExtension extension,
            ICmo target,
            ICmo alertRoot,
            ICmo alertRaisedBy,
            string goidPrefix
            )
        {
            m_Extension = extension;
            m_Cmo = target;
            m_alarmState = AlarmState.None;
            m_AlertRoot = alertRoot;
            m_AlertRaisedBy = alertRaisedBy;
            m_GoidPrefix = goidPrefix;
        }

        /// <summary>
        /// Return name of this object
        /// </summary>
        public string Name
        {
            get
            {
                return CboType.LocalisedName;
            }
        }

        public string LocalisedDescription
        {
            get
            {
                // Returns the same localized type name as Name.
                return CboType.LocalisedName;
            }
        }

        public string GlobalObjectIdentifier
        {
            get
            {
                // With no affected object the prefix alone is returned; otherwise the object's
                // identifier is appended, e.g. prefix "A-" and identifier "S1" give "A-S1". A null
                // prefix with an object yields just the object's identifier, because concatenation
                // treats null as empty.
                string result = m_GoidPrefix;

                if (AffectedObject != null)
                {
                    result += AffectedObject.GlobalObjectIdentifier;
                }

                return result;
            }
        }

        /// <summary>
        /// Always null for these alerts
        /// </summary>
        public ICboType AffectedObjectType
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Identifies the alert type; used to look up the knowledge base article
        /// </summary>
        public abstract Guid AlertTypeGUID { get; }

        /// <summary>
        /// URL of KB article associated with this alert type
        /// </summary>
        public string KnowledgeBaseArticle
        {
            get
            {
                // A new ResourceManager is built on every read, over the embedded resource table
                // in this assembly.
                ResourceManager RM = new ResourceManager("Obrotro.CMI.WIExt.KBArticles.KBArticles", System.Reflection.Assembly.GetExecutingAssembly());

                RM.IgnoreCase = true;
                // The key is the type GUID in hyphenated form, upper-cased, and IgnoreCase makes
                // the table keys' case irrelevant; GetString returns null when no entry exists for
                // this GUID.
                string knowledgeArticle = RM.GetString(AlertTypeGUID.ToString().ToUpper());
                return knowledgeArticle;
            }
        }

        /// <summary>
        /// Whether obrotro knowledge article is available for this alert
        /// </summary>
        public virtual bool HasObrotroKnowledge
        {
            get { return true; }
        }
        
        
        /// <summary>
        /// The object that raised this alert
        /// </summary>
        public ICmo AlertRaisedBy
        {
            get { return m_AlertRaisedBy;}
        }

        /// <summary>
        /// Time the alert was first raised
        /// </summary>
        public DateTime FirstTimeRaised
        {
            get { return m_TimeRaised; }
        }

        /// <summary>
        /// Root object of this alert
        /// </summary>
        public ICmo AlertRoot
        {
            get { return m_AlertRoot; }
        }

        /// <summary>
        /// Never user configurable
        /// </summary>
        public bool Configurable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Explicit implementations keep the two Status members apart, since IAlert and
        /// IAlertPrototype each declare one with a different type.
        /// </summary>
        AlertStatus IAlert.Status
        {
            get
            {
                return AlertStatus.Failure;
            }
        }

        public ICmiTask AffectedObjectDefaultTask
        {
            get
            {
                return null;
            }
        }

        public DateTime TimeRaised
        {
            get
            {
                return m_TimeRaised;
            }
        }

        /// <summary>
        /// Last affected conceptual object
        /// </summary>
        public ICmo AffectedObject
        {
            get
            {
                return m_Cmo;
            }
        }

        /// <summary>
        /// Not supported by this extension
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public UserControl CreateRollOverControl(CmiInterface.ICmiExtension extension)
        {
            return null;
        }

        /// <summary>
        /// Not supported by this extension
        /// </summary>
        /// <param name="LocalisedName"></param>
        /// <returns></returns>
        public bool HasRollOverControl(out string LocalisedName)
        {
            LocalisedName = null;

            return false;
        }


        /// <summary>
        /// Does not have active content with respect to Cmo's Rollover
        /// </summary>
        public bool HasActiveContentControl
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Does not have active content with respect to Cmo's Rollover
        /// </summary>
        /// <param name="iCmiExtension"></param>
        /// <param name="activeContentSettings"></param>
        /// <param name="host"></param>
        /// <returns></returns>
        public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension,
            object activeContentSettings, IActiveContentHost host)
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
        /// Always transient
        /// </summary>
        public bool IsTransient
        {
            get
            {
                return true;
            }
        }

        public CollectionOfICmiTask Tasks
        {
            get
            {
                // Built once from the CboType's tasks and then cached, so visibility is judged
                // against the raising object's configuration as it stood at the first read only.
                if (m_Tasks == null)
                {
                    m_Tasks = new CollectionOfICmiTask();

                    // Every task must be an IWIExtTask; the foreach cast throws
                    // InvalidCastException otherwise.
                    foreach (IWIExtTask task in CboType.Tasks)
                    {
                        // For a configurable raiser a task is kept only if it reports itself
                        // visible for that configuration; for any other raiser, including null,
                        // every task is kept.
                        if (AlertRaisedBy is IConfigurableCmo)
                        {
                            IConfigurableCmo configurable = (IConfigurableCmo)AlertRaisedBy;

                            if (task.IsVisible(configurable.Configurable))
                            {
                                m_Tasks.Add(task);
                            }
                        }
                        else
                        {
                            m_Tasks.Add(task);
                        }
                    }
                }

                return m_Tasks;
            }
        }

        public System.Drawing.Image LargeIcon
        {
            get { return null; }
        }

        public System.Drawing.Image LargeIcon16Colors
        {
            get { return null; }
        }

        public System.Drawing.Image SmallIcon
        {
            get { return null; }
        }

        public System.Drawing.Image SmallIcon16Colors
        {
            get { return null; }
        }

        public object FrameworkObject
        {
            get { return m_FrameworkObject; }
            set { m_FrameworkObject = value; }
        }

        public bool CanBeRenamed
        {
            get { return false; }
        }

        public bool ShowLocalDiscoveryTask
        {
            get { return false; }
        }

        public bool OnRename(string newName)
        {
            // Can never be renamed
            return false;
        }

        /// <summary>
        /// Nothing to undo, since OnRename never accepts a name.
        /// </summary>
        public void OnRenameRollback()
        {
        }

        public CollectionOfIRollOverControl RollOverControls
        {
            get
            {
                return m_Rollovers;
            }
        }

        public ICmiExtension Extension
        {
            get
            {
                return m_Extension;
            }
        }

        AlertPrototypeStatus IAlertPrototype.Status
        {
            get { return AlertPrototypeStatus.Bad; }
        }

        /// <summary>
        /// Read-only view of the same value as AlarmState.
        /// </summary>
        public AlarmState Severity
        {
            get { return m_alarmState; }
        }

        public abstract ICboType CboType { get; }

        public event EventHandler IAlertPrototypeUpdated;

        /// <summary>
        /// Lets derived classes raise IAlertPrototypeUpdated; with no subscribers the event field
        /// is null and nothing happens.
        /// </summary>
        protected void OnIAlertPrototypeUpdated(EventArgs args)
        {
            if (IAlertPrototypeUpdated != null)
            {
               IAlertPrototypeUpdated(this, args);
            }
        }
    }
}
