using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.AppFolder
{
    /// <summary>The AppFolderCmos held by a farm or folder.</summary>
    public class AppFolderSet : CmoBaseSet<AppFolderCmo>
    {
    }
}
