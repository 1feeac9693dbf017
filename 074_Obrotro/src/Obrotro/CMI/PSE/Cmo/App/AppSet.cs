using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>The AppCmos held by a farm or folder.</summary>
    public class AppSet : CmoBaseSet<AppCmo>
    {
    }
}
