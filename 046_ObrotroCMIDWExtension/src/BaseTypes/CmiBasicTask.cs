using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.BaseTypes
{
    /// <summary>
    /// A user action that causes no response (no task added, no search results or view displayed).
    /// </summary>
	public abstract class CmiBasicTask : CmiTaskBase
	{
        /// <summary>
        /// Call base class constructor with correct information... 
        /// </summary>
        public CmiBasicTask(int taskPriority, bool multiSelect, bool commonTask,
                                string localisedName, string localisedDescription) :
                        base(TaskType.BasicTask, taskPriority, multiSelect, commonTask,
                                localisedName, localisedDescription)
        {
        }

        /// <summary>
        /// Extension must be a DWCmiExtension and framework an ICmiFramework3. Otherwise the cast
        /// throws. Null values pass through as null.
        /// </summary>
        public override ICmiTask Activate(object context, ICmiExtension extension,
                            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            return Activate(context, (DWCmiExtension)extension, theObjects, path, (ICmiFramework3)framework);
        }

        /// <summary>
        /// Derived basic tasks implement the action here with the typed extension and framework.
        /// </summary>
        public abstract ICmiTask Activate(object context, DWCmiExtension extension,
                            CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework);
	}
}
