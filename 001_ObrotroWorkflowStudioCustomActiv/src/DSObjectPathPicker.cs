/*
 * Lets the user pick one user, computer or group from the directory object picker and stores only
 * its ADsPath string. EditValue builds one uplevel and one downlevel filter mask. It applies both
 * masks to the two scopes, shows the picker over the host window and returns the first selection's
 * path. On cancel or error the incoming value is returned, and errors are shown first in a message
 * box.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;
using System.Runtime.InteropServices;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Lets the user choose one directory object (user, group or computer) from the directory
    /// object picker and stores its ADsPath; mirrors DSUserPathPicker and DSGroupPathPicker.
    /// </summary>
    public class DSObjectPathPicker : UITypeEditor
    {
        /// <summary>
        /// The picker is a dialog of its own, so the grid shows an ellipsis button rather than a
        /// drop-down.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The whole build-and-show sequence is guarded, so a directory or COM failure ends in
            // the message box rather than in the grid.
            try
            {
                List<DSOP_SCOPE_INIT_INFO> _list = new List<DSOP_SCOPE_INIT_INFO>();
                // The uplevel mask admits users, computers, and builtin, universal, global and
                // domain-local groups, each in both distribution (DL) and security (SE) kinds. The
                // same mask is given to both scopes.
                uint uplevel = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_COMPUTERS
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_BUILTIN_GROUPS
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_DL
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_SE
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_DL
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_DL
                                      | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE);
                // Downlevel domains take a separate, coarser mask: users, computers, and global
                // and local groups.
                uint downlevel = (uint)(DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS
                                        | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_COMPUTERS
                                        | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS
                                        | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS);

                // The joined domain opens first; the second scope adds enterprise, global
                // catalog, external domains and workgroup with the same filters.
                DSOP_SCOPE_INIT_INFO scopeInfo = new DSOP_SCOPE_INIT_INFO();
                // The native picker rejects a scope whose cbSize does not match the marshalled
                // structure size.
                scopeInfo.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                scopeInfo.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN
                                          | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN);
                // DEFAULT_FILTER_USERS makes users the object type checked when the dialog opens;
                // the other types in the mask can still be ticked.
                scopeInfo.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_STARTING_SCOPE
                                          | DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS);
                scopeInfo.FilterFlags.Uplevel.flBothModes = uplevel;
                scopeInfo.FilterFlags.flDownlevel = downlevel;
                _list.Add(scopeInfo);

                // A fresh struct, so the starting-scope flag and the scope types of the first
                // entry do not carry over.
                scopeInfo = new DSOP_SCOPE_INIT_INFO();
                scopeInfo.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                scopeInfo.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_GLOBAL_CATALOG
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_WORKGROUP);
                // This wider scope keeps the users default but is not the starting scope, so the
                // dialog opens on the joined domain.
                scopeInfo.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS);
                scopeInfo.FilterFlags.Uplevel.flBothModes = uplevel;
                scopeInfo.FilterFlags.flDownlevel = downlevel;
                _list.Add(scopeInfo);

                // Scopes are passed in list order, joined domain first.
                ObjectPickerWrapper objectPickerWrapper = new ObjectPickerWrapper(_list);
                // If the provider lacks IUserInterfaceService, uis is null and GetHandle throws
                // into the catch below.
                IUserInterfaceService uis = (IUserInterfaceService)provider.GetService(typeof(IUserInterfaceService));
                ADObject[] obj = objectPickerWrapper.ShowObjectPicker(uis.GetHandle());

                // Only the first selected object is used; with no selection the value is kept.
                if (obj != null)
                {
                    // The path string, not the ADObject, becomes the property value; any
                    // selections after the first are dropped.
                    return obj[0].ADsPath;
                }
            }
            catch (Exception e)
            {
                // The error text is shown under the browse-error title; control then falls through
                // to return the old value.
                MessageBox.Show(e.Message, Resources.ERR_BROWSE_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached after a cancelled picker (null result) or after an error.
            return value;
        }
    }
}
