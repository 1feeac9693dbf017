namespace SCOMConnector
{
    using System.Security.Principal;
    using System.Security.AccessControl;

    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Common;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using global::SCOMConnector.Properties;
   

    /// <summary>
    /// Each value becomes the event id of the entry that WriteEvent writes, so changing one changes
    /// the id logged. The enum is uint and WriteEvent takes long, so callers cast to either type
    /// and the value widens without loss.
    /// </summary>
    internal enum MessageIds : uint
    {
        NoArguments = 0x00000258,		        // The program was called without any command line arguments
        InsertedEvent = 0x00000259,		        // An event was successfully inserted
        InvalidCommandLine = 0x0000025A,	        // One or more command line arguments were invalid
        UnableToConnect = 0x0000025B,		        // Unable to connect to Operations Manager 2007
        InvalidRmsHostName = 0x0000025C,            // The hostname of the Root Management Server was not found in the network
        UnauthorizedAccess = 0x0000025D,	        // The specified credentials were not valid or do not belong to the Operations Manager Administrators role
        MissingXenAppMP = 0x0000025E,  	        // Management Pack for XenApp v5.0 was not found.  Import the management pack and retry
        CustomMonitoringEventInvalidData = 0x0000025F, // Error occured while generating event, possibly formatting issue
        NoMonitoredServers = 0x00000260,              // The Obrotro Management Packk for XenApp is installed but there are no monitored servers
        DeviceNotMonitored = 0x00000261,              // Alerting device not found in Obrotro deployment monitored by Operations Manager
        InsertEventException = 0x00000262,            // Unable to retrieve PartialMonitoringObject
        GenericException = 0x0000028A,		        // A generic system failure
    }
}
