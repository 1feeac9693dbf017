/*
 * Tests the parts of the workflow cmdlets that run outside PowerShell. A subclass of
 * GetWorkflowRuntimeCommand exposes MatchesFilters for runtimes built by MakeRuntime.
 * UIHelper.Runtime's WFSMode is read while no shell snap-in is available. The last test gathers
 * every trace id declared by the cmdlet assembly and the AD security helper assembly, using
 * reflection over enums, static fields and an implicit conversion. It then checks that each id has
 * its EVENTID_ text in the right resources.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Obrotro.WorkflowStudio.Cmdlets;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Xunit;

namespace WorkflowStudio.Cmdlets.Tests
{
    public class CmdletsTests
    {
        private class RuntimeFilter : GetWorkflowRuntimeCommand
        {
            /// <summary>
            /// Wraps MatchesFilters so the test can ask about one runtime at a time.
            /// </summary>
            public bool Matches(GALRETIAWorkflowRuntime runtime)
            {
                return MatchesFilters(runtime);
            }
        }

        private static GALRETIAWorkflowRuntime MakeRuntime(string serviceName, RuntimeStatus status)
        {
            // Both test runtimes share ServerName, so they differ only in service name and status.
            GALRETIAWorkflowRuntime runtime = new GALRETIAWorkflowRuntime();
            runtime.ServerName = "SERVER1";
            runtime.ServiceName = serviceName;
            runtime.ServiceStatus = status;
            return runtime;
        }

        [Fact]
        public void GetWorkflowRuntime_ServiceNameFiltersTheRuntimesWhateverTheCase()
        {
            // The -Running and -Network switches are PowerShell SwitchParameters, which only work
            // inside PowerShell; the service name filter is the cmdlet's own.
            RuntimeFilter filter = new RuntimeFilter();
            filter.ServiceName = "Workflow Host A";

            // A paused runtime whose name differs only in case still matches, so the name compare
            // ignores case and no status filter applies. A different name fails even when the
            // runtime is running.
            Assert.True(filter.Matches(MakeRuntime("workflow host a", RuntimeStatus.Paused)));
            Assert.False(filter.Matches(MakeRuntime("Workflow Host B", RuntimeStatus.Running)));
        }

        [Fact]
        public void UIHelperRuntime_WFSModeFallsBackToActiveDirectoryWhenTheShellCannotAnswer()
        {
            // No Obrotro.WorkflowStudio.Core snap-in is registered here, so Get-WFSMode cannot run.
            UIHelper.Runtime runtime = new UIHelper.Runtime();

            Assert.Equal(WFSMode.ActiveDirectory, runtime.WFSMode);
        }

        [Fact]
        public void TraceIds_OfTheCmdletsAndTheADSecurityHelper_HaveTheirTraceText()
        {
            // TraceHelper formats the text "EVENTID_<id>" of the helpers' resources; a missing one
            // makes string.Format throw while tracing.
            ResourceManager helperResources = new ResourceManager("Obrotro.WorkflowStudio.Helpers.Properties.Resources",
                typeof(Obrotro.WorkflowStudio.Helpers.TraceHelper).Assembly);
            List<int> ids = new List<int>();
            Assembly cmdlets = typeof(WFSMode).Assembly;
            // These types are enums, so each member's int value is a trace id.
            foreach (string name in new string[] { "CmdletTraceTags", "TracePoints", "TraceCodesCmdLet" })
                foreach (object value in Enum.GetValues(cmdlets.GetType("Obrotro.WorkflowStudio.Cmdlets." + name)))
                    ids.Add((int)value);
            // These types hold their ids as public static fields; the names with + are nested
            // types, written the way reflection names them.
            foreach (string name in new string[] { "CmdletEventId", "TraceEvent", "TraceEventID", "EVENTID+CMDLETS+GetWFSMode",
                "EVENTID+CMDLETS+SetADRoleService", "EVENTID+CMDLETS+GetWorkflow" })
            {
                Type type = cmdlets.GetType("Obrotro.WorkflowStudio.Cmdlets." + name);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    // A static field is read with no instance; the boxed value is either an int or
                    // a type that converts to one.
                    object value = field.GetValue(null);
                    // CmdletEventId passes as an int through its conversion.
                    ids.Add(value is int ? (int)value : (int)type.GetMethod("op_Implicit").Invoke(null, new object[] { value }));
                }
            }
            // These constants are non-public, so they are read by reflection from the assembly
            // that holds SecurityHelperService.
            foreach (FieldInfo field in typeof(ADSecurityHelper.SecurityHelperService).Assembly
                .GetType("ADSecurityHelper.ResourceIdConstants").GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                ids.Add((int)field.GetValue(null));

            ResourceManager cmdletResources = new ResourceManager("Obrotro.WorkflowStudio.Cmdlets.Properties.Resources", cmdlets);
            foreach (int id in ids)
            {
                // GetWorkflow.InvalidRuntime is traced with the cmdlets' own resources.
                ResourceManager resources = id == 10304 ? cmdletResources : helperResources;
                // The message names the key, so a failure shows which EVENTID_ text is missing.
                Assert.True(resources.GetString("EVENTID_" + id) != null, "EVENTID_" + id);
            }
        }
    }
}
