using System;

namespace Obrotro.WorkflowStudio.Common
{

    /// <summary>
    /// PlugInAttribute is an attribute applied to classes that implement a 
    /// sternum plug-in. This attribute can be used to assign a name and 
    /// an identifier to such plug-ins. The identifier is what will link a
    /// plug-in to a particular object in a sternum application. The name
    /// is used for debugging and can be queried by the sternum plug-in
    /// manager.
    /// 
    /// Example:
    ///     [PlugInAttribute("com.obrotro.projects.ActivityPropertyExpander",
    ///                       "Activity Property Expander Plug-in")]
    /// 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PlugInAttribute : Attribute
    {
        /// <summary>
        /// PlugInAttribute constructor
        /// </summary>
        /// <param name="id">unique identifier for plug-in</param>
        /// <param name="name">friendly name for plug-in</param>
        public PlugInAttribute(string id, string name)
        {
            // Both values are stored as given, with no null or uniqueness check. A duplicate id is
            // not caught here.
            this.id = id;
            this.name = name;
        }

        /// <summary>
        /// Gets or sets the friendly name of the PlugIn
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier for the plug-in
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }
            // A named argument in the attribute usage, e.g. Id = "...", calls this setter after
            // the constructor and overrides the value passed there.
            set
            {
                id = value;
            }
        }

        private string name;
        private string id;
    }
}
