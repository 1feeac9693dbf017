using Obrotro.WI.Configuration;
using Obrotro.WI.Management;


namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Abstract Task class representing tasks only applicable to configurable providing
    /// a settings UI (Silent/Quiet)
    /// </summary>
    public abstract class AbstractSettingsTask : AbstractBasicTask
    {
        #region Constructors

        public AbstractSettingsTask(string nameLocaliseKey, string descriptionLocaliseKey)
            : base(nameLocaliseKey, descriptionLocaliseKey)
        {
        }

        public AbstractSettingsTask(string nameLocaliseKey, string descriptionLocaliseKey, params string[] menuLocationLocaliseKeys)
            : base(nameLocaliseKey, descriptionLocaliseKey, menuLocationLocaliseKeys)
        {
        }

        #endregion

        public override bool IsVisible(IConfigurable configurable)
        {
            // The base check runs first. The remaining conditions dereference configurable.
            bool visible = base.IsVisible(configurable)

                            // Restrict usage to WI Site Version provider implementation
                            && (configurable.Provider != null)

                            // No call on a settings customization in site level
                            && (configurable.ParentGroup == null)

                            // No call if for a site version with no configuration.
                            && (configurable.Configuration != null);

            return visible;
        }

        #region Protected/Internal methods

        // Hide ICA Tasks on a gateway without any launch method enabled
        internal static bool ShowICAOnlyTasks(IConfigurable configurable)
        {
            // Visible when there is no configuration or its version is below WI45. From WI45 on,
            // visibility follows ApplicationDeployment.RemoteEnabled.
            bool visible = true;
            IConfiguration configuration = configurable.Configuration;
            if (configuration != null &&
                configuration.Version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI45))
            {
                visible = configuration.ApplicationDeployment.RemoteEnabled;
            }
            return visible;
        }

        #endregion
    }
}
