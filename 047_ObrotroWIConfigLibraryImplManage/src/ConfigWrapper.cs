using System;
using Obrotro.WI.ConfigMgr;
using Obrotro.WI.Management;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Routing;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.Resource.Software;

namespace Obrotro.WI.ConfigLibraryImpl.Management
{
	/// <summary>
	/// Manages configurations of each site 
	///
	/// Purpose:
	/// ========
	/// Manages ALL site configurations; makes interaction with ConfigMgrLib
	///	transparent to rest of the 4.2 codebase (Versions prior to 4.2 also use
	/// ConfigMgr). After 4.5 does not use ConfigMgr any more.
	/// </summary>
	public class ConfigWrapper 
	{
		/// <summary>
		/// The model is loaded from the COM ConfigurationInfo on first access to ConfigurationModel
		/// and written back by Save.
		/// </summary>
		private   ConfigurationInfo               m_ConfigInfo;
		private   Obrotro.WI.Configuration.IConfigurationBase               m_ConfigModel;
		protected ConfigLibraryImpl.Management.Remote.RemoteProvider m_OwnerSite;
		
		public ConfigWrapper(ConfigurationInfo configInfo, Remote.RemoteProvider ownerSite)
		{
			this.m_ConfigInfo  = configInfo;
			this.m_ConfigModel = null;
			this.m_OwnerSite   = ownerSite;
		}

		/// <summary>
		/// With a model supplied, ConfigurationModel returns it without reading Configuration.Data.
		/// </summary>
		public ConfigWrapper(ConfigurationInfo configInfo, Obrotro.WI.Configuration.IConfigurationBase config)
		{
			this.m_ConfigInfo  = configInfo;
			this.m_ConfigModel = config;
		}

		/// <summary>
		/// Returns the configuration model that contains actual
		/// configuration data and can be manipulated via its properties and
		/// methods.
		/// </summary>
		public IConfigurationBase ConfigurationModel 
		{
			get 
			{
				Tracer.trace.TraceEntryExit("WISite.WIConfiguration (get)");

				// if configuration is not already requested then ask COM object for
				// configuration and create ConfigurationModel object, if it is already
				// requested do nothing (ConfigurationModel object is already created)
				if (null == this.m_ConfigModel)
				{
					string configData = null;

					if (null != this.m_ConfigInfo.Configuration)
					{
						Tracer.trace.TraceMsg3("Requesting configuration file from ConfigMgr");
						try
						{
							// Data is fetched before the model is created, so a failed COM call
							// leaves m_ConfigModel null and the next access tries again.
							configData = this.m_ConfigInfo.Configuration.Data;
						}
						catch (System.Runtime.InteropServices.COMException e)
						{
							throw ExceptionHelper.HRESULT2Exception(e);
						}
						catch (Exception e)
						{
							// Non-COM failures keep only their message; the original exception is
							// not attached.
							throw new ConfigurationManagerException( string.Format("Remote call to Configuration Manager failed: Configuration.Data (get): {0}", e.Message));
						}		
					}
					else
					{
						throw new ConfigurationObjectException("Internal error: theConfigInfo.Configuration = NULL",
							513);
					}

					// Create new ConfigurationModel
					this.m_ConfigModel = this.FactoryCreateConfigModel();						
					// If the factory returns null, nothing is cached, so each later access fetches
					// Data again.
					if (m_ConfigModel != null)
					{
						this.m_ConfigModel.ImportConfiguration(configData);
					}
				}
				
				return this.m_ConfigModel;
			}
		}

		protected virtual IConfigurationBase FactoryCreateConfigModel()
		{
			return m_OwnerSite.CreateDefaultConfigurationModel(this.ConfigInfo.Type, this.FullName);
		}
		
		/// <summary>
		/// Returns full name of ConfigurationObject.
		/// </summary>
		public string FullName 
		{
			get 
			{
				return this.m_ConfigInfo.Name;
			}
			set 
			{
				// The COM object is renamed first; if that throws, the local name stays unchanged.
				this.m_ConfigInfo.Configuration.Name = value;
				this.m_ConfigInfo.Name               = value;
			}
		}		

		
		/// <summary>
		/// Delete method
		/// </summary>
		public void Delete() 
		{
			this.m_ConfigInfo.Configuration.Delete();
		}


		/// <summary>
		/// Save method - saves configuration onto remote system using ConfigurationInfo
		/// object
		/// </summary>
		public void Save()
		{
			// Export configuration into character array
			string configData;
			// Save exports m_ConfigModel directly, so the model must have been read through
			// ConfigurationModel or passed to the constructor.
			this.m_ConfigModel.ExportConfiguration(out configData);
	
			// Store exported configuration into ConfigurationManager
			if (null != this.m_ConfigInfo.Configuration)
			{
				Tracer.trace.TraceMsg3("Updating configuration file in ConfigMgr");
				try
				{
					this.m_ConfigInfo.Configuration.Data = configData;
				}
				catch(System.Runtime.InteropServices.COMException e)
				{
					throw ExceptionHelper.HRESULT2Exception(e);
				}
				catch(Exception e)
				{
					throw new ConfigurationManagerException( string.Format("Remote call to Configuration Manager failed: Configuration.Data (set): {0}", e.Message));
				}				
			}
			else
			{
				throw new ConfigurationObjectException("Internal error: theConfigInfo.Configuration = NULL",
					(int)Errors.INTERNAL_ERROR);
			}
		}		


		/// <summary>
		/// Gets or sets theConfigInfo (COM ConfigurationInfo object)
		/// </summary>
		public ConfigurationInfo ConfigInfo 
		{
			get 
			{
				return this.m_ConfigInfo;
			}
			set 
			{
				this.m_ConfigInfo = value;
			}
		}
	}  // end class ConfigWrapper
}  // end namespace ConfigLibraryImpl
