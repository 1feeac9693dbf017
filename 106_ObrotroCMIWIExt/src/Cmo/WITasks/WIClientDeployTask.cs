/*
 * Edits client deployment settings for one WI site through a property dialog that saves by calling
 * back into this task. Activate stores the resolved site in the instance field, and the form
 * receives Commit as its CommitDelegate; Commit applies that site's changes. The dialog result is
 * not checked, so changes are applied only through Commit. Because the task is a shared singleton,
 * each activation overwrites the stored site.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.CmiLib;
using static Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    public class WIClientDeployTask : AbstractSettingsTask
    {
        #region Private members ...
        /// <summary>
        /// Written by every Activate call through the out parameter, even one that fails, and read
        /// by Commit.
        /// </summary>
        private IConfigurableCmo site;
        #endregion

        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIClientDeployTask() :
            base("$WI_ClientDeploy_Name", "$WI_ClientDeploy_Desc", new string[] { "$AppDeploy_Name" })
        {
            this.CommonTask = true;
            this.TaskPriority = 2140;
        }
        #endregion

        #region Private Methods ...
        /// <summary>
        /// Commit callback for the form
        /// </summary>
        private bool Commit()
        {
            bool result = false;
            // With no site stored, Commit returns false and applies nothing.
            if (site != null)
            {
                site.ApplyChanges();
                result = true;
            }

            return (result);
        }
        #endregion

        #region Override Activate Method...
        public override Obrotro.CMI.CmiInterface.ICmiTask Activate(Object context, Obrotro.CMI.CmiInterface.ICmiExtension extension, Obrotro.CMI.CmiInterface.CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, Obrotro.CMI.CmiInterface.ICmiFramework2 framework)
        {
            //get the site and its configuration
            IWIConfiguration wiConfiguration;
            // The site is written straight into the field, so Commit works on this activation's
            // site.
            bool result = ConvertToSingleWISite(theObjects, out site, out wiConfiguration);

            if (!result)
            {
                return (null);
            }

            //new the form for ClientDeployment.
            WIClientDeployProperty form = new WIClientDeployProperty(
                        new CommitDelegate(Commit), 
                        site.Name,
                        wiConfiguration);

            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);

            //show the form
            form.ShowDialog();
            // Null on every path. ApplyChanges runs only if the form invoked Commit before
            // closing.
            return (null);
        }

        /// <summary>
        /// Static WIClientDeployTask instance
        /// </summary>
        private static WIClientDeployTask s_instance = new WIClientDeployTask();

        public static WIClientDeployTask Instance
        {
            get
            {
                return (s_instance);
            }
        }
        #endregion
    }
}
