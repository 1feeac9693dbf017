/*
 * Lets a property-grid user pick a directory user and returns the chosen object's ADsPath. It sets
 * up the same two scopes as the group picker, but both are filtered to user accounts. The first is
 * the joined domain, where the picker opens. The second covers the enterprise domain, the global
 * catalog, external domains and workgroups. A null result or an exception keeps the current value,
 * and an exception is also shown in an error box.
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
    public class DSUserPathPicker : UITypeEditor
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
                // The native picker checks cbSize against the structure layout, so it must be the
                // marshalled size.
                scopeInfo.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                scopeInfo.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN
                                          | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN);
                // This scope is where the picker opens, with users as the initially selected
                // filter.
                scopeInfo.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_STARTING_SCOPE
                                          | DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS);
                // Only user objects are allowed in uplevel domains; the advanced view is enabled.
                scopeInfo.FilterFlags.Uplevel.flBothModes = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS);
                // Downlevel domains are filtered to users in the same way.
                scopeInfo.FilterFlags.flDownlevel = (uint)(DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS);
                scopeInfo.pwzADsPath = null;
                scopeInfo.pwzDcName = null;
                scopeInfo.hr = 0;

                _list.Add(scopeInfo);

                scopeInfo = new DSOP_SCOPE_INIT_INFO();
                scopeInfo.cbSize = (uint)Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
                // The second scope covers every location outside the joined domain in one entry.
                // Without STARTING_SCOPE, it is never the initial location.
                scopeInfo.flType = (uint)(DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_GLOBAL_CATALOG
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN
                                         | DSOP_SCOPE_TYPE.DSOP_SCOPE_TYPE_WORKGROUP);
                scopeInfo.flScope = (uint)(DSOP_SCOPE_FLAG.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS);
                scopeInfo.FilterFlags.Uplevel.flBothModes = (uint)(DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW
                                          | DSOP_UPLEVEL_FILTER_FLAGS.DSOP_FILTER_USERS);
                scopeInfo.FilterFlags.flDownlevel = (uint)(DSOP_DOWNLEVEL_FILTER_FLAGS.DSOP_DOWNLEVEL_FILTER_USERS);
                scopeInfo.pwzADsPath = null;
                scopeInfo.pwzDcName = null;
                scopeInfo.hr = 0;

                _list.Add(scopeInfo);

                ADObject[] obj = null;
                // instantiate the wrapper class obj
                ObjectPickerWrapper objectPickerWrapper = new
                        ObjectPickerWrapper(_list);

                // If the host does not provide this service, the null dereference is caught below
                // and reported.
                IUserInterfaceService uis = (IUserInterfaceService)provider.GetService(typeof(IUserInterfaceService));
                IntPtr hwnd = uis.GetHandle();

                // invoke the object picker
                obj = objectPickerWrapper.ShowObjectPicker(hwnd);

                // Null means the user cancelled. Only the first selection is used.
                if (obj != null)
                {
                    return obj[0].ADsPath;
                }
            }
            catch (Exception e)
            {
                // Failures appear in a message box, and the property value stays as it was.
                MessageBox.Show(e.Message, Resources.ERR_BROWSE_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return value;
            }

            return value;
        }
    }
}
