/*
 * Auth points for a gateway service. AuthPointAG stores one service URL, reachable only through
 * the explicit IAuthPointAG.AuthServiceURL, and AuthPointAG45 adds a password-prompt flag. Both
 * join AuthPoint's double dispatch, so each kind compares by its own fields.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AuthPointAG: AuthPoint, IAuthPointAG
	{
		/// <summary>
		/// Starts as an empty string rather than null, unlike the ADFS URLs.
		/// </summary>
		private string	m_AGServiceURL = "";

		// Factory.
        public AuthPointAG()
        {}
		public AuthPointAG(string AGServiceURL)
		{   m_AGServiceURL = AGServiceURL;
		} 

		// Comparison.
        public override bool EqualsAuthPoint(AuthPoint point)
        {   return point.EqualsAg(this);
		}
		public override bool EqualsAg(AuthPointAG point)
        {	return (this.m_AGServiceURL == point.m_AGServiceURL);
		}

		// Access - IAuthPointAG.
		string IAuthPointAG.AuthServiceURL 
		{	get{ return m_AGServiceURL;} 
			set{ m_AGServiceURL = value;}
		}
	}

	public class AuthPointAG45 : AuthPointAG, IAuthPointAG45
	{
		public AuthPointAG45()
		{
		}
		public AuthPointAG45(string AGServiceURL) : base(AGServiceURL)
		{
			m_passwordPrompt = defaultPasswordPrompt;
		}
		public AuthPointAG45(string AGServiceURL, bool passwordPrompt) : base(AGServiceURL)
		{
			m_passwordPrompt = passwordPrompt;
		}

		#region Overrides for AuthPoint

		public override bool EqualsAuthPoint(AuthPoint point)
		{
			return point.EqualsAg45(this);
		}
		public override bool EqualsAg45(AuthPointAG45 point)
		{
			// Checks the prompt flag first, then reuses AuthPointAG's URL comparison on the same
			// argument; both must match.
			return (this.PromptPassword == point.PromptPassword && base.EqualsAg(point));
		}
		#endregion
		#region Implementation of IAuthPointAG45

		internal const bool defaultPasswordPrompt = false;
		private bool m_passwordPrompt = defaultPasswordPrompt;

		public bool PromptPassword
		{
			get
			{
				return m_passwordPrompt;
			}
			set
			{
				m_passwordPrompt = value;
			}
		}
		#endregion
	}
}
