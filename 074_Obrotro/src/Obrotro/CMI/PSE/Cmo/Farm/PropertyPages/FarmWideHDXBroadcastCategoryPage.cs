/*
 * Adds a farm-wide category page with the id PSE:FarmWide:HDXBroadcast; its title and description
 * are resource keys in the Resources subsystem.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    public class FarmWideHDXBroadcastCategoryPage : CategoryPageBase
    {
        public FarmWideHDXBroadcastCategoryPage()
            : base(null, "PSE:FarmWide:HDXBroadcast", PSESubsystem.Resources, "$FarmWideHDXBroadcastCategoryTitle", "$FarmWideHDXBroadcastCategoryDescription")
        {
        }
    }
}
