/*
 * Opens the workspace control settings dialog for a single Web Interface site and applies the
 * edits when the user confirms. When the site is in AGE access mode, a yes/no prompt comes first,
 * and answering No skips the dialog. The task is shown only where both the base visibility check
 * and ShowICAOnlyTasks allow it. The class exposes one shared instance through Instance.
 */
using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Cmo.Site;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.WorkspaceCtrl;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.Cmo.WISite
{
    public class WIWorkspaceCtrlTask : AbstractSettingsTask
    {
        /// <summary>
        /// The only instance; the constructor is private.
        /// </summary>
        static private WIWorkspaceCtrlTask s_instance = new WIWorkspaceCtrlTask();

        private WIWorkspaceCtrlTask() : base("$WI_WorkspaceCtrl_Name", "$WI_WorkspaceCtrl_Desc")
        {
            this.TaskPriority = 5245;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo configCmo;
            IWIConfiguration wiconfig;

            bool ok = ConvertToSingleWISite(theObjects, out configCmo, out wiconfig);

            // Precondition: this task is not available for application object
            if (!ok)
            {
                return null;
            }

            // Stays true for every access mode except AGE, where the user's answer decides.
            bool applyChanges = true;
            if (configCmo.AccessMode == AccessMode.AGE)
            {
                // Any answer other than Yes leaves applyChanges false, so neither the form nor
                // ApplyChanges runs.
                applyChanges = MessageBoxHelper.YesNoBox("$WorkspaceCtrl_SmartAccessMode") == CtxButton.Yes;
            }

            if (applyChanges)
            {
                WorkspaceCtrlForm workspaceForm = new WorkspaceCtrlForm(configCmo.Name, wiconfig);
                HelpExtender<HelpTopic>.RegisterActiveForm(workspaceForm, framework);
                DialogResult result = workspaceForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Reached only after the user confirmed any AGE prompt and then pressed OK.
                    configCmo.ApplyChanges();
                }
            }

            return null;
        }

        public override bool IsVisible(IConfigurable site)
        {
            // Short-circuits, so ShowICAOnlyTasks is not called when the base check already hides
            // the task.
            return base.IsVisible(site) && ShowICAOnlyTasks(site);
        }

        static public WIWorkspaceCtrlTask Instance
        {
            get
            {
                return s_instance;
            }
        }
    }
}
