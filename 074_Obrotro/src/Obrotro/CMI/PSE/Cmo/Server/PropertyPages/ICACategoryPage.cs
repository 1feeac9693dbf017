/*
 * Declares four server property category pages: ICA, memory and CPU, Presentation Server, and
 * SpeedScreen. Each passes a fixed Id string, the Server subsystem and its own title key to
 * CategoryPageBase.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Server.PropertyPages
{
    public class ICACategoryPage : CategoryPageBase
    {
        public ICACategoryPage() : base(Id, PSESubsystem.Server, "$ICACategoryTitle")
        {
        }
        
        /// <summary>
        /// Static, so the category's Id can be read without creating a page; each of the four
        /// classes returns a different string.
        /// </summary>
        public static string Id
        {
            get
            {
                return "PSE:ICA";
            }
        }
    }

    public class MemoryAndCPUCategoryPage : CategoryPageBase
    {
        public MemoryAndCPUCategoryPage() : base(Id, PSESubsystem.Server, "$MemoryAndCPUTitle")
        {
        }

        public static string Id
        {
            get
            {
                return "PSE:MemoryAndCPU";
            }
        }
    }

    public class PresentationServerCategoryPage : CategoryPageBase
    {
        public PresentationServerCategoryPage() : base(Id, PSESubsystem.Server, "$PresentationServerCategoryTitle")
        {
        }

        public static string Id
        {
            get
            {
                return "PSE:PresentationServer";
            }
        }
    }

    public class SpeedScreenCategoryPage : CategoryPageBase
    {
        public SpeedScreenCategoryPage() : base(Id, PSESubsystem.Server, "$SpeedScreenTitle")
        {
        }

        public static string Id
        {
            get
            {
                return "PSE:SpeedScreen";
            }
        }
    }
}
