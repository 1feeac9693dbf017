using Dazzle.Model;

namespace Dazzle.AppMonitor.WpfUi
{
    /// <summary>
    /// An entry of the store list: a provider, or an entry standing for no single provider.
    /// </summary>
    public interface IUiProvider
    {
        string Name { get; }
        IProvider Provider { get; }
    }

    /// <summary>
    /// A store in the store list. Two entries for the same provider are equal, so the entry made
    /// for a removed provider finds the one shown.
    /// </summary>
    public class UiProvider : IUiProvider
    {
        public UiProvider(IProvider provider)
        {
            Provider = provider;
        }

        public IProvider Provider { get; private set; }

        public string Name
        {
            get { return Provider.FriendlyName; }
        }

        public override bool Equals(object obj)
        {
            UiProvider other = obj as UiProvider;
            return other != null && other.Provider == Provider;
        }

        public override int GetHashCode()
        {
            return Provider == null ? 0 : Provider.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The first entry of the store list: the resources of every provider of the state.
    /// </summary>
    public class AllProviders : IUiProvider
    {
        private readonly IGlobalState state;

        public AllProviders(IGlobalState state)
        {
            this.state = state;
        }

        public string Name
        {
            get { return state.Providers.Count == 1 ? state.Providers[0].FriendlyName : "All stores"; }
        }

        public IProvider Provider
        {
            get { return null; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The last entry of the store list, after the separator: picking it opens the store
    /// configuration instead of selecting a store.
    /// </summary>
    public class ManageStoresCommandPlaceholder : IUiProvider
    {
        public string Name
        {
            get { return "Manage stores..."; }
        }

        public IProvider Provider
        {
            get { return null; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
