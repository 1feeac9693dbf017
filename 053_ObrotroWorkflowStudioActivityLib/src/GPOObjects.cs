using System;
using GPMGMTLib;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// A group policy object as the activities hand it on: enough to find it again in its domain
    /// (GPOHelper.GetGPO by domain, display name and ID).
    /// </summary>
    [Serializable]
    public class GPOObject
    {
        public GPOObject(GPMGPO gpo)
        {
            DomainName = gpo.DomainName;
            DisplayName = gpo.DisplayName;
            ID = gpo.ID;
        }

        public string DomainName { get; set; }
        public string DisplayName { get; set; }
        public string ID { get; set; }
    }

    /// <summary>
    /// A group policy object backup as the activities take it in: the backup folder and the
    /// backup's ID within it.
    /// </summary>
    [Serializable]
    public class BackupGPOObject
    {
        public string BackupDir { get; set; }
        public string ID { get; set; }
    }
}
