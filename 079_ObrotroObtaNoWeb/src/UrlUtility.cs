/*
 * Builds URLs and performs redirects for the current ASP.NET request, reading its query string,
 * server variables and application values through HttpContext.Current. Most methods that read the
 * context return an empty string, their input, or do nothing when it is null. Absolute URLs are
 * assembled from HttpProto, SERVER_NAME and HttpPort, optionally after the RequestTop prefix taken
 * from the application value ZTECH_LOC. Query strings are rebuilt pair by pair with values passed
 * through QSUrlEncode, and redirects go through DoRedirect, which chooses between RSamRedirect and
 * a normal Response.Redirect.
 */
using System;
using System.Web;
using System.Collections.Specialized;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Resources;
using System.Reflection.Emit;
namespace Obrotro.ObtaNo.Web
{
	/// <summary>
    ///Useful utility functions.
	/// </summary>
	public sealed class UrlUtility
	{
		/// <summary>
		/// Rebuilds the current query string without the listed keys, matched case-insensitively;
		/// keys are copied as they are and values are re-encoded. For example, with ?a=1&amp;b=x y,
		/// StripQS("A") returns "b=x+y".
		/// </summary>
		static public string StripQS( params string[] stripValues )
		{
			string qs       = String.Empty;
			HttpContext ctx = HttpContext.Current;

			if ( ctx != null )
			{
				HttpRequest req = ctx.Request;
				bool found;

				foreach ( string key in req.QueryString.AllKeys )
				{
					found = true;

					foreach ( string stripValue in stripValues )
					{
						if ( String.Compare( stripValue, key, true ) == 0 )
						{
							found = false;
							break;
						}
					}

					if ( found )
					{
						if ( qs.Length > 0 )
							qs = qs + "&" + key + "=" + QSUrlEncode( req.QueryString[ key ] );
						else
							qs = key + "=" + QSUrlEncode( req.QueryString[ key ] );
					}
				}
			}
			return qs;
		}

		static public object GetQSValue( string key )
		{
			return GetQSValue( key, null );
		}
        
		/// <summary>
		/// Looks in the query string first, then in the session's stored values, but only when the
		/// user's identity is a CoreIdentity with MonitorQSValues switched on; otherwise defValue
		/// is returned.
		/// </summary>
		static public object GetQSValue( string key, object defValue )
		{
			object returnValue = defValue;
			System.Web.HttpContext hc = System.Web.HttpContext.Current;
			if ( hc != null )
			{
				if ( hc.Request.QueryString[ key ] != null )
					returnValue = hc.Request.QueryString[ key ];
				else if ( hc.User != null )
				{
					Obrotro.ObtaNo.Web.Security.CoreIdentity idty = hc.User.Identity as Obrotro.ObtaNo.Web.Security.CoreIdentity;
					if ( idty != null && idty.Session.MonitorQSValues )
					{
						SessionQSValues valueBag = idty.Session.QSValues;
						if ( valueBag[ key ] != null )
							returnValue = valueBag[ key ];
					}
				}
			}
			return returnValue;
		}

        static public string HttpProto()
        {
            if ( System.Web.HttpContext.Current != null )
			{
				if ( System.Web.HttpContext.Current.Request.ServerVariables["HTTPS"] == "on" )
        	    	return "https://";
            	else
                	return "http://";
			}
			return String.Empty;
        }

        /// <summary>
        /// A port suffix is added only when it differs from the default for the scheme. For
        /// example, HTTPS "off" with port 8080 gives ":8080", while "on" with 443 gives "". If
        /// HTTPS is neither "on" nor "off", no port is added.
        /// </summary>
        static public string HttpPort()
        {
            if ( System.Web.HttpContext.Current != null )
			{
				string secure  = System.Web.HttpContext.Current.Request.ServerVariables["HTTPS"];
				string port    = System.Web.HttpContext.Current.Request.ServerVariables["SERVER_PORT"];
				if ( ( secure == "on" && port != "443" ) || ( secure == "off" && port != "80" ) )
					return ":" + port;
			}
			return String.Empty;
		}

		static public string RequestTop()
		{
			if ( System.Web.HttpContext.Current != null )
                return System.Web.HttpContext.Current.Application["ZTECH_LOC"] + "/";
			return String.Empty;
		}

