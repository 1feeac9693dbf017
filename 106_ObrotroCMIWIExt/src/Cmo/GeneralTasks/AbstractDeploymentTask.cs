using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    /// <summary>
    /// Abstract task class representing tasks only applicable to supported, modifiable,
    /// ungrouped sites that are associated with a deployment definition.
    /// Management operations such as Activate() are left to the derived classes.
    /// </summary>
    public abstract class AbstractDeploymentTask : AbstractBasicTask
    {
        public AbstractDeploymentTask(string nameLocaliseKey, string descriptionLocaliseKey)
            : base(nameLocaliseKey, descriptionLocaliseKey)
        {
        }

        public AbstractDeploymentTask(string nameLocaliseKey, string descriptionLocaliseKey, params string[] menuLocationLocaliseKeys)
            : base(nameLocaliseKey, descriptionLocaliseKey, menuLocationLocaliseKeys)
        {
        }

        /// <summary>
        /// Only sites can qualify. Groups and a null configurable fail the as-cast and are never
        /// visible.
        /// </summary>
        public override bool IsVisible(IConfigurable configurable)
        {
            IConfigurableSite site = configurable as IConfigurableSite;
            bool visible = true;

            if (site != null)
            {
                // All four conditions must hold: supported version, state Modifiable or New, no
                // parent group, and a deployer.
                visible = WIManagement.IsSupportedVersion(configurable.Version)
                            // The task is only relevant for a modifiable site. For instance, it is not visible for:
                            // - a remote site (State = Accepted)
                            // - Invalid sites (State = Unusable)
                            && (configurable.State == State.Modifiable || configurable.State == State.New)

                            // No deployment customizations in site level
                            && site.ParentGroup == null

                            // The site must associate to a deployment definition
                            && site.Deployer != null;
            }
            else
            {
                visible = false;
            }

            return visible;
        }
    }
}
