/*
 * Tests lookups on the role and runtime collections used by UISecurityHelper. MakeRole builds a
 * Role from a GALRETIARoleInfo holding a name and a list of operations, attached to a new Server
 * and a server-wide Runtime. The tests fill collections with such objects and check which items
 * FindRolesWithOperations and FindRuntimeByName return.
 */
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Helpers.UISecurityHelper;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Xunit;

namespace WorkflowStudio.Editors.Tests
{
    public class UISecurityHelperTests
    {
        /// <summary>
        /// The description just repeats the name, since only the name and the operations matter to
        /// these tests.
        /// </summary>
        private static Role MakeRole(string name, params AzmanOpDefs[] operations)
        {
            GALRETIARoleInfo info = new GALRETIARoleInfo();
            info.RoleName = name;
            info.RoleDescription = name;
            info.RoleOperations = operations;
            // Scoped roles, as Runtime.RefreshRoles copies them: Mono's DependencyObject refuses the
            // null runtime of an unscoped role.
            Server server = new Server(false, "host1");
            return new Role(info, server, new Runtime(false, "Server-wide", server));
        }

        // CheckPermission asks the runtime's roles for those carrying every required operation.
        [Fact]
        public void FindRolesWithOperationsKeepsRolesHavingAllOperations()
        {
            RolesObservableCollection roles = new RolesObservableCollection();
            roles.Add(MakeRole("Deployer", AzmanOpDefs.DeployWorkflow));
            roles.Add(MakeRole("Starter", AzmanOpDefs.DeployWorkflow, AzmanOpDefs.StartWorkflow));
            roles.Add(MakeRole("Viewer", AzmanOpDefs.GetWorkflow));

            // Operation names match without case ("deployworkflow" finds DeployWorkflow), and a
            // role must hold all of them. Deployer lacks StartWorkflow and Viewer lacks both, so
            // only Starter remains.
            List<Role> found = roles.FindRolesWithOperations(new string[] { "deployworkflow", "StartWorkflow" });

            Assert.Single(found);
            Assert.Equal("Starter", found[0].Name);
            // An empty list of required operations is met by every role, so all three are
            // returned.
            Assert.Equal(3, roles.FindRolesWithOperations(new string[0]).Count);
        }

        // The management console finds the node of a job's runtime by its service name.
        [Fact]
        public void FindRuntimeByNameIgnoresCaseAndNodesWithoutRuntime()
        {
            Server server = new Server(false, "host1");
            RuntimesObservableCollection runtimes = new RuntimesObservableCollection();
            // This node is built from a display name only and has no workflow runtime behind it.
            runtimes.Add(new Runtime(false, "Server-wide", server));
            GALRETIAWorkflowRuntime wfrt = new GALRETIAWorkflowRuntime();
            wfrt.ServiceName = "WFRuntime1";
            Runtime node = new Runtime(false, wfrt, server);
            runtimes.Add(node);

            // The very same node object is returned, found by its service name even though the
            // case differs.
            Assert.Same(node, runtimes.FindRuntimeByName("wfruntime1"));
            // The name-only node is skipped even though its text matches exactly.
            Assert.Null(runtimes.FindRuntimeByName("Server-wide"));
        }
    }
}
