/*
 * NDS explicit logon holding a tree name, context and context-server lists, and a load-balance
 * flag that starts true. Enabling it also disables the parent's explicit UDP method; disabling it
 * leaves UDP as it is. UpdateFromClients derives the enabled state from client configurations and
 * reports whether it changed.
 */
using System.Collections;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class ExplicitNDSAuth: ExplicitAuth, IExplicitNDSAuth
	{
		#region Constants
		internal const bool defaultContextServerLoadBalance = true;
		#endregion

		#region private members
		private string treeName = null;
		private ArrayList contextList = null;
		private ArrayList contextServerList = null;
		private bool contextServerLoadBalance = defaultContextServerLoadBalance;
		#endregion

		#region constructor
		public ExplicitNDSAuth(AuthenticationConfiguration parent)
			: base(parent)
		{
			treeName = null;
			contextList = new ArrayList();
			contextServerList = new ArrayList();
			contextServerLoadBalance = true;
		}
		#endregion

		#region Base Class Implementation
		protected override bool EnabledImpl
		{
			get
			{
				return base.EnabledImpl;
			}
			set
			{
				base.EnabledImpl = value;
				if(value)
				{
					// ExplicitUDP is virtual, so under AuthenticationConfiguration45 and later
					// this turns off explicitUDP45 rather than the base instance.
					Parent.ExplicitUDP.Enabled = false;
				}
			}
		}
		#endregion

		#region Implementation of IExplicitNDSAuth
		public string TreeName
		{
			get
			{
				return treeName;
			}
			set
			{
				treeName = value;
			}
		}

		public IEnumerable ContextList
		{
			get
			{
				return contextList;
			}
			set
			{
				// Copies the items into the owned list instead of keeping the caller's collection.
				// Null leaves the list empty, and a non-string item throws InvalidCastException
				// from the foreach cast.
				contextList.Clear();
				if(value != null)
				{
					foreach(string s in value)
					{
						contextList.Add(s);
					}
				}
			}
		}

		public IEnumerable ContextServerList
		{
			get
			{
				return contextServerList;
			}
			set
			{
				contextServerList.Clear();
				if(value != null)
				{
					foreach(string s in value)
					{
						contextServerList.Add(s);
					}
				}
			}
		}

		public bool ContextServerLoadBalance
		{
			get
			{
				return contextServerLoadBalance;
			}
			set
			{
				contextServerLoadBalance = value;
			}
		}
		#endregion

		#region Overrides AuthMethod
		public override bool UpdateFromClients(IEnumerable configurations, Obrotro.WI.Configuration.IPNAConfiguration owner)
		{
			bool oldEnabled = Enabled;
			bool enable = false;
			foreach(PNAClientConfiguration config in configurations)
			{
				// A client counts when prompt or single sign-on logon is on together with NDS
				// support; single sign-on enabled with SupportNDS false does not count.
				if((config.LogonConfig.Prompt.Enabled && config.LogonConfig.Prompt.SupportNDS)
					|| (config.LogonConfig.SingleSignOn.Enabled && config.LogonConfig.SingleSignOn.SupportNDS))
				{
					enable = true;
					break;
				}
			}
			Enabled = enable;
			return (enable == oldEnabled) ? false : true;
		}
		#endregion
	}
}
