/*
 * Contract with one read-only flag that tells whether discovery has aborted.
 */
namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface IDiscoveryAborted
    {
        bool DiscoveryHasAborted { get; }
    }
}
