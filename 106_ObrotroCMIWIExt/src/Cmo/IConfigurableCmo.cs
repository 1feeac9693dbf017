using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Cmo.Site;

namespace Obrotro.CMI.WIExt.Cmo
{
    /// <summary>
    /// The configurable cmo interface.
    /// </summary>
    public interface IConfigurableCmo : ICmo2
    {
        /// <summary>
        /// Alerts come in Raise and Clear pairs for the upgraded, misconfigured, unconfigured and
        /// provider-not-found states. HandleStaleDataException's result tells the caller whether to
        /// retry. GetConfiguration(true) forces a re-read from file.
        /// </summary>
        event EventHandler SiteUpdated;

        /// <summary>
        /// Do something about StaleDataException.
        /// </summary>
        /// <returns>
        /// True if should continue to retry call, false otherwise.
        /// </returns>
        bool HandleStaleDataException();

        /// <summary>
        /// The WI extension.
        /// </summary>
        WIExtension Extension { get; set; }

        /// <summary>
        /// The associated Configurable.
        /// </summary>
        IConfigurable Configurable { get; }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <param name="reread">if true, force re-reading of the configration from file</param>
        /// <returns>IConfiguration.</returns>
        IConfiguration GetConfiguration(bool reread);

        /// <summary>
        /// Apply configuration changes associated with this configurable.
        /// </summary>
        /// <returns>
        /// True if apply changes successfully; false otherwise.
        /// </returns>
        bool ApplyChanges();

        /// <summary>
        /// The delegate to poke WI and update the lastModified attribute of configuration.
        /// </summary>
        void AsyncPokeWI();

        /// <summary>
        /// The event raised when updated tasks are available.
        /// </summary>
        event EventHandler TasksChanged;

        /// <summary>
        /// Update the tasks for this cmo.
        /// </summary>
        void UpdateTasks();

        /// <summary>
        /// The NFuse site technology.
        /// </summary>
        SiteTechnology Technology { get; }

        /// <summary>
        /// The NFuse site type.
        /// </summary>
        SiteType Type { get; }

        /// <summary>
        /// The site access mode.
        /// </summary>
        AccessMode AccessMode { get; }

        /// <summary>
        /// The NFuse site version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Whether the NFuse site version is compatible with ASC.
        /// </summary>
        bool IsASCVersionCompatible { get; }

        /// <summary>
        /// Rename client configuration in menu node.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        void RenameClientConfiguration(string oldName, string newName);

        /// <summary>
        /// Site has been upgraded.
        /// </summary>
        void RaiseUpgradedAlert();

        /// <summary>
        /// Clear upgraded alert.
        /// </summary>
        void ClearUpgradedAlert();

        /// <summary>
        /// Site contains misconfiguration.
        /// </summary>
        void RaiseMisconfiguredAlert();

        /// <summary>
        /// Clear misconfigured alert.
        /// </summary>
        void ClearMisconfiguredAlert();

        /// <summary>
        /// Site is unconfigured.
        /// </summary>
        void RaiseUnconfiguredAlert();

        /// <summary>
        /// Clear unconfigured alert.
        /// </summary>
        void ClearUnconfiguredAlert();

        /// <summary>
        /// Provider find error alert.
        /// </summary>
        void RaiseProviderNotFoundAlert();

        /// <summary>
        /// Clear provider not found alert.
        /// </summary>
        void ClearProviderNotFoundAlert();
    }
}
