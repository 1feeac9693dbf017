#region Imports


using Obrotro.WI.Configuration;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl.Templates
{
	/// <summary>
	/// Default PNAClient configuration for asp v4.0
	/// </summary>
	public class PNAClient_4_0_asp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_asp_4_0.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for asp v4.1
	/// </summary>
	public class PNAClient_4_1_asp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_asp_4_1.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for asp v4.2
	/// </summary>
	public class PNAClient_4_2_asp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_asp_4_2.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for asp v4.5
	/// </summary>
	public class PNAClient_4_5_asp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_asp_4_5.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for asp v4.6
	/// </summary>
	public class PNAClient_4_6_asp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_asp_4_6.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for asp v5.0
	/// </summary>
	public class PNAClient_5_0_asp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_asp_5_0.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}
}
