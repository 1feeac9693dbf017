namespace Obrotro.WorkflowStudio.Services.WindowsService
{
    /// <summary>
    /// Trace event ids that the runtime host service logs under SourceNameConstants.RUNTIME.
    /// TraceHelper reads the message of each id from the helpers' resources as EVENTID_&lt;id&gt;:
    /// information 140xx, errors 142xx, verbose 146xx.
    /// </summary>
    internal static class EventLogIds
    {
        internal enum RUNTIME
        {
            RuntimeUsingXMLStore = 14020,
            RuntimeUsingSQLStore = 14021,
            RuntimeDataStorage = 14022,
            ConfigurationUsingXMLStore = 14023,
            ConfigurationUsingSQLStore = 14024,
            ConfigurationDataStorage = 14025,
            ListenerSettingsFound = 14026,
            ListenerSettingsNotFound = 14027,
            InstanceDetails = 14028,
            RuntimeNoDefaultChannels = 14029,
            RuntimeShareDefaultChannels = 14030,
            RuntimeRegisterEvent = 14031,
            AccountRunAsIdentity = 14032,
            ServiceStop = 14033,

            DataSourceFailedInit = 14220,
            ErrorSettingAuthManager = 14221,
            NoRuntimeInstanceFound = 14222,
            UnsupportedRunAsSystem = 14223,
            ServiceStartFailed = 14224,
            ReadRegistryKeyFailed = 14225,
            UpdateServiceRegInfoFailed = 14226,

            RuntimeEndpoints = 14620,
            RuntimeEndpointURI = 14621,
        }
    }

    /// <summary>
    /// Activity ids of the runtime host service's start and stop (logged with the activity id).
    /// </summary>
    internal enum KnownTaskIds
    {
        ServiceStart = 1680,
        ServiceStop = 1681,
    }
}
