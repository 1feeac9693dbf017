/*
 * Search task that lists the performance monitor metrics of monitoring profiles. Search casts each
 * query object to MonitoringProfileCmo, merges every profile's PerfmonMetrics into one collection
 * and hands it to the progress service in a single Update call. It is a lazily created singleton,
 * and the delete task passes Instance to RefreshView to redisplay a profile's metric list.
 */
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
	public class PerfmonMetricsTask : CmiSearchTask
	{
		private static PerfmonMetricsTask s_instance;

		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, 
			CpsVersion.Ohio, 
			DWPermissions.MFPrivilegeViewMonProfiles, 
			DWPermissions.None); 

		/// <summary>
		/// Initializes a new instance of the PerfmonMetricsTask class.
		/// </summary>
		private PerfmonMetricsTask() : base( 
			MMCMenus.CONTEXT, 
			false, 
			"$PerfmonMetricsTaskName", "$MpPerfmonMetricsTaskDescription" )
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
		public static PerfmonMetricsTask Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new PerfmonMetricsTask ();
				}
				return s_instance;
			}
		}

		public override SearchStatus Search(ISearchProgressService sps, CollectionOfICmo queryCmos, DWCmiExtension extension)
		{
			CollectionOfICmo serverPerfmonCmos = new CollectionOfICmo();

			foreach (ICmo cmo in queryCmos)
			{
				MonitoringProfileCmo profileCmo = (MonitoringProfileCmo)cmo;
				serverPerfmonCmos.AddRange(profileCmo.PerfmonMetrics);
			}
			// An empty query still produces one Update with an empty collection before OK is
			// returned.
			sps.Update(serverPerfmonCmos);

			return SearchStatus.OK;
		}
	}
}
