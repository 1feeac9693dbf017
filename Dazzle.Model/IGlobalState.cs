using System.Collections.ObjectModel;

namespace Dazzle.Model
{
    /// <summary>
    /// The state shared by the whole program: the providers and the resources they publish.
    /// </summary>
    public interface IGlobalState
    {
        ObservableCollection<IProvider> Providers { get; }
        ObservableCollection<IResource> Resources { get; }
    }
}
