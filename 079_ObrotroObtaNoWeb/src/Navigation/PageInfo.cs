using System;
using System.Collections.Specialized;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Web.ReportingServices;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web.Navigation
{
	/// <summary>
	/// Represents a page in a tabstrip.
	/// </summary>
	public class PageInfo : ICloneable
	{
		#region Private fields

		/// <summary>
		/// Path and Query are not set by any constructor; they are derived from Url on first read
		/// and then kept.
		/// </summary>
		private string _enabledConfigName;
		private Features _requiredFeatures;
		private string _id;
		private string _path;
		private string _personPerms;
		private string _query;
		private string _rolePerms;
		private string _url;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PageInfo"/> class.
		/// </summary>
		public PageInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PageInfo"/> class.
		/// </summary>
		/// <param name="id">The id.</param>
		public PageInfo(string id)
			: this(id, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PageInfo"/> class.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="url">The URL.</param>
		public PageInfo(string id, string url)
			: this(id, url, null, null, null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PageInfo"/> class.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="url">The URL.</param>
		/// <param name="enabledConfigName">Name of the enabled config.</param>
		/// <param name="requiredFeatures">The required features.</param>
		/// <param name="rolePerms">The role perms.</param>
		/// <param name="personPerms">The person perms.</param>
		public PageInfo(string id, string url, string enabledConfigName, string requiredFeatures, string rolePerms, string personPerms)
		{
			this._id = id;
			this._url = url;
			this._enabledConfigName = enabledConfigName;
			// Parsed once here, so a bad feature name in the XML fails while the tabstrip is being
			// built, not when a page is checked.
			this._requiredFeatures = ParseRequiredFeatures(requiredFeatures);
			this._rolePerms = rolePerms;
			this._personPerms = personPerms;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the name of the enabled config attribute.
		/// </summary>
		/// <value>The name of the enabled config.</value>
		public string EnabledConfigName
		{
			get { return this._enabledConfigName; }
			set { this._enabledConfigName = value; }
		}

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		/// <value>The id.</value>
		public string ID
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is valid for the current user.
		/// </summary>
		/// <value><c>true</c> if this instance is valid for the current user; otherwise, <c>false</c>.</value>
		public bool IsValidForUser
		{
			// All three checks must pass. The feature and setting checks run before the permission
			// check, which reads the current principal.
			get
			{
				return CheckEnabledConfigName() && CheckRequiredFeatures() && CheckPermissions();
			}
		}

		/// <summary>
		/// Gets the path.
		/// </summary>
		/// <value>The path.</value>
		public string Path
		{
			get
			{
				// Example: Url "ops/alerts.aspx?view=1" gives Path "ops/alerts.aspx".
				if (this._path == null)
				{
					// Throws if Url is null. MatchesUrl checks Url for emptiness before reading
					// Path.
					int index = Url.IndexOf('?');
					this._path = index >= 0 ? Url.Substring(0, index) : Url;
				}
				return this._path;
			}
		}

		/// <summary>
		/// Gets or sets the person perms.
		/// </summary>
		/// <value>The person perms.</value>
		public string PersonPerms
		{
			get { return this._personPerms; }
			set { this._personPerms = value; }
		}

		/// <summary>
		/// Gets the query.
		/// </summary>
		/// <value>The query.</value>
		public string Query
		{
			get
			{
				// Keeps the leading '?'. Example: "ops/alerts.aspx?view=1" gives "?view=1". A Url
				// with no '?' gives an empty string.
				if (this._query == null)
				{
					int index = Url.IndexOf('?');
					this._query = index >= 0 ? Url.Substring(index) : string.Empty;
				}
				return this._query;
			}
		}

		/// <summary>
		/// Gets or sets the required features.
		/// </summary>
		/// <value>The required features.</value>
		public Features RequiredFeatures
		{
			get { return this._requiredFeatures; }
			set { this._requiredFeatures = value; }
		}

		/// <summary>
		/// Gets or sets the role perms.
		/// </summary>
		/// <value>The role perms.</value>
		public string RolePerms
		{
			get { return this._rolePerms; }
			set { this._rolePerms = value; }
		}

		/// <summary>
		/// Gets or sets the URL.
		/// </summary>
		/// <value>The URL.</value>
		public string Url
		{
			get { return this._url; }
			set { this._url = value; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns <c>true</c> if the enabled config name is null or the appvar with the same name is true.
		/// </summary>
		/// <returns></returns>
		public bool CheckEnabledConfigName()
		{
			if (string.IsNullOrEmpty(EnabledConfigName))
			{
				return true;
			}

			// A setting that is not defined hides the entry. A value that Convert.ToBoolean cannot
			// read throws instead of returning false.
			object value = AppUtility.GetApplicationVar(EnabledConfigName);
			if (value == null)
			{
				return false;
			}

			return Convert.ToBoolean(value);
		}

		/// <summary>
		/// Returns <c>true</c> if the user has permission to access the associated page.
		/// </summary>
		/// <returns></returns>
		public bool CheckPermissions()
		{
			// The cast throws unless the request user is a CorePrincipal.
			CorePrincipal principal = (CorePrincipal) System.Web.HttpContext.Current.User;
			return principal.HasPerms(this._rolePerms, this._personPerms);
		}

		/// <summary>
		/// Returns <c>true</c> if the required features are supported by the current DBConfig.
		/// </summary>
		/// <returns></returns>
		public bool CheckRequiredFeatures()
		{
			// Zero means the page has no feature requirement.
			if (RequiredFeatures == 0)
			{
				return true;
			}

			// Passes if any one of the listed features is licensed, not all of them. Example:
			// "A|B" passes when only B is current.
			return ((RequiredFeatures & DBConfig.CurrentFeatures) != 0);
		}

		/// <summary>
		/// Returns a new copy of this instance.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// Path and Query stay null on the copy and are rebuilt from Url on first use.
			PageInfo clone = new PageInfo();

			clone._enabledConfigName = this._enabledConfigName;
			clone._id = this._id;
			clone._personPerms = this._personPerms;
			clone._requiredFeatures = this._requiredFeatures;
			clone._rolePerms = this._rolePerms;
			clone._url = this._url;

			return clone;
		}

		/// <summary>
		/// Determines whether the <see cref="PageInfo.Url"/> property of this instance matches the specified <paramref name="url"/>.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns>
		/// 	<c>true</c> if this instance matches the specified <paramref name="url"/>; otherwise, <c>false</c>.
		/// </returns>
		public bool MatchesUrl(Uri url)
		{
			// This is a substring test, so Path "alerts.aspx" also matches "/web/ops/alerts.aspx".
			// Put more specific pages first in a collection.
			if (string.IsNullOrEmpty(Url) || !url.AbsolutePath.Contains(Path))
			{
				return false;
			}

			// A page Url without a query matches any query on the request.
			if (Query.Length == 0)
			{
				return true;
			}

			if (url.Query.Length == 0)
			{
				return false;
			}

			// parse query strings
			NameValueCollection qs1 = ParseQueryString(Query.Substring(1));
			NameValueCollection qs2;
			try
			{
				qs2 = ParseQueryString(url.Query.Substring(1));
			}
			catch (ArgumentException)
			{
				return false;
			}

			// make sure this instances query string matches the specified url's query string
			foreach (string key in qs1.AllKeys)
			{
				string value1 = qs1[key];
				string value2 = qs2[key];

				// workaround for report paths
				if (String.Compare(key, "report", true) == 0)
				{
					value1 = RPPath.Resolve(value1);
					value2 = RPPath.Resolve(value2);
				}

				// The comparison is case-sensitive. A key that is missing or empty on the request
				// fails the match.
				if (string.IsNullOrEmpty(value2) || string.Compare(value2, value1) != 0)
				{
					return false;
				}
			}

			return true;
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Parses a query string.
		/// </summary>
		/// <param name="queryString">The query string.</param>
		/// <returns></returns>
		protected NameValueCollection ParseQueryString(string queryString)
		{
			NameValueCollection items = new NameValueCollection();

			if (!string.IsNullOrEmpty(queryString))
			{
				string[] queryParams = queryString.Split('&');
				foreach (string queryParam in queryParams)
				{
					string[] queryParamParts = queryParam.Split('=');
					// An item without '=', or with more than one '=', throws. Example: "a" and
					// "a=b=c" both throw, while "a=" is accepted.
					if (queryParamParts.Length != 2)
					{
						throw new ArgumentException(string.Format("Invalid query string item: {0}", queryParam), "queryString");
					}

					// Only the value is URL-decoded. Keys are compared exactly as written.
					items.Add(queryParamParts[0], System.Web.HttpUtility.UrlDecode(queryParamParts[1]));
				}
			}

			return items;
		}

		/// <summary>
		/// Parses the required features.
		/// </summary>
		/// <param name="requiredFeatures">The required features.</param>
		/// <returns></returns>
		protected Features ParseRequiredFeatures(string requiredFeatures)
		{
			Features parsed = (Features)0;
			if (!string.IsNullOrEmpty(requiredFeatures))
			{
				// Names are split on '|' and trimmed. Enum.Parse is case-sensitive, and an unknown
				// name or an empty segment such as "A||B" throws.
				string[] features = requiredFeatures.Split('|');
				foreach (string f in features)
				{
					Features feature = (Features)Enum.Parse(typeof(Features), f.Trim());
					parsed |= feature;
				}
			}

			return parsed;
		}

		#endregion
	}
}