		static public string AppPath()
		{
			if ( System.Web.HttpContext.Current != null )
                return System.Web.HttpContext.Current.Request.ApplicationPath.TrimEnd( '/' );
			return String.Empty;
		}

		static public string BlankPage()
		{
   			return UrlUtility.MakeRequestTop( "blank.htm" );
		}
        
		static public string LoadingPage()
		{
        	return UrlUtility.MakeRequestTop( "loading.htm" );
		}

        static public string MakeCleanUrl( string url, string query )
        {
            if ( query == null || query.Length <= 0 )
                return url;
            else
                return url + "?" + query;
        }
        
        static public string MakeRequestTop( string relativeUrl ) 
        { 
        	return RequestTop() + relativeUrl;
		}
        
        /// <summary>
        /// Prefixes the scheme, host and port directly to relativeUrl; MakeSiteRequestTop below
        /// also inserts the RequestTop prefix between them.
        /// </summary>
        static public string MakeFullRequestTop( string relativeUrl ) 
        { 
			if ( System.Web.HttpContext.Current != null )
            	return HttpProto() + System.Web.HttpContext.Current.Request.ServerVariables["SERVER_NAME"] + HttpPort() + relativeUrl;
			return relativeUrl;
        }
        
        static public string MakeSiteRequestTop( string relativeUrl ) 
        { 
			if ( System.Web.HttpContext.Current != null )
            	return HttpProto() + System.Web.HttpContext.Current.Request.ServerVariables["SERVER_NAME"] + HttpPort() + MakeRequestTop( relativeUrl );
			return MakeRequestTop( relativeUrl );
        }

        static public string MakeWebAddrRequestTop( string relativeUrl ) 
        { 
			HttpContext ctx = HttpContext.Current;
			if ( ctx != null )
			{
				// A configured web address replaces SERVER_NAME plus port, so it must include any
				// port itself.
				string webAddr = (string)ctx.Application["ZTECH_WEB_ADDR"];
				
				if ( webAddr == null || webAddr.Length == 0 )
                	webAddr = ctx.Request.ServerVariables["SERVER_NAME"] + HttpPort();
                
            	return HttpProto() + webAddr + relativeUrl;
			}
			return String.Empty;
        }
        
        static public string MakeWebAddrRequestTopConfig( string relativeUrl ) 
        { 
            HttpContext ctx = HttpContext.Current;
            if ( ctx != null )
            {
                string webAddr = (string)ctx.Application["ZTECH_WEB_ADDR"];
                
                if ( webAddr == null || webAddr.Length == 0 )
                    webAddr = ctx.Request.ServerVariables["SERVER_NAME"];
                
                // The scheme comes from the application value rather than the request, and no port
                // is added; the unboxing cast throws if ZTECH_SUPPORT_SSL is not set to a boolean.
                string sSecure = (bool)ctx.Application["ZTECH_SUPPORT_SSL"] ? "https://" : "http://";
                return sSecure + webAddr + relativeUrl;
            }
            return String.Empty;
        }

		/// <summary>
		/// Sends the browser to redirUrl under RequestTop, passing the absolute URL of the current
		/// page, with its query if any, URL-encoded as the value of redirKey so the target page can
		/// send the user back.
		/// </summary>
		static public void SmartRedir( string redirUrl, string redirKey )
        {
            string postParams;

            HttpContext ctx = HttpContext.Current;

            if ( ctx != null )
            {
                HttpRequest request = ctx.Request;

                if ( request.QueryString.Count > 0 )
                    postParams = redirKey + "=" + HttpUtility.UrlEncode( MakeFullRequestTop( request.ServerVariables["URL"] ) + request.Url.Query);
                else
                    postParams = redirKey + "=" + HttpUtility.UrlEncode( MakeFullRequestTop( request.ServerVariables["URL"] ) );

                // Passing true ends the current request once the redirect is issued.
                ctx.Response.Redirect( MakeRequestTop( redirUrl ) + "?" + postParams, true);
            }
        }

        static public void AppRedir( string redirUrl )
        {
            DoRedirect( redirUrl );
        }

