/*
 * Extends IActiveContentTask with a readable and writable CustomMetricTaskInfo for the custom
 * task.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Types;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom
{
    public interface ICustomActiveContentTask : IActiveContentTask
    {
        CustomMetricTaskInfo CustomTaskInfo { get; set; }
    }
}
