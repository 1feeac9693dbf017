using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.CmoTypes.TraceSession;
using Obrotro.CMI.CdfExtension.Dialog;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.UI;
using Obrotro.CMI.CdfExtension.Wizard;

namespace Obrotro.CMI.CdfExtension.CFC.Tasks
{
	/// <summary>
	/// What the extension's tasks share: names loaded under CDF_CMO_TASK_ by id, no view.
	/// </summary>
	public abstract class CdfTask : ICmiTask
	{
		private string m_id;

		protected CdfTask(string id) { m_id = id; }

		public string LocalisedName { get { return Localizer.Load("CDF_CMO_TASK_", "$" + m_id); } }
		public string LocalisedDescription { get { return Localizer.Load("CDF_CMO_TASK_", "$" + m_id + "_DESC"); } }
		public string MenuLocationLocalisedName { get { return ""; } }
		public string MMCNewMenuName { get { return null; } }
		public Image SmallIcon { get { return null; } }
		public Image LargeIcon { get { return null; } }
		public bool MultiSelectAllowed { get { return true; } }
		public bool CommonTask { get { return true; } }
		public int TaskPriority { get { return 100; } }
		public TaskType TaskType { get { return TaskType.AlwaysAvailable; } }
		public bool OpensInNewWindows { get { return false; } }
		public ICannedSearch SearchQuery { get { return null; } }
		public object SearchOperand { get { return null; } }
		public virtual UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos) { return null; }
		public abstract ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos);

		/// <summary>The selected servers, or every discovered server when none is selected.</summary>
		protected static CollectionOfICmo Servers(Extension extension, CollectionOfICmo cmos)
		{
			CollectionOfICmo servers = new CollectionOfICmo();
			foreach (ICmo cmo in (cmos == null || cmos.Count == 0) ? extension.ServerCmos : cmos)
			{
				if (cmo is ServerCmo)
					servers.Add(cmo);
			}
			return servers;
		}

		/// <summary>Reports the last error of each failed object, titled by the task, with the message of the given id.</summary>
		protected void ShowErrors(CollectionOfICmo failed, string messageId)
		{
			if (failed.Count > 0)
				new WarnSomeNotStarted(LocalisedName, Localizer.Load("CDF_DIALOG_BOX_", messageId), failed).ShowDialog();
		}
	}

	/// <summary>Starts a trace session on the selected servers through the start-trace wizard.</summary>
	public class StartTraceSession : CdfTask
	{
		private static StartTraceSession c_instance = new StartTraceSession();
		public static StartTraceSession Instance { get { return c_instance; } }
		private StartTraceSession() : base("StartTraceSession") {}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			Extension ext = (Extension)extension;
			using (WizStartTraceSession wiz = new WizStartTraceSession(ext, Servers(ext, cmos)))
				wiz.ShowDialog(ext.Framework.DiscoveryLock);
			return null;
		}
	}

	/// <summary>Runs the chosen information scripts against the selected servers.</summary>
	public class CollectSystemInfo : CdfTask
	{
		private static CollectSystemInfo c_instance = new CollectSystemInfo();
		public static CollectSystemInfo Instance { get { return c_instance; } }
		private CollectSystemInfo() : base("CollectSystemInfo") {}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			Extension ext = (Extension)extension;
			using (WizCollectSystemInfo wiz = new WizCollectSystemInfo(ext, Servers(ext, cmos)))
				wiz.ShowDialog(ext.Framework.DiscoveryLock);
			return null;
		}
	}

	/// <summary>Packages the logs collected from the selected servers into one cabinet file.</summary>
	public class PackageCollectedInfo : CdfTask
	{
		private static PackageCollectedInfo c_instance = new PackageCollectedInfo();
		public static PackageCollectedInfo Instance { get { return c_instance; } }
		private PackageCollectedInfo() : base("PackageCollectedInfo") {}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			Extension ext = (Extension)extension;
			using (WizPackageCollectedInfo wiz = new WizPackageCollectedInfo(ext, Servers(ext, cmos)))
				wiz.ShowDialog(ext.Framework.DiscoveryLock);
			return null;
		}
	}

	/// <summary>
	/// Asks each selected server for its trace session and shows the sessions with their current
	/// state; their tasks are offered on each listed session.
	/// </summary>
	public class ListTraceSession : CdfTask
	{
		private static ListTraceSession c_instance = new ListTraceSession();
		public static ListTraceSession Instance { get { return c_instance; } }
		private ListTraceSession() : base("ListTraceSession") {}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			CollectionOfICmo failed = new CollectionOfICmo();
			foreach (ServerCmo server in Servers((Extension)extension, cmos))
			{
				try
				{
					server.UpdateSessionStatus();
				}
				catch (Exception)
				{
					failed.Add(server);
				}
			}
			ShowErrors(failed, "$ERROR_TRACE_LIST");
			return this;
		}

		/// <summary>The trace sessions of the selected servers, or of every discovered server.</summary>
		public override UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
		{
			Extension ext = (Extension)extension;
			CmoExplorer explorer = new CmoExplorer();
			explorer.CmiFramework = ext.Framework;
			ArrayList items = new ArrayList();
			foreach (ServerCmo server in Servers(ext, cmos))
			{
				foreach (ICmo session in server.GetListOfTraceSessions())
					items.Add(new CmoExplorerItem(session, ext.Framework));
			}
			explorer.LoadViewWithCmoExplorerItems(items);
			return explorer;
		}
	}

	/// <summary>Edits the trace providers of the selected running sessions.</summary>
	public class EditTraceSession : CdfTask
	{
		private static EditTraceSession c_instance = new EditTraceSession();
		public static EditTraceSession Instance { get { return c_instance; } }
		private EditTraceSession() : base("EditTraceSession") {}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			using (EditSessionSettings dlg = new EditSessionSettings())
				dlg.Start(cmos);
			return null;
		}
	}

	/// <summary>Stops the selected sessions; each then waits for its log to be copied.</summary>
	public class StopTraceSession : CdfTask
	{
		private static StopTraceSession c_instance = new StopTraceSession();
		public static StopTraceSession Instance { get { return c_instance; } }
		private StopTraceSession() : base("StopTraceSession") {}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			CollectionOfICmo failed = new CollectionOfICmo();
			foreach (ICmo cmo in cmos)
			{
				TraceSessionCmo session = cmo as TraceSessionCmo;
				if (session != null && !session.ServerObject.StopRunningSession())
					failed.Add(session.ServerObject);
			}
			ShowErrors(failed, "$ERROR_TRACE_STOP");
			return null;
		}
	}

	/// <summary>
	/// Copies the log of each stopped session into the extension's data folder, then clears the
	/// session's copy-pending state.
	/// </summary>
	public class CopyTraceLog : CdfTask
	{
		private static CopyTraceLog c_instance = new CopyTraceLog();
		public static CopyTraceLog Instance { get { return c_instance; } }
		private CopyTraceLog() : base("CopyTraceLog") {}

		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			CollectionOfICmo failed = new CollectionOfICmo();
			foreach (ICmo cmo in cmos)
			{
				TraceSessionCmo session = cmo as TraceSessionCmo;
				if (session != null && !(session.ServerObject.CopyLogFile() && session.ServerObject.ClearCopyPendingState()))
					failed.Add(session.ServerObject);
			}
			ShowErrors(failed, "$ERROR_TRACE_COPY");
			return null;
		}
	}
}
