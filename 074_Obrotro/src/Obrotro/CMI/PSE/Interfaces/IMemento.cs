namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// A saved state, handed back unchanged to the object that made it (see ISavableState).
    /// </summary>
    public interface IMemento
    {
    }
}
