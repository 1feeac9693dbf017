namespace Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator
{
    using System.ServiceModel;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;

    /// <summary>
    /// The workflow service channel that WCFChannelGenerator hands out: the service operations
    /// together with the channel's own Open/Close/Abort.
    /// </summary>
    public interface WorkflowManagementV2_0Channel : IWCFWorkflowService, IClientChannel
    {
    }
}
