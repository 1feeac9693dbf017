using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.BaseTypes
{
    /// <summary>
    /// A user action that causes a Canned search to be performed.
    /// </summary>
    public abstract class CmiSearchTask : CmiTaskBase, ICannedSearch
    {
        /// <summary>
        /// True is passed for commonTask, but the base constructor forces it to false for
        /// ClaimCannedSearch.
        /// </summary>
        public CmiSearchTask(int taskPriority, bool multiSelect, string localisedName, string localisedDescription)
            : base(TaskType.ClaimCannedSearch, taskPriority, multiSelect, true, localisedName, localisedDescription)
        {
            // The task is its own canned search, so the framework calls back into Search on this
            // object.
            SearchQuery = this;
        }

        /// <summary>
        /// To be implemented by the derived class.
        /// </summary>
        public abstract SearchStatus Search(ISearchProgressService sps, CollectionOfICmo queryCmos, DWCmiExtension extension);

        /// <summary>
        /// Gets the progress service and the query objects from the search context and
        /// delegates to the search of the derived class.
        /// </summary>
        public virtual SearchStatus Search(ISearchContext ctx, ICmiExtension extension)
        {
            // The context must implement IServiceProvider or the cast throws. The as-casts yield
            // null on a missing service or a different type, so derived Search must allow null for
            // sps, queryCmos and extension.
            ISearchProgressService sps      = ctx.GetService(typeof(ISearchProgressService)) as ISearchProgressService;
            CollectionOfICmo       queryCmos = ctx.Roots.GetRoots(extension) as CollectionOfICmo;
            DWCmiExtension          theExtension = extension as DWCmiExtension;
            return Search(sps, queryCmos, theExtension);
        }

        /// <summary>
        /// Priority of this search. Defaults to 0.
        /// </summary>
        public virtual int  Priority
        {
            get
            {
                return 0;
            }
        }

        public virtual string Name
        {
            get
            {
                return "";
            }
        }
   }
}
