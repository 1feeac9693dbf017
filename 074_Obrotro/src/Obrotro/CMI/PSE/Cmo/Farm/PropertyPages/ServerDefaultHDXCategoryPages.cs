/*
 * Declares three category pages for server default HDX settings. Each one passes a null first
 * argument, its own page id, and title and description keys from the Resources subsystem.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    public class ServerDefaultHDXPlugAndPlayCategoryPage : CategoryPageBase
    {
        public ServerDefaultHDXPlugAndPlayCategoryPage()
            : base(null, "PSE:ServerDefault:HDXPlugAndPlay", PSESubsystem.Resources, "$ServerDefaultHDXPlugAndPlayCategoryTitle", "$ServerDefaultHDXPlugAndPlayCategoryDescription")
        {
        }
    }

    /// <summary>
    /// Its id, PSE:ServerDefault:HDX3D, is the starting page of the farm HDX3DTask.
    /// </summary>
    public class ServerDefaultHDX3DCategoryPage : CategoryPageBase
    {
        public ServerDefaultHDX3DCategoryPage()
            : base(null, "PSE:ServerDefault:HDX3D", PSESubsystem.Resources, "$ServerDefaultHDX3DCategoryTitle", "$ServerDefaultHDX3DCategoryDescription")
        {
        }
    }

    /// <summary>
    /// The farm HDXMediaStreamTask opens the property sheet at this page's id.
    /// </summary>
    public class ServerDefaultHDXMediaStreamCategoryPage : CategoryPageBase
    {
        public ServerDefaultHDXMediaStreamCategoryPage()
            : base(null, "PSE:ServerDefault:HDXMediaStream", PSESubsystem.Resources, "$ServerDefaultHDXMediaStreamCategoryTitle", "$ServerDefaultHDXMediaStreamCategoryDescription")
        {
        }
    }
}
