/*
 * Opens the add/remove servers dialog for a monitoring profile. A single shared instance is
 * reached through Instance. Activate takes the first selected object as a MonitoringProfileCmo,
 * shows AddRemoveServersDialog modally and returns null, so any change to the profile is made by
 * the dialog.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms.MonitoringProfile;
using Obrotro.CMI.DWExtension.Types;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    public class AddRemoveServersTask : CmiBasicTask
    {
        /// <summary>
        /// Both privilege arguments are DWPermissions.None, unlike the delete, move and duplicate
        /// tasks, which name MFPrivilegeEditMonProfiles.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.None,
            DWPermissions.None);

        static AddRemoveServersTask s_instance;

        private AddRemoveServersTask()
            : base(0, // Instance
                 false,
                 true,
                 "$AddRemoveServersTaskName",
                 "$AddRemoveServersTaskDescription")
        { }

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            // Only the first selected object is used and the rest of the selection is ignored; an
            // object of another type makes this cast throw InvalidCastException.
            MonitoringProfileCmo mp = (MonitoringProfileCmo)(theObjects[0]);

            AddRemoveServersDialog dialog = new AddRemoveServersDialog(mp);
            dialog.ShowDialog();

            return null;
        }

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions; ;
            }
        }

        public static AddRemoveServersTask Instance
        {
            get
            {
                // Created on first access and reused after that.
                if (s_instance == null)
                {
                    s_instance = new AddRemoveServersTask();
                }
                return s_instance;
            }
        }
    }
}
