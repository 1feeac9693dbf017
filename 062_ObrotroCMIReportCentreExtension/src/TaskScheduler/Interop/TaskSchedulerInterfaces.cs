/*
 * Declares the COM classes, interfaces, enums and structs through which managed code drives the
 * Task Scheduler 1.0 service and shows its task pages. Creating CTaskScheduler with new makes the
 * runtime create the COM object, which is then cast to ITaskScheduler; Enum lists work-item names,
 * Activate opens an existing item and NewWorkItem makes a new one, each returned as an object to
 * cast to ITask. IProvideTaskPage yields property-page handles that a PropSheetHeader can list.
 * Methods without PreserveSig turn a failing HRESULT into a COMException.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.CMI.ReportCentreExtension.TaskScheduler.Interop
{
	// COM interop for the Windows Task Scheduler 1.0 (mstask) in the forms that Scheduler and
	// Task call. Interfaces list every method of their vtable, in order, so each call lands on
	// the right slot.

	[ComImport, Guid("148BD52A-A2AB-11CE-B11F-00AA00530503")]
	internal class CTaskScheduler
	{
	}

	/// <summary>
	/// Its GUID is the class id a caller passes as rclsid to NewWorkItem when the new work item is
	/// a task.
	/// </summary>
	[ComImport, Guid("148BD520-A2AB-11CE-B11F-00AA00530503")]
	internal class CTask
	{
	}

	/// <summary>
	/// Declared IUnknown-based, so the first method here maps to the slot right after
	/// QueryInterface, AddRef and Release.
	/// </summary>
	[ComImport, Guid("148BD527-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface ITaskScheduler
	{
		void SetTargetComputer([In, MarshalAs(UnmanagedType.LPWStr)] string pwszComputer);
		/// <summary>
		/// Strings the service hands back stay raw pointers so the caller can read the native
		/// string and release it itself; the same holds for every out IntPtr getter below.
		/// </summary>
		void GetTargetComputer(out IntPtr ppwszComputer);
		void Enum([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems ppEnumWorkItems);
		/// <summary>
		/// riid names the interface wanted, normally ITask's GUID; the result comes back as a plain
		/// IUnknown object to cast.
		/// </summary>
		void Activate([In, MarshalAs(UnmanagedType.LPWStr)] string pwszName, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
		void Delete([In, MarshalAs(UnmanagedType.LPWStr)] string pwszName);
		/// <summary>
		/// Fails with a COMException if a work item of that name already exists, so callers that
		/// may re-create a task delete it first.
		/// </summary>
		void NewWorkItem([In, MarshalAs(UnmanagedType.LPWStr)] string pwszTaskName, [In] ref Guid rclsid, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
		/// <summary>
		/// Saves an item made outside the scheduler under the given name.
		/// </summary>
		void AddWorkItem([In, MarshalAs(UnmanagedType.LPWStr)] string pwszTaskName, [MarshalAs(UnmanagedType.IUnknown)] object pWorkItem);
		void IsOfType([In, MarshalAs(UnmanagedType.LPWStr)] string pwszName, [In] ref Guid riid);
	}

	[ComImport, Guid("148BD528-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IEnumWorkItems
	{
		// S_FALSE (fewer names than asked for) is a success, so the HRESULT is returned.
		[PreserveSig]
		int Next([In] uint celt, out IntPtr rgpwszNames, out uint pceltFetched);
		void Skip([In] uint celt);
		void Reset();
		void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems ppEnumWorkItems);
	}

	/// <summary>
	/// ITask with the IScheduledWorkItem methods it inherits first.
	/// </summary>
	[ComImport, Guid("148BD524-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface ITask
	{
		/// <summary>
		/// The trigger comes back untyped as an IUnknown object; its index is the one DeleteTrigger
		/// and GetTrigger take.
		/// </summary>
		void CreateTrigger(out ushort piNewTrigger, [MarshalAs(UnmanagedType.IUnknown)] out object ppTrigger);
		void DeleteTrigger([In] ushort iTrigger);
		void GetTriggerCount(out ushort plCount);
		void GetTrigger([In] ushort iTrigger, [MarshalAs(UnmanagedType.IUnknown)] out object ppTrigger);
		void GetTriggerString([In] ushort iTrigger, out IntPtr ppwszTrigger);
		/// <summary>
		/// pCount goes in as the most run times wanted and comes back as the number found;
		/// rgstTaskTimes then points to that many SystemTime values.
		/// </summary>
		void GetRunTimes([In] ref SystemTime pstBegin, [In] ref SystemTime pstEnd, ref ushort pCount, out IntPtr rgstTaskTimes);
		void GetNextRunTime(ref SystemTime pstNextRun);
		void SetIdleWait([In] ushort wIdleMinutes, [In] ushort wDeadlineMinutes);
		void GetIdleWait(out ushort pwIdleMinutes, out ushort pwDeadlineMinutes);
		void Run();
		void Terminate();
		void EditWorkItem([In] IntPtr hParent, [In] uint dwReserved);
		void GetMostRecentRunTime(ref SystemTime pstLastRun);
		/// <summary>
		/// Gets an HRESULT-style status code as a plain int, not thrown.
		/// </summary>
		void GetStatus(out int phrStatus);
		// The HRESULT says whether the task has run (SCHED_S_TASK_HAS_NOT_RUN), so it is kept.
		[PreserveSig]
		int GetExitCode(out uint pdwExitCode);
		void SetComment([In, MarshalAs(UnmanagedType.LPWStr)] string pwszComment);
		void GetComment(out IntPtr ppwszComment);
		void SetCreator([In, MarshalAs(UnmanagedType.LPWStr)] string pwszCreator);
		void GetCreator(out IntPtr ppwszCreator);
		/// <summary>
		/// SizeParamIndex = 0 makes the marshaller take the array length from cbData, so cbData
		/// must equal rgbData.Length.
		/// </summary>
		void SetWorkItemData([In] ushort cbData, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] rgbData);
		void GetWorkItemData(out ushort pcbData, out IntPtr prgbData);
		void SetErrorRetryCount([In] ushort wRetryCount);
		void GetErrorRetryCount(out ushort pwRetryCount);
		void SetErrorRetryInterval([In] ushort wRetryInterval);
		void GetErrorRetryInterval(out ushort pwRetryInterval);
		/// <summary>
		/// This IScheduledWorkItem slot takes the TaskFlags bits; SetTaskFlags further down is a
		/// separate ITask slot with its own raw uint.
		/// </summary>
		void SetFlags([In] TaskFlags dwFlags);
		void GetFlags(out TaskFlags pdwFlags);
		/// <summary>
		/// Both account name and password go to the service as Unicode strings.
		/// </summary>
		void SetAccountInformation([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAccountName, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszPassword);
		void GetAccountInformation(out IntPtr ppwszAccountName);
		/// <summary>
		/// ITask's own methods start here; moving any line above or below this point shifts every
		/// later call onto the wrong slot.
		/// </summary>
		void SetApplicationName([In, MarshalAs(UnmanagedType.LPWStr)] string pwszApplicationName);
		void GetApplicationName(out IntPtr ppwszApplicationName);
		void SetParameters([In, MarshalAs(UnmanagedType.LPWStr)] string pwszParameters);
		void GetParameters(out IntPtr ppwszParameters);
		void SetWorkingDirectory([In, MarshalAs(UnmanagedType.LPWStr)] string pwszWorkingDirectory);
		void GetWorkingDirectory(out IntPtr ppwszWorkingDirectory);
		void SetPriority([In] uint dwPriority);
		void GetPriority(out uint pdwPriority);
		void SetTaskFlags([In] uint dwFlags);
		void GetTaskFlags(out uint pdwFlags);
		/// <summary>
		/// Time limit in milliseconds.
		/// </summary>
		void SetMaxRunTime([In] uint dwMaxRunTimeMS);
		void GetMaxRunTime(out uint pdwMaxRunTimeMS);
	}

	[ComImport, Guid("4086658A-CBBB-11CF-B604-00C04FD8D565"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IProvideTaskPage
	{
		/// <summary>
		/// tpType takes a _TASKPAGE value; phPage receives a property-sheet page handle.
		/// fPersistChanges true has the page save its edits when the sheet closes.
		/// </summary>
		void GetPage([In] int tpType, [In, MarshalAs(UnmanagedType.Bool)] bool fPersistChanges, out IntPtr phPage);
	}

	/// <summary>
	/// Values for GetPage's tpType, one per tab of the task's property sheet.
	/// </summary>
	internal enum _TASKPAGE
	{
		TASKPAGE_TASK = 0,
		TASKPAGE_SCHEDULE = 1,
		TASKPAGE_SETTINGS = 2
	}

	/// <summary>
	/// Bits combine with |; the values are the native ones SetFlags and GetFlags exchange, so none
	/// may be renumbered.
	/// </summary>
	[Flags]
	internal enum TaskFlags : uint
	{
		Interactive = 0x1,
		DeleteWhenDone = 0x2,
		Disabled = 0x4,
		StartOnlyIfIdle = 0x10,
		KillOnIdleEnd = 0x20,
		DontStartIfOnBatteries = 0x40,
		KillIfGoingOnBatteries = 0x80,
		RunOnlyIfDocked = 0x100,
		Hidden = 0x200,
		RunIfConnectedToInternet = 0x400,
		RestartOnIdleResume = 0x800,
		SystemRequired = 0x1000,
		RunOnlyIfLoggedOn = 0x2000
	}

	/// <summary>
	/// Field order and ushort widths match the Win32 SYSTEMTIME exactly (16 bytes); DayOfWeek must
	/// stay between Month and Day.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SystemTime
	{
		public ushort Year;
		public ushort Month;
		public ushort DayOfWeek;
		public ushort Day;
		public ushort Hour;
		public ushort Minute;
		public ushort Second;
		public ushort Milliseconds;
	}

	/// <summary>
	/// comctl32's PROPSHEETHEADER, ANSI as PropertySheet is bound; the pointer-sized unions
	/// keep their native offsets.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct PropSheetHeader
	{
		/// <summary>
		/// Must be set to the struct's marshalled size before the call, since comctl32 reads the
		/// header layout from it.
		/// </summary>
		public uint dwSize;
		public uint dwFlags;
		public IntPtr hwndParent;
		public IntPtr hInstance;
		public IntPtr hIcon;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszCaption;
		public uint nPages;
		/// <summary>
		/// IntPtr, not uint, because this slot is a union with a pointer and must be pointer-sized
		/// to keep later offsets right on 64-bit.
		/// </summary>
		public IntPtr nStartPage;
		/// <summary>
		/// Points to an array of nPages page handles, such as those from GetPage.
		/// </summary>
		public IntPtr phPage;
		public IntPtr pfnCallback;
		/// <summary>
		/// Also a union field, kept pointer-sized for the same reason.
		/// </summary>
		public IntPtr hbmWatermark;
		public IntPtr hplWatermark;
		public IntPtr hbmHeader;
	}
}
