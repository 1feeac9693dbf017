using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.WIForms.DeleteSiteVersions;

using Obrotro.WI.Configuration;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Task with which to delete remote site configurations.
    /// </summary>
    public class DeleteSiteConfTask : AbstractRemoteSiteTask
    {
        /// <summary>
        /// Two shared instances with the same priority. The single-select, non-common one is
        /// offered by the root node; the other allows multi-selection and is common.
        /// </summary>
        private static DeleteSiteConfTask s_instanceOtherSingleSelect = new DeleteSiteConfTask(false, false);
        private static DeleteSiteConfTask s_instanceCommonMultiSelect = new DeleteSiteConfTask(true, true);

        private DeleteSiteConfTask(bool common, bool multiSelect)
            : base("$DeleteSiteConf_Name", "$DeleteSiteConf_Desc")
        {
            TaskPriority = 5025;

            // Flags are only ever switched on. Otherwise the base defaults remain.
            if (common)
            {
                CommonTask = true;
            }

            if (multiSelect)
            {
                MultiSelectAllowed = true;
            }
        }

        #region ICmiTask Members

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            // The form receives the effective configurables for the selection.
            ArrayList cmos = GetEffectiveConfigurables(extension, theObjects);

            DeleteSiteVersionsForm form = new DeleteSiteVersionsForm(cmos);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Deletion and rediscovery happen only on OK. Rediscovery uses DiscoveryPath, not
                // the path argument.
                form.DeleteSelectedSiteVersions();

                framework.DiscoverCmoTree(DiscoveryPath);
            }

            form.Dispose();
            return null;
        }

        #endregion

        public static DeleteSiteConfTask InstanceOtherSingleSelect
        {
            get { return s_instanceOtherSingleSelect; }
        }

        public static DeleteSiteConfTask InstanceCommonMultiSelect
        {
            get { return s_instanceCommonMultiSelect; }
        }

        /// <summary>
        /// Replaces the base rule without calling it. Provider is not required; a site needs at
        /// least one entry in AllProviders, and a remote top-level group passes with no provider
        /// check.
        /// </summary>
        public override bool IsVisible(IConfigurable configurable)
        {
            // Tasks are only relevant for a running site version remote version. For instance, it is not visible for:
            // - any configuration chore in a group
            // - a new site or invalid site
            // - on a modifiable local site
            // - a remote version with no provider (WI not active)

            bool visible = false;
            if (configurable != null)
            {            
                visible = (configurable.ParentGroup == null) && (configurable.ConfigurationSource != null && configurable.ConfigurationSource.Remote);

                if (visible && configurable is IConfigurableSite && ((IConfigurableSite)configurable).AllProviders.Count == 0)
                {
                    visible = false;
                }
            }

            return visible;
        }
    }
}
