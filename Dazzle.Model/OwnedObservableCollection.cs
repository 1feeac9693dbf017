using System.Collections.ObjectModel;

namespace Dazzle
{
    /// <summary>
    /// An observable collection that belongs to an owner object, e.g. a resource's categories.
    /// </summary>
    public class OwnedObservableCollection<TOwner, T> : ObservableCollection<T>
    {
        public OwnedObservableCollection(TOwner owner)
        {
            Owner = owner;
        }

        public TOwner Owner { get; private set; }
    }
}
