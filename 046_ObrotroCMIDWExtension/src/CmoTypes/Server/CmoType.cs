/*
 * Singleton CmoTypeBase for server Cmos, created by a static field initializer. Its private
 * constructor hands the base the Cmo type, the name SERVER, the localisation key $Server and a
 * false flag. It then registers six server tasks through AddTask.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes.Server {
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.DWExtension.Localisation;

	/// <summary>
	///  Describes how to create Server Cmos. 
	/// </summary>
	public class CmoType : Obrotro.CMI.DWExtension.BaseTypes.CmoTypeBase {
		public static CmoType Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Outside code cannot make other instances because the constructor is private.
		/// </summary>
		static CmoType s_instance = new CmoType();

		private CmoType() : base (typeof (Cmo), "SERVER","$Server", false)  {

			// static features
			AddTask (Obrotro.CMI.DWExtension.Tasks.Server.RMServerLog.Instance) ;
			// Tasks are added one at a time in this order: log, light board and event viewer
			// first, then alert start and stop, then monitoring configuration.
			AddTask (Obrotro.CMI.DWExtension.Tasks.Server.LightBoard.Instance);
			AddTask (Obrotro.CMI.DWExtension.Tasks.Server.LaunchEventViewerTask.Instance);

			AddTask (Obrotro.CMI.DWExtension.Tasks.Server.StartAlertsTask.Instance);
			AddTask (Obrotro.CMI.DWExtension.Tasks.Server.StopAlertsTask.Instance);
			
			AddTask (Obrotro.CMI.DWExtension.Tasks.Server.SetMonitoringConfigTask.Instance);
		}
	}
}
