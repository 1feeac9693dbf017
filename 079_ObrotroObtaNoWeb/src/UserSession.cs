/*
 * Wraps the per-user dictionary held by a CoreIdentity and reads the current user's company and
 * person from CacheUtility using integer IDs stored under CookieKeys. It also owns a
 * SessionQSValues bag that holds a reference back to this session, and a flag, on by default, that
 * UrlUtility.GetQSValue checks before falling back to that bag.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Obrotro.ObtaNo.BusinessLogic;
using Obrotro.ObtaNo.Web.Security;
using System.Security.Principal;

using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Web
{
	public class UserSession
	{
		private IDictionary _dict = null;
		private SessionQSValues _qsValues;
		private bool _monitorQSValues = true;

        public UserSession( IDictionary dict )
		{
			_dict     = dict;
			_qsValues = new SessionQSValues(this);
		}

        /// <summary>
        /// Returns the currently logged in user's company
        /// </summary>
        public Company Company
        {
            get
            {
                // The cast throws if no company ID is stored in the dictionary.
                return CacheUtility.GetCompanyCache( (int)_dict[CookieKeys.CompID] );
            }
        }

        /// <summary>
        /// Returns the UserSession associated with the current HttpContext
        /// </summary>
        /// <exception cref="System.ApplicationException">Thrown if no HttpContext is present</exception>
        public static UserSession Current
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                if ( ctx == null )
                    throw new ApplicationException( "Method can only be called when there is a valid HttpContext" );

                // Assumes an authenticated CoreIdentity; the cast fails for any other identity
                // type.
                return ((CoreIdentity)ctx.User.Identity).Session;
            }
        }

		public IDictionary Dictionary
		{
			get
			{
				return _dict;
			}
		}

		public bool MonitorQSValues
		{
			get
			{
				return _monitorQSValues;
			}
			set
			{
				_monitorQSValues = value;
			}
		}

        /// <summary>
        /// Returns the currently logged in user's account
        /// </summary>
        public Person Person
        {
            get
            {
                // As with Company, a missing person ID makes the cast throw.
                return CacheUtility.GetPersonCache( (int)_dict[CookieKeys.PID] );
            }
        }

		public SessionQSValues QSValues
		{
			get
			{
				return _qsValues;
			}
		}

		/// <summary>
		/// Reads and writes go straight to the wrapped dictionary.
		/// </summary>
		public object this[ object key ]
		{
			get
			{
				return _dict[key];
			}
			set
			{
				_dict[key] = value;
			}
		}
	}
}
