/*
 * Wraps a single COM task scheduler object behind a shared singleton and turns its work items into
 * Task wrappers. CreateTask and OpenTask get ITask objects from the scheduler and hand them to the
 * Task constructor. GetTaskNames walks the scheduler's enumerator, and GetTasks opens each name it
 * returns and keeps the tasks a filter accepts. Deletion works by name only. All instance members
 * share m_Scheduler, which Dispose releases, so they require that Dispose has not yet run; LogPath
 * and TasksFolder are separate static reads of the scheduling agent's registry key.
 */
using System;
using Obrotro.CMI.ReportCentreExtension.TaskScheduler.Interop;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Collections;
using System.Runtime.InteropServices;

namespace Obrotro.CMI.ReportCentreExtension.TaskScheduler
{
	#region Scheduler class
	/// <summary>
	/// Class to manipulate tasks on the system
	/// </summary>
	internal class Scheduler : IDisposable
	{																
		/// <summary>
		/// COM scheduler interface, created once in the constructor; Close sets it to null, after
		/// which the instance methods cannot be used.
		/// </summary>
		private ITaskScheduler m_Scheduler;

		/// <summary>
		/// The class and interface GUIDs are non-readonly statics because NewWorkItem and Activate
		/// take them by ref, which C# does not allow for a static readonly field outside the static
		/// constructor.
		/// </summary>
		private static Guid c_TaskClassGUID = typeof(CTask).GUID;

		private static Guid c_TaskInterfaceGUID = typeof(ITask).GUID;
		/// <summary>
		/// Shared instance to <see cref="Scheduler">TaskScheduler</see> Scheduler
		/// </summary>
		public static readonly Scheduler Instance  = new Scheduler();

		/// <summary>
		/// Runs once, when the static Instance field is initialised, so every caller shares this
		/// one COM object.
		/// </summary>
		private Scheduler() 
		{		
			CTaskScheduler	tsched = new CTaskScheduler();
			m_Scheduler = (ITaskScheduler)tsched;
		}

		/// <summary>
		/// Releases all unmanaged resources used by this <see cref="Scheduler"/>.
		/// </summary>
		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Releases the internal ITaskScheduler if necessary.
		/// </summary>
		private void Close()
		{		
			// The null check lets Dispose be called more than once without releasing the COM
			// object twice.
			if (m_Scheduler != null)
			{
				Marshal.ReleaseComObject(m_Scheduler);
				m_Scheduler = null;
			}
		}

		/// <summary>
		/// Gets the system's task scheduler log file path.
		/// </summary>
		public static string LogPath
		{
			get
			{
				RegistryPermission	rgPerm  = new RegistryPermission(
					RegistryPermissionAccess.Read,
					@"HKEY_LOCAL_MACHINE\Software\Microsoft\SchedulingAgent");
				string logPath = string.Empty;
				RegistryKey		rgSub = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\SchedulingAgent");
				// A missing key and a missing value both give an empty string, never null.
				if (rgSub != null)
				{
					logPath = (string)rgSub.GetValue("LogPath", string.Empty);
				}
				return logPath;
			}
		}

		/// <summary>
		/// Gets the system's task scheduler tasks directory.
		/// </summary>
		public static string TasksFolder
		{
			get
			{														 
				string	taskPath = string.Empty;
				RegistryKey		rgSub = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\SchedulingAgent");                    
				if (rgSub != null)
				{
					taskPath = (string)rgSub.GetValue("TasksFolder", string.Empty);
				}
				return taskPath;
			}
		}

		/// <summary>
		/// Creates a new task in the root task folder.
		/// </summary>
		/// <param name="name">The name of the task to create. Cannot be null.</param>
		/// <returns>A new <see cref="Task"/> with the specified name. Null if name is already the name of an existing task.</returns>
		public Task CreateTask(string name)
		{						
			object newTask;
			try
			{
				m_Scheduler.NewWorkItem(name, ref c_TaskClassGUID, ref c_TaskInterfaceGUID, out newTask);
			}
			catch (COMException ex)
			{
				// Only a name clash becomes a null return; any other COM failure goes on to the
				// caller.
				if (ex.ErrorCode == unchecked((int)0x80070050))	// ERROR_FILE_EXISTS
					return null;
				throw;
			}
			// The returned Task keeps the name exactly as given, and its constructor marks the new
			// work item hidden.
			return new Task(name, (ITask)newTask);
		}

