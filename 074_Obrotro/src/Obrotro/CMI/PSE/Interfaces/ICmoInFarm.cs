using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// A console object that belongs to a farm: tasks reach the farm (and through it the
    /// extension) from any selected object.
    /// </summary>
    public interface ICmoInFarm : ICmo, IHasFarm
    {
    }
}
