using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    /// <summary>
    /// Id is public so property tasks can open the server property sheet at this category.
    /// </summary>
    public class HDXPlugAndPlayCategoryPage : CategoryPageBase
    {
        // Page ids
        public static string Id { get { return "PSE:HDXPlugAndPlay"; } }

        /// <summary>
        /// Inserts a category of pages for HDX Plug and Play settings.
        /// </summary>
        public HDXPlugAndPlayCategoryPage()
            : base(Id, PSESubsystem.Server, "$HDXPlugAndPlayCategoryTitle")
        {
        }
    }
}
