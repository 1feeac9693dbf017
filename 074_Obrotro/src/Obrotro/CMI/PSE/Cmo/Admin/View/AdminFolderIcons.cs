/*
 * Declares a fixed set of icon identifiers for admin folders, each a shared static read-only
 * instance built from an image base name passed on to IconId.
 */
using System;
using Obrotro.CMI.PSE.Core.Resources;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    /*
     * Folder-specific icons
     */
    public class AdminFolderIcons : IconId
    {
        /// <summary>
        /// Protected, so outside code uses the static fields below rather than new instances, while
        /// subclasses can still add their own.
        /// </summary>
        protected AdminFolderIcons(String imageBaseName)
            : base(imageBaseName)
        { }

        /// <summary>
        /// Each field is created once, when the class is first used, and shared by all callers; the
        /// string is only the image base name.
        /// </summary>
        public static readonly AdminFolderIcons Farm = new AdminFolderIcons("005_FARMMGMT");
        public static readonly AdminFolderIcons IM = new AdminFolderIcons("005_INSTALLATIONMNGR");
        public static readonly AdminFolderIcons LM = new AdminFolderIcons("005_LOADMGMT");
        public static readonly AdminFolderIcons Admins = new AdminFolderIcons("005_USERMGMT");
        public static readonly AdminFolderIcons Monitor = new AdminFolderIcons("005_MONITORINGCONFIG");
        public static readonly AdminFolderIcons Policies = new AdminFolderIcons("005_POLICYMGMT");
        public static readonly AdminFolderIcons Printers = new AdminFolderIcons("005_PRINTERMGMT");
        public static readonly AdminFolderIcons RM = new AdminFolderIcons("000_RESOURCEMANAGER");
        public static readonly AdminFolderIcons Aie = new AdminFolderIcons("005_AIEMGMT");
        public static readonly AdminFolderIcons Servers = new AdminFolderIcons("005_SERVERMGMT");
        public static readonly AdminFolderIcons Apps = new AdminFolderIcons("005_APPMGMT");
        public static readonly AdminFolderIcons Task = new AdminFolderIcons("005_TASK");
        public static readonly AdminFolderIcons Sessions = new AdminFolderIcons("005_SESSIONMGMT");
    }
}
