/*
 * Gives read-only access to a monitoring profile folder object, a server object, a farm object and
 * a folder DN string, so a consumer can read all of them from one place.
 */
#region using statements
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
#endregion using statements

namespace Obrotro.CMI.DWExtension.Permissions
{
    public interface IPLVContext
    {
        MonitoringProfileFolderCmo MonitoringProfileFolderCmo
        {
            get;
        }
        CmoTypes.Server.Cmo ServerCmo
        {
            get;
        }
        CmoTypes.Farm.Cmo FarmCmo
        {
            get;
        }
        string FolderDN
        {
            get;
        }
    }
}
