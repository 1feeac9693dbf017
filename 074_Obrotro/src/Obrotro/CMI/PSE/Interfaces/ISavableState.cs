namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Provides an interface for saving and restoring a UI
    /// state using a memento pattern.
    /// </summary>
    public interface ISavableState
    {
        IMemento SaveState();
        /// <summary>
        /// Pass a memento obtained from SaveState.
        /// </summary>
        bool RestoreState(IMemento stateObject);
    }
}
