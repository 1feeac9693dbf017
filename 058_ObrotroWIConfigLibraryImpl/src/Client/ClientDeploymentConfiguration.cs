namespace Obrotro.WI.ConfigLibraryImpl.Client
{
	/// <summary>
	/// Summary description for ClientDeploymentConfiguration.
	/// </summary>
	public abstract class ClientDeploymentConfiguration
	{
        protected Client defaultClient;

		/// <summary>
		/// Subclasses decide where the default client is kept. Client.Default reads and writes it
		/// through this property.
		/// </summary>
		internal abstract Client DefaultClient
		{
			get; set;
		}
        
	}
}
