/*
 * Carries the farm, and optionally a server or a monitoring profile folder together with its DN,
 * which PLVCheck uses to decide versions and privileges. Each constructor fills one scope. The
 * folder constructor derives the DN through the private MonitoringProfileFolderCmo setter.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using MetaFrameCOM;
using ServerCmo = Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo;
using FarmCmo = Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

namespace Obrotro.CMI.DWExtension.Permissions
{
    public class PLVContext : IPLVContext
    {
        private MonitoringProfileFolderCmo m_monitoringProfileFolderCmo;
        private ServerCmo m_serverCmo;
        private FarmCmo m_farmCmo;
        private string m_folderDn;

        public PLVContext(ServerCmo serverCmo, string serverFolderDn, FarmCmo farmCmo)
        {
            m_serverCmo = serverCmo;
            m_folderDn = serverFolderDn;
            m_farmCmo = farmCmo;
        }

        /// <summary>
        /// Farm-only scope: FolderDN and ServerCmo stay null, so privilege checks go farm-wide.
        /// </summary>
        public PLVContext(FarmCmo farmCmo)
        {
            m_farmCmo = farmCmo;
        }

        public PLVContext(MonitoringProfileFolderCmo profileFolderCmo, FarmCmo farmCmo)
        {
            // Assigned through the property rather than the field, so that the setter also fills
            // m_folderDn.
            MonitoringProfileFolderCmo = profileFolderCmo;
            m_farmCmo = farmCmo;
        }

        public ServerCmo ServerCmo { get { return m_serverCmo; } }


        public FarmCmo FarmCmo { get { return m_farmCmo; } }

        public  MonitoringProfileFolderCmo MonitoringProfileFolderCmo {
            get
            {
                return m_monitoringProfileFolderCmo;
            }
            private set
            {
                m_monitoringProfileFolderCmo = value;
                if (value != null)
                {
                    try
                    {
                        m_folderDn = value.SdkObject.DN;
                    }
                    catch (System.Exception e)
                    {
                        // If reading the DN throws, the error goes to the extension's SDK error
                        // handler and m_folderDn stays null. Privilege checks then fall back to
                        // the farm-wide path.
                        value.Extension.SDKErrorHandler.HandleSdkException(e);
                    }
                }
            }
        }

        public string FolderDN { get { return m_folderDn; } }
    }
}
