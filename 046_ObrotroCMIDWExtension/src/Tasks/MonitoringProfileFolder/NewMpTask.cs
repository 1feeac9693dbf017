/*
 * Starts creation of a new monitoring profile inside a folder. Activate takes the first selected
 * object as a MonitoringProfileFolderCmo and opens the NewProfile dialog with that folder, the
 * extension and the context. Creating the profile is left to the dialog, and the task returns
 * null.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CpsSdk;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Forms.MonitoringProfileFolder;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Tasks.MonitoringProfile;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfileFolder
{
    public class NewMpTask : CmiBasicTask
    {
        /// <summary>
        /// Requires MFPrivilegeEditMonProfiles, like the other profile-changing tasks.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditMonProfiles,
            DWPermissions.None);

        static NewMpTask s_instance;

        private NewMpTask()
            : base(0, // Instance
                 false,
                 true,
                 "$NewMpTaskName",
                 "$NewMpTaskDescription")
        {
            // Sets $MonitoringProfileTitle as this task's name in the MMC New menu, once, when the
            // single instance is built.
            SetMmcNewMenuName("$MonitoringProfileTitle");
        }

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions; ;
            }
        }

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            // The as cast gives null for a non-folder object, and that null is passed to
            // NewProfile unchanged.
            MonitoringProfileFolderCmo mpf = theObjects[0] as MonitoringProfileFolderCmo;
            NewProfile dialog = new NewProfile(mpf, extension, context);
            dialog.ShowDialog();

            return null;
        }

        public static NewMpTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new NewMpTask();
                }
                return s_instance;
            }
        }
    }
}
