/*
 * Tells a resource lookup which assembly to search and which resource base names to use. Here that
 * is one fixed name, set in the constructor.
 */
using Obrotro.CMI.PSE.Core.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Obrotro.CMI.PSE.Core.Resources
{
    public class GlobalResourceLocator : IAssemblyResourceLocator
    {
        /// <summary>
        /// A read-only wrapper, so callers cannot add or remove base names.
        /// </summary>
        private ReadOnlyCollection<string> rootNameSpacesToResources;

        public GlobalResourceLocator()
        {
            List<string> rootNameSpaces = new List<string>();
            rootNameSpaces.Add("Obrotro.CMI.PSE.Core.Resources.GlobalStrings");
            this.rootNameSpacesToResources = new ReadOnlyCollection<string>(rootNameSpaces);
        }

        public System.Reflection.Assembly ExecutingAssembly
        {
            // Resolves to the assembly that holds this getter, whichever assembly calls it.
            get { return System.Reflection.Assembly.GetExecutingAssembly(); }
        }

        public ReadOnlyCollection<string> RootNameSpacesToResources
        {
            get { return this.rootNameSpacesToResources; }
        }
    }
}
