#region Imports


using Obrotro.WI.Configuration;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl.Templates
{
	/// <summary>
	/// Default PNAClient configuration for jsp v4.0
	/// </summary>
	public class PNAClient_4_0_jsp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_jsp_4_0.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for jsp v4.1
	/// </summary>
	public class PNAClient_4_1_jsp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_jsp_4_1.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for jsp v4.2
	/// </summary>
	public class PNAClient_4_2_jsp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_jsp_4_2.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for jsp v4.5
	/// </summary>
	public class PNAClient_4_5_jsp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_jsp_4_5.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for jsp v4.6
	/// </summary>
	public class PNAClient_4_6_jsp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_jsp_4_6.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}

	/// <summary>
	/// Default PNAClient configuration for jsp v5.0
	/// </summary>
	public class PNAClient_5_0_jsp : SimpleLazyLoader, IConfigurationTemplate
	{
		// Our embedded configuration file
		private const string embeddedResource = "Obrotro.WI.Templates.client_config_jsp_5_0.xml";

		/// <summary>
		/// Our embedded resource file name
		/// </summary>
		protected override string FileName { get { return embeddedResource; } }
	}
}
