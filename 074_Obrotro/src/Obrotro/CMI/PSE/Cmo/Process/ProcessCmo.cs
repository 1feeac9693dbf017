/*
 * Represents one process on a farm server as a transient object whose properties feed the columns
 * of a process list. Its identity (server, image name and process ID) is fixed at construction.
 * User, session, state, priority, creation time and memory counters are cached by
 * UpdateDetailsColumns from the process COM object and its Windows-process counterpart.
 * CreateInstance builds the object and then calls UpdateTasks. IncludeTask is the override that
 * drops the Terminate task unless the stored permissions grant process management. Refresh looks
 * the process up again by server and ID and repeats both steps.
 */
using System;
using MetaFrameCOM;
using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE.Core.ServiceManager;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.MfcomClient;


using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.Process
{
    [Serializable]
    public class ProcessCmo : CmoBase, IRefreshable
    {
        /// <summary>
        /// CPU load text supplied by the caller. It is set only in the constructor, so Refresh
        /// leaves it unchanged.
        /// </summary>
        private string m_CpuPercent;

		// This object is an aggregation of process's properties:
		// IMetaFrameWinProcess3   win
		// IMetaFrameProcess3      proc
		// We wrap some important members and cache their values
        private string m_ProcessName;
        private string m_UserName;
        private int m_ProcessID;
        private int m_SessionID;
        private string m_ServerName;
        private string m_ProcessState;
        private int m_Priority;
        /// <summary>
        /// Holds a DateTime, or null when the process time has a zero year or could not be read.
        /// </summary>
        private Object m_CreationTime;

        private int m_PagedPoolQuota;
        private int m_VirtualSize;
        private int m_WorkingSetSize;
        private int m_PageFaultCount;
        private int m_PageFileUsage;
        private int m_PeakNonPaged;
        private int m_PeakPaged;
        private int m_PeakVirtualSize;
        private int m_PeakWorkingSetSize;
        private int m_PrivatePageCount;
		
		/// <summary>
		/// Permissions passed in at construction. IncludeTask reads them every time it is
		/// evaluated.
		/// </summary>
		private AdminPermissions m_permissions;

        [CLSCompliant(false)]
        protected ProcessCmo(FarmCmo farm, IMetaFrameProcess3 proc, string cpuPercent, AdminPermissions permissions)
            : base(farm,
                    ProcessCmoType.Instance,
                    IsTransientObject.Yes,
                    IconId.Process)
        {
            // proc is checked here because its identity fields are read directly below, whereas
            // UpdateDetailsColumns silently returns on null.
            if (proc == null)
            {
                throw new ArgumentNullException("proc");
            }

            m_CpuPercent = cpuPercent;
			m_permissions = permissions;

            m_ServerName = proc.ServerName;
            m_ProcessName = proc.ProcessName;
            m_ProcessID = proc.ProcessID;

			// Identity fields are read only above, once. Later updates reuse m_ServerName and
			// m_ProcessID to find the process again.
			UpdateDetailsColumns(proc);
        }
		
        internal static ProcessCmo CreateInstance(FarmCmo farm, IMetaFrameProcess3 proc, string cpuPercent, AdminPermissions permissions)
        {
			// The factory finishes the object by computing its tasks after every field, including
			// m_permissions, has been set by the constructor.
			ProcessCmo qsCmo = new ProcessCmo(farm, proc, cpuPercent, permissions);
            qsCmo.UpdateTasks();
            return qsCmo;
        }
		
		public override CmoIdentifier CmoIdentifier
		{
			get
			{
				return new ProcessCmoIdentifier(this);
			}
		}

		[CmiDetailColumn(0, 120, "$ImageName")]
        public override string Name
        {
            get
            {
                return m_ProcessName;
            }
        }

        [CmiDetailColumn(1, 100, "$UserName")]
        public string UserName
        {
            get
            {
                return m_UserName;
            }
        }

        [CmiDetailColumn(2, 80, "$ProcessId")]
        public int ProcessId
        {
            get
            {
                return m_ProcessID;
            }
        }

        [CmiDetailColumn(3, 80, "$SessionID")]
        public int SessionId
        {
            get
            {
                return m_SessionID;
            }
        }

        [CmiDetailColumn(4, 120, "$ServerName")]
        public string ServerName
        {
            get
            {
                return m_ServerName;
            }
        }

        [CmiDetailColumn(5, 80, "$State", false)]
        public string State
        {
            get
            {
                return m_ProcessState;
            }
        }

        [CmiDetailColumn(6, 60, "$Priority", false)]
        public int Priority
        {
            get
            {
                return m_Priority;
            }
        }

        [CmiDetailColumn(7, 180, "$CreationTime", false)]
        public Object CreationTime
        {
            get
            {
                return m_CreationTime;
            }
        }

        [CmiDetailColumn(8, 120, "$PagedPoolQuota", false)]
        public int PagedPoolQuota
        {
            get
            {
                return m_PagedPoolQuota;
            }
        }

        [CmiDetailColumn(9, 120, "$VirtualSize", false)]
        public int VirtualSize
        {
            get
            {
                return m_VirtualSize;
            }
        }

        [CmiDetailColumn(10, 120, "$WorkingSetSize", false)]
        public int WorkingSetSize
        {
            get
            {
                return m_WorkingSetSize;
            }
        }

        [CmiDetailColumn(10, 120, "$PageFaultCount", false)]
        public int PageFaultCount
        {
            get
            {
                return m_PageFaultCount;
            }
        }

        [CmiDetailColumn(12, 120, "$PageFileUsage", false)]
        public int PageFileUsage
        {
            get
            {
                return m_PageFileUsage;
            }
        }

        [CmiDetailColumn(13, 160, "$PeakNonPaged", false)]
        public int PeakNonPaged
        {
            get
            {
                return m_PeakNonPaged;
            }
        }

        [CmiDetailColumn(14, 160, "$PeakPaged", false)]
        public int PeakPaged
        {
            get
            {
                return m_PeakPaged;
            }
        }

        [CmiDetailColumn(15, 120, "$PeakVirtualSize", false)]
        public int PeakVirtualSize
        {
            get
            {
                return m_PeakVirtualSize;
            }
        }

        [CmiDetailColumn(16, 120, "$PeakWorkingSetSize", false)]
        public int PeakWorkingSetSize
        {
            get
            {
                return m_PeakWorkingSetSize;
            }
        }

        [CmiDetailColumn(17, 120, "$PrivatePageCount", false)]
        public int PrivatePageCount
        {
            get
            {
                return m_PrivatePageCount;
            }
        }

        [CmiDetailColumn(18, 80, "$PercentCPULoad", false)]
        public string PercentCPULoad
        {
            get
            {
                return m_CpuPercent;
            }
        }

		/// <summary>
		/// Returns the process's user time plus kernel time as one unsigned 64-bit value. It
		/// fetches the Windows-process view through a ComMgr that lives only for this call.
		/// </summary>
		internal static ulong GetCpuTime(IMetaFrameProcess3 process, IComFactory factory)
		{
			using (ComMgr mgr = new ComMgr())
			{	
				
				IMetaFrameWinProcess3 winproc = factory.GetWinProcessCom(mgr, process);
				IMetaFrameTime ut = winproc.UserTime;
				// Each 32-bit part is reinterpreted as uint before widening, so a negative LowPart
				// does not sign-extend into the high word. For example, HighPart 1 and LowPart -1
				// give (1 << 32) | 0xFFFFFFFF = 8589934591.
				ulong unsignedUserTime = ((ulong)((uint)ut.HighPart)) << 32 | (uint)ut.LowPart;
				IMetaFrameTime kt = winproc.KernelTime;
				ulong unsignedKernelTime = ((ulong) ((uint)kt.HighPart)) << 32 | (uint)kt.LowPart;
				return unsignedUserTime + unsignedKernelTime;
			}
		}

		protected override bool IncludeTask(TaskBase task)
		{
			// A task other than TerminateTask is included unconditionally. TerminateTask is
			// included only if ProcessesMgmt or ProcessesMgmtLocal is held.
			return !(task is TerminateTask) ||   // all tasks except Terminate; or
				(m_permissions.HasPermission(AdminTask.ProcessesMgmt) || m_permissions.HasPermission(AdminTask.ProcessesMgmtLocal)); // this admin can change processes
		}
		
        internal void UpdateDetailsColumns(IMetaFrameProcess3 processCom)
        {
			// A null process returns without touching any cached field, so the previous values
			// stay on display.
			if (processCom == null)
				return;
			
        	using (ComMgr mgr = new ComMgr())
			{
				try
				{
		    		// The Windows-process view is fetched first. If that fails, none of the fields
		    		// below are updated.
		    		IMetaFrameWinProcess3 win = Farm.ComFactory.GetWinProcessCom(mgr, processCom);
                    
					m_UserName = processCom.UserName;
					m_SessionID = processCom.SessionID;
                    // Drops the first 14 characters of the state enum's name and appends the rest
                    // to "$ProcessState_" to form a global resource key. A name shorter than 14
                    // characters throws, and the catch below handles it.
                    m_ProcessState = ResString.GetGlobal("$ProcessState_" + processCom.ProcessState.ToString().Substring(14));
					m_Priority = win.BasePriority;

					// The time is cleared first, so a zero year or a throwing DateTime constructor
					// leaves the column empty instead of showing the previous time.
					m_CreationTime = null;
					IMetaFrameTime time = win.CreationTime;

					// DateTime accepts only years 1 to 9999. Other out-of-range parts still throw
					// and are caught below.
					if (time.Year != 0)	//otherwise we get execptions
					{	
						m_CreationTime = new DateTime(
							time.Year, time.Month, time.Day,
							time.Hour, time.Minute, time.Second,
							time.MilliSecond
						);
					}
	                
			    	// The counters are copied in order. An exception partway through leaves the
			    	// later counters at their earlier values while the earlier ones are already
			    	// updated.
			    	m_PagedPoolQuota = win.CurrentPagedPoolQuota;
					m_VirtualSize = win.CurrentVirtualSize;
					m_WorkingSetSize = win.CurrentWorkingSetSize;
					m_PageFaultCount = win.PageFaultCount;
					m_PageFileUsage = win.PageFileUsage;
					m_PeakNonPaged = win.PeakNonPagedPoolQuota;
					m_PeakPaged = win.PeakPagedPoolQuota;
					m_PeakVirtualSize = win.PeakVirtualSize;
					m_PeakWorkingSetSize = win.PeakWorkingSetSize;
					m_PrivatePageCount = win.PrivatePageCount;
				}
				catch (System.Exception e)
				{
					// Errors are only logged, so callers get no signal that some columns may be
					// stale.
					Services.Exception.DumpException(e);
				}
			}
		}

		#region IRefreshable Members

		/// <summary>
		/// Update just our process object (and request that the UI be refreshed)
		/// </summary>
		/// <returns></returns>
		public bool Refresh()
		{
			// The process is looked up by the server name and ID stored at construction, and its
			// columns and tasks are then recomputed. Any exception on the way is reported to the
			// user instead of thrown.
			try
			{
				using (ComMgr mgr = new ComMgr())
				{
					IMetaFrameProcess3 pmCom = Farm.ComFactory.GetProcess(mgr, m_ServerName, m_ProcessID, true);

					UpdateDetailsColumns(pmCom);
					UpdateTasks();
				}
				
			}
			catch (System.Exception e)
			{
				// The error is shown through the extension with the process subsystem's failure
				// text and title. The method still returns true afterwards.
				Services.Exception.DisplayExceptionError(
					Extension,
					e,
					ResString.Get(PSESubsystem.Processes, "$FailedGetProcessInfoText"),
					ResString.Get(PSESubsystem.Processes, "$FailedGetProcessInfoTitle"));
			}

			//All operations here update the UI objects so don't wipe out
			//any unsaved changes in the UI.  Always return true because we never
			//log off the member servers.
			return true;
		}
		#endregion
	}
}