        static public void AppRedirQS( string redirUrl, string queryString )
        { 
            string qsUrl = redirUrl;

            // A non-empty queryString replaces the current one; an empty one keeps the current
            // query, since Url.Query already begins with "?".
            if ( queryString.Length > 0 )
                qsUrl = qsUrl + "?" + queryString;
            else
            {
                HttpContext ctx = HttpContext.Current;

                if ( ctx != null && ctx.Request.QueryString.Count > 0 )
                    qsUrl += ctx.Request.Url.Query;
            }
            DoRedirect( qsUrl );
		}
		
		static public void DoRedirect( string redirUrl )
		{
            HttpContext ctx = HttpContext.Current;
            if ( ctx != null )
            {
                if ( ctx.Request.ServerVariables["HTTP_USER_AGENT"] == "RSAM" )
                    RSamRedirect( redirUrl );
                else
                {
                    string sRedirUrl = redirUrl;
                    // Paths starting with "app/" are resolved against the application path. For
                    // example, with ApplicationPath "/site/", "app/x.aspx" becomes
                    // "/site/app/x.aspx".
                    if ( sRedirUrl.StartsWith( "app/" ) )
                        sRedirUrl = ctx.Request.ApplicationPath.TrimEnd( '/' ) + "/" + sRedirUrl;
                    // Clears any buffered output so that only the redirect response is sent.
                    ctx.Response.Clear();
                    ctx.Response.Redirect( sRedirUrl, true );
                }
            }
		}

        static public void RSamRedirect( string redirUrl )
    	{
            HttpContext ctx = HttpContext.Current;
            if ( ctx != null )
            {
                HttpResponse response = ctx.Response;
                // Instead of a Location header, the absolute target URL is written into a status
                // line that starts with 905, then the response is ended.
                response.Status = "905 " + HttpProto() + ctx.Request.ServerVariables["SERVER_NAME"] + HttpPort() + redirUrl;
                ctx.Response.End();
            }
        }

		/// <summary>
		/// For example, GetErrorPageUrl("Bad id", "/a.aspx") gives RequestTop +
		/// "transerror.aspx?sErrDesc=Bad+id&amp;sUrl=" + the encoded current script +
		/// "&amp;sToUrl=%2fa.aspx".
		/// </summary>
		static public string GetErrorPageUrl( string errorDescription, string toUrl )
		{
			return MakeRequestTop("transerror.aspx") + "?sErrDesc=" + HttpUtility.UrlEncode( errorDescription ) +
				"&sUrl=" + HttpUtility.UrlEncode( RequestScript() ) + "&sToUrl=" + HttpUtility.UrlEncode( toUrl );
		}
			
		//for redirect purpose
		static public void RedirectToErrorPage( string errorText )
        {
			RedirectToErrorPage( errorText, RequestScript() );
		}

		//for backlink purpose
		static public void RedirectToErrorPage( string errorText, string toUrl )
		{
			HttpContext ctx = HttpContext.Current;

			if ( ctx != null )
			{
				string siteErrorUrl = GetErrorPageUrl( errorText, toUrl );
				ctx.Response.Redirect( siteErrorUrl );
				ctx.Response.End();
			}
        }

		static public string RequestScript()
		{
			HttpContext ctx = HttpContext.Current;
			if ( ctx == null )
				return String.Empty;
			return ctx.Request.ServerVariables["SCRIPT_NAME"];
		}

		/// <summary>
		/// Starts from the current query string, applies the additions in sAddList and then the
		/// removals in sRemoveList, so removals take precedence. For example, with ?a=1&amp;b=2,
		/// BuildHref("p.aspx", "b=3&amp;c=4", "a") gives "p.aspx?b=3&amp;c=4". An empty sHref means
		/// the current script.
		/// </summary>
		static public string BuildHref( string sHref, string sAddList, string sRemoveList )
		{
			string sQS       = String.Empty;
			string sNewHref  = String.Empty;
			HttpContext ctx  = HttpContext.Current;
			NameValueCollection myQueryString = new NameValueCollection();

			if ( ctx != null && ctx != null && ctx.Request.QueryString.Count > 0 )
			{
				myQueryString = ctx.Request.QueryString;
			}
		
			if ( String.IsNullOrEmpty( sHref ) )
			{
				sNewHref = RequestScript();
			}
			else
			{
				sNewHref = sHref;
			}

			if (!String.IsNullOrEmpty( sAddList ) )
			{
				myQueryString = QSAddPair( sAddList, myQueryString );
			}

			if (!String.IsNullOrEmpty( sRemoveList ) )
			{
				myQueryString = QSRemovePair( sRemoveList, myQueryString );
			}

			for (int i = 0; i < myQueryString.Count; i++)
			{
				// The last pair is written without a trailing "&".
				if ( i + 1 == myQueryString.Count )
				{
					sQS = sQS + myQueryString.GetKey(i) + "=" + QSUrlEncode( myQueryString[ myQueryString.GetKey(i) ]);
				}
				else
				{
					sQS = sQS + myQueryString.GetKey(i) + "=" + QSUrlEncode( myQueryString[ myQueryString.GetKey(i) ]) + "&";
				}
			}

			if ( String.Compare( sQS, String.Empty ) != 0 )
				sNewHref = sNewHref + "?" + sQS;	 
          
			return sNewHref;
		}

