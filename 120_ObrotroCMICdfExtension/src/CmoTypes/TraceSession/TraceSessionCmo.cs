/*
 * Represents a server's trace session as a transient child object whose every column reads through
 * to the wrapped ServerCmo. The row therefore always shows what that server currently caches and
 * holds no values of its own. The identifier is the server's identifier with a fixed suffix, which
 * gives one session object per server. Tasks and description come from a type singleton that
 * builds its task list once; renaming is refused and no roll-over control is offered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CdfExtension.CFC.Tasks;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.Resources;

namespace Obrotro.CMI.CdfExtension.CmoTypes.TraceSession
{
	/// <summary>
	/// The trace session running (or waiting for its log copy) on one server, shown as the
	/// server's child. Its values are the server's cached session values.
	/// </summary>
	public class TraceSessionCmo : ICmo
	{
		private ServerCmo m_server;
		private Extension m_extension;
		private AlarmState m_alarmState;
		private object m_frameworkObject;

		public TraceSessionCmo(ServerCmo server, Extension extension)
		{
			m_server = server;
			m_extension = extension;
		}

		public ServerCmo ServerObject { get { return m_server; } }

		[CmiDetailColumn(0, 120, "$Column_ServerName")]
		public string Name { get { return m_server.Name; } }

		[CmiDetailColumn(10, 120, "$Column_ServerTraceSessionStatus")]
		public string TraceSessionStatus { get { return m_server.TraceSessionStatus; } }

		[CmiDetailColumn(20, 100, "$Column_LogFileSize")]
		public string LogFileSize { get { return m_server.TraceSessionLogFileSize; } }

		[CmiDetailColumn(30, 120, "$Column_MaxLogFileSize")]
		public string MaxLogFileSize { get { return m_server.TraceSessionMaxLogSize; } }

		[CmiDetailColumn(40, 100, "$Column_LogFileMode")]
		public string LogFileMode { get { return m_server.TraceSessionLogFileMode; } }

		[CmiDetailColumn(50, 160, "$Column_SettingFile", false)]
		public string SettingFile { get { return m_server.TraceSessionSettingFile; } }

		/// <summary>
		/// For a server whose identifier is S, the session's identifier is S/TraceSession, and it
		/// changes whenever the server's identifier does.
		/// </summary>
		public string GlobalObjectIdentifier { get { return m_server.GlobalObjectIdentifier + "/TraceSession"; } }
		public string LocalisedDescription { get { return CboType.LocalisedName; } }
		public ICboType CboType { get { return TraceSessionCmoType.Instance; } }
		/// <summary>
		/// Returns the singleton's own collection, not a copy, so every session object shares one
		/// task list.
		/// </summary>
		public CollectionOfICmiTask Tasks { get { return TraceSessionCmoType.Instance.Tasks; } }
		public Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.CDF_TRACE); } }
		public Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.CDF_TRACE); } }
		public Image SmallIcon16Colors { get { return SmallIcon; } }
		public Image LargeIcon16Colors { get { return LargeIcon; } }
		public object FrameworkObject { get { return m_frameworkObject; } set { m_frameworkObject = value; } }
		/// <summary>
		/// The alarm state is only stored here; nothing in this class sets it.
		/// </summary>
		public AlarmState AlarmState { get { return m_alarmState; } set { m_alarmState = value; } }
		public bool IsTransient { get { return true; } }
		public bool CanBeRenamed { get { return false; } }
		/// <summary>
		/// Renaming is refused, matching CanBeRenamed being false.
		/// </summary>
		public bool OnRename(string newName) { return false; }
		public void OnRenameRollback() {}
		public CollectionOfIRollOverControl RollOverControls { get { return null; } }
		public bool HasRollOverControl(out string LocalisedName) { LocalisedName = null; return false; }
		public UserControl CreateRollOverControl(ICmiExtension extension) { return null; }
	}

	/// <summary>
	/// The CBO type of a trace session: edit its providers, stop it, copy its log.
	/// </summary>
	public class TraceSessionCmoType : ICboType
	{
		/// <summary>
		/// Created once by the static initializer, so the three tasks are added a single time for
		/// the whole process.
		/// </summary>
		private static TraceSessionCmoType c_instance = new TraceSessionCmoType();

		public static TraceSessionCmoType Instance { get { return c_instance; } }

		private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

		/// <summary>
		/// The constructor is private, so Instance is the only TraceSessionCmoType; the order of
		/// the Add calls is the order of the tasks in the list.
		/// </summary>
		private TraceSessionCmoType()
		{
			m_tasks.Add(EditTraceSession.Instance);
			m_tasks.Add(StopTraceSession.Instance);
			m_tasks.Add(CopyTraceLog.Instance);
		}

		public string Name { get { return "CDF:TraceSession"; } }
		public string LocalisedName { get { return Localizer.Load("CDF_CMO_TYPE_", "$TraceSessionType"); } }
		public bool IsCollection { get { return false; } }
		public CollectionOfICmiTask Tasks { get { return m_tasks; } }
		/// <summary>
		/// Links the type back to the CMO class whose CboType returns this instance.
		/// </summary>
		public Type Type { get { return typeof(TraceSessionCmo); } }
	}
}
