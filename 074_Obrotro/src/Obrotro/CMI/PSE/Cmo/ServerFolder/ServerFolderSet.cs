using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.ServerFolder
{
    /// <summary>The ServerFolderCmos held by a farm or folder.</summary>
    public class ServerFolderSet : CmoBaseSet<ServerFolderCmo>
    {
    }
}
