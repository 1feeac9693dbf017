/*
 * Commits a PNAgent site configuration through the generic Transaction base. Only when that commit
 * succeeds does it carry each client configuration across by name: one with an existing name is
 * updated from an exported XML copy, and one with a new name is added.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.ConfigLibraryImpl;

using Obrotro.WI.ConfigLibraryImpl.Parsing;

namespace Obrotro.WI.ConfigurationImpl
{
    public class PNATransaction: Transaction<IPNAConfiguration>, IPNATransaction
    {
		private string clientConfig;

		public PNATransaction( IPNAConfiguration configuration, IPNAClientConfiguration clientConfig ) : base( configuration )
        {
			// Only the name is kept, so ClientConfiguration looks it up again in the current
			// configuration on every read.
			this.clientConfig = clientConfig.Name;
        }

		public IPNAClientConfiguration ClientConfiguration 
		{
			get { return this.Configuration.GetClientConfiguration(clientConfig); }
		}

		// Override commit to update our client configurations at the very end
		public override bool Commit()
		{
			// Read before the base commit, so the loop walks the client configurations held before
			// committing.
			IPNAConfiguration tc = this.Configuration;
			// Calls the base Commit. Will override or add our new config
			bool result = base.Commit();

			// Update our client configurations
			if ( result )
			{
				string exportedConfig;
				foreach ( IPNAClientConfiguration newClientConfig in tc.ClientConfigurations ) 
				{
					newClientConfig.ExportConfiguration( out exportedConfig ); 
					IPNAClientConfiguration clientConfig = this.Configuration.GetClientConfiguration( newClientConfig.Name );
					if ( clientConfig != null )
					{
						clientConfig.ImportConfiguration( exportedConfig );
					}
					else 
					{
						this.Configuration.AddClientConfiguration( newClientConfig );
					}
				}
			}
			return result;
		}
    }
}
