namespace Obrotro.CpsSdk.Events
{
    /// <summary>
    /// The property groups of a server that a server change event names as changed; the value
    /// passed with ObjectChangedEventArgs is the OR of these, in the server's group ids.
    /// </summary>
    internal enum ServerChangeHint
    {
        MCHint_Settings = Server.GroupIds.Basic,
        MCHint_Version = Server.GroupIds.CpsExp,
        MCHint_BrowserElection = Server.GroupIds.Browser,
        MCHint_PrinterBW = Server.GroupIds.Printer,
        MCHint_IsAIE = Server.GroupIds.Aie
    }
}
