/*
 * Describes a session listed in server context rather than for a single user. ServerSessionCmoType
 * ties ServerSessionCmo to the SERVERSESSION type name and exposes one shared instance.
 * ServerSessionCmo passes its farm, session and permissions to SessionCmo with the final flag set
 * to false; the user variant sets that flag to true. Its IdleTime override only adds attributes:
 * detail column 8 and DelegatingProperty entries naming LastInputTime, State and DisconnectTime.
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

  public sealed class ServerSessionCmoType : SessionCmoType
  {
    /// <summary>
    /// Registers ServerSessionCmo as the runtime class for the SERVERSESSION type name, with
    /// "$SessionCmoType" as its display key.
    /// </summary>
    public ServerSessionCmoType() : base(typeof(ServerSessionCmo), CmoTypeName.SERVERSESSION, "$SessionCmoType") { }
    /// <summary>
    /// Created once when the type is initialised, so every caller of Instance gets the same
    /// descriptor.
    /// </summary>
    private static ServerSessionCmoType s_instance = new ServerSessionCmoType();
    public static ServerSessionCmoType Instance
    {
      get
      {
        return s_instance;
      }
    }
  }

	/// <summary>
	/// Class that represent a "server" user session (not tied to a specific user).
	/// </summary>
	[Serializable]
  public class ServerSessionCmo : SessionCmo
	{
        /// <summary>
        /// Passes false as the last base argument, while UserSessionCmo passes true; that flag is
        /// the only difference between the two constructors.
        /// </summary>
        internal ServerSessionCmo(FarmCmo farm, Session session, AdminPermissions permissions)
            : base(farm, session, permissions, false)
		{
		}

		#region Properties

		/// <summary>
		/// Session idle time. This is a read-only field.
		/// </summary>
        [DelegatingProperty(typeof(CpsSession), "LastInputTime")]
		[CmiDetailColumn(8,100,"$SessionIdleTime",true,false)]
        [DelegatingProperty(typeof(Session), "State")]
        [DelegatingProperty(typeof(CpsSession), "DisconnectTime")]
        public override string IdleTime { get { return base.IdleTime; } }

		#endregion

	}
} // namespace Obrotro.CMI.PSE.Cmo.Session
