using System.Runtime.InteropServices;
using Obrotro.ObtaNo.Configuration;

namespace Obrotro.ObtaNo.SSHData
{
	/// <summary>
	/// This class provides like the SharedData one a wrapper around various
	/// configuration operations that certain unmanaged (CTRNDRsch) code needs
	/// to be able to perform.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Obrotro.ObtaNo.SSHData.RsshConfigOperations")]
	public class RsshConfigOperations : IRsshConfigOperations
	{
		/// <summary>
		/// Refreshes EsConfigurationManager cache of appsettings when Refresh is called.
		/// </summary>
		public void RefreshAppSettings()
		{
			EsConfigurationManager.Refresh();
		}
	}

	/// <summary>
	/// Dispatch-only, so COM clients bind late by name; with no class interface this is the only
	/// surface they see.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IRsshConfigOperations
	{
		/// <summary>
		/// Refreshes EsConfigurationManager cache of appsettings when Refresh is called.
		/// </summary>
		void RefreshAppSettings();
	}
}
