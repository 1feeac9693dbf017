using System;
using System.Collections.Generic;
using System.Reflection;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Reads a workflow assembly inside a separate AppDomain (the runtime creates it there with
    /// CreateInstanceAndUnwrap and unloads the domain afterwards), so the assemblies loaded to
    /// inspect it do not stay in the runtime's own domain.
    /// </summary>
    public class AssemblyHelper : MarshalByRefObject
    {
        /// <summary>
        /// The full name of every assembly the assembly at that path references, with the path it
        /// loads from, or null for one that cannot be found here (not in the GAC nor beside the
        /// runtime).
        /// </summary>
        public Dictionary<string, string> GetAllReferenceAssemblyInfo(string assemblyPath)
        {
            Dictionary<string, string> references = new Dictionary<string, string>();
            foreach (AssemblyName reference in Assembly.LoadFrom(assemblyPath).GetReferencedAssemblies())
            {
                string location = null;
                try
                {
                    location = Assembly.Load(reference).Location;
                }
                catch (Exception)
                {
                    // Not loadable here: the deploying client has to send it.
                }
                references[reference.FullName] = location;
            }
            return references;
        }

        /// <summary>
        /// The full (strong) name of the assembly at that path.
        /// </summary>
        public string GetAssemblyFullName(string assemblyPath)
        {
            return AssemblyName.GetAssemblyName(assemblyPath).FullName;
        }
    }
}
