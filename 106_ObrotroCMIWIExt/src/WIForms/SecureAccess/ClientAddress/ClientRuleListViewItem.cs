/*
 * Represents one client routing rule, or the policy's default route, as a list row with three
 * columns: address, mask and access method. Each constructor works out the access method from a
 * route object by checking which interface it implements. Each setter that changes the address,
 * mask or method rebuilds the columns, so the row always matches its fields. The default row shows
 * a localized label instead of an address and leaves the mask blank.
 */
using System.Net;
using System.Windows.Forms;

using Obrotro.WI.Configuration.Routing;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress
{
	public class ClientRuleListViewItem : ListViewItem
	{
		public ClientRuleListViewItem()
		{
			CreateSubItems();
		}

		public ClientRuleListViewItem(IConnectionRoute defaultRoute)
		{
			// The method must be set and the default flag raised before CreateSubItems runs,
			// because CreateSubItems reads both to choose the label text.
			SetAcccesMethod(defaultRoute);
			m_IsDefault = true;
			CreateSubItems();
		}

		public ClientRuleListViewItem(IConnectionRoutingRule rule)
		{
			if(rule.Condition != null)
			{
				IAddressMaskCondition condition = rule.Condition;

				m_Address = condition.Subnet;
				m_Mask = condition.Mask;

				IConnectionRoute route = rule.Result;
				SetAcccesMethod(route);
				CreateSubItems();
			}
		}

		/// <summary>
		/// Maps a route to an access method. A simple route gives Direct or Alternate according to
		/// its UseAlternateAddress flag, and a translation map gives Translated. A gateway route
		/// gives the SG form of whatever its inner route is. Any other route type leaves m_Method
		/// unchanged, which is Direct by default.
		/// </summary>
		void SetAcccesMethod(IConnectionRoute route)
		{
			if(route is ISimpleConnectionRoute)
			{
				m_Method = 
					((ISimpleConnectionRoute)route).UseAlternateAddress ?
					AccessMethod.Alternate :
					AccessMethod.Direct;
			}
			else if(route is IAddressTranslationMap)
			{
				m_Method = AccessMethod.Translated;
			}
			else if(route is ISGConnectionRoute)
			{
				IConnectionRoute internalRoute = ((ISGConnectionRoute)route).InternalRoute;

				if(internalRoute is ISimpleConnectionRoute)
				{
					m_Method = 
						((ISimpleConnectionRoute)internalRoute).UseAlternateAddress ?
						AccessMethod.SGAlternate :
						AccessMethod.SGDirect;
				}
				else if(internalRoute is IAddressTranslationMap)
				{
					m_Method = AccessMethod.SGTranslated;
				}
			}
		}

		IPAddress m_Address;
		IPAddress m_Mask;
		bool m_IsDefault = false;
		AccessMethod m_Method = AccessMethod.Direct;

		public bool IsDefault
		{
			get {return m_IsDefault;}
			set {m_IsDefault = value;}
		}

		public AccessMethod Method
		{
			get {return m_Method;}
			set 
			{
				m_Method = value;
				CreateSubItems();
			}
		}

		public IPAddress Mask
		{
			get {return m_Mask;}	
			set 
			{
				m_Mask = value;
				CreateSubItems();
			}
		}

		public IPAddress Address
		{
			get	{return m_Address;}	
			set 
			{
				m_Address = value;
				CreateSubItems();
			}
		}

		void CreateSubItems()
		{
			// Clearing first lets repeated calls from the setters replace the columns instead of
			// adding more.
			SubItems.Clear();

			string mask, access;
			if(m_IsDefault)
			{
				mask = "";
				access = Localizer.Load("WIForms_", "$SecureAccess_DefaultClientRule");
			}
			else
			{
				// A null address or mask shows as empty text, so a blank row from the
				// parameterless constructor still renders.
				mask = m_Mask == null ? "" : m_Mask.ToString();
				access = m_Address == null ? "" : m_Address.ToString();
			}

			Text = access;
			SubItems.Add(mask);
			SubItems.Add(m_Method.ToString());
		}
	}
}
