using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace ADSecurityHelper
{
    public partial class SecurityHelperService
    {
        /// <summary>
        /// Thread body started by RebuildLocalCacheFile when PublishRuntimes is on: publishes a
        /// service connection point in the directory for each workflow runtime of this machine,
        /// under ConnectionPointContainer (or the computer's own object when none is set).
        /// </summary>
        public static void UpdateRuntimeConnectionPoints(Object data)
        {
            SecurityHelperService service = (SecurityHelperService)data;
            try
            {
                Runspace r = GetRunspaceWithWFSSnapinLoaded();
                Pipeline psPipeline = r.CreatePipeline();
                psPipeline.Commands.Add(new Command(EnglishOnly.Cmdlet_GetWorkflowRuntime));
                Collection<PSObject> resultCollection = psPipeline.Invoke();

                List<GALRETIAWorkflowRuntime> runtimes = new List<GALRETIAWorkflowRuntime>();
                if (resultCollection != null)
                {
                    foreach (PSObject psObject in resultCollection)
                    {
                        GALRETIAWorkflowRuntime runtime = psObject.BaseObject as GALRETIAWorkflowRuntime;
                        if (runtime != null)
                            runtimes.Add(runtime);
                    }
                }
                ConnectionPointPublisher.PublishRuntimeConnectionPoints(runtimes.ToArray(), service.ConnectionPointContainer);
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, ResourceIdConstants.FAILURE_PUBLISHING_CONNECTION_POINTS);
            }
        }
    }
}
