using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WI.ConfigMgr;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Remote 
{
	/// <summary>
	/// 
	/// Purpose:
	/// ========
	/// Wrapper class around ConfigurationInfo COM object.
	/// Manages ALL site configurations; makes interaction with ConfigMgrLib
	///	transparent to rest of the 4.2 codebase (Versions prior to 4.2 also use
	/// ConfigMgr).
	/// </summary>
	public class ClientConfigWrapper : ConfigWrapper
	{
		public ClientConfigWrapper(ConfigurationInfo info, RemoteProvider ownerSite) : base(info, ownerSite) {}
		public ClientConfigWrapper(ConfigurationInfo configInfo, Obrotro.WI.Configuration.IConfigurationBase config) : base(configInfo, config) {}
		
		/// <summary>
		/// The model is created with the short name rather than the full path.
		/// </summary>
		protected override IConfigurationBase FactoryCreateConfigModel()
		{
			return m_OwnerSite.CreateDefaultConfigurationModel(
				this.ConfigInfo.Type, this.ShortName);
		}
		
		/// <summary>
		/// Example: "a/b/site" gives "site". A name without '/' is returned unchanged, and a
		/// trailing '/' gives "".
		/// </summary>
		public string ShortName 
		{
			get 
			{
				string tmpShortName = this.FullName;
				int slash = tmpShortName.LastIndexOf("/");
				if (slash > -1)
				{
					tmpShortName = tmpShortName.Remove(0, slash + 1);
				}
				return tmpShortName;
			}
		}
	}  // end class ClientConfigWrapper
}  // end namespace ConfigLibraryImpl
