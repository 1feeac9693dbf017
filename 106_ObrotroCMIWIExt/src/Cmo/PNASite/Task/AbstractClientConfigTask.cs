using System;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
	/// <summary>
	/// Base class for tasks shown on client config nodes. Visibility depends on the config name as
	/// well as on the site.
	/// </summary>
	public abstract class AbstractClientConfigTask : AbstractBasicTask, IPNAClientConfigTask
	{		
		
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="nameLocalizeKey">datum key for name</param>
		/// <param name="descriptionLocalizeKey">datum key for description (tooltip)</param>
		public AbstractClientConfigTask(string nameLocalizeKey,
			string descriptionLocalizeKey) : base(nameLocalizeKey,descriptionLocalizeKey)
		{
		}
		
		public abstract override ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects,
			System.Collections.Specialized.StringCollection path,
			ICmiFramework2 framework);

		/// <summary>
		/// Client config tasks are never visible for a site CMO.
		/// </summary>
		/// <param name="configurable">the configurable object for this CMO.</param>
		/// <returns>Always false.</returns>
		public override bool IsVisible(IConfigurable configurable) 
		{
			// Returning false keeps these tasks off site nodes. Client config nodes call the
			// two-argument overload, which relies on the base check rather than this one.
			return false;
		}
		
		/// <summary>
		/// Determines whether the task is visible to the user for the indicated CMO.
		/// </summary>
		/// <param name="configurable">the configurable object for this CMO.</param>
		/// <param name="clientConfigName">the client config name for this pna task</param>
		/// <returns>True if the operation is valid and can be performed on the 
		/// Client Config; otherwise, false.</returns>
		public virtual bool IsVisible(IConfigurable configurable, string clientConfigName) 
		{
			// Each check guards the next against null. The last check hides the task when the
			// provider no longer holds a configuration of this name, for example after it was
			// deleted or renamed.
			bool visible = (base.IsVisible(configurable) && (configurable.Provider != null) 
                                                         && (configurable.Provider.PNAProvider != null)
				                                         && (configurable.Provider.PNAProvider.GetClientConfiguration(clientConfigName) != null));

			return visible;
		}
	}
	
}
