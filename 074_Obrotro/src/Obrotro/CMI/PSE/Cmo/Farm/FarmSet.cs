using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.Farm
{
    /// <summary>The farms the extension has discovered.</summary>
    public class FarmSet : CmoBaseSet<FarmCmo>
    {
    }
}
