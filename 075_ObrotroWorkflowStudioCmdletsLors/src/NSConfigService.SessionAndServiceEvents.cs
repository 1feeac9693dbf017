/*
 * Keeps a SOAP client's session alive and its credentials in step with its endpoint, and declares
 * the completion events for the location, server and service operations. GetWebResponse copies
 * each Set-Cookie header into Cookie, and GetWebRequest sends that value back as a Cookie header,
 * so a response must arrive before later requests carry the session. The Url and
 * UseDefaultCredentials properties share a flag: an explicit credential choice stops a change of
 * Url from turning default credentials off.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// Holds the raw session value shared by both request and response overrides; callers may
        /// set it themselves to reuse a session, or set it to null so later requests carry no
        /// Cookie header.
        /// </summary>
        public string Cookie
        {
            get
            {
                return this.cookie;
            }
            set
            {
                this.cookie = value;
            }
        }

        /// <summary>
        /// Builds each outgoing request from the base protocol, then adds the stored session so the
        /// server sees the same session on every call after the first reply.
        /// </summary>
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
        {
            // The cast assumes the base class returns an HTTP request for this endpoint's URI.
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)base.GetWebRequest(uri);
            // Before any response has set a cookie, and unless a caller has assigned one, the
            // request goes out with no Cookie header.
            if ((this.Cookie != null))
            {
                request.Headers.Add("Cookie", this.Cookie);
            }
            return request;
        }

        /// <summary>
        /// Captures the server's session on every response, so the next request made through
        /// GetWebRequest carries it.
        /// </summary>
        protected override System.Net.WebResponse GetWebResponse(System.Net.WebRequest req)
        {
            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)base.GetWebResponse(req);
            // A response with no Set-Cookie header keeps the earlier value rather than clearing
            // it, so one session lasts across replies that don't renew it.
            if ((response.Headers["Set-Cookie"] != null))
            {
                // The whole header string is stored and later sent back unchanged.
                this.Cookie = response.Headers["Set-Cookie"];
            }
            return response;
        }

        public NSConfigService()
        {
        }

        public string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                // Default credentials are turned off only when all three hold: the old URL is one
                // the base class judges a local file-system web service, no caller has set
                // UseDefaultCredentials through this class, and the new URL is not local. For
                // example, moving from a local URL to a remote one with the flag unset turns them
                // off, while setting UseDefaultCredentials to true beforehand keeps them on.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true)
                            && (this.useDefaultCredentialsSetExplicitly == false))
                            && (this.IsLocalFileSystemWebService(value) == false)))
                {
                    base.UseDefaultCredentials = false;
                }
                // The URL is stored after the credential check, because the check must compare the
                // old value in base.Url with the new one.
                base.Url = value;
            }
        }

        /// <summary>
        /// Hides the base property so that any assignment through this class marks the choice as
        /// explicit; an assignment made through a reference typed as the base class skips this
        /// setter and leaves the flag unchanged.
        /// </summary>
        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                // Once set, the flag stays true for this instance, so later Url changes never
                // override the caller's choice.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <summary>
        /// Each event pairs with the operation of the same name and uses its own delegate type for
        /// the result arguments; these cover location data, location parameters and location files.
        /// </summary>
        public event clearlocationdataCompletedEventHandler clearlocationdataCompleted;

        public event addlocationCompletedEventHandler addlocationCompleted;

        public event rmlocationCompletedEventHandler rmlocationCompleted;

        public event getlocationCompletedEventHandler getlocationCompleted;

        public event setlocationparameter_contextCompletedEventHandler setlocationparameter_contextCompleted;

        public event setlocationparameter_q1labelCompletedEventHandler setlocationparameter_q1labelCompleted;

        public event setlocationparameter_q2labelCompletedEventHandler setlocationparameter_q2labelCompleted;

        public event setlocationparameter_q3labelCompletedEventHandler setlocationparameter_q3labelCompleted;

        public event setlocationparameter_q4labelCompletedEventHandler setlocationparameter_q4labelCompleted;

        public event setlocationparameter_q5labelCompletedEventHandler setlocationparameter_q5labelCompleted;

        public event setlocationparameter_q6labelCompletedEventHandler setlocationparameter_q6labelCompleted;

        public event unsetlocationparameter_contextCompletedEventHandler unsetlocationparameter_contextCompleted;

        public event unsetlocationparameter_q1labelCompletedEventHandler unsetlocationparameter_q1labelCompleted;

        public event unsetlocationparameter_q2labelCompletedEventHandler unsetlocationparameter_q2labelCompleted;

        public event unsetlocationparameter_q3labelCompletedEventHandler unsetlocationparameter_q3labelCompleted;

        public event unsetlocationparameter_q4labelCompletedEventHandler unsetlocationparameter_q4labelCompleted;

        public event unsetlocationparameter_q5labelCompletedEventHandler unsetlocationparameter_q5labelCompleted;

        public event unsetlocationparameter_q6labelCompletedEventHandler unsetlocationparameter_q6labelCompleted;

        public event getlocationparameterCompletedEventHandler getlocationparameterCompleted;

        public event addlocationfileCompletedEventHandler addlocationfileCompleted;

        public event rmlocationfileCompletedEventHandler rmlocationfileCompleted;

        public event getlocationfileCompletedEventHandler getlocationfileCompleted;

        /// <summary>
        /// Events for adding, removing, changing, enabling, disabling and reading servers.
        /// </summary>
        public event addserverCompletedEventHandler addserverCompleted;

        public event rmserverCompletedEventHandler rmserverCompleted;

        public event setserver_ipaddressCompletedEventHandler setserver_ipaddressCompleted;

        public event setserver_domainresolveretryCompletedEventHandler setserver_domainresolveretryCompleted;

        public event enableserverCompletedEventHandler enableserverCompleted;

        public event disableserverCompletedEventHandler disableserverCompleted;

        public event getserverCompletedEventHandler getserverCompleted;

        /// <summary>
        /// Events for adding and removing services and for setting each service option.
        /// </summary>
        public event addserviceCompletedEventHandler addserviceCompleted;

        public event rmserviceCompletedEventHandler rmserviceCompleted;

        public event setservice_ipaddressCompletedEventHandler setservice_ipaddressCompleted;

        public event setservice_maxclientCompletedEventHandler setservice_maxclientCompleted;

        public event setservice_maxreqCompletedEventHandler setservice_maxreqCompleted;

        public event setservice_cacheableCompletedEventHandler setservice_cacheableCompleted;

        public event setservice_cipCompletedEventHandler setservice_cipCompleted;

        public event setservice_usipCompletedEventHandler setservice_usipCompleted;

        public event setservice_scCompletedEventHandler setservice_scCompleted;

        public event setservice_spCompletedEventHandler setservice_spCompleted;

        public event setservice_clttimeoutCompletedEventHandler setservice_clttimeoutCompleted;

        public event setservice_svrtimeoutCompletedEventHandler setservice_svrtimeoutCompleted;

        public event setservice_serveridCompletedEventHandler setservice_serveridCompleted;

        public event setservice_ckaCompletedEventHandler setservice_ckaCompleted;

        public event setservice_tcpbCompletedEventHandler setservice_tcpbCompleted;

        public event setservice_cmpCompletedEventHandler setservice_cmpCompleted;

        public event setservice_maxbandwidthCompletedEventHandler setservice_maxbandwidthCompleted;

        public event setservice_accessdownCompletedEventHandler setservice_accessdownCompleted;

        public event setservice_monthresholdCompletedEventHandler setservice_monthresholdCompleted;

        public event setservice_weightCompletedEventHandler setservice_weightCompleted;

        public event setservice_downstateflushCompletedEventHandler setservice_downstateflushCompleted;

        /// <summary>
        /// Events for unsetting service options, from maxclient through monthreshold.
        /// </summary>
        public event unsetservice_maxclientCompletedEventHandler unsetservice_maxclientCompleted;

        public event unsetservice_maxreqCompletedEventHandler unsetservice_maxreqCompleted;

        public event unsetservice_cacheableCompletedEventHandler unsetservice_cacheableCompleted;

        public event unsetservice_cipCompletedEventHandler unsetservice_cipCompleted;

        public event unsetservice_usipCompletedEventHandler unsetservice_usipCompleted;

        public event unsetservice_scCompletedEventHandler unsetservice_scCompleted;

        public event unsetservice_spCompletedEventHandler unsetservice_spCompleted;

        public event unsetservice_serveridCompletedEventHandler unsetservice_serveridCompleted;

        public event unsetservice_ckaCompletedEventHandler unsetservice_ckaCompleted;

        public event unsetservice_tcpbCompletedEventHandler unsetservice_tcpbCompleted;

        public event unsetservice_cmpCompletedEventHandler unsetservice_cmpCompleted;

        public event unsetservice_maxbandwidthCompletedEventHandler unsetservice_maxbandwidthCompleted;

        public event unsetservice_accessdownCompletedEventHandler unsetservice_accessdownCompleted;

        public event unsetservice_monthresholdCompletedEventHandler unsetservice_monthresholdCompleted;
    }
}
