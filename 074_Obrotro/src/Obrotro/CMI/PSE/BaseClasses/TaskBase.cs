using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.Extension;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// A public base implementation of the ICmiTask.
    /// </summary>
    public abstract class TaskBase : ICmiTask2
    {
        /// <summary>
        /// Undefined task priority.
        /// </summary>
        internal const int UNDEFINED_TASK_PRIORITY = -1;

        /// <summary>
        /// Defaults to the enum's default value until assigned; BasicTaskBase sets
        /// AsyncVisibleAndHidden in its constructors.
        /// </summary>
        private TaskType m_taskType;
        /// <summary>
        /// Starting at UNDEFINED_TASK_PRIORITY lets the TaskPriority setter accept exactly one real
        /// assignment.
        /// </summary>
        private int m_taskPriority = UNDEFINED_TASK_PRIORITY;

        /// <summary>
        /// Specifies whether multiple CMO instances can be selected in the TaskPad.
        /// </summary>
        private bool m_multiSelectAllowed;

        /// <summary>
        /// Specifies whether this is a common task.
        /// </summary>
        private bool m_commonTask;

        /// <summary>
        /// The localised name of this task. If null, the name will not be localised.
        /// </summary>
        private string m_localisedName;

        /// <summary>
        /// The localised description of this task. If null, the description will not be localised.
        /// </summary>
        private string m_localisedDescription;

        /// <summary>
        /// The text of the message displayed when this task fails.
        /// </summary>
        private string m_failureErrorText = ResString.GetGlobal("$TaskErrorMessage");

        /// <summary>
        /// Title for the failure message.
        /// </summary>
        private string m_failureErrorTitle = ResString.GetGlobal("$ProductSuiteName");



        /// <summary>
        /// The search query for this task
        /// </summary>
        private ICannedSearch m_searchQuery;

        /// <summary>
        /// The current cmo. Its name is used in the failure messages of this task.
        /// </summary>
        private ICmo m_currentCmo;

        /// <summary>
        /// The Pse Subsystem.
        /// </summary>
        private PSESubsystem? m_pseSubsystem = null;

        /// <summary>
        /// Empty rather than null, so readers get an empty string when a derived class never sets
        /// it.
        /// </summary>
        private string m_menuLocationLocalisedName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the TaskBase class.
        /// </summary>
        /// <param name="multiSelectAllowed">Specifies whether this task supports multi-selection or not.</param>
        /// <param name="commonTask">Specifies whether this task has been 
        /// registered as a common task or not.</param>
        /// <param name="localSubsystem">The LocalSubsystem code to use to load localisation strings.</param>
        /// <param name="localLocalisedNameKey">The name of this task.</param>
        /// <param name="localLocalisedDescriptionKey">The description of this task.</param>
        protected TaskBase(
            IsMultiSelectable multiSelectAllowed,
            IsACommonTask commonTask,
            PSESubsystem localSubsystem,
            string localLocalisedNameKey,
            string localLocalisedDescriptionKey)
        {
            m_multiSelectAllowed = multiSelectAllowed == IsMultiSelectable.Yes;
            m_commonTask = commonTask == IsACommonTask.Yes;

            // A null or empty key leaves m_localisedName null, so LocalisedName can return null.
            if (localLocalisedNameKey != null && localLocalisedNameKey.Length > 0)
                m_localisedName = ResString.Get(localSubsystem, localLocalisedNameKey);

            // As with the name, a null or empty key leaves the description null.
            if (localLocalisedDescriptionKey != null && localLocalisedDescriptionKey.Length > 0)
                m_localisedDescription = ResString.Get(localSubsystem, localLocalisedDescriptionKey);
        }

        /// <summary>
        /// Initializes a new instance of the TaskBase class.
        /// </summary>
        /// <param name="multiSelectAllowed">Specifies whether this task supports multi-selection or not.</param>
        /// <param name="commonTask">Specifies whether this task has been 
        /// registered as a common task or not.</param>
        /// <param name="globalLocalisedNameKey">The name of this task.</param>
        /// <param name="globalLocalisedDescriptionKey">The description of this task.</param>
        protected TaskBase(
            IsMultiSelectable multiSelectAllowed,
            IsACommonTask commonTask,
            string globalLocalisedNameKey,
            string globalLocalisedDescriptionKey)
        {
            // This overload resolves keys from the global string table instead of a subsystem
            // table.
            m_multiSelectAllowed = multiSelectAllowed == IsMultiSelectable.Yes;
            m_commonTask = commonTask == IsACommonTask.Yes;

            // A null or empty key leaves m_localisedName null.
            if (globalLocalisedNameKey != null && globalLocalisedNameKey.Length > 0)
                m_localisedName = ResString.GetGlobal(globalLocalisedNameKey);

            if (globalLocalisedDescriptionKey != null && globalLocalisedDescriptionKey.Length > 0)
                m_localisedDescription = ResString.GetGlobal(globalLocalisedDescriptionKey);
        }

        /// <summary>
        /// Here is the actual implementation of Activate to be overriden by the
        /// derived classes. This will then be called by the Activate method.
        /// </summary>
        /// <param name="context">The context an extension object is invoked w/.</param>
        /// <returns>The ICmiTask.</returns>
        protected virtual ICmiTask Activate(ActivateContext context)
        {
            // The base implementation does nothing and hands null back to the framework; derived
            // classes override this rather than the explicit interface methods.
            return null;
        }

        /// <summary>
        /// No view control by default; derived classes override to supply one.
        /// </summary>
        public virtual System.Windows.Forms.UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            return null;
        }

        /// <summary>
        /// Small icon for this task.
        /// </summary>
        public virtual System.Drawing.Image SmallIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Large icon for this task.
        /// </summary>
        public virtual System.Drawing.Image LargeIcon
        {
            get { return null; }
        }

        /// <summary>
        /// If false, the default is to open in the same window.
        /// </summary>
        public virtual bool OpensInNewWindows
        {
            get { return false; }
        }

        /// <summary>
        /// Implementation of GetMMCNewMenuName
        /// </summary>
        public virtual string MMCNewMenuName
        {
            get { return null; }
        }

        /// <summary>
        /// The SearchOperand of this task
        /// </summary>
        public virtual object SearchOperand
        {
            get { return null; }
        }

        /// <summary>
        /// The ICmiTask.Activate method if implemented by classes will be running
        /// on an arbitrary thread when invoking a task.
        /// This is why instead of putting the actual implementation in the  
        /// ICmiTask.Activate method, it is put in a separate protected method.
        /// This way, if we need to do the practically inevitable 
        /// thread-marshalling, we will put the main body of the code of Activate
        /// in a separate dedicated method and launch that on a different thread.
        /// All derived classes will overriding this protected method instead 
        /// of the ICmiTask.Activate one.
        /// </summary>
        /// <param name="context">context cmo</param>
        /// <param name="extension">extension cmo</param>
        /// <param name="theObjects">what is selected</param>
        /// <returns>The ICmiTask</returns>
        ICmiTask ICmiTask.Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {

            // Active-ize the extension and pass that on to the derived classes' Activate.
            return Activate(new ActivateContext((Core.Extension.CMIExtension)extension, theObjects));
        }

        /// <summary>
        /// The ICmiTask.Activate method if implemented by classes will be running
        /// on an arbitrary thread when invoking a task.
        /// This is why instead of putting the actual implementation in the  
        /// ICmiTask.Activate method, it is put in a separate protected method.
        /// This way, if we need to do the practically inevitable 
        /// thread-marshalling, we will put the main body of the code of Activate
        /// in a separate dedicated method and launch that on a different thread.
        /// All derived classes will overriding this protected method instead 
        /// of the ICmiTask.Activate one.
        /// </summary>
        /// <param name="context">context cmo</param>
        /// <param name="extension">extension cmo</param>
        /// <param name="theObjects">what is selected</param>
        /// <param name="path">The path</param>
        /// <param name="framework">CallType indentifier</param>
        /// <returns>The ICmiTask</returns>
        ICmiTask ICmiTask2.Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects,
            StringCollection path, ICmiFramework2 framework)
        {

            // Active-ize the extension and pass that on to the derived classes' Activate.
            return Activate(new ActivateContext((CMIExtension)extension, theObjects, path, (ICmiFramework3)framework));
        }

        #region ICmiTask2Members

        /// <summary>
        /// Unlike TaskPriority, this can be reassigned any number of times.
        /// </summary>
        public TaskType TaskType
        {
            get
            {
                return m_taskType;
            }
            set
            {
                m_taskType = value;
            }
        }

        public int TaskPriority
        {
            get
            {
                return m_taskPriority;
            }

            // Write-once: after a first value other than -1, later assignments are silently
            // ignored. For example, setting 5 then 3 leaves 5. Assigning -1 keeps the slot open.
            set
            {
                // Can only set the prority once.
                if (m_taskPriority == UNDEFINED_TASK_PRIORITY)
                    m_taskPriority = value;
            }
        }



        #endregion ICmiTask2,Members

        /// <summary>
        /// Exposes multi-select.
        /// </summary>  
        public bool MultiSelectAllowed
        {
            get { return m_multiSelectAllowed; }
        }

        /// <summary>
        /// Exposes whether it's a common task or not
        /// </summary>
        public bool CommonTask
        {
            get { return m_commonTask; }
        }

        /// <summary>
        /// Returns the localised name.
        /// </summary>
        public string LocalisedName
        {
            get { return m_localisedName; }
        }

        /// <summary>
        /// Returns the localised description.
        /// </summary>
        public string LocalisedDescription
        {
            get { return m_localisedDescription; }
        }

        /// <summary>
        /// Sets/gets the searchquery
        /// </summary>
        public ICannedSearch SearchQuery
        {
            set { m_searchQuery = value; }
            get { return m_searchQuery; }
        }

        /// <summary>
        /// Returns the current cmo.
        /// </summary>
        protected ICmo CurrentCmo
        {
            get { return m_currentCmo; }
            set { m_currentCmo = value; }
        }

        /// <summary>
        /// The stored text is passed through ResString again on every read. LocalizerSubsystem
        /// selects the subsystem table or the global one, and the current CMO name is the format
        /// argument.
        /// </summary>
        protected string FailureErrorText
        {
            get
            {
                // With no current CMO the global branch still passes an argument, namely this
                // empty name.
                string cmoName = (m_currentCmo == null) ? String.Empty : m_currentCmo.Name;
                // With a subsystem set and no current CMO, the lookup gets no argument at all.
                if (m_pseSubsystem.HasValue)
                {
                    if (m_currentCmo != null)
                        return ResString.Get((PSESubsystem)m_pseSubsystem, m_failureErrorText, cmoName);
                    else
                        return ResString.Get((PSESubsystem)m_pseSubsystem, m_failureErrorText);
                }
                else
                {
                    return ResString.GetGlobal(m_failureErrorText, cmoName);
                }
            }
            set
            {
                // The raw value is stored and only resolved on read, so later changes to
                // CurrentCmo or LocalizerSubsystem still alter the result.
                m_failureErrorText = value;
            }
        }

        /// <summary>
        /// Resolved the same way as FailureErrorText: subsystem or global table, with the CMO name
        /// as argument when available.
        /// </summary>
        protected string FailureErrorTitle
        {
            get
            {
                string cmoName = (m_currentCmo == null) ? String.Empty : m_currentCmo.Name;
                if (m_pseSubsystem.HasValue)
                {
                    if (m_currentCmo != null)
                        return ResString.Get((PSESubsystem)m_pseSubsystem, m_failureErrorTitle, cmoName);
                    else
                        return ResString.Get((PSESubsystem)m_pseSubsystem, m_failureErrorTitle);
                }
                else
                {
                    return ResString.GetGlobal(m_failureErrorTitle, cmoName);
                }
            }
            set
            {
                // Stored unresolved, and resolved on each read like the failure text.
                m_failureErrorTitle = value;
            }
        }

        /// <summary>
        /// Null means failure text and title are resolved against the global table.
        /// </summary>
        protected PSESubsystem? LocalizerSubsystem
        {
            get
            {
                return m_pseSubsystem;
            }
            set
            {
                m_pseSubsystem = value;
            }
        }

        /// <summary>
        /// Read publicly but only set by derived classes.
        /// </summary>
        public string MenuLocationLocalisedName
        {
            get
            {
                return m_menuLocationLocalisedName;
            }
            protected set
            {
                m_menuLocationLocalisedName = value;
            }
        }
    }
}
