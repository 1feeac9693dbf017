using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    /// <summary>
    /// Id is public so tasks can open the sheet here. The HDX broadcast category uses the id
    /// "PSE:ICA".
    /// </summary>
    public class HDXBroadcastCategoryPage : CategoryPageBase
    {
        // Page ids
        public static string Id { get { return "PSE:ICA"; } }

        /// <summary>
        /// Inserts a category of pages for ICA settings.
        /// </summary>
        public HDXBroadcastCategoryPage()
            : base(Id, PSESubsystem.Server, "$HDXBroadcastCategoryTitle")
        {
        }
    }
}
