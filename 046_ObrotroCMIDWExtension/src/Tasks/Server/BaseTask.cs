/*
 * Abstract ICmiTask base for server tasks that supplies defaults, so subclasses override only what
 * differs. CopyTask in the log control, for example, changes only TaskType and CommonTask. The
 * display name and description are looked up from resource ids once, in the constructor. The
 * defaults are no icons, no menu location or search, a common action-pane task with single
 * selection, priority 4050, and an Activate that does nothing and returns null.
 */
#region File Notes

#endregion File Notes

#region Using

using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.DWExtension.Localisation;

#endregion Using

#region Namespace
namespace Obrotro.CMI.DWExtension.Tasks.Server
{
    #region Class

    public abstract class BaseTask : Obrotro.CMI.CmiInterface.ICmiTask
    {
        #region Private / Protected Constants

        #endregion Private / Protected Constants

        #region Private / Protected Static Variables

        #endregion Private / Protected Static Variables

        #region Private / Protected Static Methods

        #endregion Private / Protected Static Methods

        #region Private / Protected Constructors and Destructor

        #endregion Private / Protected Constructors and Destructor

        #region Private / Protected Instance Variables
        string m_DisplayName;
        string m_Description;
        #endregion Private / Protected Instance Variables

        #region Private / Protected Instance Methods
        #endregion Private / Protected Instance Methods

        #region Public Constructors and Destructor
        /// <summary>
        /// Both ids are resolved once, so the localised strings stay fixed for the life of the
        /// task.
        /// </summary>
        public BaseTask(string displayNameID, string descriptionID)
        {
            m_DisplayName = LocalisedString.Load(displayNameID);
            m_Description = LocalisedString.Load(descriptionID);
        }
        #endregion Public Constructors and Destructor

        #region Public Methods
        #endregion Public Methods

        #region Private / Protected Properties
        #endregion Private / Protected Properties

        #region ICmiTask Members

        public string LocalisedName
        {
            get { return m_DisplayName; }
        }

        public string LocalisedDescription
        {
            get { return m_Description; }
        }

        public virtual string MenuLocationLocalisedName
        {
            get { return (""); }
        }

        public virtual Image SmallIcon
        {
            get { return null; }
        }

        public virtual Image LargeIcon
        {
            get { return null; }
        }

        public virtual bool MultiSelectAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// True by default, and CopyTask overrides it with false.
        /// </summary>
        public virtual bool CommonTask
        {
            get { return true; }
        }

        public virtual int TaskPriority
        {
            get { return 4050; }
        }

        public virtual Obrotro.CMI.CmiInterface.TaskType TaskType
        {
            get { return Obrotro.CMI.CmiInterface.TaskType.ActionPaneTask; }
        }

        public virtual string SearchTypeName
        {
            get { return (""); }
        }

        /// <summary>
        /// The default does nothing and returns null, so no task or view follows from it.
        /// </summary>
        public virtual Obrotro.CMI.CmiInterface.ICmiTask Activate(
            object context, 
            Obrotro.CMI.CmiInterface.ICmiExtension iCmiExtension, 
            Obrotro.CMI.CmiInterface.CollectionOfICmo theObjects)
        { return (null);  } // does nothing

        // If the activate method returns a control then this is used to create the view of that control
        // Note: The main control can be a non-window (non-visual) control. In which case this serves as the
        // main control.
        public virtual UserControl CreateViewControl(Obrotro.CMI.CmiInterface.ICmiExtension iCmiExtension,
                        Obrotro.CMI.CmiInterface.CollectionOfICmo theCmos)
        { return null; }

        // Whether the control returned should open in its own window. 
        // Can return false to force the control to open in the main window.
        public virtual bool OpensInNewWindows
        { get { return false; } }

        /// <summary>
        /// Null by default, so the task adds no entry to a new-item menu.
        /// </summary>
        public virtual string MMCNewMenuName
        { get { return null; } }

        /// <summary>
        /// No search query or operand by default.
        /// </summary>
        public virtual Obrotro.CMI.CmiInterface.ICannedSearch SearchQuery
        { get { return null; } }

        public virtual object SearchOperand
        { get { return null; } }
        #endregion
    }
    #endregion Class
}
#endregion Namespace
