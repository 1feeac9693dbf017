using System.Collections.ObjectModel;

namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// The child workflow instances of one workflow type under their invoking instance: the
    /// tree shows the type name as a node holding those instances.
    /// </summary>
    public class NamedObservableCollection : ObservableCollection<TrackingWorkflowInstanceWrapper>
    {
        private readonly string name;

        public NamedObservableCollection(string name)
        {
            this.name = name;
        }

        /// <summary>The workflow type of the instances held.</summary>
        public string Name
        {
            get { return this.name; }
        }
    }
}