		/// <summary>
		/// Works on a copy, so the request's own read-only query collection is not changed; keys in
		/// the list are separated by "&amp;".
		/// </summary>
		private static NameValueCollection QSRemovePair( string sRemoveKeyList, NameValueCollection sQuerystring )
		{
			NameValueCollection qsn = new NameValueCollection( sQuerystring );
			string [] keys          = sRemoveKeyList.Split( '&' );
			
			foreach( string key in keys )
				qsn.Remove( key );
			
				return qsn;
		}

		/// <summary>
		/// Several "&amp;"-separated pairs are applied one at a time by recursion. A single
		/// "key=value" replaces the value of an exact, case-sensitive key match while keeping the
		/// other keys in order, or is appended at the end if there is no match.
		/// </summary>
		private static NameValueCollection QSAddPair( string sAddPair, NameValueCollection sQuerystring )
		{
			NameValueCollection qsn = new NameValueCollection();
			int nEncountered        = 0;
			string sKey             = String.Empty; 
			string sValue           = String.Empty;
			bool bAdded             = false;
			nEncountered            = sAddPair.IndexOf( "&" );

			if ( nEncountered > 0 )
			{
				string [] pairs = sAddPair.Split( '&' );
				foreach( string pair in pairs )
					sQuerystring = QSAddPair( pair, sQuerystring );

				return sQuerystring;
			}

			nEncountered = sAddPair.IndexOf( "=" );

			if ( nEncountered > 0 )
			{
				sKey         = sAddPair.Substring(0, nEncountered );
				sValue       = sAddPair.Substring(nEncountered +1);

				foreach( string keyName in sQuerystring.Keys )
				{
					if ( String.Compare( keyName, sKey ) == 0 )
					{
						qsn.Add( keyName, sValue ); 
						bAdded = true;
					}
					else
						qsn.Add( keyName, sQuerystring[keyName] ); 
				}

				if (!bAdded )
					qsn.Add( sKey, sValue );
			}

			return qsn;
		}
		
		private static string QSUrlEncode( string sQuerystring )
		{
			// Added values are expected unencoded, because every value, including those decoded
			// from the request, is encoded again here.
			string sSafe = HttpUtility.UrlEncode( sQuerystring );
			sSafe = QSSafeEncode( sSafe );
			return sSafe;
		}

		/// <summary>
		/// Replaces apostrophes and "#" with %27 and %23; existing percent escapes are left
		/// untouched, so it can be applied to already-encoded text.
		/// </summary>
		public static string QSSafeEncode( string sQueryString )
		{
			string sSafe  = String.Empty;
			sSafe         = sQueryString;
			sSafe         = sSafe.Replace( "'", "%27" );
			sSafe         = sSafe.Replace( "#", "%23" );
			return sSafe;
		}
		
		public static string GetServicesUrl()
		{
			string sStripped, services;
			int pathEnd;

			HttpContext ctx = HttpContext.Current;

			if ( ctx != null )
			{
				HttpRequest req = ctx.Request;
				sStripped = req.ServerVariables[ "SCRIPT_NAME" ];
				pathEnd   = sStripped.LastIndexOf( "/" );
				sStripped = sStripped.Substring( 1, pathEnd );
				services  = UrlUtility.MakeWebAddrRequestTop( "/" + sStripped );
				
				return services;
			}

			return String.Empty;
		}
  	}
}
