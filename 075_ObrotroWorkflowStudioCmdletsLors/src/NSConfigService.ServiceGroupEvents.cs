/*
 * Declares the completion events that the NSConfigService SOAP client exposes, one per operation
 * name, in groups by what the names touch: services, service groups, CLI output, lb monitors and
 * lb groups. Each event is a field-like event whose delegate type has the same name plus an
 * EventHandler suffix, so callers subscribe with += and unsubscribe with -=. Until a handler is
 * added, the event's backing delegate is null, so code that raises one has to allow for that.
 * Warning 1591, which reports public members without XML documentation, is switched off for the
 * whole declaration and switched back on after the namespace closes.
 */
#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// The first group uses service-level operation names: unsetting single settings such as
        /// clttimeout, svrtimeout and downstateflush, binding and unbinding a policy, and enabling,
        /// disabling and fetching a service.
        /// </summary>
        public event unsetservice_clttimeoutCompletedEventHandler unsetservice_clttimeoutCompleted;

        public event unsetservice_svrtimeoutCompletedEventHandler unsetservice_svrtimeoutCompleted;

        public event unsetservice_downstateflushCompletedEventHandler unsetservice_downstateflushCompleted;

        public event bindservice_policyCompletedEventHandler bindservice_policyCompleted;

        public event unbindservice_policyCompletedEventHandler unbindservice_policyCompleted;

        public event enableserviceCompletedEventHandler enableserviceCompleted;

        public event disableserviceCompletedEventHandler disableserviceCompleted;

        public event getserviceCompletedEventHandler getserviceCompleted;

        /// <summary>
        /// Service-group events start here, with adding and removing a group first, then one event
        /// for each setting that can be set or unset.
        /// </summary>
        public event addservicegroupCompletedEventHandler addservicegroupCompleted;

        public event rmservicegroupCompletedEventHandler rmservicegroupCompleted;

        /// <summary>
        /// Each setting has its own event rather than sharing one, so code that wants to hear about
        /// changes to several settings has to subscribe to each of those events separately.
        /// </summary>
        public event setservicegroup_serverCompletedEventHandler setservicegroup_serverCompleted;

        public event setservicegroup_maxclientCompletedEventHandler setservicegroup_maxclientCompleted;

        public event setservicegroup_maxreqCompletedEventHandler setservicegroup_maxreqCompleted;

        public event setservicegroup_cacheableCompletedEventHandler setservicegroup_cacheableCompleted;

        public event setservicegroup_cipCompletedEventHandler setservicegroup_cipCompleted;

        public event setservicegroup_usipCompletedEventHandler setservicegroup_usipCompleted;

        public event setservicegroup_scCompletedEventHandler setservicegroup_scCompleted;

        public event setservicegroup_spCompletedEventHandler setservicegroup_spCompleted;

        public event setservicegroup_clttimeoutCompletedEventHandler setservicegroup_clttimeoutCompleted;

        public event setservicegroup_svrtimeoutCompletedEventHandler setservicegroup_svrtimeoutCompleted;

        public event setservicegroup_ckaCompletedEventHandler setservicegroup_ckaCompleted;

        public event setservicegroup_tcpbCompletedEventHandler setservicegroup_tcpbCompleted;

        public event setservicegroup_cmpCompletedEventHandler setservicegroup_cmpCompleted;

        public event setservicegroup_maxbandwidthCompletedEventHandler setservicegroup_maxbandwidthCompleted;

        public event setservicegroup_monthresholdCompletedEventHandler setservicegroup_monthresholdCompleted;

        public event setservicegroup_downstateflushCompletedEventHandler setservicegroup_downstateflushCompleted;

        /// <summary>
        /// The unset events follow the same order as the set list above, from maxclient through
        /// downstateflush, but the first one is servername, while the set list starts with server.
        /// </summary>
        public event unsetservicegroup_servernameCompletedEventHandler unsetservicegroup_servernameCompleted;

        public event unsetservicegroup_maxclientCompletedEventHandler unsetservicegroup_maxclientCompleted;

        public event unsetservicegroup_maxreqCompletedEventHandler unsetservicegroup_maxreqCompleted;

        public event unsetservicegroup_cacheableCompletedEventHandler unsetservicegroup_cacheableCompleted;

        public event unsetservicegroup_cipCompletedEventHandler unsetservicegroup_cipCompleted;

        public event unsetservicegroup_usipCompletedEventHandler unsetservicegroup_usipCompleted;

        public event unsetservicegroup_scCompletedEventHandler unsetservicegroup_scCompleted;

        public event unsetservicegroup_spCompletedEventHandler unsetservicegroup_spCompleted;

        public event unsetservicegroup_clttimeoutCompletedEventHandler unsetservicegroup_clttimeoutCompleted;

        public event unsetservicegroup_svrtimeoutCompletedEventHandler unsetservicegroup_svrtimeoutCompleted;

        public event unsetservicegroup_ckaCompletedEventHandler unsetservicegroup_ckaCompleted;

        public event unsetservicegroup_tcpbCompletedEventHandler unsetservicegroup_tcpbCompleted;

        public event unsetservicegroup_cmpCompletedEventHandler unsetservicegroup_cmpCompleted;

        public event unsetservicegroup_maxbandwidthCompletedEventHandler unsetservicegroup_maxbandwidthCompleted;

        public event unsetservicegroup_monthresholdCompletedEventHandler unsetservicegroup_monthresholdCompleted;

        public event unsetservicegroup_downstateflushCompletedEventHandler unsetservicegroup_downstateflushCompleted;

        /// <summary>
        /// Binding and unbinding an ip on a service group are separate events, so a handler for one
        /// does not cover the other.
        /// </summary>
        public event bindservicegroup_ipCompletedEventHandler bindservicegroup_ipCompleted;

        public event unbindservicegroup_ipCompletedEventHandler unbindservicegroup_ipCompleted;

        /// <summary>
        /// Enabling, disabling and fetching a service group follow the same pattern as the
        /// service-level events near the top.
        /// </summary>
        public event enableservicegroupCompletedEventHandler enableservicegroupCompleted;

        public event disableservicegroupCompletedEventHandler disableservicegroupCompleted;

        public event getservicegroupCompletedEventHandler getservicegroupCompleted;

        /// <summary>
        /// The getclioutput event is not tied by name to any service, group or monitor, unlike the
        /// events around it.
        /// </summary>
        public event getclioutputCompletedEventHandler getclioutputCompleted;

        /// <summary>
        /// The lb monitor events cover fetching bindings, removing, enabling and disabling a
        /// monitor.
        /// </summary>
        public event getlbmonbindingsCompletedEventHandler getlbmonbindingsCompleted;

        public event rmlbmonitorCompletedEventHandler rmlbmonitorCompleted;

        public event enablelbmonitorCompletedEventHandler enablelbmonitorCompleted;

        public event disablelbmonitorCompletedEventHandler disablelbmonitorCompleted;

        /// <summary>
        /// The lb group set events cover six settings, from persistencetype through timeout, each
        /// with its own event.
        /// </summary>
        public event setlbgroup_persistencetypeCompletedEventHandler setlbgroup_persistencetypeCompleted;

        public event setlbgroup_persistencebackupCompletedEventHandler setlbgroup_persistencebackupCompleted;

        public event setlbgroup_backuppersistencetimeoutCompletedEventHandler setlbgroup_backuppersistencetimeoutCompleted;

        public event setlbgroup_persistmaskCompletedEventHandler setlbgroup_persistmaskCompleted;

        public event setlbgroup_cookiedomainCompletedEventHandler setlbgroup_cookiedomainCompleted;

        public event setlbgroup_timeoutCompletedEventHandler setlbgroup_timeoutCompleted;

        /// <summary>
        /// The lb group unset events list the same six settings in the same order as the set events
        /// above.
        /// </summary>
        public event unsetlbgroup_persistencetypeCompletedEventHandler unsetlbgroup_persistencetypeCompleted;

        public event unsetlbgroup_persistencebackupCompletedEventHandler unsetlbgroup_persistencebackupCompleted;

        public event unsetlbgroup_backuppersistencetimeoutCompletedEventHandler unsetlbgroup_backuppersistencetimeoutCompleted;

        public event unsetlbgroup_persistmaskCompletedEventHandler unsetlbgroup_persistmaskCompleted;

        public event unsetlbgroup_cookiedomainCompletedEventHandler unsetlbgroup_cookiedomainCompleted;

        public event unsetlbgroup_timeoutCompletedEventHandler unsetlbgroup_timeoutCompleted;

        /// <summary>
        /// Binding a vserver to an lb group has its own event and is the last event declared in
        /// this class body.
        /// </summary>
        public event bindlbgroup_vserverCompletedEventHandler bindlbgroup_vserverCompleted;
    }
}

#pragma warning restore 1591
