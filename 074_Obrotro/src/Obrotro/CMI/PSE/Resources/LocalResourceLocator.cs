/*
 * Supplies the resource lookup details behind IAssemblyResourceLocator: the assembly to search and
 * a fixed, read-only list of root resource names. The list is built once in the constructor and
 * never changes afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Resources;

namespace Obrotro.CMI.PSE.Resources
{
    // Consumer of Resources.

    public class LocalResourceLocator : IAssemblyResourceLocator
    {
        private ReadOnlyCollection<string> rootNameSpacesToResources;

        public LocalResourceLocator()
        {
            // The root location of the resource
            List<string> listOfResources = new List<string>();
            // Each entry is a full dotted name inside this assembly; order follows insertion, so
            // LocalStrings comes first.
            listOfResources.Add("Obrotro.CMI.PSE.Resources.LocalStrings");
			listOfResources.Add("Obrotro.CMI.PSE.Resources.ColumnNameStrings");

            // Wrapping the list keeps callers of RootNameSpacesToResources from adding or removing
            // entries.
            this.rootNameSpacesToResources = new ReadOnlyCollection<string>(listOfResources);
        }

        #region IAssemblyResourceLocator Members
        public System.Reflection.Assembly ExecutingAssembly
        {
            get
            {
                // GetExecutingAssembly returns the assembly that contains this class, so the
                // resource names above must live there.
                return System.Reflection.Assembly.GetExecutingAssembly();
            }
        }

        public ReadOnlyCollection<string> RootNameSpacesToResources
        {
            get
            {
                return this.rootNameSpacesToResources;
            }
        }

        #endregion
    }

}
