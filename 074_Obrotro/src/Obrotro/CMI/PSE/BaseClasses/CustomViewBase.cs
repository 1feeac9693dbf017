using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// A simple view to the CMO(s). Useful for implementing custom views.
    /// </summary>
    public class CustomViewBase : System.Windows.Forms.UserControl, Obrotro.CMI.CmiInterface.IExtensionView
    {
        #region ICmiExtensionView Members

        /// <summary>
        /// Called to refresh this view.
        /// </summary>
        public virtual void OnRefresh()
        {
            
        }

        /// <summary>
        /// Determins whether this view supports refresh.
        /// </summary>
        public bool CanBeRefreshed
        {
            get
            {
                // Always reports refresh as supported; derived classes cannot override this
                // property.
                return true;
            }
            // Assignments are discarded, and the getter keeps returning true.
            set
            {
                // Setting this value is not supported
            }
        }

        /// <summary>
        /// Determines whether this view supports print.
        /// </summary>
        public virtual bool CanBePrinted
        {
            get
            {
                // Printing is off unless a derived class overrides this.
                return false;
            }
            // Assignments are discarded.
            set
            {
                // Setting this value is not supported
            }
        }

        /// <summary>
        /// Called to print this view.
        /// </summary>
        public virtual void OnPrint()
        {
              
        }

        /// <summary>
        /// Determines whether this view supports delete.
        /// </summary>
        public virtual bool CanBeDeleted
        {
            get
            {
                // Deleting is off unless a derived class overrides this.
                return false;
            }
            set
            {
                // Setting this value is not supported
            }
        }

        /// <summary>
        /// Called to delete this view.
        /// </summary>
        public virtual void OnDelete()
        {
       
        }

        /// <summary>
        /// Registers a callback to be invoked when the menus and verbs of this view change.
        /// </summary>
        /// <param name="menuChangeCallback">A callback to reinvokes this method to check 
        /// again for actionTasks.</param>
        public virtual void AddMenusAndVerbsChangeCallback(
            MenuAndVerbsChangedCallback menuChangeCallback) { return; }

        /// <summary>
        /// Returns the action tasks to be invoked on this view.
        /// </summary>
        public virtual CollectionOfICmiTask ActionTasks
        {
            get
            {
                // Returns a new empty collection on every read, so changes a caller makes to it
                // are not kept.
                return new CollectionOfICmiTask();
            }
        }

        /// <summary>
        /// Called when CMOs are changed and require the view to be updated.
        /// </summary>
        /// <param name="changedCmos">
        /// A collection of CMOs that notifies the observer of changes for observable modified subjects.</param>
        /// <param name="notificationFlags">
        /// Notification flags that notify the observer of the changes.</param>
        public virtual void OnCmosModified(
            CollectionOfICmo changedCmos, NotificationFlags notificationFlags) { return; }
        #endregion
    }
}
