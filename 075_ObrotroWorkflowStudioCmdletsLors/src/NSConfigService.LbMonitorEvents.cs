/*
 * Declares the completion events of a partial SOAP client class derived from
 * SoapHttpClientProtocol, one public event per remote operation, each typed by its own completion
 * delegate. The declarations only hold lists of subscribers. C# lets only the declaring type raise
 * a field-like event, so any code that raises these must sit inside this partial class. Callers
 * attach handlers with += and detach them with -=. A handler attached after an event has been
 * raised is not called for that raising, so subscribers must attach before the matching operation
 * can finish.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each declaration here is a field-like event. When an event has no subscribers, its
        /// backing delegate is null. Any code that raises it must test for null or call ?.Invoke;
        /// otherwise raising it throws NullReferenceException.
        /// </summary>
        public event unbindlbgroup_vserverCompletedEventHandler unbindlbgroup_vserverCompleted;
        
        /// <summary>
        /// Every event has its own delegate type. A delegate instance built for one event cannot be
        /// added to a different event. The same method can still be converted to each delegate type
        /// if its parameters fit.
        /// </summary>
        public event getlbgroupCompletedEventHandler getlbgroupCompleted;
        
        /// <summary>
        /// Combining delegates keeps duplicates. If the same handler is added twice, it runs twice
        /// each time the event is raised. A single -= removes only the most recently added copy.
        /// </summary>
        public event addlbmonitorCompletedEventHandler addlbmonitorCompleted;
        
        /// <summary>
        /// Subscribers bind to each event by name at compile time. Renaming or removing any event
        /// in this list breaks every caller that subscribes to it.
        /// </summary>
        public event setlbmonitor_actionCompletedEventHandler setlbmonitor_actionCompleted;
        
        public event setlbmonitor_respcodeCompletedEventHandler setlbmonitor_respcodeCompleted;
        
        public event setlbmonitor_httprequestCompletedEventHandler setlbmonitor_httprequestCompleted;
        
        public event setlbmonitor_customheadersCompletedEventHandler setlbmonitor_customheadersCompleted;
        
        public event setlbmonitor_maxforwardsCompletedEventHandler setlbmonitor_maxforwardsCompleted;
        
        public event setlbmonitor_sipmethodCompletedEventHandler setlbmonitor_sipmethodCompleted;
        
        public event setlbmonitor_sipuriCompletedEventHandler setlbmonitor_sipuriCompleted;
        
        public event setlbmonitor_sipreguriCompletedEventHandler setlbmonitor_sipreguriCompleted;
        
        public event setlbmonitor_sendCompletedEventHandler setlbmonitor_sendCompleted;
        
        public event setlbmonitor_recvCompletedEventHandler setlbmonitor_recvCompleted;
        
        public event setlbmonitor_queryCompletedEventHandler setlbmonitor_queryCompleted;
        
        public event setlbmonitor_querytypeCompletedEventHandler setlbmonitor_querytypeCompleted;
        
        public event setlbmonitor_usernameCompletedEventHandler setlbmonitor_usernameCompleted;
        
        public event setlbmonitor_passwordCompletedEventHandler setlbmonitor_passwordCompleted;
        
        public event setlbmonitor_radkeyCompletedEventHandler setlbmonitor_radkeyCompleted;
        
        public event setlbmonitor_radnasidCompletedEventHandler setlbmonitor_radnasidCompleted;
        
        public event setlbmonitor_radnasipCompletedEventHandler setlbmonitor_radnasipCompleted;
        
        public event setlbmonitor_lrtmCompletedEventHandler setlbmonitor_lrtmCompleted;
        
        public event setlbmonitor_deviationCompletedEventHandler setlbmonitor_deviationCompleted;
        
        public event setlbmonitor_scriptnameCompletedEventHandler setlbmonitor_scriptnameCompleted;
        
        public event setlbmonitor_scriptargsCompletedEventHandler setlbmonitor_scriptargsCompleted;
        
        public event setlbmonitor_dispatcheripCompletedEventHandler setlbmonitor_dispatcheripCompleted;
        
        public event setlbmonitor_dispatcherportCompletedEventHandler setlbmonitor_dispatcherportCompleted;
        
        /// <summary>
        /// The compiler-generated add and remove accessors of field-like events update the delegate
        /// atomically, so subscribing from several threads at once does not lose handlers. Code
        /// that raises an event from another thread should still copy the field to a local first.
        /// That way it invokes one consistent snapshot of the subscriber list.
        /// </summary>
        public event setlbmonitor_intervalCompletedEventHandler setlbmonitor_intervalCompleted;
        
        public event setlbmonitor_resptimeoutCompletedEventHandler setlbmonitor_resptimeoutCompleted;
        
        public event setlbmonitor_resptimeoutthreshCompletedEventHandler setlbmonitor_resptimeoutthreshCompleted;
        
        public event setlbmonitor_retriesCompletedEventHandler setlbmonitor_retriesCompleted;
        
        public event setlbmonitor_downtimeCompletedEventHandler setlbmonitor_downtimeCompleted;
        
        public event setlbmonitor_destipCompletedEventHandler setlbmonitor_destipCompleted;
        
        public event setlbmonitor_destportCompletedEventHandler setlbmonitor_destportCompleted;
        
        public event setlbmonitor_stateCompletedEventHandler setlbmonitor_stateCompleted;
        
        public event setlbmonitor_reverseCompletedEventHandler setlbmonitor_reverseCompleted;
        
        public event setlbmonitor_transparentCompletedEventHandler setlbmonitor_transparentCompleted;
        
        public event setlbmonitor_secureCompletedEventHandler setlbmonitor_secureCompleted;
        
        public event setlbmonitor_ipaddressCompletedEventHandler setlbmonitor_ipaddressCompleted;
        
        public event setlbmonitor_groupCompletedEventHandler setlbmonitor_groupCompleted;
        
        public event setlbmonitor_filenameCompletedEventHandler setlbmonitor_filenameCompleted;
        
        public event setlbmonitor_basednCompletedEventHandler setlbmonitor_basednCompleted;
        
        public event setlbmonitor_binddnCompletedEventHandler setlbmonitor_binddnCompleted;
        
        public event setlbmonitor_filterCompletedEventHandler setlbmonitor_filterCompleted;
        
        public event setlbmonitor_attributeCompletedEventHandler setlbmonitor_attributeCompleted;
        
        public event setlbmonitor_databaseCompletedEventHandler setlbmonitor_databaseCompleted;
        
        public event setlbmonitor_sqlqueryCompletedEventHandler setlbmonitor_sqlqueryCompleted;
        
        public event setlbmonitor_snmpoidCompletedEventHandler setlbmonitor_snmpoidCompleted;
        
        public event setlbmonitor_snmpcommunityCompletedEventHandler setlbmonitor_snmpcommunityCompleted;
        
        public event setlbmonitor_snmpthresholdCompletedEventHandler setlbmonitor_snmpthresholdCompleted;
        
        public event setlbmonitor_snmpversionCompletedEventHandler setlbmonitor_snmpversionCompleted;
        
        public event setlbmonitor_metrictableCompletedEventHandler setlbmonitor_metrictableCompleted;
        
        public event setlbmonitor_metricCompletedEventHandler setlbmonitor_metricCompleted;
        
        public event setlbmonitor_metricthresholdCompletedEventHandler setlbmonitor_metricthresholdCompleted;
        
        public event setlbmonitor_metricweightCompletedEventHandler setlbmonitor_metricweightCompleted;
        
        public event setlbmonitor_applicationCompletedEventHandler setlbmonitor_applicationCompleted;
        
        public event setlbmonitor_sitepathCompletedEventHandler setlbmonitor_sitepathCompleted;
        
        /// <summary>
        /// The unset events follow the same pattern as the set events, with one public event per
        /// operation. Each is typed by its own delegate, so handlers for a set operation and its
        /// matching unset operation are attached separately.
        /// </summary>
        public event unsetlbmonitor_ipaddressCompletedEventHandler unsetlbmonitor_ipaddressCompleted;
        
        public event unsetlbmonitor_actionCompletedEventHandler unsetlbmonitor_actionCompleted;
        
        public event unsetlbmonitor_respcodeCompletedEventHandler unsetlbmonitor_respcodeCompleted;
        
        public event unsetlbmonitor_httprequestCompletedEventHandler unsetlbmonitor_httprequestCompleted;
        
        public event unsetlbmonitor_customheadersCompletedEventHandler unsetlbmonitor_customheadersCompleted;
        
        public event unsetlbmonitor_maxforwardsCompletedEventHandler unsetlbmonitor_maxforwardsCompleted;
        
        public event unsetlbmonitor_sipmethodCompletedEventHandler unsetlbmonitor_sipmethodCompleted;
        
        /// <summary>
        /// When an event is raised, handlers run in the order they were added. If one handler
        /// throws, the later handlers in the invocation list do not run. The exception passes to
        /// whatever code raised the event.
        /// </summary>
        public event unsetlbmonitor_sipuriCompletedEventHandler unsetlbmonitor_sipuriCompleted;
    }
}
