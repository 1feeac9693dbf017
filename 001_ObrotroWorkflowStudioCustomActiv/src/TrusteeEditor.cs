/*
 * Lets a property grid edit a list of SID strings through the directory object picker. EditValue
 * builds one scope covering the joined domain, the enterprise domain and the global catalog,
 * filtered to users and security groups. It shows the picker modally over the handle that
 * IUserInterfaceService gives. It then reads each picked object's objectSid through its ADsPath
 * and appends the string SIDs not already listed. Any failure is shown in a message box and the
 * incoming value is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Edits a list of trustee SIDs (List&lt;string&gt;): users and security groups picked in the
    /// directory object picker are added by their SID, keeping the ones already listed.
    /// </summary>
    public class TrusteeEditor : UITypeEditor
    {
        /// <summary>
        /// Passed as the picker's flOptions so several objects can be picked in one go.
        /// </summary>
        private const uint DSOP_FLAG_MULTISELECT = 0x1;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid offer an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                DSOP_SCOPE_INIT_INFO si = default(DSOP_SCOPE_INIT_INFO);
                si.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                si.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_GLOBAL_CATALOG);
                si.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_STARTING_SCOPE | DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS | DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS);
                si.FilterFlags.Uplevel.flBothModes = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS
                    | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_BUILTIN_GROUPS | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_SE
                    | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE);
                si.hr = (int)Error.S_OK;
                List<DSOP_SCOPE_INIT_INFO> scopes = new List<DSOP_SCOPE_INIT_INFO>();
                scopes.Add(si);

                DSOP_INIT_INFO initInfo = new DSOP_INIT_INFO();
                initInfo.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_INIT_INFO));
                initInfo.flOptions = DSOP_FLAG_MULTISELECT;

                IUserInterfaceService uiSvc = (IUserInterfaceService)provider.GetService(typeof(IUserInterfaceService));
                ADObject[] picked = new ObjectPickerWrapper(initInfo, scopes).ShowObjectPicker(uiSvc.GetHandle());
                // A null result from the picker leaves the value as it came in.
                if (picked != null)
                {
                    // A copy is edited, never the incoming list, so the returned object is a
                    // different reference and EditorServiceContext.EditValue's object.Equals check
                    // sees a change; a value that is not a List<string> starts an empty list.
                    List<string> sids = value is List<string> ? new List<string>((List<string>)value) : new List<string>();
                    foreach (ADObject adObject in picked)
                    {
                        System.DirectoryServices.DirectoryEntry de = new System.DirectoryServices.DirectoryEntry(adObject.ADsPath);
                        // The objectSid bytes become the S-1-... string form, so picking the same
                        // group twice adds one entry, since Contains compares these strings.
                        string sid = new SecurityIdentifier((byte[])de.Properties["objectSid"].Value, 0).Value;
                        if (!sids.Contains(sid))
                        {
                            sids.Add(sid);
                        }
                    }
                    value = sids;
                }
            }
            catch (Exception exp)
            {
                // value is only replaced after every pick resolved, so an exception part way
                // through still returns the original list.
                MessageBox.Show(exp.Message, Resources.ERR_BROWSE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return value;
        }
    }
}
