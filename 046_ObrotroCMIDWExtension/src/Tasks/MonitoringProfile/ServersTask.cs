/*
 * Search task that lists the servers of the selected monitoring profiles. Search gathers each
 * profile's Servers into one collection, sends it to the progress service in a single Update and
 * reports ListComplete.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.BaseTypes;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    public class ServersTask : CmiSearchTask
    {
        /// <summary>
        /// Needs MFPrivilegeViewMonProfiles rather than MFPrivilegeEditMonProfiles.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeViewMonProfiles,
            DWPermissions.None);

        static ServersTask s_instance;

        private ServersTask()
            : base(10, // Instance
                   false,
                   "$MpServersTaskName",
                   "$MpServersTaskDescription")
        { }

        public override SearchStatus Search(ISearchProgressService sps, CollectionOfICmo queryCmos, DWCmiExtension extension)
        {
            CollectionOfICmo servers = new CollectionOfICmo();

            foreach (ICmo selectedCmo in queryCmos)
            {
                MonitoringProfileCmo mp = (MonitoringProfileCmo)selectedCmo;
                // Servers are appended profile by profile, and this loop does not check for
                // repeats; with no profiles selected, an empty list is still sent.
                servers.AddRange(mp.Servers);
            }
            
            // All results arrive in one Update after the loop rather than bit by bit.
            sps.Update(servers);

            return SearchStatus.ListComplete;
        }

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions; ;
            }
        }

        public static ServersTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ServersTask();
                }
                return s_instance;
            }
        }
    }
}
