/*
 * Configuration section holding project defaults: an assembly list and a toolbox item list, each
 * read from the base property bag by its element name.
 */
using System.Configuration;

namespace WFSDesignerLibrary
{
    public class ProjectDefaultsConfigurationSection : ConfigurationSection
    {
        public ProjectDefaultsConfigurationSection()
        {

        }
        /// <summary>
        /// As the default collection, its items sit directly inside the section element, with no
        /// Assemblies wrapper element.
        /// </summary>
        [ConfigurationProperty("Assemblies", IsDefaultCollection = true)]
        public AssemblyConfigCollection Assemblies
        {
            get
            {
                return (AssemblyConfigCollection)base["Assemblies"];
            }
        }
        
        [ConfigurationProperty("ToolBoxItems")]
        public ToolBoxItemConfigCollection ToolBoxItems
        {
            get
            {
                return (ToolBoxItemConfigCollection)base["ToolBoxItems"];
            }
        }
        
        
        
    }
}
