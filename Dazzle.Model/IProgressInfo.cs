using Dazzle.DB;

namespace Dazzle.Model
{
    /// <summary>
    /// Progress of a provider's or a resource's work, dumped with its owner.
    /// </summary>
    public interface IProgressInfo : IDbDump
    {
    }
}
