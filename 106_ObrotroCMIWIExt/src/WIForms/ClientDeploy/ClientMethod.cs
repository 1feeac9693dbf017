/*
 * Holds one client deployment method's enabled and default flags, copied from an IClient, and
 * turns its localization key into display text.
 */
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy
{
	/// <summary>
	/// Summary description for ClientMethod.
	/// </summary>
	public class ClientMethod
	{
		private bool	m_Enabled;
		private bool	m_IsDefault;
		private string	m_LocKey = "";

		internal ClientMethod( string locKey )
		{
			m_LocKey = locKey;
		}

		internal bool Enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		internal bool IsDefault {
			get { return m_IsDefault; }
			set { m_IsDefault = value; }
		}

		internal void PopulateFromData( Obrotro.WI.Configuration.Client.IClient method )
		{
			Enabled = method.Enabled;
			IsDefault = method.Default;
		}

		/// <summary>
		/// Loads the text for m_LocKey under the "ClientDeploy_" prefix and, when IsDefault is set,
		/// appends a space and the localized default marker.
		/// </summary>
		public override string ToString()
		{
			string temp = Localizer.Load("ClientDeploy_", m_LocKey);
			if( IsDefault )
				temp = temp + " " + Localizer.Load("ClientDeploy_", "$Default");
			return temp;
		}
	}
}
