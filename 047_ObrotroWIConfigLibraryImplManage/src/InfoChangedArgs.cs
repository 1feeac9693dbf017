namespace Obrotro.WI.ConfigLibraryImpl.Management
{
    /// <summary>
    /// Event handler definition for when the data on a target system has changed.
    /// </summary>
    public delegate void InfoChangedArgs();

}
