using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.Tasks
{
    /// <summary>
    /// Implementation of <see cref="ICmiTask"/>
    /// </summary>
    /// <remarks>Use it with CmiExtension.regtasks file</remarks>
    [Serializable]
    public abstract class BaseTask : ICmiTask
    {
        private string m_displayName;
        private string m_description;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseTask"/> class,
        /// and initializes parameters.
        /// </summary>
        /// <param name="displayNameID">The ID for the Task Displayname.</param>
        /// <param name="descriptionID">The ID for the Task description.</param>
        public BaseTask(string displayNameID, string descriptionID)
        {
            // Both ids are looked up in the Task group only, and only once. The task keeps the
            // language that was current when it was constructed.
            m_displayName = LocalisedString.Load("KnowledgeCenterExtension_Task_", displayNameID);
            m_description = LocalisedString.Load("KnowledgeCenterExtension_Task_", descriptionID);
        }

        /// <summary>
        /// Gets the Localised display name string for the Task.
        /// </summary>
        public string LocalisedName
        {
            get { return m_displayName; }
        }

        /// <summary>
        /// Gets the Localised description string for the Task.
        /// </summary>
        public string LocalisedDescription
        {
            get { return m_description; }
        }

        /// <summary>
        /// For virtual task placement, specifes the Localised name of the task 
        /// that is used as menuparent
        /// </summary>
        public virtual string MenuLocationLocalisedName
        {
            // An empty string means the task has no virtual menu parent.
            get { return ""; }
        }

        /// <summary>
        /// Specify an Image for the task in the task pad.
        /// </summary>
        public virtual System.Drawing.Image SmallIcon
        {
            // Null means no icon in the task pad. The same applies to LargeIcon below.
            get { return null; }
        }

        /// <summary>
        /// Specify an Image for the task in the KB console window.
        /// </summary>
        public virtual System.Drawing.Image LargeIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Specifies whether a task is valid in a <see cref="Obrotro.CMI.CmiInterface.MultiSelection"/>.
        /// </summary>
        public virtual bool MultiSelectAllowed
        {
            // By default a task is offered in multi-selections. A task that can only act on one
            // object must override this to return false.
            get { return true; }
        }

        /// <summary>
        /// Specifies whether a task is common to multiple node objects in a MultiSelection (UserControl),
        /// or whether a task should only appear once for all nodes in a MultiSelection (menu based).
        /// Note that this caters for the handling to undertake when executing tasks from a MultiSelection (UserControl)
        /// and when executing directly from the MMC tree.
        /// </summary>
        public virtual bool CommonTask
        {
            // True means the task is shared across the selected nodes. Override to false when it
            // should appear once for the whole selection.
            get { return true; }
        }

        /// <summary>
        /// Task priority - used typically when creating virtual tasks.
        /// The higher the number the higher the priority. So, a task with priority 1 will be placed below a task with priority 2.
        /// </summary>
        public virtual int TaskPriority
        {
            // Every task that does not override this gets 4000 and ranks equally. A task returning
            // 4001 is placed above all of them.
            get { return 4000; }
        }

        /// <summary>
        /// Specifies the type of the task.
        /// </summary>
        public virtual TaskType TaskType
        {
            // The default is MenuBasedTask. MMCNewMenuName only matters for MenuBasedNewTask, and
            // SearchQuery only for ChildNodeTask, so overriding the type usually means overriding
            // those too.
            get { return TaskType.MenuBasedTask; }
        }

        /// <summary>
        /// Specifies the type name of a search created by creating a <see cref="ICannedSearch.OperandType"/>
        /// </summary>
        public virtual string SearchTypeName
        {
            // An empty string means no search type name.
            get { return ""; }
        }

        /// <summary>
        /// Specifies whether this task runs on the current thread (function returns true), or in 
        /// a new thread (function returns false).
        /// </summary>
        public virtual bool OpensInNewWindows
        {
            get { return false; }
        }

        /// <summary>
        /// Used when task type is MenuBasedNewTask to get hold of the new menu item name
        /// for the task.
        /// </summary>
        public virtual string MMCNewMenuName
        {
            get { return null; }
        }

        /// <summary>
        /// For "virtual" tasks or tasks on the UI Object it returns the search you want
        ///performed to get the nodes that should appears as child nodes of this node
        ///Only valid when task type is "ChildNodeTask"
        /// </summary>
        public virtual ICannedSearch SearchQuery
        {
            // Null means the task produces no child nodes.
            get { return null; }
        }

        /// <summary>
        /// For "virtual" tasks or tasks on the UI Object it returns the search operand
        /// instance.  This gets passed to the methods
        /// implemented by the <see cref="ICannedSearch"/> instance.
        /// </summary>
        public virtual object SearchOperand
        {
            get { return null; }
        }

        /// <summary>
        /// This method is called when the user selects the task.  Once activated, a task should
        /// perform what it needs to do.  If not in a new window, a task can return a task that 
        /// can create a view when the node is selected.  For example, after doing something, revert 
        /// back to a Query result nodetype. Task cannot return control and create a new window in 
        /// MMC window mode, since we can't have an MMC node that creates a view for another.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="iCmiExtension">The i CMI extension.</param>
        /// <param name="theObjects">The objects.</param>
        public virtual ICmiTask Activate(object context, ICmiExtension iCmiExtension, CollectionOfICmo theObjects)
        {
            // The default does nothing and returns no follow-up task. Derived tasks must override
            // this to act when selected.
            return null;
        }


        /// <summary>
        /// Creates the control (view) used to display the result of the "task".
        /// </summary>
        /// <param name="iCmiExtension">The i CMI extension.</param>
        /// <param name="theCmos">The objects.</param>
        /// <remarks>Generally used in multi-select tasks to create grid views of operands.  A single CmoDataView can render
        /// the results of multiple calls to CreateViewControl from multi-select tasks.</remarks> 
        public virtual System.Windows.Forms.UserControl CreateViewControl(ICmiExtension iCmiExtension, CollectionOfICmo theCmos)
        {
            // Null means the task supplies no result view.
            return null;
        }
    }
}
