using System;
using System.Web;
using System.Net;
using Obrotro.ObtaNo.Security;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// HTTP handler to proxy requests from the reporting web server through to the reporting server.  This is
    /// necessary to avoid having to maintain VPN connections to the reporting server.
    /// </summary>
    public class ProxyHttpHandler : IHttpHandler
    {
        /// <summary>
        /// Used for both Timeout and ReadWriteTimeout, in milliseconds. 9,000,000 ms is 2.5 hours,
        /// far above HttpWebRequest's 100-second default, so slow report renders are not cut off.
        /// </summary>
        private const int WebRequestTimeout = 9000000;

        private NetworkCredential   _reportServerCreds           = null;
        private Uri                 _reportServerUri             = null;
        private string              _reportServerUrl             = null;
        private string              _productPath;

        public bool IsReusable
        {
            get
            {
                // ASP.NET may serve many requests with one instance. The lazily filled fields
                // below are therefore shared, and each is read from application state only once
                // per instance.
                return true;
            }
        }
        /// <summary>
        /// Returns the URL of the location of the proxy handler ($/products/common/refviewer.aspx).
        /// </summary>
        private string ProxyUrl
        {
            get
            {
                return UrlUtility.MakeFullRequestTop( HttpContext.Current.Application["RSPROXY_LOC"].ToString() );
            }
        }
        /// <summary>
        /// Returns the credentials used to connect to the reporting server.
        /// </summary>
        private NetworkCredential ReportServerCredentials
        {
            get
            {
                // This getter also fills _productPath, so RewriteResponse depends on it having run
                // first. MakeRequest reads it before any response is rewritten. RS_USER, RS_PWORD,
                // SPECT_PWD_ENCRYPT_KEY and RS_DOMAIN must exist, because ToString on a missing
                // entry throws NullReferenceException.
                if ( _reportServerCreds == null )
                {
                    HttpApplicationState app = HttpContext.Current.Application;
                    string user = app["RS_USER"].ToString();
                    string password = DecryptPassword( app["RS_PWORD"].ToString(), app["SPECT_PWD_ENCRYPT_KEY"].ToString() );
                    string domain = app["RS_DOMAIN"].ToString();

                    _reportServerCreds = new NetworkCredential( user, password, domain );
                    // SPECT_TOP_LOC is optional. Without it, the rewritten stylesheet link starts
                    // at "/_common".
                    _productPath = ( app["SPECT_TOP_LOC"] != null ) ? app["SPECT_TOP_LOC"].ToString() : String.Empty;
                }
                return _reportServerCreds;
            }
        }
        /// <summary>
        /// Gets the reporting server URI.
        /// </summary>
        private Uri ReportServerUri
        {
            get
            {
                if ( null == _reportServerUri )
                {
                    // The scheme and host of this URI decide which redirects are followed. Its
                    // path is what gets rewritten in proxied text.
                    _reportServerUri = new Uri( ReportServerUrl );
                }
                return _reportServerUri;
            }
        }
        /// <summary>
        /// Gets the reporting server URL.
        /// </summary>
        private string ReportServerUrl
        {
            get
            {
                if ( _reportServerUrl == null )
                {
                    _reportServerUrl = HttpContext.Current.Application["RS_URL"].ToString();
                }
                return _reportServerUrl;
            }
        }

        /// <summary>
        /// Decrypts the specified encrypted string using the specified encryption key.
        /// </summary>
        private string DecryptPassword( string encrypted, string hashKey )
        {
            RC2Cryptor cryptor = new RC2Cryptor( hashKey, true );
            return cryptor.Decrypt( encrypted );
        }

        /// <summary>
        /// Makes a request to the specified URI on behalf of the supplied context object.  This method is
        /// used to replicate against the web server everything being requested by the user so that the reporting
        /// web server will be unaware that we are passing the requests.
        /// </summary>
        /// <param name="uri">the URI to proxy</param>
        /// <param name="context">the context of the request</param>
        /// <returns>the web response return by the target server</returns>
        private HttpWebResponse MakeRequest( Uri uri, HttpContext context )
        {
            // Make the request
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create( uri );
            // Browser headers are copied so the report server sees the user's agent, language
            // and cookies. Replies are requested uncompressed so text bodies can be rewritten.
            webRequest.UserAgent = context.Request.Headers.Get( "User-Agent" );
            // Following redirects automatically would fetch any host with the report server
            // credentials. Only redirects back to the report server are followed below.
            webRequest.AllowAutoRedirect = false;      // we'll handle redirects
            webRequest.Accept = context.Request.Headers.Get( "Accept" );
            webRequest.Referer = context.Request.Headers.Get( "Referer" );
            webRequest.Headers.Add( "Accept-Encoding", "identity" );
            webRequest.Headers.Add( "Accept-Language", context.Request.Headers.Get( "Accept-Language" ) );
            webRequest.Headers.Add( "Cookie", context.Request.Headers.Get( "Cookie" ) );
            webRequest.Timeout = WebRequestTimeout;
            webRequest.ReadWriteTimeout = WebRequestTimeout;
            // Once authenticated, later requests carry the credentials up front instead of waiting
            // for a 401 challenge.
            webRequest.PreAuthenticate = true;
            webRequest.Credentials = ReportServerCredentials;

            HttpWebResponse webResponse = null;
            try
            {

                webResponse = (HttpWebResponse)webRequest.GetResponse();
                if ( webResponse.StatusCode == HttpStatusCode.Found || webResponse.StatusCode == HttpStatusCode.Found ||
                     webResponse.StatusCode == HttpStatusCode.MovedPermanently || webResponse.StatusCode == HttpStatusCode.MovedPermanently )
                {
                    // The Location header may be relative, so it is resolved against the requested
                    // URI before the comparison.
                    Uri redirectUri = new Uri( uri, webResponse.Headers["location"] );
                    // Scheme, host and port must match RS_URL. Matching redirects are fetched
                    // again with the same context; any other redirect is returned so the browser
                    // receives it.
                    if ( Uri.Compare( redirectUri, ReportServerUri, UriComponents.SchemeAndServer, UriFormat.Unescaped,
                                      StringComparison.OrdinalIgnoreCase ) == 0 )
                    {
                        return MakeRequest( redirectUri, context );
                    }
                }
            }
            catch ( WebException wex )
            {
                // ProtocolError means the server answered with an error status, and that response
                // is relayed as is. Timeouts and name or connection failures propagate.
                if ( wex.Status == WebExceptionStatus.ProtocolError )
                {
                    webResponse = (HttpWebResponse)wex.Response;
                }
                else
                {
                    throw;
                }
            }
            return webResponse;
        }

        /// <summary>
        /// Processes the supplied request by passing it through to the backend web server.
        /// </summary>
        /// <param name="context">the request context</param>
        public void ProcessRequest( HttpContext context )
        {
            // Rewrite incoming URL to point to the backend web server and make the request
            Uri uri = new Uri( context.Request.Url.AbsoluteUri
                .Replace( ProxyUrl, ReportServerUrl ) );
            // The URL was mapped by a case-sensitive text replace of ProxyUrl with RS_URL. A
            // request URL whose prefix differs in case from ProxyUrl is not mapped.
            HttpWebResponse response = MakeRequest( uri, context );
            // Only one retry is made; a second 401 is relayed to the browser.
            if ( response.StatusCode == HttpStatusCode.Unauthorized )
            {
                // LDAP gets a 401 the first time, let's try again
                response.Close();
                response = MakeRequest( uri, context );
            }

            //Send back response info...
            string contentLength;
            bool handleNoCache = true;

            // Content-Length is recomputed below because rewriting changes the body size.
            // Transfer-Encoding is left to ASP.NET, which writes the body itself. Header names are
            // compared case-sensitively.
            string[] headersToIgnore = new string[] {
                "Content-Length", "Date", "Server", "Transfer-Encoding", "X-Powered-By", "X-AspNet-Version" };
            context.Response.ClearHeaders();
            foreach ( string key in response.Headers.AllKeys )
            {
                bool ignore = false;
                foreach ( string header in headersToIgnore )
                {
                    if ( header == key )	//don't set the date because it will already be set by the app server
                    {
                        ignore = true;
                        break;
                    }
                }
                if ( !ignore )
                {
                    if ( key == "Content-Disposition" )
                    {
                        // A Content-Disposition header marks a file download, and no-cache headers
                        // are then not added.
                        handleNoCache = false;
                    }
                    context.Response.AppendHeader( key, response.Headers[key] );
                }
            }

            Stream dataStream = response.GetResponseStream();
            // Text bodies are read whole and link-rewritten. Any other type is copied through in 1
            // KB chunks without change.
            if ( response.ContentType.ToLower().IndexOf( "html" ) >= 0 ||
                 response.ContentType.ToLower().IndexOf( "javascript" ) >= 0 ||
                 response.ContentType.ToLower().IndexOf( "xml" ) >= 0 )
            {
                StreamReader reader = new StreamReader( dataStream, Encoding.UTF8 );
                string html = RewriteResponse( response, reader );
                context.Response.Write( html );
                // The length is the UTF-8 byte count of the rewritten text, so a character such as
                // "é" counts as 2 bytes.
                contentLength = Encoding.UTF8.GetByteCount( html ).ToString();
                reader.Close();

                // Ensure the caching behavior
                if ( handleNoCache )
                {
                    context.Response.AppendHeader( "Cache-Control", "no-cache" );
                    context.Response.AppendHeader( "Pragma", "no-cache" );
                }
            }
            else
            {
                int bytes = 0;
                byte[] buffer = new byte[1024];
                while ( ( bytes = dataStream.Read( buffer, 0, 1024 ) ) > 0 )
                {
                    context.Response.OutputStream.Write( buffer, 0, bytes );
                }
                // The bytes pass through unchanged, so the upstream length still fits.
                contentLength = response.Headers["Content-Length"];
            }

            // contentLength may be null if it was 0 or if it was chunked.
            if ( contentLength != null )
            {
                context.Response.AppendHeader( "Content-Length", contentLength );
            }

            dataStream.Close();
            response.Close();
            context.Response.Flush();
            // End raises ThreadAbortException, which stops the rest of the ASP.NET pipeline for
            // this request.
            context.Response.End();
        }

        /// <summary>
        /// Takes the response text and rewrites links in the report server to not
        /// go directly to the report server since it will be blocked when going through
        /// the firewall.  All links that point to the reportserver will be rewritten to
        /// point to the proxy location.
        /// </summary>
        /// <param name="response">the web response from the target site</param>
        /// <param name="reader">the reader to retrieve data from</param>
        /// <returns>the document with all reporting server URLs changed to point to the proxy handler</returns>
        private string RewriteResponse( HttpWebResponse response, StreamReader reader )
        {
            string html = reader.ReadToEnd();
            if ( response.ContentType.ToLower().IndexOf( "html" ) >= 0 )
            {
                // This replaces every "</title>", not only the first.
                html = html.Replace( "</title>", "</title>\n<meta http-equiv=\"imagetoolbar\" content=\"no\">\n" );
                // Removes the HTMLOWC choice from the export format list.
                html = _htmlOWCRegex.Replace( html, String.Empty );
                // The two patterns cover links with type before rel and with rel before type. Only
                // the href value is matched, through lookarounds, so the quotes and other
                // attributes are kept.
                html = _cssRegex.Replace( html, _productPath + "/_common/css/refviewer.css" );
                html = _css2K5Regex.Replace( html, _productPath + "/_common/css/refviewer.css" );

                // print button border creation 
                if ( !Regex.IsMatch( html, "<td id=\"oReportCell\" style=\"PADDING: 10px\">", RegexOptions.IgnoreCase ) )
                {
                    // The check above stops a second style attribute from being added. Only the
                    // exact "PADDING: 10px" form is recognised.
                    html = Regex.Replace( html, "<td id=\"oReportCell\"", "<td id=\"oReportCell\" style=\"PADDING: 10px;\"", RegexOptions.IgnoreCase );
                }
            }
            // Keep all reporting service URLs going through this proxy
            html = Regex.Replace( html, ReportServerUrl, ProxyUrl, RegexOptions.IgnoreCase );
            // Order matters here. Full URLs are replaced first, because replacing the bare path
            // first would splice the proxy URL into the middle of full ones. Escape keeps the
            // characters of the path literal.
            html = Regex.Replace( html, Regex.Escape( ReportServerUri.AbsolutePath ), ProxyUrl, RegexOptions.IgnoreCase );
            return html;
        }
        /// <summary>
        /// These are built per instance with RegexOptions.Compiled, so a reused handler pays the
        /// compile cost once.
        /// </summary>
        private Regex _cssRegex = new Regex(
            @"(?si)(?:(?<=<link\s*href\s*=\s*(?:""|'))(?<hrefAttribute>(?:.)*HtmlViewer.css)(?=(?:""|')\s*type\s*=\s*(?:""|')text/css(?:""|')\s*rel\s*=\s*(?:""|')stylesheet(?:""|')\s*[^>]*>))", RegexOptions.Compiled);
        private Regex _css2K5Regex = new Regex(
            @"(?si)(?:(?<=<link\s*href\s*=\s*(?:""|'))(?<hrefAttribute>(?:.)*)(?=(?:""|')\s*rel\s*=\s*(?:""|')stylesheet(?:""|')\s*type\s*=\s*(?:""|')text/css(?:""|')\s*[^>]*>))", RegexOptions.Compiled);
        private Regex _htmlOWCRegex = new Regex( @"\<option value=""HTMLOWC""\>[\w\s]+\<\/option\>" );
    }
}
