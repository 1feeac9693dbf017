using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;
using Dazzle.ResourceProvider;

namespace Dazzle.Model
{
    /// <summary>
    /// A store that publishes resources. Its settings live under a registry key of its own.
    /// </summary>
    public interface IProvider : INotifyPropertyChanged
    {
        IProviderFactory Factory { get; }
        string ID { get; }
        string FriendlyName { get; set; }
        string Description { get; set; }
        string ConfigURL { get; set; }
        bool EnabledByAdmin { get; set; }
        bool? EnabledUserOverride { get; set; }
        bool Enabled { get; }
        bool ConfiguredByAdministator { get; }
        bool GotCredentials { get; }
        bool Available { get; }

        /// <summary>
        /// The categories the store's resources are published under, e.g. "Office\Tools".
        /// </summary>
        ObservableCollection<string> Categories { get; }
        LastRefreshStatus LastRefreshStatus { get; }

        /// <summary>
        /// Reads the store's resources into the global state; see ProviderBase.RefreshResources.
        /// </summary>
        void RefreshResources();
        CredChangeStatus GetCredentials(CredentialsFailure credentialsProblem, Dispatcher dispatcher);
        void FlushCredentials(bool keepUsername);
    }
}
