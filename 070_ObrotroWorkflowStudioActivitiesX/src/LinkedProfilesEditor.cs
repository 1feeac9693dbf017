using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    #region (1) LinkedProfilesEditor class (UITypeEDitor/logic store)
    /// <summary>
    /// This is the logic classes that implement the UITypeEditor interface to support
    /// the selection of linked profiles.
    /// </summary>
    public class LinkedProfilesEditor : UITypeEditor
    {
        // EDITOR Style - MODAL/DropDown
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


        // EditValue
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            LinkedProfilesSelector dlg = new LinkedProfilesSelector();

            // context.Instance must be a PropertyGridObjectWrapper around a ProfileApplication, or
            // these casts throw.
            PropertyGridObjectWrapper pgobj = (PropertyGridObjectWrapper)context.Instance;

            ProfileApplication profile = (ProfileApplication)pgobj.SelectedObject;

            // initialize the search path to be where the profile is  
            if (profile.LinkedProfilesDir != null && (string)profile.LinkedProfilesDir != string.Empty)
            {
                dlg.ProfilesLocation = (string)profile.LinkedProfilesDir;

                // initialize the selected profiles if anything un there.
                if (profile.LinkedProfilesNames != null && (string)profile.LinkedProfilesNames != string.Empty)
                {
                    dlg.SetSelectedProfiles(((string)profile.LinkedProfilesNames).Split(new char[] { ',' }));
                }
            }


            // The result is written straight onto the profile. The returned value is always the
            // incoming one, and Cancel leaves the profile untouched.
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                //
                // Must always "RE-SET" the name and directory to begin with; otherwise the
                // existing names will be appended to the newly updated named...
                //
                profile.LinkedProfilesDir = null;
                profile.LinkedProfilesNames = null;

                string[] selectedProfiles = dlg.GetSelectedProfiles();
                // OK with no selection leaves both fields null, which removes the link entirely.
                if (selectedProfiles != null && selectedProfiles.Length > 0)
                {
                    profile.LinkedProfilesDir = dlg.ProfilesLocation;

                    string selected_profiles = string.Empty;
                    foreach (string s in selectedProfiles)
                    {
                        if (selected_profiles != string.Empty)
                        {
                            selected_profiles += ",";
                        }
                        selected_profiles += s;
                    }
                    // Joined with commas to match the split used when the dialog is opened.
                    profile.LinkedProfilesNames = selected_profiles;
                }
            }

            return value;
        }

    };

    #endregion
}