		/// <summary>
		/// Returns the specified <see cref="Task"/>.
		/// </summary>
		/// <param name="name">The name of the task to return.</param>
		/// <returns>The specified task if it exists; Null otherwise.</returns>
		public Task OpenTask(string name)
		{
			try
			{
				object	o;
				// Activate loads the stored work item; any failure here or in the cast below makes
				// OpenTask return null instead of throwing.
				m_Scheduler.Activate(name, ref c_TaskInterfaceGUID, out o);
				// truncate ".job"
				if (name.EndsWith(".job"))
					name = name.Substring(0, name.Length - 4);
				// The wrapper's name has no .job suffix, so "Nightly.job" gives a Task named
				// "Nightly", which matches how Task.Save compares m_Name with the file name
				// without its extension.
				return new Task(name, (ITask)o);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Delete a <see cref="Task"/> from the <see cref="Scheduler"/>.
		/// </summary>
		/// <param name="name">The task name to delete.</param>
		public void DeleteTask(string name)
		{
			try
			{
				// Every exception is swallowed, so a delete that did nothing still returns
				// normally.
				m_Scheduler.Delete(name);
			}
			catch(Exception){}

		}

		/// <summary>
		/// Delete a <see cref="Task"/> from the <see cref="Scheduler"/>.
		/// </summary>
		/// <param name="task">The <see cref="Task"/> instance to delete.</param>
		public void Delete(Task task)
		{
			DeleteTask(task.Name);
		}

		/// <summary>
		/// Gets a list of the name of all existing tasks.
		/// </summary>
		/// <returns>An array of <see cref="Task"/> names.</returns>
		/// <remarks>Use <see cref="GetTasks()"/> to return a collection of <see cref="Task"/> instances.</remarks>
		public string[] GetTaskNames()
		{
			IEnumWorkItems	enumWorkItems;
			m_Scheduler.Enum(out enumWorkItems);

			ArrayList	names = new ArrayList();

			// Names are fetched in batches of up to 16.
			uint		numReq = 16;
			uint		numFetched = 0;
			IntPtr		arrayAddr;
			// Next returns an HRESULT; the loop continues while it is non-negative and at least
			// one name came back, so a final short batch is still processed.
			while (enumWorkItems.Next(numReq, out arrayAddr, out numFetched) >= 0 && numFetched > 0)
			{
				try
				{
					while (numFetched > 0)
					{
						// Entries are read from last to first, so names within a batch are added
						// in reverse; for numFetched 3 the slots 2, 1 and 0 are read at byte
						// offsets 2*IntPtr.Size, IntPtr.Size and 0.
						--numFetched;
						IntPtr	elemAddr = Marshal.ReadIntPtr(arrayAddr, (int)numFetched * IntPtr.Size);
						try
						{
							string name = Marshal.PtrToStringUni(elemAddr);
							names.Add(name);
						}
						finally
						{
							// Each name string, and the pointer array below, is COM task memory
							// returned to the caller, so both are freed even if reading a name
							// throws.
							Marshal.FreeCoTaskMem(elemAddr);
						}
					}
				}
				finally
				{
					Marshal.FreeCoTaskMem(arrayAddr);
				}
			}
			return (string[])names.ToArray(typeof(string));
		}

		/// <summary>
		/// A delegate which filters tasks that satisfy a condition.
		/// </summary>
		public delegate bool TaskFilter(Task candidate);

		/// <summary>
		/// Returns an array of all the <see cref="Task"/> instances which match a filter.
		/// </summary>
		public Task[] GetTasks(TaskFilter filter)
		{                                                                 
			// Each name is reopened through OpenTask and names that fail to open are skipped;
			// every opened Task gets its hidden flag set by the Task constructor, whether or not
			// the filter keeps it.
			string[] taskNames = GetTaskNames();
			ArrayList tasks = new ArrayList(taskNames.Length);

			foreach (string name in taskNames)
			{
				Task t = OpenTask(name);
				if (t != null && filter(t))
					tasks.Add(t);
			}
			return (Task[])tasks.ToArray(typeof(Task));
		}

		/// <summary>
		/// Returns an array of all the <see cref="Task"/> instances.
		/// </summary>
		public Task[] GetTasks()
		{                                                                 
			// An accept-all filter makes this return every task that opens.
			return GetTasks(new TaskFilter(NullTaskFilter));
		}

		private static bool NullTaskFilter(Task candidate)
		{
			return true;
		}

	}
	#endregion
}
