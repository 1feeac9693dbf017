using System.Collections.ObjectModel;

namespace Dazzle
{
    /// <summary>
    /// An observable collection that belongs to an owner object, e.g. a resource's categories.
    /// </summary>
    public class OwnedObservableCollection<TOwner, T> : ObservableCollection<T>, IOwned<TOwner>
    {
        public OwnedObservableCollection(TOwner owner)
        {
            Owner = owner;
        }

        public TOwner Owner { get; private set; }
    }

    /// <summary>
    /// An object that belongs to Owner; a watcher of a collection finds the collection's owner
    /// through it.
    /// </summary>
    public interface IOwned<TOwner>
    {
        TOwner Owner { get; }
    }
}
