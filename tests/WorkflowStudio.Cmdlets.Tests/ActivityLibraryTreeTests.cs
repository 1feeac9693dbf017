using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace WorkflowStudio.Cmdlets.Tests
{
    /// <summary>The installer snap-in's Add-ActivityLibraryToTree, run by the example shell on a real activity library.</summary>
    public class ActivityLibraryTreeTests
    {
        /// <summary>
        /// With the designer's machine-wide configuration (as the designer writes it on first start) and the user's own file, the
        /// library's activities go into the user's toolbox items under their tree paths; its validators, no activities, do not.
        /// The library is found by its identity, as in the assembly cache: Mono's MONO_PATH stands for the cache.
        /// </summary>
        [Fact]
        public void AddActivityLibraryToTree_WritesTheLibrarysActivitiesToTheUsersToolbox()
        {
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ActivityLibraryTreeTests).Assembly.Location), "../../../../.."));
            string libraries = Path.Combine(root, "tests/WorkflowStudio.Service.Tests/Workflow/bin/Debug/net48");
            string versionFolder = "Cloud/WorkflowStudio/WorkflowStudio/0.0.0.0";
            string machineRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Cloud");
            string machine = Path.Combine(machineRoot, "WorkflowStudio/WorkflowStudio/0.0.0.0", ".config");
            bool ownMachineRoot = !Directory.Exists(machineRoot);
            string data = Path.Combine(Path.GetTempPath(), "wfs-user-" + Guid.NewGuid().ToString("N"));
            string user = Path.Combine(data, versionFolder, "user.config");
            bool ownMachineFile = !File.Exists(machine);
            Directory.CreateDirectory(Path.GetDirectoryName(user));
            File.WriteAllText(user, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration />\n");
            if (ownMachineFile)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(machine));
                File.WriteAllText(machine, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <configSections>\n    <sectionGroup name=\"ProjectSettings\">\n"
                    + "      <section name=\"Defaults\" type=\"WFSDesignerLibrary.ProjectDefaultsConfigurationSection, WFSDesignerLibrary\" allowExeDefinition=\"MachineToLocalUser\" />\n"
                    + "    </sectionGroup>\n  </configSections>\n  <ProjectSettings>\n    <Defaults />\n  </ProjectSettings>\n</configuration>\n");
            }
            try
            {
                string output = CmdletShellRunner.Run("111_ObrotroWorkflowStudioInstallerCm/bin/Debug/net48/Obrotro.WorkflowStudio.InstallerCmdlets.dll",
                    new Dictionary<string, string> { { "XDG_DATA_HOME", data }, { "MONO_PATH", libraries } },
                    "Add-ActivityLibraryToTree " + Path.Combine(libraries, "Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.dll"));

                Assert.DoesNotContain("ERROR:", output);
                string toolbox = File.ReadAllText(user);
                Assert.Contains("<add Name=\"Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.SimpleMath\" AssemblyName=\"Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions, ", toolbox);
                Assert.Contains("Name=\"Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.RoundNumber\"", toolbox);
                Assert.DoesNotContain("Validator", toolbox);
            }
            finally
            {
                Directory.Delete(data, true);
                if (ownMachineRoot)
                    Directory.Delete(machineRoot, true);
                else if (ownMachineFile)
                    File.Delete(machine);
            }
        }
    }
}
