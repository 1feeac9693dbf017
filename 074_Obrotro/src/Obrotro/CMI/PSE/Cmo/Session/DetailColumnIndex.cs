namespace Obrotro.CMI.PSE.Cmo.Session
{
    /// <summary>
    /// The order of the session columns in the result pane.
    /// </summary>
    public enum DetailColumnIndex
    {
        SessionName,
        SessionUser,
        SessionID,
        SessionType,
        SessionSessionType,
        SessionState,
        SessionClientName,
        SessionLogonTime,
        SessionServer,
        SessionFarmName,
        ClientBuild,
        ClientDirectory,
        ClientProductID,
        ClientAddress,
        ClientColorDepth,
        ClientBuffers,
        ClientResolution,
        EncryptionLevel,
        ClientLicense,
        ServerBuffers,
        ModemName,
        ConnectTime,
        ClientID,
        FileServerPath,
        VirtualIPAddress,
    }
}
