/*
 * Observable list of Runtime nodes with a lookup by service name.
 */
using System;
using System.Collections.ObjectModel;

namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    public class RuntimesObservableCollection : ObservableCollection<Runtime>
    {

        public Runtime FindRuntimeByName(string serviceName)
        {
            foreach (Runtime item in Items)
            {
                // The match is ordinal and case-insensitive, and the first match wins. Nodes
                // without a wrapped runtime never match, and the method returns null when nothing
                // matches.
                if (item.GALRETIAWorkflowRuntime != null && string.Compare(item.GALRETIAWorkflowRuntime.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase) == 0)
                    return item;
            }

            return null;
        }

    }
}
