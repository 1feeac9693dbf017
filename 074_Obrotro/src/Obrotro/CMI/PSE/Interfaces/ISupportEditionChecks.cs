using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for an object that can tell whether it supports a product edition.
    /// </summary>
    public interface ISupportEditionChecks
    {
        /// <summary>
        /// Both IDataModel and IUseFarmSettings inherit this check.
        /// </summary>
        bool SupportsEdition(EditionVersion edition);
    }
}
