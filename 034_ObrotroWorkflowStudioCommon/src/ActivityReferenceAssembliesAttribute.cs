using System;
using System.Collections.Generic;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// This attribute holds the additional list of assembly references required
    /// an <see cref="Activity"/> when being loaded by the <see cref=" TypeReflector"/>
    /// to generate the <see cref="ActivityProperty"/> items.
    /// </summary>
    public class ActivityReferenceAssembliesAttribute : Attribute
    {
        /// <summary>
        /// The list is created here, not in the constructor, so it exists even when no names are
        /// supplied.
        /// </summary>
        List<string> listAssemblyFullNames = new List<string>();
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityReferenceAssembliesAttribute"/> class.
        /// </summary>
        /// <param name="assemblyFullNames">Full names of the assemblies.</param>
        /// <example>Usage example for <see cref="ActivityReferenceAssembliesAttribute"/>:<code>
        /// [ActivityReferenceAssemblies(new string[] {
        /// "System.Xml",
        /// "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"
        /// })]
        /// </code></example>
        public ActivityReferenceAssembliesAttribute(params string[] assemblyFullNames)
        {
            // A null array leaves the list empty instead of throwing, so callers always get a
            // non-null list.
            if (assemblyFullNames != null)
            {
                listAssemblyFullNames.AddRange(assemblyFullNames);
            }
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that adds to it changes what this attribute
        /// reports.
        /// </summary>
        public List<string> ListAssemblyFullNames
        {
            get { return listAssemblyFullNames; }
        }
    }
}
