/*
 * A folder that is also the child of another folder, adding localized names, permission checks,
 * child handling by CmoIdentifier, discovery, unique naming, and moving or copying objects and
 * permissions.
 */
using System.Collections;
using System.Text;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Discovery;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for a folder object that can hold other objects.
    /// </summary>
    public interface IFolderCmo : IBaseFolderCmo, IFolderChild
    {
        string LocalizedFolderName { get; }
        string LocalizedFolderDN { get; }
        AdminPermissions Permissions { get; }
        bool HasPermission(AdminTask permission);
        IEnumerable Children { get; }
        bool IsEmpty { get; }
        CmoBase AddChild(CmoIdentifier id);
        void RemoveChild(CmoIdentifier id);
        bool Discover(DiscoveryNode discoveryNode, DiscoveryProgress progress);
        string CreateUniqueName(string baseName, int maxStrLen);
        /// <summary>
        /// decorator is passed by ref, so any value the implementation leaves in it is visible to
        /// the caller after the call.
        /// </summary>
        string CreateUniqueName(string baseName, int maxStrLen, ref int decorator);
        void CopyPermissionsTo(string otherFolderDN);
        void MoveCmos(ICollection cmos);
        void CopyCmos(ICollection cmos);
        bool IsValidFolderName(string foldername, StringBuilder err);
    }
}
