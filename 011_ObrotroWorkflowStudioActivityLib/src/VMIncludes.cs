/*
 * Chooses which VM records GetVM keeps: ordinary VMs, templates, or both.
 */
using System;
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    [Serializable()]
    public enum VMIncludes
    {
        VMs,
        Templates,
        Both
    }


}
