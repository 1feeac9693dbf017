using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Server
{
    /// <summary>The ServerCmos held by a farm or folder.</summary>
    public class ServerSet : CmoBaseSet<ServerCmo>
    {
    }
}
