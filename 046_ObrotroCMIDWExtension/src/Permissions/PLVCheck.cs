/*
 * Decides which tasks and actions a user may see or edit. It first checks the required farm and
 * server versions, then the admin privileges of the farm CMO held in an IPLVContext.
 * FilterTasksForPermissions applies both checks to a task collection, while PermittedToView and
 * PermittedToEdit answer for a single IPLVPermissions. CheckPermission resolves a privilege in a
 * fixed order: full administrators pass, and view-only administrators pass only the privileges
 * listed in viewPermissions. Other users are checked against a folder-scoped privilege when the
 * context has a folder DN, or a farm-wide privilege otherwise.
 */
using System.Collections.Generic;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.BaseTypes;
using MetaFrameCOM;

namespace Obrotro.CMI.DWExtension.Permissions
{
    class PLVCheck
    {
        /// <summary>
        /// The only privileges a view-only administrator is granted; IsViewPermission searches this
        /// array.
        /// </summary>
        static DWPermissions[] viewPermissions = 
        {
            DWPermissions.MFPrivilegeViewKcAlertConfig, 
            DWPermissions.MFPrivilegeViewRMInfoSrv, 
            DWPermissions.MFPrivilegeViewMonProfiles
        };


        /// <summary>
        /// Tasks are appended to filteredTasks, which is not cleared first; with a null context
        /// nothing is added at all.
        /// </summary>
        internal static  void FilterTasksForPermissions(CollectionOfICmiTask allTasks, CollectionOfICmiTask filteredTasks, IPLVContext PLVContext)
        {
            if (PLVContext != null)
            {
                PLVContext.FarmCmo.SetUpPrivilegesCom();    // so that we can find out if we have permission to view tasks

                CollectionOfICmiTask versionFilteredTasks = new CollectionOfICmiTask();
                // The first pass drops tasks that have no permissions and tasks whose farm or
                // server version is too old. Every task must be a CmiTaskBase, or the cast throws
                // InvalidCastException.
                foreach (ICmiTask task in allTasks)
                {
                    CmiTaskBase cmiTask = (CmiTaskBase)task;
                    if (cmiTask.Permissions != null && CheckVersions(cmiTask.Permissions, PLVContext))
                    {
                        versionFilteredTasks.Add(cmiTask);
                    }
                }

                // Caches one privilege result per required permission, so CheckPermission runs
                // once for each distinct value. For example, five tasks needing two different
                // permissions cost two privilege lookups.
                Dictionary<DWPermissions, bool> permissions = new Dictionary<DWPermissions, bool>();

                foreach (ICmiTask itask in versionFilteredTasks)
                {
                    CmiTaskBase cmiTask = (CmiTaskBase)itask;

                    if (!permissions.ContainsKey(cmiTask.Permissions.PermissionsRequiredToView))
                    {
                        bool permittedToView = CheckPermission(PLVContext, cmiTask.Permissions.PermissionsRequiredToView);

                        permissions.Add(cmiTask.Permissions.PermissionsRequiredToView, permittedToView);
                    }

                    if (permissions[cmiTask.Permissions.PermissionsRequiredToView])
                    {
                        filteredTasks.Add(cmiTask);
                    }
                }
            }
        }

        /// <summary>
        /// The server version is compared only when the context names a server; farm-only and
        /// folder contexts skip that check.
        /// </summary>
        internal static bool CheckVersions(IPLVPermissions permissions, IPLVContext context)
        {
            if (!VersionOk(context.FarmCmo.FarmVersion, permissions.FarmVersionRequired)) return false;
            if (context.ServerCmo != null && context.ServerCmo.CpsServerVersion < permissions.ServerVersionRequired) return false;
            return true;
        }

        internal static bool VersionOk(CpsVersion actualVersion, CpsVersion requiredVersion)
        {
            return actualVersion >= requiredVersion;
        }

        private static void TraceContext(string message, IPLVContext context)
        {
            if (context == null)
                DwTrace.WriteLine("{0} Null Context", message);
            else
            {
                string folderName = context.MonitoringProfileFolderCmo != null ? context.MonitoringProfileFolderCmo.Name : "";
                string serverName = context.ServerCmo != null ? context.ServerCmo.Name : "";
                string farmName = context.FarmCmo != null ? context.FarmCmo.Name : "";
                DwTrace.WriteLine("{0} : Folder:{1}, Server:{2}, Farm {3}", message, folderName, serverName, farmName);
            }
        }

        internal static bool PermittedToView(IPLVPermissions  permissions,  IPLVContext context)
        {
            TraceContext("Permitted to view: ", context);
            // With no context or no permissions nothing restricts the item, so it is allowed after
            // the context has been traced.
            if (context == null || permissions == null)
                return true;

            if (!VersionOk(context.FarmCmo.FarmVersion, permissions.FarmVersionRequired)) return false;
            if (context.ServerCmo != null && context.ServerCmo.CpsServerVersion < permissions.ServerVersionRequired) return false;

            return CheckPermission(context, permissions.PermissionsRequiredToView);
        }

        private static bool CheckPermission(IPLVContext context, DWPermissions permission)
        {
            // Both administrator types are resolved first, so the None shortcut below applies only
            // to users who are neither.
            if (context.FarmCmo.AdminType == MetaFrameAdminPermissionType.MetaFrameAdminPermissionType_Administrator)
                return true;    // this person is a superuser, they can do anything
            if (context.FarmCmo.AdminType == MetaFrameAdminPermissionType.MetaFrameAdminPermissionType_ViewAdministrator)
                return IsViewPermission(permission);    // so only permissions to view might be relevant

            if (permission == DWPermissions.None)
                return true;

            // With a folder DN the privilege is checked on that folder. Its type is server when a
            // server CMO is present, otherwise monitoring profile folder, and None if the context
            // holds neither.
            if (context.FolderDN != null)
            {
                MetaFrameObjectType folderType = MetaFrameObjectType.MetaFrameObjectType_None;
                if (context.ServerCmo != null)
                    folderType = MetaFrameObjectType.MetaFrameObjectType_Server;
                else if (context.MonitoringProfileFolderCmo != null)
                    folderType = MetaFrameObjectType.MetaFrameObjectType_MonitorProfileFolder;

                // Each DWPermissions value is passed on as the MetaFrameAdminPrivilege with the
                // same underlying number.
                return context.FarmCmo.HasFolderPrivilege(context.FolderDN, folderType, (MetaFrameAdminPrivilege)permission);
            }
            else
            {
                // Without a folder DN, as in a farm-only context, the privilege is checked
                // farm-wide.
                return context.FarmCmo.HasPrivilege((MetaFrameAdminPrivilege)permission);
            }

        }

        private static bool IsViewPermission(DWPermissions reqdPermission)
        {
            foreach (DWPermissions permission in viewPermissions)
            {
                if (permission == reqdPermission)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same shape as PermittedToView, but the edit permission
        /// is checked.
        /// </summary>
        public static bool PermittedToEdit(IPLVPermissions permissions, IPLVContext context)
        {
            TraceContext("Permitted to edit: ", context);

            if (context == null || permissions == null)
                return true;

            if (!VersionOk(context.FarmCmo.FarmVersion, permissions.FarmVersionRequired)) return false;
            if (context.ServerCmo != null && context.ServerCmo.CpsServerVersion < permissions.ServerVersionRequired) return false;

            return CheckPermission(context, permissions.PermissionsRequiredToEdit);
        }
    }
}
