using System.Windows.Threading;
using Dazzle.ResourceProvider;

namespace Dazzle.Model
{
    /// <summary>
    /// A store that publishes resources. Its settings live under a registry key of its own.
    /// </summary>
    public interface IProvider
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
        CredChangeStatus GetCredentials(CredentialsFailure credentialsProblem, Dispatcher dispatcher);
        void FlushCredentials(bool keepUsername);
    }
}
