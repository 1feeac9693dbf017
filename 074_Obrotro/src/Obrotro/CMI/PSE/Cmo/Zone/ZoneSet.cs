using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Zone
{
    /// <summary>The ZoneCmos held by a farm or folder.</summary>
    public class ZoneSet : CmoBaseSet<ZoneCmo>
    {
    }
}
