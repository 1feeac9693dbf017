namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Workflow.Runtime.Hosting;

    /// <summary>
    /// Runtime service that keeps the files of deployed workflows (assemblies and rules) in the
    /// runtime's Workflows folder under the common application data, in a subfolder named after
    /// the runtime for a named runtime. Each stored assembly gets a folder of its own, so two
    /// versions of one workflow do not overwrite each other.
    /// </summary>
    public class FileWorkflowStorageService : WorkflowRuntimeService
    {
        private readonly string storageFolder;

        /// <param name="runtimeName">The runtime's name for a named runtime, else null.</param>
        public FileWorkflowStorageService(string runtimeName)
        {
            this.storageFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Obrotro"),
                Path.Combine("Workflow Studio", "Workflows"));
            if (!string.IsNullOrEmpty(runtimeName))
            {
                this.storageFolder = Path.Combine(this.storageFolder, runtimeName);
            }
        }

        /// <summary>
        /// Writes the workflow assembly to a new folder of the store and returns its path, with
        /// the assembly's full name read from the stored file.
        /// </summary>
        public string StoreWorkflow(byte[] workflowAssembly, string workflowName, out AssemblyName fullAssemblyName)
        {
            string folder = Path.Combine(this.storageFolder, Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string tempPath = Path.Combine(folder, workflowName + ".tmp");
            File.WriteAllBytes(tempPath, workflowAssembly);
            try
            {
                fullAssemblyName = AssemblyName.GetAssemblyName(tempPath);
            }
            catch
            {
                Directory.Delete(folder, true);
                throw;
            }
            // Named after the assembly, so the runtime finds it as the assembly it references.
            string path = Path.Combine(folder, fullAssemblyName.Name + ".dll");
            File.Move(tempPath, path);
            return path;
        }

        /// <summary>
        /// Writes the workflow's rules to the store under the rules id and returns their path.
        /// </summary>
        public string StoreWorkflowRules(byte[] workflowRules, string workflowName, Guid rulesGuid)
        {
            Directory.CreateDirectory(this.storageFolder);
            string path = Path.Combine(this.storageFolder, workflowName + "_" + rulesGuid.ToString() + ".rules");
            File.WriteAllBytes(path, workflowRules);
            return path;
        }

        /// <summary>
        /// Deletes a stored workflow file, and its folder when the store made one for it. Paths
        /// outside the store (workflows deployed from a local path) are left alone.
        /// </summary>
        public void RemoveWorkflow(string workflowPath)
        {
            if (string.IsNullOrEmpty(workflowPath) || !Path.GetFullPath(workflowPath).StartsWith(Path.GetFullPath(this.storageFolder), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (File.Exists(workflowPath))
            {
                File.Delete(workflowPath);
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(workflowPath));
            if (!string.Equals(folder, Path.GetFullPath(this.storageFolder).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase)
                && Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length == 0)
            {
                Directory.Delete(folder);
            }
        }

        /// <summary>
        /// Deletes the whole store of the runtime, as when the runtime is removed.
        /// </summary>
        public void CleanUpRuntime()
        {
            if (Directory.Exists(this.storageFolder))
            {
                Directory.Delete(this.storageFolder, true);
            }
        }
    }
}
