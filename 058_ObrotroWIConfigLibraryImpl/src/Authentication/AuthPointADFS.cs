/*
 * ADFS auth point holding return, service and cookie-path URLs, plus a global log-off flag that
 * defaults to true. The three URLs are reachable only through the explicit IAuthPointADFS
 * implementation, so callers need an interface reference; GlobalLogOff is public. Two ADFS points
 * compare equal when all four fields match, with strings compared by value.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AuthPointADFS: AuthPoint, IAuthPointADFS
	{
		internal const bool defaultGlobalLogOff = true;
		private string	m_returnURL;
		private string	m_serviceURL;
		private	string	m_cookiePath;
		private bool	m_globalLogOff = defaultGlobalLogOff;

		// Factory.
		public AuthPointADFS()
		{}
		public AuthPointADFS(bool globalLogOff)
		{   m_globalLogOff = globalLogOff;
		}
		/// <summary>
		/// Leaves m_globalLogOff at its true default.
		/// </summary>
		public AuthPointADFS(string returnURL, string serviceURL, string cookiePath)
		{	m_returnURL = returnURL; 
			m_serviceURL =  serviceURL; 
			m_cookiePath = cookiePath;
		}

		// Comparison.
        public override bool EqualsAuthPoint(AuthPoint point)
        {   return point.EqualsAdfs(this);
        }
		public override bool EqualsAdfs(AuthPointADFS point)
        {   return (
						(this.m_globalLogOff == point.m_globalLogOff) &&
						(this.m_returnURL == point.m_returnURL) &&
						(this.m_serviceURL == point.m_serviceURL) &&
						(this.m_cookiePath == point.m_cookiePath)
					);
		}

		// Access - IAuthPointADFS.
		string IAuthPointADFS.ServiceURL 
		{	get{ return m_serviceURL;} 
			set{ m_serviceURL = value;}
		}
        string IAuthPointADFS.ReturnURL
        {	get{ return m_returnURL;} 
	        set{ m_returnURL = value;}
        }
        string IAuthPointADFS.CookiePath
		{	get{ return m_cookiePath;} 
			set{ m_cookiePath = value;}
		}
		// Access.
		public bool GlobalLogOff
		{	get{ return m_globalLogOff;}
			set{ m_globalLogOff = value;}
		}
	}
}
