/*
 * Exercises the Azman cmdlets against an msxml file store in a temporary folder. Each test gets a
 * fresh folder, and the constructor creates the application in it. Dispose deletes the folder
 * again. The small subclasses drive the cmdlets' protected pipeline steps directly. Results are
 * read back by reopening the store through the AzRoles interfaces, so the assertions see what was
 * saved, not what the cmdlet held in memory. One test instead runs the cmdlets in a shell to cover
 * the session variable and piping.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AzmanCmdlets;
using Microsoft.Interop.Security.AzRoles;
using WorkflowStudio.Cmdlets.Tests;
using Xunit;

namespace WorkflowStudio.Security.Tests
{
    // The cmdlets run as PowerShell would run them: BeginProcessing, ProcessRecord, EndProcessing.
    public class NewApp : NewAzmanApp { public void Run() { BeginProcessing(); ProcessRecord(); EndProcessing(); } }
    public class AddAssignment : AddAzmanRoleAssignment { public void Run() { BeginProcessing(); ProcessRecord(); EndProcessing(); } }
    public class RemoveAssignment : RemoveAzmanRoleAssignment { public void Run() { BeginProcessing(); ProcessRecord(); EndProcessing(); } }
    public class AddPolicyAdmin : AddAzmanPolicyAdmin { public void Run() { BeginProcessing(); ProcessRecord(); EndProcessing(); } }
    public class NewScope : NewAzmanScope { public void Run() { BeginProcessing(); ProcessRecord(); EndProcessing(); } }

    public class AzmanCmdletTests : IDisposable
    {
        /// <summary>
        /// Application role used by every test; the scoped role names are built from it with a
        /// "(1)" suffix.
        /// </summary>
        private const string Admin = "Workflow Administrator";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder and store.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "azman-" + Guid.NewGuid().ToString("N"));
        private readonly string store;

        public AzmanCmdletTests()
        {
            Directory.CreateDirectory(folder);
            store = "msxml://" + Path.Combine(folder, "roles.xml");
            // Every test starts from a store that already holds the application that OpenStore
            // opens.
            new NewApp { ConnectionString = store }.Run();
        }

        public void Dispose()
        {
            // The recursive delete also removes the store file and, in the shell test, shell.xml.
            Directory.Delete(folder, true);
        }

        private IAzApplication OpenStore()
        {
            AzAuthorizationStore azStore = new AzAuthorizationStoreClass();
            // Opens a new store object on each call, so it reads the saved file and not the state
            // of a cmdlet instance.
            azStore.Initialize(0, store, null);
            return azStore.OpenApplication("WFS", null);
        }

        /// <summary>
        /// Scope and application role collections are untyped, so each item is cast to IAzRole to
        /// read its name.
        /// </summary>
        private static string[] Names(System.Collections.IEnumerable roles)
        {
            return roles.Cast<IAzRole>().Select(r => r.Name).ToArray();
        }

        [Fact]
        public void CmdletsRunInTheShell_StoreFromTheSessionVariable_TasksCopiedThroughThePipe()
        {
            string shellStore = "msxml://" + Path.Combine(folder, "shell.xml");
            // The commands run in order in one session. The first New-AzmanApp has neither a
            // connection string nor the session variable. The second gives the store through the
            // abbreviated -conn. Setting $AZMANConnStr lets every later command leave the
            // connection string out. Get-AzmanTask piped into New-AzmanTask copies the default
            // application's task into the Copy application.
            string output = CmdletShellRunner.Run("042_AzmanCmdlets/bin/Debug/net48/AzmanCmdlets.dll", null,
                "New-AzmanApp -ConnectionString ''",
                "New-AzmanApp -conn " + shellStore,
                "$AZMANConnStr = '" + shellStore + "'",
                "New-AzmanTask -TaskName Operator -Description 'Runs workflows'",
                "New-AzmanApp -appName Copy",
                "Get-AzmanTask | New-AzmanTask -appName Copy",
                "Get-AzmanTask -appName Copy");

            // Neither a connection string nor the session variable: New-AzmanApp's own error, the only one.
            Assert.Contains("ERROR: The authorization store application could not be created", output);
            // Exactly one error shows that every command relying on the session variable or the
            // pipe succeeded.
            Assert.Single(Regex.Matches(output, "ERROR:"));
            // The formatted listing from the Copy application must show the task with the same
            // name and description it was given in the first application.
            Assert.Matches(@"PS> Get-AzmanTask -appName Copy\s+IsRoleDefinition : 1\s+Operations\s+: \{\}\s+Tasks\s+: \{\}\s+Name\s+: Operator\s+Description\s+: Runs workflows", output);
        }

        [Fact]
        public void RoleAssignmentIsSavedInTheStoreAndReadBack()
        {
            new AddAssignment { ConnectionString = store, Role = Admin, Account = @"DOMAIN\alice" }.Run();

            IAzRole role = OpenStore().OpenRole(Admin, null);
            // Members comes back as an object array of account names.
            Assert.Equal(new object[] { @"DOMAIN\alice" }, (object[])role.Members);
        }

        [Fact]
        public void ScopedAssignmentOfAnApplicationRoleGetsOneNumberedRoleLinkedToIt()
        {
            // This puts alice in the application-level role before the scope exists.
            new AddAssignment { ConnectionString = store, Role = Admin, Account = @"DOMAIN\alice" }.Run();
            new NewScope { ConnectionString = store, Scope = "HOST1_Main" }.Run();

            // Both scoped assignments go to the same role: bob's creates it and carol's reuses it,
            // so no second numbered role appears.
            new AddAssignment { ConnectionString = store, Role = Admin, Account = @"DOMAIN\bob", Scope = "HOST1_Main" }.Run();
            new AddAssignment { ConnectionString = store, Role = Admin, Account = @"DOMAIN\carol", Scope = "HOST1_Main" }.Run();

            IAzScope scope = OpenStore().OpenScope("HOST1_Main", null);
            // The scope holds only the numbered copy, never the plain application role name.
            Assert.Equal(new[] { Admin + "(1)" }, Names(scope.Roles));
            IAzRole role = scope.OpenRole(Admin + "(1)", null);
            // The numbered role is linked to the application role by listing its name among its
            // Tasks.
            Assert.Equal(new object[] { Admin }, (object[])role.Tasks);
            Assert.Equal(new object[] { @"DOMAIN\bob", @"DOMAIN\carol" }, (object[])role.Members);

            // Removal by the plain role name finds the numbered role of the scope.
            new RemoveAssignment { ConnectionString = store, Role = Admin, Account = @"DOMAIN\bob", Scope = "HOST1_Main" }.Run();
            // Only bob is gone, so removal touches the one account and leaves the role in place.
            Assert.Equal(new object[] { @"DOMAIN\carol" }, (object[])OpenStore().OpenScope("HOST1_Main", null).OpenRole(Admin + "(1)", null).Members);
        }

        [Fact]
        public void PolicySubmitterIsKeptAsAStorePolicyAdministrator()
        {
            new AddPolicyAdmin { ConnectionString = store, Role = DelegationRoleType.PolicySubmitter, Account = @"DOMAIN\dave" }.Run();

            AzAuthorizationStore azStore = new AzAuthorizationStoreClass();
            azStore.Initialize(0, store, null);
            // The submitter account is stored as a store policy administrator, and no delegated
            // policy user is added.
            Assert.Equal(new object[] { @"DOMAIN\dave" }, (object[])azStore.PolicyAdministrators);
            Assert.Empty((object[])azStore.DelegatedPolicyUsers);
            // Equal enum names mean PolicySubmitter has the same value as PolicyAdmin, which is
            // why it is stored as an administrator.
            Assert.Equal(DelegationRoleType.PolicyAdmin.ToString(), DelegationRoleType.PolicySubmitter.ToString());
        }

        [Fact]
        public void ScopeOfAFileStoreRefusesDelegation()
        {
            new NewScope { ConnectionString = store, Scope = "HOST1_Main" }.Run();

            // A scope in a file store refuses a delegated reader, and the empty PolicyReaders
            // below shows nothing was written before the throw.
            Assert.Throws<ArgumentException>(() =>
                new AddPolicyAdmin { ConnectionString = store, Role = DelegationRoleType.PolicyReader, Account = @"DOMAIN\erin", Scope = "HOST1_Main" }.Run());
            Assert.Empty((object[])OpenStore().OpenScope("HOST1_Main", null).PolicyReaders);
        }
    }
}
