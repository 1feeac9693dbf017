using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Abstract Task class representing tasks only applicable to remote sites.
    /// A configurable has to come from a remote configuration source to show its Tasks.
    /// </summary>
    public abstract class AbstractRemoteSiteTask : AbstractBasicTask
    {
        public AbstractRemoteSiteTask(string nameLocaliseKey, string descriptionLocaliseKey)
            : base(nameLocaliseKey, descriptionLocaliseKey)
        {
        }

        public AbstractRemoteSiteTask(string nameLocaliseKey, string descriptionLocaliseKey, params string[] menuLocationLocaliseKeys)
            : base(nameLocaliseKey, descriptionLocaliseKey, menuLocationLocaliseKeys)
        {
        }

        #region Protected methods

        /// <summary>
        /// Because &amp;&amp; short-circuits, IsValid runs only when the base check passes. IsValid
        /// reads configurable without a null check of its own.
        /// </summary>
        public override bool IsVisible(IConfigurable configurable)
        {
            return base.IsVisible(configurable) && IsValid(configurable);
        }

        #endregion

        #region Private/Internal methods

        /// <summary>
        /// Requires a top-level configurable with a remote configuration source and a provider.
        /// Group members and local sites are excluded.
        /// </summary>
        protected bool IsValid(IConfigurable configurable)
        {
            // No task for groups and No task for local site
            return  // Not part of a group
                    (configurable.ParentGroup == null)

                    // No local site
                    && (configurable.ConfigurationSource != null) && configurable.ConfigurationSource.Remote 

                    // A provider is required.
                    && (configurable.Provider != null);
        }
        #endregion
    }
}
