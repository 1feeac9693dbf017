/*
 * Abstract base for deployable clients. It links each client to its deployment configuration,
 * starts it disabled, and keeps the default client enabled.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
	/// <summary>
	/// Summary description for Client.
	/// </summary>
	public abstract class Client: IClient
	{
        ClientDeploymentConfiguration parent;
        bool enabled;

        public Client(ClientDeploymentConfiguration parent)
        {
            this.parent = parent;
            enabled = false;
        }

        protected ClientDeploymentConfiguration Parent
        {
            get
            {
                return parent;
            }
        }

		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				// While this client is the parent's default, any assignment stores true.
				enabled = (Default? true:value);
			}
		}

		public bool Default
		{
			get
			{
				return Equals(parent.DefaultClient);
			}
			set
			{
				// Only true has an effect: it makes this client the parent's default and enables
				// it. False is ignored.
				if (value)
				{
					parent.DefaultClient = this;
                    enabled = true; //default client must be enabled
				}
			}
		}
	}
}
