using System.Collections.Generic;

namespace Obrotro.WorkflowStudio.Common.Interfaces
{
    public interface IPlugin
    {
        /// <summary>
        /// Gets the plugin description.
        /// </summary>
        /// <value>The plugin description.</value>
        string Description { get; }
        /// <summary>
        /// Receives the data source and the database that the plugin should work against.
        /// </summary>
        void Initialize(string datasource, string database);
    }

    public interface IMenuItemPlugin
    {
        /// <summary>
        /// Execute the plugin.
        /// </summary>
        /// <param name="selectedItems">Workflow/Job records to work.</param>
        /// <param name="extraData">Additional data for the plugin.</param>
        bool Execute(System.Collections.IList selectedItems, object extraData);

        /// <summary>
        /// Takes the same arguments as Execute, so a host can ask whether Execute applies to the
        /// current selection before calling it.
        /// </summary>
        bool CanExecute(System.Collections.IList selectedItems, object extraData);
    }
}
