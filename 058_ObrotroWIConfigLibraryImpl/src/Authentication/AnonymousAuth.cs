/*
 * Anonymous logon whose state is derived from client configurations. UpdateFromClients enables it
 * when at least one client has anonymous logon on, and otherwise disables it. It returns true when
 * that computed value differs from the previous Enabled.
 */
using System.Collections;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AnonymousAuth:AuthMethod, IAnonymousAuth
	{
		public AnonymousAuth(AuthenticationConfiguration parent)
			: base(parent)
		{
		}

		public override bool UpdateFromClients(IEnumerable configurations, Obrotro.WI.Configuration.IPNAConfiguration owner)
		{
			bool oldEnabled = Enabled;
			bool enable = false;
			foreach(PNAClientConfiguration config in configurations)
			{
				if(config.LogonConfig.Anonymous.Enabled)
				{
					enable = true;
					break;
				}
			}
			Enabled = enable;
			return (enable == oldEnabled) ? false : true;
		}
	}
}
