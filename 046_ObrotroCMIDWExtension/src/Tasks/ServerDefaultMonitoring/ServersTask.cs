/*
 * Search task that lists the Servers of the server-default monitoring configuration. Each query
 * object is cast to ServerDefaultMonitoringConfigCmo, its Servers are merged into one collection,
 * and the result goes to the progress service in one Update before OK is returned. Access needs
 * only the view privilege for alert configuration. Like the other tasks, it is a lazily created
 * singleton.
 */
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring
{
	public class ServersTask : CmiSearchTask
	{
		private static ServersTask s_instance;

		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, 
			CpsVersion.Ohio, 
			DWPermissions.MFPrivilegeViewKcAlertConfig, 
			DWPermissions.None); 

		/// <summary>
		/// Initializes a new instance of the ServersTask class.
		/// </summary>
		private ServersTask() : base( 
			MMCMenus.CONTEXT, 
			false, 
			"$MpServersTaskName", "$SdcServersTaskDescription" )
		{
		}

		/// <summary>
		/// Gets the PLV permissions for this task
		/// </summary>
		public override IPLVPermissions Permissions
		{
			get { return plvPermissions; }
		}

		/// <summary>
		/// Singleton instance retrieval
		/// </summary>
		public static ServersTask Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new ServersTask ();
				}
				return s_instance;
			}
		}

		public override SearchStatus Search(ISearchProgressService sps, CollectionOfICmo queryCmos, DWCmiExtension extension)
		{
			CollectionOfICmo serverPerfmonCmos = new CollectionOfICmo();

			foreach (ICmo cmo in queryCmos)
			{
				ServerDefaultMonitoringConfigCmo sdcCmo = (ServerDefaultMonitoringConfigCmo)cmo;
				serverPerfmonCmos.AddRange(sdcCmo.Servers);
			}
			// Reported once after all inputs have been gathered, so the progress service receives
			// the full list in one call.
			sps.Update(serverPerfmonCmos);
			return SearchStatus.OK;
		}
	}
}
