using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    /// <summary>
    /// Server HDX3DTask reads Id to choose its starting page.
    /// </summary>
    public class HDX3DCategoryPage : CategoryPageBase
    {
        // Page ids
        public static string Id { get { return "PSE:HDX3D"; } }

        /// <summary>
        /// Inserts a category of pages for HDX 3D settings.
        /// </summary>
        public HDX3DCategoryPage()
            : base(Id, PSESubsystem.Server, "$HDX3DTitle")
        {
        }
    }
}
