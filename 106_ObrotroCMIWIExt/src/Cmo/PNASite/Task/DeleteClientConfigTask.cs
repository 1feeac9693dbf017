using System;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration;


namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
	/// <summary>
	/// model task for deleting the client config files 
	/// under the current site
	/// </summary>
	public class DeleteClientConfigTask : AbstractClientConfigTask
	{
		private static DeleteClientConfigTask s_instance = new DeleteClientConfigTask();
		private DeleteClientConfigTask() : base("$PNA_DeleteClientConfig_Name", "$PNA_DeleteClientConfig_Desc")
		{   
			TaskPriority = 5005;
        }
        
		/// <summary>
		/// Execute the task and returns null
		/// </summary> 
		public override ICmiTask Activate(Object context, ICmiExtension extension,CollectionOfICmo theObjects,
            StringCollection origPath, ICmiFramework2 framework)
		{ 			
			IConfigurableCmo parent; PNAClientConfigCmo pnaConClientConfig;
			// Does nothing unless the selection resolves to a single site and client config.
			bool validated = ConvertToSinglePNASiteAndClient(theObjects, out parent, out pnaConClientConfig);
			if (!validated) return null;

            // Nothing is deleted unless the user confirms.
            if (MessageBoxHelper.YesNoBox("$DeleteClientConfig") == CtxButton.Yes) {
                bool retry = false;
                // Repeats the delete only after a stale-data exception, and only while
                // HandleStaleDataException returns true. Any other failure shows an error and ends
                // the loop.
                do 
                {
                    try 
                    {
                        // If the site has no provider or PNA provider, nothing is deleted and the
                        // node stays, with no message.
                        if ((parent.Configurable != null) 
                            && (parent.Configurable.Provider != null) 
                            && (parent.Configurable.Provider.PNAProvider != null))
                        {
                            // The tree node is removed only after the delete returns. If the
                            // delete throws, RemoveNode is skipped.
                            parent.Configurable.Provider.PNAProvider.DeleteClientConfig(pnaConClientConfig.Name);
                            ((WIExtension)extension).WIDiscoveryController.DiscoveryManager.RemoveNode(origPath);
                        }
                    }
                    catch (Obrotro.WI.ConfigLibraryImpl.Management.StaleDataException)
                    {
                        retry = parent.HandleStaleDataException();
                        // In a do-while, continue jumps to the while test, so retry decides
                        // whether to run again.
                        continue;
                    }
                    catch
                    {
                        MessageBoxHelper.ErrorBox("$Discovery_FailedWrite");
                        retry = false;
                        continue;
                    }


                    // Reached only when no exception was thrown; leaves the loop after one
                    // successful pass.
                    break;
                } while (retry);

                // Runs after the loop even if the delete failed or was abandoned.
                parent.ApplyChanges();
            }
			return null;
		}

		/// <summary>
		/// Whether this task is visible for the client config object
		/// </summary>
		/// <param name="configurable">the configurable object of the site</param>
		/// <param name="clientConfigName">the client config name</param>
		/// <returns>false for the default client config</returns>
		public override bool IsVisible(IConfigurable configurable, string clientConfigName)
		{
            // Uses an exact, case-sensitive match on the default name to hide the task for the
            // default file.
            return base.IsVisible(configurable, clientConfigName)
                   && !PNAClientConfigCmo.DefaultConfigName.Equals(clientConfigName);
		}

		/// <summary>
		/// Returns the singleton task instance
		/// </summary>
		public static DeleteClientConfigTask Instance
		{
			get { return s_instance;}
		}
	}
}
