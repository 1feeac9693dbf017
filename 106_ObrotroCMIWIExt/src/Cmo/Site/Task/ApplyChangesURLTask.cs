/*
 * Edits the provider's UpdateURL for one remote site through a dialog; two shared instances differ
 * only in CommonTask. On OK, the new URL is written in a retry loop. A stale-data conflict is
 * handed to the site CMO, whose answer decides whether to try again; any other failure shows an
 * error and stops. The framework is then notified of visibility, enablement and child changes
 * whether or not the write succeeded.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.Management;
using Obrotro.WI.Management.Provider;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ApplyChangesURL;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;

namespace Obrotro.CMI.WIExt.Cmo.Site.Task
{
	/// <summary>
	/// Modifies the ApplyChangesURL.
	/// </summary>
    public class ApplyChangesURLTask : AbstractRemoteSiteTask
    {
        /// <summary>
        /// Both instances are created eagerly; Instance returns the non-common one and
        /// InstanceCommon the common one.
        /// </summary>
        private static ApplyChangesURLTask s_instance = new ApplyChangesURLTask(false);
        private static ApplyChangesURLTask s_instanceCommon = new ApplyChangesURLTask(true);

        private ApplyChangesURLTask(bool common) : base("$ModifyApplyChangesURL_Name", "$ModifyApplyChangesURL_Desc")
        {
            TaskPriority = 5005;
            CommonTask = common;
        }
        public override ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects,
            StringCollection path, ICmiFramework2 framework)
        {
            // The selection is narrowed through GetEffectiveCmos before it must resolve to a
            // single SiteCmo; a failure, or a site without a configurable, ends the task.
            theObjects = GetEffectiveCmos(extension, theObjects);
            SiteCmo cmo;
            bool success = ConvertToSingleSite(theObjects, out cmo);
            if (!success || cmo.Configurable == null)
                return null;

            // A provider that is not an ISiteProvider has no UpdateURL to edit, so the task stops.
            ISiteProvider provider = cmo.Configurable.Provider as ISiteProvider;
            if (provider == null)
                return null;

            // The dialog starts from the provider's current UpdateURL.
            EditApplyChangesForm dialog = new EditApplyChangesForm(cmo.Name, provider.UpdateURL);
            HelpExtender<HelpTopic>.RegisterActiveForm(dialog, framework);

            // frame it for displaying the dialog box
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // redo starts false, so after a successful set the break leaves the loop at once.
                bool redo = false;
                do
                {
                    try
                    {
                        provider.UpdateURL = dialog.URL;
                    }
                    catch (StaleDataException)
                    {
                        // In a do-while, continue jumps to the condition, so the loop repeats only
                        // when HandleStaleDataException returns true; false ends it with the URL
                        // unchanged.
                        redo = cmo.HandleStaleDataException();
                        continue;
                    }
                    catch
                    {
                        // For any other error, clearing redo before continue makes the condition
                        // false, so the loop ends after the error box.
                        MessageBoxHelper.ErrorBox("$Site_CouldNotUpdateApplyChangesURL");
                        redo = false;
                        continue;
                    }
                    // Reached only when setting the URL succeeded.
                    break;
                } while (redo);

                // Notify the CMI framework of the changes.
                framework.NoteCmoChanged(cmo, NotificationFlags.Visibility | NotificationFlags.Enabled | NotificationFlags.Child);
            }
            return null;
        }

        public override bool IsVisible(IConfigurable configurable)
        {
            // Requires both the base rule and that the configurable is an IConfigurableSite; the
            // base test runs first.
            return base.IsVisible(configurable) && configurable is IConfigurableSite;
        }


        /// <summary>
        /// Instance for ApplyChangesURLTask.
        /// </summary>
        public static ApplyChangesURLTask Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Instance for common ApplyChangesURLTask.
        /// </summary>
        public static ApplyChangesURLTask InstanceCommon
        {
            get { return s_instanceCommon; }
        }
    }
}
