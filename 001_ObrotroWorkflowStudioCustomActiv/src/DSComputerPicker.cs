/*
 * Lets the user pick one computer from the directory object picker and stores it as a
 * SecurityPrincipal with a Domain and a Name. EditValue builds two scope descriptions and hands
 * them to ObjectPickerWrapper. It shows the picker over the main window handle from
 * IUserInterfaceService. It then reads the first chosen object's distinguished name and translates
 * it to NT4 form through the global catalog. Cancelling keeps the old value, and any exception is
 * shown in a message box while the old value is returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Class to provide a property grid editor control for selecting domain computers (DSUserPicker with the computers filter).
    /// </summary>
    /// 
    public class DSComputerPicker : UITypeEditor
    {
        /// <summary>
        /// Function to get default editor style
        /// </summary>
        /// <param name="context">ITypeDescriptor context</param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The computer picker opens as its own dialog rather than as an in-grid dropdown.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Function to show selected property value
        /// </summary>
        /// <param name="context">ITypeDescriptor context</param>
        /// <param name="provider">IServiceProvider provider for editor</param>
        /// <param name="value">Current selected value</param>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Everything from building the scopes to translating the name runs inside one try, so
            // any failure ends at the message box and the value passed in.
            try
            {
                // initialize scope(s)
                List<DSOP_SCOPE_INIT_INFO> lstScopeInit = new List<DSOP_SCOPE_INIT_INFO>();
                // scope 1 - search AD
                DSOP_SCOPE_INIT_INFO si;
                si = default(DSOP_SCOPE_INIT_INFO);
                // cbSize must hold the marshalled size of the structure, because the native picker
                // checks it against the layout it expects.
                si.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                si.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN);
                // Only this first scope carries STARTING_SCOPE, so the picker opens on the joined
                // domain; the second scope sets flScope to 0 and is reachable only from the Look
                // In list.
                si.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_STARTING_SCOPE);
                // Both scopes filter to computers alone, for uplevel in both modes and for
                // downlevel, so users and groups are not offered.
                si.FilterFlags.Uplevel.flBothModes = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_COMPUTERS);
                si.FilterFlags.flDownlevel = (uint)DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_COMPUTERS;
                si.pwzADsPath = null;
                si.pwzDcName = null;
                si.hr = (int)Error.S_OK;
                lstScopeInit.Add(si);
                // scope 2 - Entire AD
                si = default(DSOP_SCOPE_INIT_INFO);
                si.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                si.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_GLOBAL_CATALOG
                    | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN
                    | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_WORKGROUP);
                si.flScope = 0;
                si.FilterFlags.Uplevel.flBothModes = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_COMPUTERS);
                si.FilterFlags.flDownlevel = (uint)DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_COMPUTERS;
                si.pwzADsPath = null;
                si.pwzDcName = null;
                si.hr = (int)Error.S_OK;
                lstScopeInit.Add(si);
                ADObject[] adoMembers;
                // create wrapper class for using object picker
                ObjectPickerWrapper opwDialog = new ObjectPickerWrapper(lstScopeInit);
                // The owner window comes from the host's IUserInterfaceService; if the provider
                // does not supply it, uiSvc is null and the next call throws into the catch.
                IUserInterfaceService uiSvc = (IUserInterfaceService)provider.GetService(typeof(IUserInterfaceService));
                // get handle of the main window
                IntPtr hWndMain = uiSvc.GetHandle();
                // bring up object picker
                adoMembers = opwDialog.ShowObjectPicker(hWndMain);
                // A null result means nothing was chosen, and value is returned unchanged;
                // otherwise only adoMembers[0] is used, even if more objects were selected.
                if (adoMembers != null)
                {
                    SecurityPrincipal spComputer = new SecurityPrincipal();
                    System.DirectoryServices.DirectoryEntry de = new System.DirectoryServices.DirectoryEntry(adoMembers[0].ADsPath);
                    // The entry is bound by the chosen object's ADsPath to read the attribute
                    // named by ADPROP_DISTNAME, which the translator then takes as an RFC 1779
                    // name.
                    String sDistName = de.Properties[EnglishOnly.ADPROP_DISTNAME].Value.ToString();
                    ActiveDs.NameTranslateClass objNT = new ActiveDs.NameTranslateClass();
                    objNT.Init((int)ActiveDs.ADS_NAME_INITTYPE_ENUM.ADS_NAME_INITTYPE_GC, "");
                    objNT.Set((int)ActiveDs.ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_1779, sDistName);
                    // NT4 form puts the domain before a separator and the account after it; the
                    // split uses the first SUBFOLDER_CHAR. If none is present, IndexOf gives -1
                    // and Substring throws into the catch.
                    string sGC = objNT.Get((int)ActiveDs.ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4);
                    int indxSlash = sGC.IndexOf(EnglishOnly.SUBFOLDER_CHAR, StringComparison.Ordinal);
                    spComputer.Domain = sGC.Substring(0, indxSlash);
                    spComputer.Name = sGC.Substring(indxSlash + 1);
                    value = spComputer;
                }
            }
            catch (Exception exp)
            {
                // Errors are shown under the browse-error title and not rethrown, so the grid
                // keeps the old value.
                MessageBox.Show(exp.Message, Resources.ERR_BROWSE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return value;
        }
    }
}
