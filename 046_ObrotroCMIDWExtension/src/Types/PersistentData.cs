using System;

using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Types
{
    /// <summary>
    /// Being serializable requires every field, including the task collection, to be serializable
    /// as well.
    /// </summary>
    [Serializable]
    public class PersistentData
    {
        /// <summary>
        /// Starts as an empty collection, but the setter accepts any value, including null.
        /// </summary>
        private CollectionOfIActiveContentTask m_customTasks = new CollectionOfIActiveContentTask();

        /// <summary>
        /// Gets or sets the Costom Tasks associated with this persistent data
        /// </summary>
        /// <value></value>
        internal CollectionOfIActiveContentTask CustomTasks
        {
            get
            {
                return this.m_customTasks;
            }
            set
            {
                this.m_customTasks = value;
            }
        }
    }
}
