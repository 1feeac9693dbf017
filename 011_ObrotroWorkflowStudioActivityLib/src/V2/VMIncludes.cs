/*
 * Chooses whether a selection covers VMs, templates or both.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System;
    
    [Serializable]
    public enum VMIncludes
    {
        VMs,
        Templates,
        Both
    }
}
