/*
 * Provides a base for alert prototypes. Each prototype holds the extension, the type of object it
 * is raised on and a severity. It builds small Alert objects that carry an affected object, a
 * root, a name and a raise time, and that pass most other members back to the prototype. Derived
 * classes create alerts with CreateAlert and send them with PostAlert, which goes to the affected
 * object's farm when it has one and otherwise to the extension. Assigning Status or Severity
 * raises IAlertPrototypeUpdated. The identifier is built from the CboType name with an empty
 * suffix.
 */
namespace Obrotro.CMI.PSE.BaseClasses
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Assembly;
    using Obrotro.CMI.PSE.Core.Resources;
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public abstract class AlertPrototypeBase : NonFarmCmoBase, IAlertPrototype, ICmo2, ICmo, ICbo
    {
        /// <summary>
        /// Has an empty unique suffix and never sets a farm name, so the base's empty default is
        /// used. For a type name T the global identifier is therefore "T::".
        /// </summary>
        private class AlertIdentifier : CmoIdentifier
        {
            public AlertIdentifier(CmoTypeName type)
                : base(type)
            {
            }

            #region public properties
            public override string UniqueSuffix
            {
                get { return ""; }
            }
            #endregion
        }

        /// <summary>
        /// One raised occurrence of a prototype. It stores only the affected object, root, name and
        /// raise time. Icons, tasks, rename, knowledge-base and content members read from the
        /// prototype on each call, so they show the prototype's current values.
        /// </summary>
        private class Alert : IAlert2, IAlert, ICmo2, ICmo, ICbo
        {
            private AlertPrototypeBase m_prototype;
            private ICmo m_affected;
            private ICmo m_root;
            private string m_name;
            private object m_frameworkObject;
            /// <summary>
            /// Captured in UTC when the alert is constructed. FirstTimeRaised and TimeRaised both
            /// return this same value.
            /// </summary>
            private DateTime m_timeRaised = DateTime.UtcNow;

            public Alert(AlertPrototypeBase prototype, ICmo affected, ICmo root, string name)
            {
                m_prototype = prototype;
                m_affected = affected;
                m_root = root;
                m_name = name;
            }

            #region IAlert Members

            public ICmo AffectedObject
            {
                get { return m_affected; }
            }

            public ICmo AlertRoot
            {
                get { return m_root; }
            }

            public string Name
            {
                get { return m_name; }
            }

            /// <summary>
            /// Reports the affected object as the raiser, which is the same value AffectedObject
            /// returns.
            /// </summary>
            public ICmo AlertRaisedBy
            {
                get { return m_affected; }
            }

            public DateTime FirstTimeRaised
            {
                get { return m_timeRaised; }
            }

            public DateTime TimeRaised
            {
                get { return m_timeRaised; }
            }

            public string GlobalObjectIdentifier
            {
                get {
                    // Joins the prototype's identifier, the affected object's identifier and the
                    // alert name with ':'. For example, prototype "T::", affected "A:F:S" and name
                    // "N" give "T:::A:F:S:N". The affected object must be non-null here, or the
                    // call throws NullReferenceException.
                    return m_prototype.GlobalObjectIdentifier + ':' + m_affected.GlobalObjectIdentifier + ':' + m_name; 
                }
            }

            /// <summary>
            /// An alert object always reports Raised; no other status is stored.
            /// </summary>
            public AlertStatus Status
            {
                get { return AlertStatus.Raised; }
            }

            public object FrameworkObject
            {
                get
                {
                    return m_frameworkObject;
                }
                set
                {
                    m_frameworkObject = value;
                }
            }

            /// <summary>
            /// Severity is read from the prototype each time, so a later change to the prototype's
            /// Severity shows on alerts that already exist. The setter stores nothing.
            /// </summary>
            public AlarmState AlarmState
            {
                get
                {
                    return m_prototype.Severity;
                }
                set
                {
                }
            }

            #endregion

            #region IAlertPrototype Members
            public ICmiTask AffectedObjectDefaultTask
            {
                get
                {
                    return m_prototype.AffectedObjectDefaultTask;
                }
            }

            public Guid AlertTypeGUID
            {
                get
                {
                    return m_prototype.AlertTypeGUID;
                }
            }

            public bool Configurable
            {
                get
                {
                    return m_prototype.Configurable;
                }
            }

            public IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
            {
                return m_prototype.CreateActiveContentControl(iCmiExtension, activeContentSettings, host);
            }

            public UserControl CreateRollOverControl(ICmiExtension extension)
            {
                return m_prototype.CreateRollOverControl(extension);
            }

            public bool HasObrotroKnowledge
            {
                get { return m_prototype.HasObrotroKnowledge; }
            }

            public string KnowledgeBaseArticle
            {
                get { return m_prototype.KnowledgeBaseArticle; }
            }
            #endregion
            #region ICmo Members
            public bool HasActiveContentControl
            {
                get
                {
                    return m_prototype.HasActiveContentControl;
                }
            }

            public bool HasRollOverControl(out string LocalisedName)
            {
                return m_prototype.HasRollOverControl(out LocalisedName);
            }

            /// <summary>
            /// Alerts report transient no matter what the prototype says.
            /// </summary>
            public bool IsTransient
            {
                get { return true; }
            }

            public ICboType CboType
            {
                get
                {
                    return m_prototype.CboType;
                }
            }

            public System.Drawing.Image LargeIcon
            {
                get
                {
                    return m_prototype.LargeIcon;
                }
            }

            public System.Drawing.Image LargeIcon16Colors
            {
                get
                {
                    return m_prototype.LargeIcon16Colors;
                }
            }

            public string LocalisedDescription
            {
                get
                {
                    return m_prototype.LocalisedDescription;
                }
            }

            public System.Drawing.Image SmallIcon
            {
                get
                {
                    return m_prototype.SmallIcon;
                }
            }

            public System.Drawing.Image SmallIcon16Colors
            {
                get
                {
                    return m_prototype.SmallIcon16Colors;
                }
            }

            public CollectionOfICmiTask Tasks
            {
                get
                {
                    return m_prototype.Tasks;
                }
            }

            public bool CanBeRenamed
            {
                get
                {
                    return m_prototype.CanBeRenamed;
                }
            }

            public bool OnRename(string newName)
            {
                return m_prototype.OnRename(newName);
            }

            public void OnRenameRollback()
            {
                m_prototype.OnRenameRollback();
            }

            public CollectionOfIRollOverControl RollOverControls
            {
                get
                {
                    return m_prototype.RollOverControls;
                }
            }

            public bool ShowLocalDiscoveryTask
            {
                get
                {
                    return m_prototype.ShowLocalDiscoveryTask;
                }
            }
            #endregion
        }

        /// <summary>
        /// m_objectType holds the affected object type, while the prototype's own type goes to the
        /// base and comes back through CboType.
        /// </summary>
        private Extension m_ext;
        private ICboType m_objectType;
        private AlarmState m_severity;
        private ICmiTask m_defaultTask;
        private AlertPrototypeStatus m_status;

        /// <summary>
        /// The prototype is always created transient. Severity is stored directly here, without
        /// raising IAlertPrototypeUpdated.
        /// </summary>
        protected AlertPrototypeBase(Extension ext, ICboType myType, ICboType affectedType, AlarmState severity)
            : base(myType, IsTransientObject.Yes)
        {
            m_ext = ext;
            m_objectType = affectedType;
            m_severity = severity;
        }

        public virtual bool Configurable
        {
            get { return false; }
        }

        /// <summary>
        /// Every assignment raises IAlertPrototypeUpdated, even when the value does not change.
        /// </summary>
        public AlertPrototypeStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
                OnIAlertPrototypeUpdated();
            }
        }

        public AlarmState Severity
        {
            get
            {
                return m_severity;
            }
            // Like Status, each assignment raises the update event. Existing alerts see the new
            // value through their AlarmState.
            protected set
            {
                m_severity = value;
                OnIAlertPrototypeUpdated();
            }
        }

        public ICboType AffectedObjectType
        {
            get
            {
                return m_objectType;
            }
        }

        public ICmiExtension Extension
        {
            get { return m_ext; }
        }

        public abstract Guid AlertTypeGUID { get; }

        public bool HasObrotroKnowledge
        {
            get { return true; }
        }

        public string KnowledgeBaseArticle
        {
            get
            {
                // Builds a new ResourceManager over the executing assembly's KBArticles resources
                // on every read. The lookup key is the alert type GUID's default string form in
                // upper case, and case is ignored. A key with no entry makes GetString return
                // null.
                ResourceManager rm =
                    new ResourceManager("Obrotro.CMI.PSE.KBArticles.KBArticles", System.Reflection.Assembly.GetExecutingAssembly());
                rm.IgnoreCase = true;
                return rm.GetString(AlertTypeGUID.ToString().ToUpper(CultureInfo.CurrentCulture));
            }
        }

        public event EventHandler IAlertPrototypeUpdated;

        /// <summary>
        /// The handler is copied to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot lead to invoking null.
        /// </summary>
        protected void OnIAlertPrototypeUpdated()
        {
            EventHandler localIAlertPrototypeUpdated = IAlertPrototypeUpdated;
            if (localIAlertPrototypeUpdated != null)
                localIAlertPrototypeUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// The prototype's name is the localised name of its own CboType. CreateAlert(affected,
        /// root) uses this as the default alert name.
        /// </summary>
        public override string Name
        {
            get
            {
                return CboType.LocalisedName;
            }
        }

        public ICmiTask AffectedObjectDefaultTask
        {
            get { return m_defaultTask; }
            protected set { m_defaultTask = value; }
        }

        protected IAlert2 CreateAlert(ICmo affected, ICmo root)
        {
            return CreateAlert(affected, root, Name);
        }

        /// <summary>
        /// Only builds an Alert bound to this prototype; nothing is raised until it is passed to
        /// PostAlert.
        /// </summary>
        protected IAlert2 CreateAlert(ICmo affected, ICmo root, string name)
        {
            return new Alert(this, affected, root, name);
        }

        protected void PostAlert(IAlert2 alert)
        {
            if (alert == null)
                throw new ArgumentNullException("alert");

            { // NONFARM ALERT
                // An alert whose affected object belongs to a farm is raised only through that
                // farm, and the method returns before reaching the extension. Any other affected
                // object, including null, falls through to m_ext.RaiseAlert.
                Interfaces.ICmoInFarm objInFarm = alert.AffectedObject as Interfaces.ICmoInFarm;
                if (objInFarm != null)
                {
                    objInFarm.Farm.RaiseAlert(alert);
                    return;
                }
            }

            m_ext.RaiseAlert(alert);
        }

        public void PostAlert(ICmo affected, ICmo root)
        {
            PostAlert(CreateAlert(affected, root));
        }

        public void PostAlert(ICmo affected, ICmo root, string name)
        {
            PostAlert(CreateAlert(affected, root, name));
        }
        #region ICmo2 Members
        public override CmoIdentifier CmoIdentifier
        {
            get {
                // Parses the CboType name into a CmoTypeName on every read; Enum.Parse throws
                // ArgumentException if the name matches no member. NonFarmCmoBase caches the
                // resulting string in GlobalObjectIdentifier, so after the first read this runs
                // only when CmoIdentifier is read directly.
                CmoTypeName type = (CmoTypeName)Enum.Parse(typeof(CmoTypeName), this.CboType.Name);
                return new AlertIdentifier(type);
            }
        }
        #endregion
    }
}
