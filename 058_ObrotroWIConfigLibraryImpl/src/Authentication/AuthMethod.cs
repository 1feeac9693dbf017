/*
 * Base for logon methods owned by an AuthenticationConfiguration. The public Enabled setter writes
 * through the virtual EnabledImpl only when the parent is not an AuthenticationConfiguration45, or
 * its AuthPoint is null or a WI auth point; otherwise the write is dropped silently. Subclasses
 * override EnabledImpl to add side effects, and UpdateFromClients to derive state from clients.
 */
using System.Collections;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public abstract class AuthMethod:IAuthMethod
	{
		private AuthenticationConfiguration parent = null;
		private bool enabled = false;
		
		public AuthMethod(AuthenticationConfiguration parent)
		{
			this.parent = parent;
		}

        public AuthMethod()
        {
        }

		public bool Enabled
		{
			get
			{
				return EnabledImpl;
			}
			set
			{
                AuthenticationConfiguration45 config45 = this.parent as AuthenticationConfiguration45;
                if (
                     config45 == null ||
                     config45.AuthPoint == null ||
                     config45.AuthPoint is IAuthPointWI
                   )
                {
				    EnabledImpl = value;
                }
            }
		}

		protected virtual bool EnabledImpl
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}
		protected AuthenticationConfiguration Parent
		{
			get
			{
				return parent;
			}
		}
		public abstract bool UpdateFromClients(IEnumerable configurations, Obrotro.WI.Configuration.IPNAConfiguration owner);
	}
}
