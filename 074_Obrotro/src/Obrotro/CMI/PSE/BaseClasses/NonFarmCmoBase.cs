/*
 * Supplies the shared state and default behaviour for CMOs: type, transient flag, icon id,
 * description, alarm state, a tree node, a framework-object slot and a lazily built task list.
 * Tasks are filtered from the CboType's tasks through the IncludeTask hook. The list is built on
 * the first read of Tasks and rebuilt each time IsBusy is set to false. The global identifier
 * string is taken once from the abstract CmoIdentifier and cached. Most interface members return
 * inert defaults for subclasses to override, and CompareToCmo orders collections before other
 * objects, then by name.
 */
namespace Obrotro.CMI.PSE.BaseClasses
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.Resources;
    using Obrotro.CMI.PSE.Interfaces;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;

    public abstract class NonFarmCmoBase : ICmo2, ICmo, ICbo, ISavableState, ICmoComparable
    {
        /// <summary>
        /// Guards lazy creation and replacement of m_tasks. Tasks calls UpdateTasks while holding
        /// this lock; Monitor locks are re-entrant, so the nested lock in UpdateTasks does not
        /// block.
        /// </summary>
        private object m_lockObjForTasks = new object();
        private CmoTreeNode m_treeNode;
        private bool m_isBusy;
        private object m_frameworkObject;
        private bool m_isTransient;
        private ICboType m_cboType;
        private string m_localisedDescription;
        private IconId m_iconId;
        private AlarmState m_alarmState;
        private CollectionOfICmiTask m_tasks;
        /// <summary>
        /// Filled on the first read of GlobalObjectIdentifier and reused afterwards.
        /// </summary>
        private string m_globalObjectIdentifier;

        #region ctors
        /// <summary>
        /// Leaves every field at its default, so Node and CboType are null. Reading Tasks would
        /// then fail, because UpdateTasks reads CboType.Tasks.
        /// </summary>
        protected NonFarmCmoBase()
        {
        }

        /// <summary>
        /// LocalisedName becomes the description. The null test in the chained call keeps the
        /// initializer from dereferencing null, so this body can throw ArgumentNullException
        /// instead.
        /// </summary>
        protected NonFarmCmoBase(ICboType type)
            : this(type, IsTransientObject.No, IconId.None, type == null ? null : type.LocalisedName)
        {
            if (type == null)
                throw new ArgumentNullException("type");
        }

        protected NonFarmCmoBase(ICboType type, IsTransientObject isTransient)
            : this(type, isTransient, IconId.None, type == null ? null : type.LocalisedName)
        {
            if (type == null)
                throw new ArgumentNullException("type");
        }

        protected NonFarmCmoBase(ICboType type, IsTransientObject isTransient, IconId iconId)
            : this(type, isTransient, iconId, type == null ? null : type.LocalisedName)
        {
            if (type == null)
                throw new ArgumentNullException("type");
        }

        /// <summary>
        /// Unlike the other public-facing overloads, this one accepts a null type without throwing.
        /// </summary>
        protected NonFarmCmoBase(ICboType type, IsTransientObject isTransient, string localisedDescription)
            : this(type, isTransient, IconId.None, localisedDescription)
        { }

        /// <summary>
        /// Main constructor that the other overloads chain to. Any IsTransientObject value other
        /// than No counts as transient, and the alarm state starts at OK.
        /// </summary>
        protected NonFarmCmoBase(ICboType type, IsTransientObject isTransient, IconId iconId, string localisedDescription)
        {
            m_treeNode = new CmoTreeNode(this);
            m_cboType = type;
            m_isTransient = (isTransient == IsTransientObject.No ? false : true);
            m_iconId = iconId;
            m_localisedDescription = localisedDescription;

            m_isBusy = false;
            m_alarmState = AlarmState.OK;
            m_tasks = null;
        }
        #endregion
        #region public methods
        public void UpdateTasks()
        {
            // Builds a fresh list and swaps it in instead of editing the old one, so a collection
            // already handed out by Tasks never changes. The foreach casts each entry to TaskBase,
            // and an entry of any other type throws InvalidCastException.
            CollectionOfICmiTask newTasks = new CollectionOfICmiTask();
            foreach (TaskBase task in m_cboType.Tasks)
            {
                if (IncludeTask(task))
                    newTasks.Add(task);
            }
            lock (m_lockObjForTasks)
            {
                m_tasks = newTasks;
            }
        }

        #region ICmo Members
        public virtual System.Drawing.Image SmallIcon
        {
            get
            {
                // no icons is ok (sometimes)
                return (m_iconId == IconId.None ? null : Core.ServiceManager.Services.ResIcon.GetCachedImage(m_iconId, IconType.SmallIcon, IconColorDepth.Color256));
            }
            protected set
            {
                // Each base icon setter always throws, so a subclass that assigns an icon must
                // override the setter.
                throw new NotImplementedException("The set method MUST be overridden.");
            }
        }
        public virtual System.Drawing.Image LargeIcon
        {
            get
            {
                // no icons is ok (sometimes)
                return (m_iconId == IconId.None ? null : Core.ServiceManager.Services.ResIcon.GetCachedImage(m_iconId, IconType.LargeIcon, IconColorDepth.Color256));
            }
            protected set
            {
                throw new NotImplementedException("The set method MUST be overridden.");
            }
        }
        public virtual System.Drawing.Image SmallIcon16Colors
        {
            get
            {
                // no icons is ok (sometimes)
                return (m_iconId == IconId.None ? null : Core.ServiceManager.Services.ResIcon.GetCachedImage(m_iconId, IconType.SmallIcon, IconColorDepth.Color16));
            }
            protected set
            {
                throw new NotImplementedException("The set method MUST be overridden.");
            }
        }

        public virtual System.Drawing.Image LargeIcon16Colors
        {
            get
            {
                // no icons is ok (sometimes)
                return (m_iconId == IconId.None ? null : Core.ServiceManager.Services.ResIcon.GetCachedImage(m_iconId, IconType.LargeIcon, IconColorDepth.Color16));
            }
            protected set
            {
                throw new NotImplementedException("The set method MUST be overridden.");
            }
        }
        public virtual System.Drawing.Image SmallIconTrueColors
        {
            get
            {
                // no icons is ok (sometimes)
                return (m_iconId == IconId.None ? null : Core.ServiceManager.Services.ResIcon.GetCachedImage(m_iconId, IconType.SmallIcon, IconColorDepth.Color32));
            }
            protected set
            {
                throw new NotImplementedException("The set method MUST be overridden.");
            }
        }

        public virtual System.Drawing.Image LargeIcon32Colors
        {
            get
            {
                // no icons is ok (sometimes)
                return (m_iconId == IconId.None ? null : Core.ServiceManager.Services.ResIcon.GetCachedImage(m_iconId, IconType.LargeIcon, IconColorDepth.Color32));
            }
            protected set
            {
                throw new NotImplementedException("The set method MUST be overridden.");
            }
        }
        #endregion

        #region ICmo2 Members

        public abstract CmoIdentifier CmoIdentifier { get; }
        #endregion

        #region IROCmoBasic Members
        public virtual bool HasRollOverControl(out string LocalisedName)
        {
            // By default there is no roll-over control, and the out name is set to null so it is
            // always assigned.
            LocalisedName = null;
            return false;
        }

        public virtual UserControl CreateRollOverControl(ICmiExtension extension)
        {
            return null;
        }

        public virtual CollectionOfIRollOverControl RollOverControls
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region IDiscoveryTaskSupport Members
        public virtual bool ShowLocalDiscoveryTask
        {
            get { return false; }
        }
        #endregion

        #region IActiveContent Members

        public virtual bool HasActiveContentControl
        {
            get { return false; }
        }

        public virtual IActiveContentControl CreateActiveContentControl(ICmiExtension iCmiExtension, object activeContentSettings, IActiveContentHost host)
        {
            return null;
        }
        #endregion
        #region IRename Members

        public virtual bool CanBeRenamed
        {
            get { return false; }
        }

        public virtual bool OnRename(string newName)
        {
            return false;
        }

        public virtual void OnRenameRollback()
        {
            // no reaction by default ...
            Core.ServiceManager.Services.Tracer.Main.Info(this + ": OnRenameRollback()");
        }

        #endregion
        #endregion

        #region protected functionality
        /// <summary>
        /// Filter hook for UpdateTasks; the default keeps every task of the type.
        /// </summary>
        protected virtual bool IncludeTask(TaskBase task)
        {
            return true;
        }

        #region ICboBasic Members
        public bool IsBusy
        {
            get { return m_isBusy; }
            // Setting the flag to false rebuilds the task list, even when it was already false.
            // Setting it to true only stores the flag.
            set
            {
                m_isBusy = value;
                if (!m_isBusy)
                    UpdateTasks(); // got idle, assume changes in tasks
            }
        }

        public CmoTreeNode Node
        {
            get
            {
                return m_treeNode;
            }
        }

        public bool IsTransient
        {
            get { return m_isTransient; }
        }

        public string LocalisedDescription
        {
            get
            {
                return m_localisedDescription;
            }
        }
        #endregion
        #region ICmoBasic Members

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
        #endregion
        #region ICmo Members

        #region Properties
        #region ICbo Members
        public abstract string Name { get; }

        public ICboType CboType
        {
            get { return m_cboType; }
        }

        /// <summary>
        /// The first read builds the list under the lock. Later reads return the current list
        /// reference, which every caller shares until the next UpdateTasks.
        /// </summary>
        public CollectionOfICmiTask Tasks
        {
            get
            {
                CollectionOfICmiTask retval;
                lock (m_lockObjForTasks)
                {
                    if (m_tasks == null)
                    {
                        UpdateTasks();
                    }
                    retval = m_tasks;
                }
                return retval;
            }
        }

        #endregion

        #region ICmo Members

        public AlarmState AlarmState
        {
            get { return m_alarmState; }
            set { m_alarmState = value; }
        }
        #endregion
        #region IIdentifiableObject Members
        public string GlobalObjectIdentifier
        {
            get
            {
                // Computed once through CmoIdentifier's implicit string conversion, which yields
                // its GlobalObjectIdentifier, and then kept. Later changes to what CmoIdentifier
                // would return are not reflected.
                if (m_globalObjectIdentifier == null)
                    m_globalObjectIdentifier = this.CmoIdentifier;

                return m_globalObjectIdentifier;
            }
        }
        #endregion
        #endregion
        #endregion
        #region helper methods
        protected IconId IconId
        {
            get { return m_iconId; }
            set { m_iconId = value; }
        }

        #region ICopyable Members
        /// <summary>
        /// Copies contents of 'this' to the given cmo.
        /// </summary>
        /// <param name="cmo">
        /// The target cmo. It must not be null.
        /// </param>
        protected void CopyTo(NonFarmCmoBase cmo)
        {
            if (cmo == null)
                throw new ArgumentNullException("cmo");

            // Copies all state except the tree node, which stays bound to its own object, and the
            // cached identifier string. The task list is copied into a new collection, so the two
            // objects do not share one.
            cmo.m_isBusy = m_isBusy;
            cmo.m_frameworkObject = m_frameworkObject;
            cmo.m_isTransient = m_isTransient;
            cmo.m_cboType = m_cboType;
            cmo.m_localisedDescription = m_localisedDescription;
            cmo.m_iconId = m_iconId;
            cmo.m_alarmState = m_alarmState;
            cmo.m_tasks = (m_tasks == null ? null : new CollectionOfICmiTask(m_tasks));
        }
        #endregion ICopyable Members
        #endregion
        #endregion
        #region ISavableState Members

        /// <summary>
        /// Empty memento: the base has no state to save, and RestoreState accepts any object and
        /// reports success.
        /// </summary>
        private class NonFarmCmoState : IMemento
        {
        }

        public virtual IMemento SaveState()
        {
            return new NonFarmCmoState();
        }

        public virtual bool RestoreState(IMemento stateObject)
        {
            return true;
        }

        #endregion

        #region ICmoComparable Members
        /// <summary>
        /// Returns 1 for null, so non-null objects sort after null. Objects in the collection group
        /// come first; inside the same group, names are compared by the current culture, ignoring
        /// case. Example: a collection named "b" compared with a plain object named "a" gives -1,
        /// because the group is decided before the name.
        /// </summary>
        public int CompareToCmo(ICmo cmo)
        {
            // requirement: any cmo should be sorted *AFTER* null
            if (cmo == null)
                return 1;

            // requirement: sort collections before non-collections
            //              sort by name in second instance.
            // aquire potential types
            bool cat1IsCollection = this.CboType.IsCollection;
            if (!cat1IsCollection)
            {
                // A CboType class marked with SortWithCollectionsAttribute, directly or through
                // inheritance, sorts in the collection group even when IsCollection is false.
                cat1IsCollection = this.CboType.GetType().IsDefined(typeof(Core.Classes.SortWithCollectionsAttribute), true);
            }
            bool cat2IsCollection = cmo.CboType.IsCollection;
            if (!cat2IsCollection)
            {
                cat2IsCollection = cmo.CboType.GetType().IsDefined(typeof(Core.Classes.SortWithCollectionsAttribute), true);
            }
            if (cat1IsCollection == cat2IsCollection)
                return string.Compare(Name, cmo.Name, StringComparison.CurrentCultureIgnoreCase);
            else
                return (cat1IsCollection ? -1 : +1);
        }
        #endregion
    }
}
