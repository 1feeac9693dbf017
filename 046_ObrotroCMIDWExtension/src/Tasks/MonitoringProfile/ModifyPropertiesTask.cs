/*
 * Opens the properties editor for the first selected monitoring profile object. Activate first
 * loads property groups on the profile's SDK object under a wait cursor; if that throws, the error
 * is reported and no editor is shown. It then decides read-only mode from this task's permissions
 * and the profile's PLVContext. Finally it passes the extension, the profile, that flag and a
 * localised title to EditProfilePropertiesHandler.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CpsSdk;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    public class ModifyPropertiesTask : CmiBasicTask
    {
        /// <summary>
        /// Two privileges are named here, MFPrivilegeViewMonProfiles and
        /// MFPrivilegeEditMonProfiles; the read-only check in Activate uses this same object
        /// through Permissions.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeViewMonProfiles,
            DWPermissions.MFPrivilegeEditMonProfiles);

        public ModifyPropertiesTask()
            : base(4, // Instance
                 false,
                 true,
                 "$ModifyServerMonitoringProfilePropertiesTaskName",
                 "$ModifyServerMonitoringProfilePropertiesTaskDescription")
        {
        }

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions; ;
            }
        }

        public static ModifyPropertiesTask Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        /// Created eagerly during static initialisation, unlike the instances of the other tasks,
        /// which are built lazily.
        /// </summary>
        private static readonly ModifyPropertiesTask s_instance = new ModifyPropertiesTask();

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            // The as cast gives null for an object of another type. The cmo.SdkObject access that
            // follows is inside the try, so that case ends at HandleSdkException and returns null.
            MonitoringProfileCmoBase cmo = theObjects[0] as MonitoringProfileCmoBase;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                cmo.SdkObject.LoadPropertyGroups(96, true);
            }
            catch (Exception exc)
            {
                extension.SDKErrorHandler.HandleSdkException(exc);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            bool isReadOnly = !PLVCheck.PermittedToEdit(Permissions, cmo.PLVContext);
            string dialogTitle = LocalisedString.Load("$ModifyMPPropertiesDialog_Title");

            EditProfilePropertiesHandler propertiesHandler = new EditProfilePropertiesHandler(
                extension,
                cmo,
                isReadOnly,
                dialogTitle);

            return null;
        }
    }
}
