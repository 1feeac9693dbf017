using Obrotro.CMI.PSE.Cmo.Farm;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for an object that belongs to a farm.
    /// </summary>
    public interface IHasFarm
    {
        /// <summary>
        /// Read-only here. IObjectPermissionModel exposes Farm with a setter.
        /// </summary>
        FarmCmo Farm { get; }
    }
}
