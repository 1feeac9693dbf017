using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    /// <summary>
    /// Server HDXMediaStreamTask reads Id to choose its starting page.
    /// </summary>
    public class HDXMediaStreamCategoryPage : CategoryPageBase
    {
        // Page ids
        public static string Id { get { return "PSE:HDXMediaStream"; } }

        /// <summary>
        /// Inserts a category of pages for HDX MediaStream settings.
        /// </summary>
        public HDXMediaStreamCategoryPage()
            : base(Id, PSESubsystem.Server, "$HDXMediaStreamTitle")
        {
        }
    }
}
