/*
 * Authenticates web requests with encrypted cookies and checks users' permissions against
 * expressions. An HTTP module hooked on AuthenticateRequest loads the configured settings and
 * providers once. For every path not on the ignore list, it rebuilds a principal from the session
 * cookie. The session cookie's encrypted value is also the cache key for a UserSession built from
 * its decrypted dictionary. A longer-lived permanent cookie lets a pluggable provider
 * re-authenticate and issue a new session cookie. Both cookies carry a version that must equal the
 * application setting, or they are deleted. Permission checks parse an expression and match its
 * literals, ignoring case, against the person's or department role's assigned privileges.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting;
using System.Security.Principal;
using System.Web;
using System.Web.Configuration;
using Obrotro.ObtaNo.BusinessLogic;
using Obrotro.ObtaNo.Security;
using Obrotro.ObtaNo.Web.Navigation;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.Security
{
	#region Public Classes

	/// <summary>
	/// provides auth support methods
	/// </summary>
	public sealed class AuthManager
	{
		/// <summary>
		/// Handed to EntityManager by Initialize, so that providers loaded from storage are
		/// instantiated by reflection from the configured provider types.
		/// </summary>
		private static AuthProviderFactory _providerFactory = new AuthProviderFactory();
		/// <summary>
		/// Makes the cache miss-then-rebuild in GetSession, and the company switch in
		/// ValidateSession, run as single steps within the process. Without it, two requests with
		/// the same cookie could both decrypt and cache, or interleave DNode/CompID updates.
		/// </summary>
		private static object _sessionLock = new object();

		#region Public Declarations

		const string PERM_HASH_KEY = "SPECT_ENCRYPT_KEY";
		const string PERM_COOKIE_NAME = "sident40";
		const string SESSION_HASH_KEY = "SPECT_TEMP_ENCRYPT_KEY";
		const string SESSION_COOKIE_NAME = "uident40";
		const string ENCRYPT_PWD_HASH_KEY = "SPECT_PWD_ENCRYPT_KEY";
		/// <summary>
		/// Application setting holding the current cookie version. Both cookies store it, and every
		/// read compares against it, so raising the setting invalidates every existing cookie.
		/// </summary>
		const string COOKIE_VERSION = "SPECT_COOKIE_VERS";
		/// <summary>
		/// Keys into the authentication configuration dictionary read by Initialize.
		/// </summary>
		const string LOGIN_PAGE_KEY = "loginPage";
		const string LOGIN_UI_PAGE_KEY = "loginUIPage";
		const string PROVIDERS_KEY = "providers";
		const string DEFAULT_URL = "default.aspx";
		/// <summary>
		/// Resolved through MakeRequestTop by RedirectToNoAuthPage, as DEFAULT_URL is for the
		/// post-login redirect.
		/// </summary>
		const string FILE_NOAUTH = "noauth.aspx";

		public static string PermCookieName { get { return PERM_COOKIE_NAME; } }
		/// <summary>
		/// Read from application settings on every access. The exception for a missing key is
		/// raised inside GetPermDict's try block, so there it is treated like an unreadable cookie.
		/// </summary>
		public static string PermHashKey
		{
			get
			{
				string hashKey = AppUtility.GetApplicationString(PERM_HASH_KEY);
				if (hashKey == null) throw new Exception("Missing permanent hash key");
				return hashKey;
			}
		}
		public static string SessionCookieName { get { return SESSION_COOKIE_NAME; } }
		/// <summary>
		/// Read on every access. In GetSession the cryptor is constructed outside the try block, so
		/// a missing key propagates as an exception instead of being treated as a bad cookie.
		/// </summary>
		public static string SessionHashKey
		{
			get
			{
				string hashKey = AppUtility.GetApplicationString(SESSION_HASH_KEY);
				if (hashKey == null) throw new Exception("Missing session hash key");
				return hashKey;
			}
		}
		#endregion

		#region Private Declarations
		/// <summary>
		/// The static configuration below stays null until Initialize runs from
		/// CoreAuthModule.Init. It is then shared by every request.
		/// </summary>
		private static string _loginPage;
		private static string _loginUIPage;
		/// <summary>
		/// After the first successful Initialize, later calls and their settings are ignored.
		/// </summary>
		private static bool _inited;
		private static AuthProviderCollection _providers;
		private static AuthProviderTypeCollection _providerTypes;
		#endregion

		/// <summary>
		/// Looks up the provider whose ID is stored in the current user's session dictionary. This
		/// expects HttpContext.User to hold the CoreIdentity set by ValidateSession. It returns
		/// null only when there is no HttpContext.
		/// </summary>
		public static AuthProviderBase CurrentProvider
		{
			get
			{
				AuthProviderBase result = null;
				if (HttpContext.Current != null)
				{
					CoreIdentity identity = HttpContext.Current.User.Identity as CoreIdentity;
					UserSession session = identity.Session;
					int providerID = (int) session[CookieKeys.ProviderID];
					result = Providers[providerID];
				}

				return result;
			}
		}

		public static IAuthProviderFactory ProviderFactory
		{
			get { return _providerFactory; }
		}

		/// <summary>
		/// The authentication providers keyed by provider ID.
		/// </summary>
		public static AuthProviderCollection Providers
		{
			get { return _providers; }
		}

		/// <summary>
		/// The provider types supported by the application keyed by name.
		/// </summary>
		public static AuthProviderTypeCollection ProviderTypes
		{
			get { return _providerTypes; }
		}

		/// <summary>
		/// Authorization helper for protected pages
		/// </summary>
		/// <param name="rolePerms">Role privilege expression</param>
		/// <param name="personPerms">Person permissions expression</param>
		public static void Authorize(string rolePerms, string personPerms)
		{
			// Only a CorePrincipal that fails HasPerms is redirected. Any other user object, such
			// as on an ignored page, passes without a check, whereas CheckPermissions returns
			// false for it.
			CorePrincipal p = HttpContext.Current.User as CorePrincipal;
			if (p != null && !p.HasPerms(rolePerms, personPerms))
				RedirectToNoAuthPage();
		}

		public static string BuildRedirUrl(string target)
		{
			return BuildRedirUrl(target, null);
		}

		public static string BuildRedirUrl(string target, string qsTo)
		{
			string result;
			// A null or whitespace-only query returns the target unchanged. Otherwise the two are
			// joined with '?' without encoding, e.g. ("login.aspx", "a=1") gives "login.aspx?a=1".
			if (qsTo == null || qsTo.Trim().Length == 0)
				result = target;
			else
				result = target + "?" + qsTo;

			return result;
		}

		public static bool CheckPermissions(string rolePerms, string personPerms)
		{
			CorePrincipal p = HttpContext.Current.User as CorePrincipal;
			return (p != null && p.HasPerms(rolePerms, personPerms));
		}

		/// <summary>
		/// Decrypts an encrypted password using the app key.
		/// </summary>
		/// <param name="encrypted">Encrypted password string</param>
		/// <returns>Clear text password</returns>
		public static string DecryptPassword(string encrypted)
		{
			// Uses the same setting and cryptor arguments as EncryptPassword, so the two
			// round-trip.
			string key = AppUtility.GetApplicationString(ENCRYPT_PWD_HASH_KEY);
			if (key == null) throw new Exception("Missing password hash key");
			RC2Cryptor cryptor = new RC2Cryptor(key, true);
			return cryptor.Decrypt(encrypted);
		}

		/// <summary>
		/// Deletes the permanent cookie.
		/// </summary>
		public static void DeletePerm()
		{
			CookieUtility.Delete(PermCookieName);
		}

		/// <summary>
		/// Deletes the uident cookie and stored User Identity object.
		/// </summary>
		public static void DeleteSession()
		{
			// The session cache entry is keyed by the raw cookie value, so the value must be read
			// before the cookie is deleted.
			string cookieID = CookieUtility.Get(SessionCookieName);
			UserSession session = (UserSession) CacheUtility.Get(cookieID);
			if (session != null)
				CacheUtility.Clear(cookieID);

			CookieUtility.Delete(SessionCookieName);
		}

		/// <summary>
		/// Encrypts a password using the app key.
		/// </summary>
		/// <param name="password">Password string</param>
		/// <returns>Encrypted text password</returns>
		public static string EncryptPassword(string password)
		{
			string key = AppUtility.GetApplicationString(ENCRYPT_PWD_HASH_KEY);
			if (key == null) throw new Exception("Missing password hash key");
			RC2Cryptor cryptor = new RC2Cryptor(key, true);
			return cryptor.Encrypt(password);
		}

		/// <summary>
		/// Returns the dictionary from the permanent cookie.
		/// </summary>
		/// <returns>The permanent cookie data or null if the cookie isn't found or the cookie version is out of date.</returns>
		public static IDictionary GetPermDict()
		{
			// Returns null, and deletes the cookie, both when the version differs (e.g. cookie
			// version 3, application version 4) and when anything throws. That covers a missing or
			// undecryptable cookie, a missing hash key, or a missing Version entry, whose cast to
			// int throws.
			IDictionary permDict = null;
			try
			{
				// Check to see if the cookie is still encrypted with a key that we know.
				// If the cookie version doesn't match the DB version, delete it, because it's
				// that version's responsibility to upgrade it before we get here.
				permDict = CookieUtility.GetDict(PermCookieName, PermHashKey);
				int version = (int) permDict[CookieKeys.Version];
				if (version != AppUtility.GetApplicationInt(COOKIE_VERSION))
				{
					CookieUtility.Delete(PermCookieName);
					permDict = null;
				}
			}
			catch
			{
				// Whoops, this cookie isn't pointing back at us or the data in it isn't valid.  
				// No need to verify it's contents, if we're going to sign out in a second.
				CookieUtility.Delete(PermCookieName);
			}
			return permDict;
		}

		/// <summary>
		/// Finds the top authorized page for the current user to redirect to after login.
		/// </summary>
		/// <returns>The URL of the first page of the user tabstrip.</returns>
		public static string GetPrincipalTopPage()
		{
			// Always takes the first page of the first tab of the user tabstrip. An empty URL
			// sends the user to the no-auth page.
			string url = XmlTabstripInfoProvider.UserTabstrip.Tabs[0].Pages[0].Url;
			if (string.IsNullOrEmpty(url))
				RedirectToNoAuthPage();

			return UrlUtility.MakeRequestTop(url);
		}

		/// <summary>
		/// If current context has a principal with valid session, retrieves and returns it.
		/// </summary>
		/// <returns>A UserSession whose principal is the authenticated user, or null if the session object wasn't found or the principal was invalid.</returns>
		public static UserSession GetSession()
		{
			// Resolution order: session cookie value, then the cache keyed by that value, then
			// decrypting the value itself. On a rebuild, the dictionary must carry the current
			// version before a UserSession is made and cached for CacheUtility.SessionTimeout. A
			// bad or outdated cookie is deleted and null is returned.
			UserSession session = null;
			string cookieID = CookieUtility.Get(SessionCookieName);

			// if the cookie has a value, check the cache
			if (cookieID.Length > 0)
			{
				lock (_sessionLock)
				{
					// session should have already been loaded via Validate
					session = (UserSession) CacheUtility.Get(cookieID);
					if (session == null)
					{
						// gotta do this here -- the cookie could have been expired and deleted by now.
						RC2Cryptor cryptor = new RC2Cryptor(SessionHashKey, true);
						IDictionary dict;
						try
						{
							// The cookie value is the whole encrypted dictionary, so a session can
							// be rebuilt after cache eviction without any server-side store.
							dict = cryptor.DecryptToDict(cookieID);
						}
						catch (System.Security.Cryptography.CryptographicException)
						{
							dict = null;
						}
						if (dict != null)
						{
							int version = (int) dict[CookieKeys.Version];
							if (version != AppUtility.GetApplicationInt(COOKIE_VERSION))
							{
								CookieUtility.Delete(SessionCookieName);
							}
							else
							{
								session = new UserSession(dict);
								// Cached under the encrypted string, the same key DeleteSession
								// clears.
								CacheUtility.Set(cookieID, session, CacheUtility.SessionTimeout);
							}
						}
						else
						{
							CookieUtility.Delete(SessionCookieName);
						}
					}
				}
			}
			return session;
		}

		/// <summary>
		/// Returns an array of authentication providers sorted by load order.
		/// </summary>
		public static AuthProviderBase[] GetSortedProviders()
		{
			// Copies the values into an array and sorts them with the providers' own comparison.
			AuthProviderBase[] providerArray = new AuthProviderBase[Providers.Count];
			Providers.Values.CopyTo(providerArray, 0);
			Array.Sort(providerArray);
			return providerArray;
		}

		/// <summary>
		/// Returns the collection of provider types supported by the application sorted by load order.
		/// </summary>
		public static AuthProviderType[] GetSortedProviderTypes()
		{
			// Sorted by AuthProviderType.CompareTo, i.e. by Name with string.CompareTo's
			// culture-sensitive ordering.
			AuthProviderType[] array = new AuthProviderType[ProviderTypes.Count];
			ProviderTypes.Values.CopyTo(array, 0);
			Array.Sort(array);
			return array;
		}

		/// <summary>
		/// Loads the authentication settings and providers once.
		/// </summary>
		/// <param name="settings">Authentication configuration settings</param>
		public static void Initialize(IDictionary settings)
		{
			if (!_inited)
			{
				// Load all settings
				_loginPage = (string) settings[LOGIN_PAGE_KEY];
				_loginUIPage = (string) settings[LOGIN_UI_PAGE_KEY];
				// Must be assigned before the next line, because EntityManager creates providers
				// through AuthProviderFactory, which looks up types in ProviderTypes.
				_providerTypes = (AuthProviderTypeCollection) settings[PROVIDERS_KEY];
				_providers = (AuthProviderCollection) EntityManager.Instance.GetAuthProviders(_providerFactory);

				// Set only after every load succeeds, so an exception during loading leaves the
				// next call to retry.
				_inited = true;
			}
		}

		/// <summary>
		/// Creates the UserSession object and persist it under the _sessionCookieName.
		/// </summary>
		/// <param name="person">person object reflecting the logged in user</param>
		public static void InitSessionCookie(Person person, Credentials credentials, LoginSecurity security, AuthProviderBase provider)
		{
			// Only a Public login gets a Public session cookie. Every other login security gets a
			// Temp cookie (see the end of the method).
			bool temp = (security == LoginSecurity.Public);

			// Role choice: the company role first, then the person's first role permission. If
			// neither exists, the user goes to the no-auth page. CompID and DNode below fall back
			// to 0 when role is null.
			PermissionSet role = person.GetCompanyRolePermissions();
			if ((role == null) && (person.RolePermissions.Count > 0))
			{
				role = person.RolePermissions[0];
				if (role == null)
				{
					RedirectToNoAuthPage();
				}
			}
			else if (role == null)
			{
				RedirectToNoAuthPage();
			}

			HttpContext context = HttpContext.Current;

			// Get stuff in the session cookie.
			HybridDictionary authDict = new HybridDictionary(true);
			authDict.Add(CookieKeys.Name, string.Format("{0} {1}", person.FirstName, person.LastName));
			authDict.Add(CookieKeys.EmailAddress, person.EmailAddress);
			authDict.Add(CookieKeys.PID, person.PID);

			// At this point, the Provider class will have already encrypted the password, so we can
			// just stick it in the temp cookie for convenience.
			authDict.Add(CookieKeys.Password, person.Password);

			authDict.Add(CookieKeys.CompID, (role != null ? role.CompID : 0));
			authDict.Add(CookieKeys.Public, temp);
			authDict.Add(CookieKeys.Version, AppUtility.GetApplicationInt(COOKIE_VERSION));
			authDict.Add(CookieKeys.DNode, (role != null ? role.DeptID : 0));
			authDict.Add(CookieKeys.ProviderID, person.ProviderID);
			// A new GUID on every login makes each login's session dictionary distinct, even for
			// the same person.
			authDict.Add(CookieKeys.SessionID, Guid.NewGuid().ToString());
			authDict.Add(CookieKeys.LoginName, person.LoginName);

			// The provider gets the dictionary after the standard entries are in place and before
			// it is encrypted.
			provider.InitSessionCookie(authDict, person, credentials, security);

			CookieType type = (temp ? CookieType.Public : CookieType.Temp);
			// Encrypted with the session key. GetSession later decrypts this exact value.
			CookieUtility.SetDict(SessionCookieName, authDict, type, SessionHashKey);
		}

		/// <summary>
		/// Writes a permanent cookie without the session-only entries (DNode, Public, SessionID). A
		/// password is stored only for AutoLogin.
		/// </summary>
		public static void InitPermCookie(Person person, Credentials credentials, LoginSecurity security, AuthProviderBase provider)
		{
			HttpContext context = HttpContext.Current;
			HybridDictionary permDict = new HybridDictionary(true);

			permDict.Add(CookieKeys.Name, string.Format("{0} {1}", person.FirstName, person.LastName));
			permDict.Add(CookieKeys.EmailAddress, person.EmailAddress);
			permDict.Add(CookieKeys.CompID, person.CompID);
			permDict.Add(CookieKeys.Version, AppUtility.GetApplicationInt(COOKIE_VERSION));
			permDict.Add(CookieKeys.PID, person.PID);
			permDict.Add(CookieKeys.ProviderID, person.ProviderID);
			permDict.Add(CookieKeys.LoginName, person.LoginName);

			// At this time, the .Password property is always encrypted, but we can't be paranoid to
			// the point of telling our providers about it, so it gets checked here.
			if (security == LoginSecurity.AutoLogin)
			{
				// Example: credentials typed in clear text are encrypted with the password key,
				// while credentials already marked Encrypted are stored as they are.
				string toStore = (credentials.Encrypted ? credentials.Password : EncryptPassword(credentials.Password));
				permDict.Add(CookieKeys.Password, toStore);
			}

			provider.InitPermCookie(permDict, person, credentials, security);
			CookieUtility.SetDict(PermCookieName, permDict, CookieType.Perm, PermHashKey);
		}

		/// <summary>
		/// Tries to log in from the existing cookies, otherwise sends the request to the login UI.
		/// </summary>
		/// <param name="autoLogin">Whether the cookies should be used to log in automatically</param>
		public static void Redirect(bool autoLogin)
		{
			// Login flow: a present session cookie goes straight to the post-login redirect.
			// Otherwise a valid permanent cookie lets its provider authenticate and create a new
			// session cookie. Everything else falls through to the login UI page.
			HttpContext context = HttpContext.Current;

			/* Redirect to default.aspx don't do any other work. */
			if (autoLogin && CookieUtility.Exists(SessionCookieName))
			{
				RedirectFromLoginPage();
			}

			IDictionary dict;

			// Found permanent cookie?
			if (autoLogin)
			{
				dict = GetPermDict();
				if (dict != null)
				{
					try
					{
						// Validate principal
						int providerID = (int) dict[CookieKeys.ProviderID];
						// An unknown provider ID gives null. Like Authenticate returning null,
						// this falls through to the login UI with the permanent cookie kept. Only
						// an exception deletes it.
						AuthProviderBase provider = Providers[providerID];

						if (provider != null)
						{
							Person person = provider.Authenticate(dict, true);
							if (person != null)
							{
								// Valid principal
								InitSessionCookie(person, provider.CredentialsFromPerm(dict), LoginSecurity.AutoLogin, provider);
								RedirectFromLoginPage();
							}
						}
					}

					// Signin failed, delete the permanent cookie and send to UI for login
					catch
					{
						DeletePerm();
					}

				}
			}

			// Send to login UI to login
			string url = _loginUIPage;
			if (context.Request.QueryString.Count > 0)
				url += context.Request.Url.Query;

			UrlUtility.AppRedir(url);
		}

		/// <summary>
		/// Redirects to the originally requested URL, or default.aspx, if no URL was originally requested.
		/// </summary>
		public static void RedirectFromLoginPage()
		{
			RedirectFromLoginPage(null);
		}

		/// <summary>
		/// Redirects to the originally requested URL, or if none can be found, the specified target, or if no target is specified, default.aspx.
		/// </summary>
		/// <param name="targetUrl">URL to redirect to if the original requested URL can't be found</param>
		public static void RedirectFromLoginPage(string targetUrl)
		{
			// With no target, the default page is used, and the authTarget query value is
			// forwarded as its url parameter. Every path goes through testenv.aspx, which receives
			// the final target as targetURL.
			HttpContext context = HttpContext.Current;
			if (context != null)
			{
				if (string.IsNullOrEmpty(targetUrl))
				{
					targetUrl = UrlUtility.MakeRequestTop(DEFAULT_URL);

					// Redirect to the target URL passed in authTarget, if any was passed
					string rawUrl = context.Request.QueryString["authTarget"];
					if (rawUrl != null && rawUrl.Length > 0)
						targetUrl += "?url=" + HttpUtility.UrlEncode(rawUrl);
				}

				// The target is encoded again here. For example, authTarget "/a.aspx" becomes
				// default.aspx?url=%2fa.aspx, which is then passed as
				// targetURL=...default.aspx%3furl%3d%252fa.aspx.
				string testEnvUrl = "testenv.aspx?targetURL=" + HttpUtility.UrlEncode(targetUrl);
				UrlUtility.AppRedir(testEnvUrl);
			}
		}

		/// <summary>
		/// Redirects to the login page specified in configuration.  Passes no parameter.
		/// </summary>
		public static void RedirectToLoginPage()
		{
			RedirectToLoginPage(null);
		}

		/// <summary>
		/// Redirects to the login page specified in configuration.  Passes either the specified target or the current URL as the authTarget parameter.
		/// </summary>
		/// <param name="target">Explicit value for the authTarget property.</param>
		public static void RedirectToLoginPage(string target)
		{
			// A non-null target, including an empty string, is passed through verbatim. Only null
			// builds authTarget from the current request.
			string qsTo = target;
			if (qsTo == null)
			{
				HttpContext context = HttpContext.Current;
				if (context == null) throw new Exception("Invalid HttpContext");
				if (context.Request.QueryString.Count > 0)
				{
					// For the request /app/p.aspx?id=5, this gives
					// authTarget=%2fapp%2fp.aspx%3fid%3d5, because Url.Query includes the '?'.
					qsTo = "authTarget=" + HttpUtility.UrlEncode(context.Request.ServerVariables["URL"] + context.Request.Url.Query);
				}
				else
				{
					qsTo = "authTarget=" + HttpUtility.UrlEncode(context.Request.ServerVariables["URL"]);
				}
			}

			UrlUtility.AppRedirQS(AuthManager._loginPage, qsTo);
		}

		public static void RedirectToNoAuthPage()
		{
			UrlUtility.AppRedir(UrlUtility.MakeRequestTop(FILE_NOAUTH));
		}

		public static void ResendCookies()
		{
			HttpContext context = HttpContext.Current;
			if (context != null)
			{
				// Expects the current user's identity to be a CoreIdentity, as ValidateSession
				// sets it.
				CoreIdentity identity = context.User.Identity as CoreIdentity;
				Person person = identity.Session.Person;
				ResendCookies(person);
			}
		}

		public static void ResendCookies(Person person)
		{
			// Each cookie is rewritten only if it currently exists and is valid.
			ResendPermCookie(person);
			ResendSessionCookie(person);
		}

		/// <summary>
		/// Refreshes the permanent cookie from the person's current data. The password is
		/// overwritten only when one is already stored, so a cookie without a stored password still
		/// has none afterwards.
		/// </summary>
		public static void ResendPermCookie(Person person)
		{
			IDictionary permDict = GetPermDict();
			if (permDict != null)
			{
				permDict[CookieKeys.Name] = string.Format("{0} {1}", person.FirstName, person.LastName);
				permDict[CookieKeys.EmailAddress] = person.EmailAddress;
				permDict[CookieKeys.CompID] = person.CompID;
				permDict[CookieKeys.Version] = AppUtility.GetApplicationInt(COOKIE_VERSION);
				permDict[CookieKeys.PID] = person.PID;
				permDict[CookieKeys.ProviderID] = person.ProviderID;

				if (permDict.Contains(CookieKeys.Password))
				{
					permDict[CookieKeys.Password] = person.Password;
				}

				// Looked up by the person's provider ID, so the provider must be in Providers.
				AuthProviderBase provider = Providers[person.ProviderID];
				provider.ResendPermCookie(permDict, person);

				CookieUtility.SetDict(PermCookieName, permDict, CookieType.Perm, PermHashKey);
			}
		}

		public static void ResendSessionCookie(Person person)
		{
			// Keeps the session's existing Public flag so the cookie type does not change.
			// SessionID and LoginName keep their existing values. Without a company role, CompID
			// and DNode become 0; this method does not fall back to the first role permission as
			// InitSessionCookie does.
			UserSession session = GetSession();
			if (session != null)
			{
				IDictionary sessDict = session.Dictionary;

				bool temp = (bool) sessDict[CookieKeys.Public];
				PermissionSet role = person.GetCompanyRolePermissions();

				sessDict[CookieKeys.Name] = string.Format("{0} {1}", person.FirstName, person.LastName);
				sessDict[CookieKeys.EmailAddress] = person.EmailAddress;
				sessDict[CookieKeys.PID] = person.PID;

				sessDict[CookieKeys.Password] = person.Password;
				sessDict[CookieKeys.CompID] = (role != null ? role.CompID : 0);
				sessDict[CookieKeys.Version] = AppUtility.GetApplicationInt(COOKIE_VERSION);
				sessDict[CookieKeys.DNode] = (role != null ? role.DeptID : 0);
				sessDict[CookieKeys.ProviderID] = person.ProviderID;

				AuthProviderBase provider = Providers[person.ProviderID];
				provider.ResendSessionCookie(sessDict, person);

				// Write the cookie to the client's browser and the cache
				CookieType type = (temp ? CookieType.Public : CookieType.Temp);
				// Written with the same key and type rules as InitSessionCookie.
				CookieUtility.SetDict(SessionCookieName, sessDict, type, SessionHashKey);
			}
		}

		public static void ReUpCookies()
		{
			HttpContext context = HttpContext.Current;
			if (context != null)
			{
				// Re-sends the cookies the request carried, using the same type rules as when they
				// were created. This runs for every request ValidateSession accepts.
				HttpCookie cookie = context.Request.Cookies[PermCookieName];
				if (cookie != null)
				{
					CookieUtility.Set(cookie, CookieType.Perm);
				}

				cookie = context.Request.Cookies[SessionCookieName];
				if (cookie != null)
				{
					UserSession session = GetSession();
					// The is-bool test keeps a session without a Public entry from throwing. Such
					// a session gets Temp.
					bool temp = (session != null && session[CookieKeys.Public] is bool && (bool) session[CookieKeys.Public]);
					CookieUtility.Set(cookie, (temp ? CookieType.Public : CookieType.Temp));
				}
			}
		}

		/// <summary>
		/// Calls the underlying EntityManager object to set the new default provider, then reflects that setting on our local objects.
		/// </summary>
		/// <param name="providerID"></param>
		public static void SetDefaultProvider(int providerID)
		{
			// The stored default is changed first, then the in-memory flags. Exactly one provider
			// is flagged when the ID exists, and none otherwise.
			EntityManager.Instance.SetDefaultProvider(providerID);
			foreach (AuthProviderBase p in Providers.Values)
				p.IsDefault = (p.ProviderID == providerID);
		}

		/// <summary>
		/// Removes the stored password from the permanent cookie, clears the person cache and deletes the session.
		/// </summary>
		public static void SignOut()
		{
			// The permanent cookie survives without its password, so auto-login stops but the
			// stored person data remains. An invalid permanent cookie has already been deleted by
			// GetPermDict.
			IDictionary permDict = GetPermDict();

			if (permDict != null)
			{
				int PID = (int) permDict[CookieKeys.PID];

				// Remove the password from the permanent cookie.  This cookie should still be valid, but on next
				// login, they'll have to enter their password again.
				if (permDict.Contains(CookieKeys.Password))
				{
					permDict.Remove(CookieKeys.Password);
					CookieUtility.SetDict(PermCookieName, permDict, CookieType.Perm, PermHashKey);
				}

				// clear the person cache
				CacheUtility.ClearPersonCache(PID);
			}

			DeleteSession();
		}

		/// <summary>
		/// Validates the user session by examining its person and department role.  If it's invalid, redirects to the no-auth page.
		/// </summary>
		public static IPrincipal ValidateSession()
		{
			// Returns null only when there is no session. A session that fails the checks sends
			// the user to the no-auth page instead.
			CorePrincipal principal = null;
			UserSession session = GetSession();
			if (session != null)
			{
				bool valid = false;
				Person person = session.Person;
				if (person != null)
				{
					// Get current department and role privileges from URL.
					int dNode = Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_DEPTID, 0));
					if (dNode == 0)
						dNode = (int) session[CookieKeys.DNode];

					PermissionSet deptRole = person.GetDeptRolePermissions(dNode);
					if (deptRole != null)
					{
						lock (_sessionLock)
						{
							int compid = Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_COMPID, 0));
							// Company switch example: with ?compid=7 and session CompID 3, the
							// company role for 7 is fetched. If it exists, the session's DNode
							// becomes its DeptID and CompID becomes 7. If it does not exist,
							// deptRole becomes null and the session is rejected.
							if (compid != 0 && compid != (int) session[CookieKeys.CompID])
							{
								deptRole = person.GetCompanyRolePermissions(compid);
								if (deptRole != null)
								{
									session[CookieKeys.DNode] = deptRole.DeptID;
									session[CookieKeys.CompID] = compid;
								}
							}
						}

						valid = (deptRole != null);
					}
				}

				if (valid)
				{
					CoreIdentity identity = new CoreIdentity(session);
					principal = new CorePrincipal(identity);

					// Update the cookie, if required
					ReUpCookies();
				}
				else
				{
					RedirectToNoAuthPage();
				}
			}
			return principal;
		}
	}

	/// <summary>
	/// A strongly typed dictionary of AuthProviders keyed by ProviderID.
	/// </summary>
	public class AuthProviderCollection : DictionaryBase
	{
		#region Accessor Methods

		/// <summary>
		/// Access the AuthenticationProvider at a given provider ID.
		/// </summary>
		public AuthProviderBase this[int providerID]
		{
			// DictionaryBase stores entries in a Hashtable, so an unknown ID returns null rather
			// than throwing.
			get	{ return (AuthProviderBase) Dictionary[providerID]; }
			set	{ Dictionary[providerID] = value; }
		}

		/// <summary>
		/// Collection of keys (or ProviderIDs) in the dictionary
		/// </summary>
		public ICollection Keys
		{
			get { return Dictionary.Keys; }
		}

		/// <summary>
		/// Collection of values (or AuthProviders) in the dictionary.
		/// </summary>
		public ICollection Values
		{
			get { return Dictionary.Values; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Adds a provider to the dictionary
		/// </summary>
		public void Add(int providerID, AuthProviderBase provider)
		{
			// Adding an ID that is already present throws ArgumentException.
			Dictionary.Add(providerID, provider);
		}

		/// <summary>
		/// Determines if a provider is members of this collection
		/// </summary>
		public bool Contains(int providerID)
		{
			return Dictionary.Contains(providerID);
		}

		/// <summary>
		/// Removes a provider from the collection.
		/// </summary>
		public void Remove(int providerID)
		{
			Dictionary.Remove(providerID);
		}
		#endregion
	}

	/// <summary>
	/// Implements IAuthenticationProviderFactory in order to interact with the base tier.  Instantiates AuthProviderBase
	/// objects in order to plug-in application specific authentication logic to the base tier.
	/// </summary>
	internal class AuthProviderFactory : IAuthProviderFactory
	{
		/// <summary>
		/// Instantiates the class named by the configured type. It throws when the type name is not
		/// configured or the object is not an AuthProviderBase.
		/// </summary>
		public IAuthProviderEntity CreateAuthProvider(string providerType)
		{
			// Locate the provider type.
			AuthProviderType pType = AuthManager.ProviderTypes[providerType];
			if (pType == null)
				throw new Exception("Unknown provider type: " + providerType);

			// Auth provider type contains full class name as configured in web.config.  
			// Isolate the namespace-qualified classname along with any assemblies in which it lives.
			string[] entityTypeParts = pType.EntityType.Split(new char[] {','});
			string className = entityTypeParts[0];
			string assemblyName = (entityTypeParts.Length > 1 ? entityTypeParts[1] : null);

			// Create instance of the specified type.
			ObjectHandle handle = Activator.CreateInstance(assemblyName, className);
			object obj = handle.Unwrap();
			AuthProviderBase provider = obj as AuthProviderBase;

			// Insure that the object is auth provider base object.
			if (provider == null)
				throw new Exception(string.Format("Unknown or invalid authentication provider. Class: {0}, Assembly: {1}", className, assemblyName));

			// Remember what this provider IS.
			provider.ProviderType = providerType;
			return provider;
		}

		/// <summary>
		/// Create an appropriate collection for holding authentication provider entities.
		/// </summary>
		public IDictionary CreateAuthProviderCollection()
		{
			// Lets EntityManager fill the collection type that Initialize casts its result to.
			return new AuthProviderCollection();
		}
	}

	/// <summary>
	/// Contains the data about a particular authentication type as defined in the web.config file.  This type
	/// refers to object, such as forms, that actually carries out the authentication process.
	/// </summary>
	/// <remarks>
	/// There is typically a one to one relationship between a provider and a provider type.
	/// </remarks>
	public class AuthProviderType : IComparable
	{
		/// <summary>
		/// One per instance. Description and DisplayName hold resource keys, and the text comes
		/// from this resource set.
		/// </summary>
		private ResourceManager _resx = new ResourceManager("Obrotro.ObtaNo.Web.Properties.Web_Security", Assembly.GetExecutingAssembly());

		private string _createControl;
		private string _description;
		private string _entityType;
		private bool _isCreatable;
		private string _loginControl;
		private string _name;
		private string _displayName;
		private string _userControl;

		/// <summary>
		/// Path to a .ascx file, from the application's root, used to create new provider instances.
		/// </summary>
		public string CreateWizAscxFile
		{
			get	{ return _createControl; }
			set	{ _createControl = value; }
		}

		private string GetLocalizedString(string key)
		{
			// ResourceManager returns null for a key not in the resources.
			return _resx.GetString(key);
		}

		/// <summary>
		/// Description of the type.  Rendered on management pages.
		/// </summary>
		public string Description
		{
			get	{ return GetLocalizedString(_description); }
			set	{ _description = value; }
		}

		/// <summary>
		/// The namespace-qualified classname of the C# object that instantiates this type.
		/// </summary>
		public string EntityType
		{
			get	{ return _entityType; }
			set	{ _entityType = value; }
		}

		/// <summary>
		/// Whether new providers of this type can be created.
		/// </summary>
		public bool IsCreatable
		{
			get	{ return _isCreatable; }
			set	{ _isCreatable = value; }
		}

		/// <summary>
		/// Path to an .ascx file to render login controls.
		/// </summary>
		public string LoginAscxFile
		{
			get	{ return _loginControl; }
			set	{ _loginControl = value; }
		}

		/// <summary>
		/// Friendly name of the type.  Rendered on management pages.
		/// </summary>
		public string DisplayName
		{
			get	{ return GetLocalizedString(_displayName); }
			set	{ _displayName = value; }
		}

		/// <summary>
		/// Internal name of the type.  Rendered as a postback variable on the management page.
		/// </summary>
		public string Name
		{
			get	{ return _name; }
			set	{ _name = value; }
		}

		/// <summary>
		/// Path to an .ascx file to render management controls.
		/// </summary>
		public string UserWizAscxFile
		{
			get	{ return _userControl; }
			set	{ _userControl = value; }
		}

		/// <summary>
		/// Allows sorting of provider type entities by name.
		/// </summary>
		public virtual int CompareTo(Object obj)
		{
			// Null sorts before every type. A non-AuthProviderType argument fails the cast with
			// InvalidCastException.
			if (obj == null)
				return 1;

			AuthProviderType compObj = (AuthProviderType) obj;
			return _name.CompareTo(compObj._name);
		}

	}

	/// <summary>
	/// A strongly typed dictionary of AuthProviderTypes keyed by name.
	/// </summary>
	public class AuthProviderTypeCollection : DictionaryBase
	{
		/// <summary>
		/// Access a AuthProviderType at a given name.
		/// </summary>
		public AuthProviderType this[string name]
		{
			// Returns null for an unknown name. The Hashtable compares names case-sensitively.
			get	{ return (AuthProviderType) Dictionary[name]; }
			set	{ Dictionary[name] = value; }
		}
		/// <summary>
		/// Collection of keys in the collection (provider type names)
		/// </summary>
		public ICollection Keys
		{
			get { return Dictionary.Keys; }
		}

		/// <summary>
		/// Collection of values in the collection (provider types).
		/// </summary>
		public ICollection Values
		{
			get { return Dictionary.Values; }
		}
		public void Add(string name, AuthProviderType type)
		{
			Dictionary.Add(name, type);
		}
		/// <summary>
		/// Determines if a provider types is members of this collection.
		/// </summary>
		public bool Contains(string name)
		{
			return Dictionary.Contains(name);
		}

		/// <summary>
		/// Removes a provider type from the collection.
		/// </summary>
		public void Remove(string name)
		{
			Dictionary.Remove(name);
		}

	}

	/// <summary>
	/// Custom module for registration in the asp.net request pipeline, see system.web\httpModules section of the config file.
	/// </summary>
	public class CoreAuthModule: IHttpModule
	{
		const string PAGESIGNORE_KEY = "ignore";

		/// <summary>
		/// Compared against the lower-cased request path, so entries must be lower-case paths to
		/// match.
		/// </summary>
		IList _ignorePages;

		/// <summary>
		/// Perform dispose
		/// </summary>
		public void Dispose()
		{}

		/// <summary>
		/// Register validation delegate
		/// <remarks>
		/// Perform initialize operation
		/// </remarks>
		/// </summary>
		public void Init(HttpApplication application)
		{
			// The handler is attached before the init-error check. The check then aborts module
			// initialization by throwing the stored error text.
			application.AuthenticateRequest += new EventHandler(OnAuthenticateRequest);

			// Check for application init error
			if (application.Application.Get("InitError") != null)
		    {
				throw new SystemException(HttpContext.Current.Application.Get("InitError").ToString());
			}

			IDictionary settings = (IDictionary) WebConfigurationManager.GetSection("edgeSettings/authentication");
			// ASP.NET may create several application instances, each running Init. Only the first
			// call loads the configuration.
			AuthManager.Initialize(settings);

			ICloneable ignorePages = (ICloneable) settings[PAGESIGNORE_KEY];
			// Cloned so each module instance keeps its own list, separate from the configuration
			// object.
			if (ignorePages != null)
				_ignorePages = (IList) ignorePages.Clone();
		}

		/// <summary>
		/// Perform validation function and set current principal
		/// </summary>
		private void OnAuthenticateRequest(object sender, EventArgs e)
		{
			if (NeedAuthentication())
			{
				// Requests are sent to the login page while the database configuration is not
				// initialized, as they are when no principal can be built.
				if (!Obrotro.ObtaNo.Configuration.DBConfig.IsInitialized())
					AuthManager.RedirectToLoginPage();

				IPrincipal principal = AuthManager.ValidateSession();
				if (principal == null)
					AuthManager.RedirectToLoginPage();

				((HttpApplication) sender).Context.User = principal;
			}
		}

		/// <summary>
		/// Check to see if we need to authentication
		/// <remarks>
		/// In the ignorePages we will skip the authentication.
		/// </remarks>
		/// </summary>
		private bool NeedAuthentication()
		{
			// An exact, whole-path match. Without an ignore list, every request is authenticated.
			// For example, "/App/Login.aspx" matches an entry "/app/login.aspx".
			return _ignorePages == null || !_ignorePages.Contains(HttpContext.Current.Request.Path.ToLower());
		}
	}

	/// <summary>
	/// A security identity class which is using the core auth manager.
	/// </summary>
	public class CoreIdentity : IIdentity
	{
		UserSession _session;

		/// <summary>
		/// Private, so an identity always has a session. The public constructor rejects null.
		/// </summary>
		private CoreIdentity()
		{ }

		/// <summary>
		/// Creates an identity based on a UserSession object.
		/// </summary>
		public CoreIdentity(UserSession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			_session = session;
		}

		/// <summary>
		/// The name of the authentication provider the session was created with
		/// </summary>
		public string AuthenticationType
		{
			get
			{
				// Reports the Name of the provider recorded in the session, through
				// AuthManager.Providers.
				int providerID = (int) Session[CookieKeys.ProviderID];
				AuthProviderBase provider = AuthManager.Providers[providerID];
				return provider.Name;
			}
		}

		/// <summary>
		/// Retrieves the logged-in user's friendly name, as a combination of first and last names.
		/// </summary>
		public string DisplayName
		{
			get 
			{
				// A missing name gives an empty string rather than null.
				if (Session[CookieKeys.Name] == null)
				{
					return string.Empty;
				}
				else
				{
					return (string) Session[CookieKeys.Name];
				}
			}
		}

		/// <summary>
		/// True once the identity has been authenticated.  That's always the case, of course.
		/// </summary>
		public bool IsAuthenticated
		{
			// Constant, because identities are created only by ValidateSession for accepted
			// sessions.
			get	{ return true; }
		}

		/// <summary>
		/// The currently logged in username
		/// </summary>
		public string Name
		{
			get	{ return (string) Session[CookieKeys.LoginName]; }
		}

		/// <summary>
		/// Returns the UserSession object associated with this identity.
		/// </summary>
		public UserSession Session
		{
			get	{ return _session; }
		}
	}

	/// <summary>
	/// Extends the generic IPrincipal class with role privileges and person privileges, held in its CoreIdentity object, which holds a UserSession object.
	/// </summary>
	public class CorePrincipal :IPrincipal
	{
		private CoreIdentity _identity;

		/// <summary>
		/// Creates a new instance of a CorePrincipal.
		/// </summary>
		/// <param name="identity">Holds user object and role expressions.</param>
		public CorePrincipal(CoreIdentity identity)
		{
			_identity = identity;
		}

		/// <summary>
		/// Returns the identity object that holds the UserSession object.
		/// </summary>
		public IIdentity Identity
		{
			get	{ return _identity;	}
		}

		/// <summary>
		/// See if the principal has the required permissions
		/// </summary>
		/// <param name="rolePerms">Role privilege Boolean expression</param>
		/// <param name="personPerms">Person privlege Boolean expression</param>
		public bool HasPerms(string rolePerms, string personPerms)
		{
			// The role check runs first, and && skips the person check when it fails.
			return HasRolePerms(rolePerms) && HasPersonPerms(personPerms);
		}
	
		/// <summary>
		/// See if the current principal has the required person privileges
		/// </summary>
		/// <param name="requiredPerms">Boolean expression in terms of person privileges</param>
		/// <returns>True if the person's privileges satisfy the expression.</returns>
		public bool HasPersonPerms(string requiredPerms)
		{
			// A null or empty requirement always passes.
			if (requiredPerms == null || requiredPerms.Length == 0)
				return true;

			PermissionEvaluator eval = new PermissionEvaluator();

			UserSession session = ((CoreIdentity) Identity).Session;
			Person person = session.Person;
			// The person's privileges are split on '|' by PermissionEvaluator.
			return eval.Evaluate(requiredPerms, person.Permissions, PermissionType.Person);
		}

		/// <summary>
		/// See if the current principal has the required role-specific privileges
		/// </summary>
		/// <param name="requiredPerms">Boolean expression in terms of role privileges</param>
		public bool HasRolePerms(string requiredPerms)
		{
			// evaluate permissions expression in terms of person role
			if (requiredPerms == null || requiredPerms.Length == 0)
				return true;

			PermissionEvaluator eval = new PermissionEvaluator();

			UserSession session = ((CoreIdentity) Identity).Session;
			// Uses the same department choice as ValidateSession: the query string first, then the
			// session's DNode.
			int dNode = Convert.ToInt32(UrlUtility.GetQSValue(FilterBar.k_QS_DEPTID, 0));
			if (dNode == 0)
				dNode = (int) session[CookieKeys.DNode];

			PermissionSet deptRole = session.Person.GetDeptRolePermissions(dNode);

			// use an empty permission string if there is no current role
			string assigned = (deptRole != null ? deptRole.Permissions : string.Empty);
			return eval.Evaluate(requiredPerms, assigned, PermissionType.Role);
		}

		/// <summary>
		/// Satisfies the IPrincipal interface, but blows up.  See method.
		/// </summary>
		public bool IsInRole(string role)
		{
			// Always throws; permission checks go through HasPerms.
			throw new Exception("Don't call this method.  Call HasPermissions instead.");
		}

	}

	/// <summary>
	/// The Credentials class encapsulates all the data needed for an application instance to login. Used only in logging in.
	/// </summary>
	public class Credentials
	{
		private string _loginID;
		private string _password;
		/// <summary>
		/// Tells InitPermCookie whether Password is already encrypted or must be encrypted before
		/// storage. It is false unless set.
		/// </summary>
		private bool _encrypted;

		/// <summary>
		/// Initializes a new instance of the <see cref="Credentials"/> class.
		/// </summary>
		public Credentials()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Credentials"/> class.
		/// </summary>
		/// <param name="loginID">The login ID.</param>
		/// <param name="password">The password.</param>
		public Credentials(string loginID, string password)
		{
			_loginID = loginID;
			_password = password;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Credentials"/> class.
		/// </summary>
		/// <param name="loginID">The login ID.</param>
		/// <param name="password">The password.</param>
		/// <param name="encrypted">if set to <c>true</c> [encrypted].</param>
		public Credentials(string loginID, string password, bool encrypted)
		{
			_loginID = loginID;
			_password = password;
			_encrypted = encrypted;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [encrypted].
		/// </summary>
		/// <value><c>true</c> if [encrypted]; otherwise, <c>false</c>.</value>
		public bool Encrypted
		{
			get { return _encrypted; }
			set { _encrypted = value; }
		}

		/// <summary>
		/// Gets or sets the login ID.
		/// </summary>
		/// <value>The login ID.</value>
		public string LoginID
		{
			get { return _loginID; }
			set { _loginID = value; }
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
	}

	/// <summary>
	/// The PermissionEvaluator class examines permissions expressions in terms of
	/// role and pariticipant privileges.
	/// </summary>
	public class PermissionEvaluator
	{
		private PermissionType _permType;
		/// <summary>
		/// Set by the public Evaluate on each call and read by the recursive helpers. An instance
		/// must therefore not evaluate two expressions at once.
		/// </summary>
		private string[] _assigned;

		/// <summary>
		/// Default constructor
		/// </summary>
		public PermissionEvaluator()
		{}

		/// <summary>
		/// Evalautes a permissions expression against a set of assigned permissions
		/// </summary>
		/// <param name="expression">A permissions expression consisting of
		/// privilege literals separated by + or | operators</param>
		/// <param name="assigned">Assigned permissions, delimted by a pipe '|'  character.</param>
		/// <returns></returns>
		public bool Evaluate(string expression, string assigned, PermissionType permType)
		{
			// Example: "Edit|View" becomes ["Edit", "View"].
			return Evaluate(expression, assigned.Split(new char[] {'|'}), permType);
		}

		/// <summary>
		/// Evalautes a permissions expression against a set of assigned permissions
		/// </summary>
		/// <param name="expression">A permissions expression consisting of
		/// privilege literals separated by + or | operators</param>
		/// <param name="assigned">Assigned permissions.</param>
		/// <returns></returns>
		public bool Evaluate(string expression, string[] assigned, PermissionType permType)
		{
			// An empty expression always passes before any parsing.
			if (expression == null || expression.Length == 0)
				return true;

			_permType = permType;
			_assigned = assigned;
			PermissionParser parser = new PermissionParser();
			Expression expr = parser.Parse(expression);

			return Evaluate(expr);
		}

		/// <summary>
		/// Evaluates the suppplied permissions expression; calls the type-specific evaluation method
		/// </summary>
		private bool Evaluate(Expression expr)
		{
			switch (expr.Type)
			{
				case ExpressionType.Boolean:
					return EvaluateBooleanExpr((BooleanExpression) expr);
				case ExpressionType.Literal:
					return EvaluateLiteralExpr((Literal) expr);
			}	
			throw new Exception("Invalid permission expression type: " + expr.Type.ToString());
		}

		/// <summary>
		/// Evauluate compound Boolean permission expressions
		/// </summary>
		private bool EvaluateBooleanExpr(BooleanExpression expr)
		{
			// Both sides are always evaluated before combining. For Or(Literal "A", Literal "B")
			// with assigned ["b"], this gives false and true, so the result is true.
			bool result1 = Evaluate(expr.Lhs);
			bool result2 = Evaluate(expr.Rhs);

			switch (expr.Op)
			{
				case BooleanOperator.Or:
					return (result1 || result2);
				case BooleanOperator.And:
					return (result1 && result2);
			}

			throw new Exception("Invalid Boolean Operator: " + expr.Op.ToString());
		}

		/// <summary>
		/// Evaluate a literal permission expression
		/// </summary>
		/// <param name="expr"></param>
		/// <returns></returns>
		private bool EvaluateLiteralExpr(Literal expr)
		{
			// Compare the literal to all privs that have been assigned
			foreach (string priv in _assigned)
			{
				// Case-insensitive invariant comparison without trimming, so "view" matches
				// "VIEW", but " View" does not match "View".
				if (string.Compare(priv, expr.Text, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
				{
					return true;
				}
			}
			return false;
		}

	}

	#endregion
}
