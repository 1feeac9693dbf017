/*
 * Describes a session listed per user. UserSessionCmo passes its farm, session and permissions to
 * SessionCmo with the final flag set to true. Its IdleTime override only adds attributes: detail
 * column 8 under "$SessionIdleTime" and DelegatingProperty entries naming LastInputTime,
 * DisconnectTime and State. The last two column flags are reversed from ServerSessionCmo.
 */
namespace Obrotro.CMI.PSE.Cmo.Session
{
	using System;
	using System.Windows.Forms;

	using Obrotro.CMI;
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.PSE.BaseClasses;
	using Obrotro.CMI.PSE.Cmo.Farm;
	using Obrotro.CMI.PSE.Cmo.ServerFolder;
	using Obrotro.CMI.PSE.Cmo.Server;
	using Obrotro.CMI.PSE.Cmo.ZoneFolder;
	using Obrotro.CMI.PSE.Cmo.Session.Task;
	using Obrotro.CMI.PSE.Core.Extension;
	using Obrotro.CMI.PSE.Core.ServiceManager;
	using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
	using Obrotro.CMI.PSE.Core.Classes;
	using Obrotro.CMI.PSE.Utils;
	using Obrotro.CMI.PSE.Utils.PrefetchCmos;
	using Obrotro.CpsSdk.Common;
	using Obrotro.CpsSdk;
	using Obrotro.CpsSdk.Sessions;

	/// <summary>
	/// A class that represents a user session.
	/// </summary>
	[Serializable]
	public class UserSessionCmo : SessionCmo
	{
		/// <summary>
		/// The true flag is what separates this constructor from ServerSessionCmo's otherwise
		/// identical one.
		/// </summary>
		internal UserSessionCmo(FarmCmo farm, Session session, AdminPermissions permissions)
            : base(farm, session, permissions, true)
		{
		}
		
		#region Properties
		/// <summary>
		/// Session idle time. This is a read-only field.
		/// </summary>
		[CmiDetailColumn(8, 100, "$SessionIdleTime", false, true)]
        [DelegatingProperty(typeof(CpsSession), "LastInputTime")]
        [DelegatingProperty(typeof(CpsSession), "DisconnectTime")]
        [DelegatingProperty(typeof(Session), "State")]
        public override string IdleTime { get { return base.IdleTime; } }

        #endregion
    }
} // namespace Obrotro.CMI.PSE.Cmo.Session
