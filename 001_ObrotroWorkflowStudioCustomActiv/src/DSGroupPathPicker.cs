/*
 * Lets a property-grid user pick a directory group and returns the chosen object's ADsPath. It
 * builds two scope descriptions, both filtered to groups. The first is the joined domain, marked
 * as the starting scope. The second covers the enterprise domain, the global catalog, external
 * domains and workgroups. Both go to ObjectPickerWrapper, which is shown over the host window
 * handle from IUserInterfaceService. Cancelling keeps the current value. An exception shows an
 * error box and also keeps the current value.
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
    public class DSGroupPathPicker : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                // Define Scope and Initializer
                List<DSOP_SCOPE_INIT_INFO> _list = new List<DSOP_SCOPE_INIT_INFO>();
                DSOP_SCOPE_INIT_INFO scopeInfo = new DSOP_SCOPE_INIT_INFO();

                scopeInfo = new DSOP_SCOPE_INIT_INFO();
                // cbSize must equal the marshalled size of the structure so the native picker
                // reads the layout correctly.
                scopeInfo.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                // The first scope is the domain this computer belongs to, in both its uplevel and
                // downlevel forms.
                scopeInfo.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN
                                          | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN);
                // STARTING_SCOPE makes this the location the picker opens on, and
                // DEFAULT_FILTER_GROUPS selects groups as the initial object filter.
                scopeInfo.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_STARTING_SCOPE
                                          | DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS);
                // Every uplevel group kind is allowed: builtin, universal, global and domain-local
                // groups, each as distribution (DL) and security (SE) groups, with the advanced
                // view enabled.
                scopeInfo.FilterFlags.Uplevel.flBothModes = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_BUILTIN_GROUPS
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_DL
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_SE
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_DL
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_DL
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE);
                // Downlevel domains have only global and local groups, so both are allowed here.
                scopeInfo.FilterFlags.flDownlevel = (uint)(DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS
                                                            | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS);
                // With no path and no DC name, the picker resolves the scope from the type flags
                // alone; hr is an output that the picker fills for each scope.
                scopeInfo.pwzADsPath = null;
                scopeInfo.pwzDcName = null;
                scopeInfo.hr = 0;

                _list.Add(scopeInfo);

                scopeInfo = new DSOP_SCOPE_INIT_INFO();
                scopeInfo.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                // The second scope gathers every location outside the joined domain into one
                // entry. It has no STARTING_SCOPE flag, so it is never the initial location.
                scopeInfo.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_GLOBAL_CATALOG
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_WORKGROUP);
                // It uses the same group filters as the first scope, so the same group types can
                // be picked in every location.
                scopeInfo.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS);
                scopeInfo.FilterFlags.Uplevel.flBothModes = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_BUILTIN_GROUPS
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_DL
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_SE
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_DL
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_DL
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE);
                scopeInfo.FilterFlags.flDownlevel = (uint)(DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS
                                                            | DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS);
                scopeInfo.pwzADsPath = null;
                scopeInfo.pwzDcName = null;
                scopeInfo.hr = 0;

                _list.Add(scopeInfo);

                ADObject[] obj = null;
                // instantiate the wrapper class obj
                ObjectPickerWrapper objectPickerWrapper = new
                        ObjectPickerWrapper(_list);

                // If the host does not offer this service, uis is null, and the resulting
                // exception lands in the catch block below.
                IUserInterfaceService uis = (IUserInterfaceService)provider.GetService(typeof(IUserInterfaceService));
                IntPtr hwnd = uis.GetHandle();

                // invoke the object picker
                obj = objectPickerWrapper.ShowObjectPicker(hwnd);

                // A null result means the dialog was cancelled. Only the first selected object's
                // path is returned; an empty array would throw and be caught below.
                if (obj != null)
                {
                    return obj[0].ADsPath;
                }
            }
            catch (Exception e)
            {
                // Errors are reported to the user rather than propagated, so the property grid
                // stays usable.
                MessageBox.Show(e.Message, Resources.ERR_BROWSE_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return value;
            }

            // Reached on cancel, where the property keeps its previous value.
            return value;
        }
    }
}
