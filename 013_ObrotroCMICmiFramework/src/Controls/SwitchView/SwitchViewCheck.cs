using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using System.Windows.Forms;


namespace Obrotro.CMI.CmiFramework.Controls.SwitchView
{
    /// <summary>
    /// This is used by the taskbar tasks to check if the view has to be 
    /// changed before opening forms
    /// </summary>
    public class SwitchViewCheck
    {
        private IUITask m_smallIconTask = null;
        private IUITask m_largeIconTask = null;

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SwitchViewCheck(IUITask smallIconTask, IUITask largeIconTask)
        {
            // Neither task is checked here; a null task only fails once the user confirms the
            // dialog and that view is picked.
            m_smallIconTask = smallIconTask;
            m_largeIconTask = largeIconTask;
        }

        /// <summary>
        /// Gives the user a dialog to toggle between different views
        /// </summary>
        /// <returns>true if everything is fine, false if toggling and cancelled</returns>
        public bool PerfromSwitchViewCheck(IFrame frame)
        {
            // Only detail view passes without asking; every other view, including small and large
            // icon, shows the dialog.
            if (frame.ExplorerViewType != ExplorerView.Detail)
            {
                SwitchViewDialog dialog = new SwitchViewDialog();
                DialogResult result = dialog.ShowDialog();
                // Any result other than OK, including closing the window, counts as cancel.
                if (result == DialogResult.OK)
                {
                    //activate new task and set view according to user choice
                    if (dialog.ViewType == ViewType.Small)
                    {
                        m_smallIconTask.Activate(false);
                    }
                    else
                    {
                        // ViewType returns Large whenever small is not checked.
                        m_largeIconTask.Activate(false);
                    }
                    return true;
                }
                else
                {
                    // cancel
                    return false;
                }

            }
            else
            {
                return true;
            }
        }
    }
}
