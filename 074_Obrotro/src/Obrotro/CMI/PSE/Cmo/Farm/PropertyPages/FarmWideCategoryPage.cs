/*
 * Declares property-sheet category pages for farm-wide settings, server defaults, offline access
 * and virtual IP. Each one only passes an ID, the CPS resource subsystem and resource keys to
 * CategoryPageBase. Two constructor forms appear: three arguments (ID, subsystem, title key) and
 * five arguments (null first, then ID, subsystem, title key and description key). The
 * three-argument pages use short IDs such as "PSE:FarmWide". The matching five-argument pages
 * extend those IDs with a colon, as in "PSE:FarmWide:MemoryAndCPU".
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    public class FarmWideCategoryPage : CategoryPageBase
    {
        /// <summary>
        /// Three-argument form: ID, subsystem and title key, with no description key.
        /// </summary>
        public FarmWideCategoryPage() : base("PSE:FarmWide", PSESubsystem.CPS,
            "$FarmWideCategoryTitle")
        {
        }
    }

    public class FarmWideMemoryAndCPUCategoryPage : CategoryPageBase
    {
        /// <summary>
        /// Five-argument form: a leading null, then ID, subsystem, title key and description key;
        /// the ID starts with the "PSE:FarmWide" prefix used above.
        /// </summary>
        public FarmWideMemoryAndCPUCategoryPage() : base(null, "PSE:FarmWide:MemoryAndCPU", PSESubsystem.CPS,
            "$FarmWideMemoryAndCPUCategoryTitle",
            "$FarmWideMemoryAndCPUCategoryDescription")
        {
        }
    }

    public class FarmWidePresentationServerCategoryPage : CategoryPageBase
    {
        public FarmWidePresentationServerCategoryPage() : base(null, "PSE:FarmWide:PresentationServer", PSESubsystem.CPS,
            "$FarmWidePresentationServerCategoryTitle",
            "$FarmWidePresentationServerCategoryDescription")
        {
        }
    }

    public class ServerDefaultCategoryPage : CategoryPageBase
    {
        /// <summary>
        /// Uses the three-argument form, and its ID "PSE:ServerDefault" is the prefix of the four
        /// server-default page IDs below.
        /// </summary>
        public ServerDefaultCategoryPage()  : base("PSE:ServerDefault", PSESubsystem.CPS,
            "$ServerDefaultCategoryTitle")
        {
        }
    }

    public class ServerDefaultICACategoryPage : CategoryPageBase
    {
        public ServerDefaultICACategoryPage()  : base(null, "PSE:ServerDefault:ICA", PSESubsystem.CPS,
            "$ServerDefaultICACategoryTitle",
            "$ServerDefaultICACategoryDescription")
        {
        }
    }

    public class ServerDefaultMemoryAndCPUCategoryPage : CategoryPageBase
    {
        public ServerDefaultMemoryAndCPUCategoryPage()  : base(null, "PSE:ServerDefault:MemoryAndCPU", PSESubsystem.CPS,
            "$ServerDefaultMemoryAndCPUCategoryTitle",
            "$ServerDefaultMemoryAndCPUCategoryDescription")
        {
        }
    }

    public class ServerDefaultPresentationServerCategoryPage : CategoryPageBase
    {
        public ServerDefaultPresentationServerCategoryPage()  : base(null, "PSE:ServerDefault:PresentationServer", PSESubsystem.CPS,
            "$ServerDefaultPresentationServerCategoryTitle",
            "$ServerDefaultPresentationServerCategoryDescription")
        {
        }
    }

    public class ServerDefaultSpeedScreenCategoryPage : CategoryPageBase
    {
        public ServerDefaultSpeedScreenCategoryPage()  : base(null, "PSE:ServerDefault:SpeedScreen", PSESubsystem.CPS,
            "$ServerDefaultSpeedScreenCategoryTitle", 
            "$ServerDefaultSpeedScreenCategoryDescription")
        {
        }
    }

    public class OfflineAccessCategoryPage : CategoryPageBase
    {
        /// <summary>
        /// Uses the three-argument form, and no other page here extends its ID.
        /// </summary>
        public OfflineAccessCategoryPage() : base("PSE:OfflineAccess", PSESubsystem.CPS,
            "$OfflineAccessCategoryTitle")
        {
        }
    }

    public class VirtualIPCategoryPage : CategoryPageBase
    {
        /// <summary>
        /// Uses the five-argument form, but its ID "PSE:VIP" does not extend any other ID in this
        /// file.
        /// </summary>
        public VirtualIPCategoryPage() : base(null, "PSE:VIP", PSESubsystem.CPS,
            "$VirtualIPCategoryTitle",
            "$VirtualIPCategoryDescription")
        {
        }
    }
}
