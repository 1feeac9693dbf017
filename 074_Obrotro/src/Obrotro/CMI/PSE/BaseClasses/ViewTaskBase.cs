using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>Base class for tasks which list objects in the result pane: the task is its own
    /// canned search, and the console runs it through Search.</summary>
    public abstract class ViewTaskBase : TaskBase, ISearchOrView
    {
        /// <summary>Adds the objects of the view to the context.</summary>
        protected abstract SearchStatus CreateView(CreateViewContext context);

        protected ViewTaskBase(IsMultiSelectable multiSelectAllowed, IsACommonTask commonTask, PSESubsystem localSubsystem, string localLocalisedNameKey, string localLocalisedDescriptionKey)
            : base(multiSelectAllowed, commonTask, localSubsystem, localLocalisedNameKey, localLocalisedDescriptionKey)
        {
            TaskType = TaskType.CannedSearch;
            SearchQuery = this;
        }

        protected ViewTaskBase(IsMultiSelectable multiSelectAllowed, IsACommonTask commonTask, string globalLocalisedNameKey, string globalLocalisedDescriptionKey)
            : base(multiSelectAllowed, commonTask, globalLocalisedNameKey, globalLocalisedDescriptionKey)
        {
            TaskType = TaskType.CannedSearch;
            SearchQuery = this;
        }

        public string Name
        {
            get { return LocalisedName; }
        }

        public int Priority
        {
            get { return TaskPriority; }
        }

        public SearchStatus Search(ISearchContext ctx, ICmiExtension extension)
        {
            // The matches still held are handed to the console when the context is disposed.
            using (CreateViewContext context = new CreateViewContext((ISearchContext2)ctx, extension))
                return CreateView(context);
        }
    }
}
