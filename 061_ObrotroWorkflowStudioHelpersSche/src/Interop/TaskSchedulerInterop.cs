/*
 * Declares the Task Scheduler 1.0 COM types and native structures that the scheduler helper uses
 * to list, open, create and edit scheduled tasks. Creating a CTaskScheduler with new creates the
 * COM object by its class id, and casting it to ITaskScheduler queries for that interface. From
 * there, IEnumWorkItems yields task names, and Activate or NewWorkItem yields an ITask. An ITask
 * hands out ITaskTrigger objects that read and write TASK_TRIGGER structs, and IProvideTaskPage
 * hands out property pages that a PropSheetHeader lists for display. Methods without PreserveSig
 * turn a failing HRESULT into an exception, and strings returned as IntPtr are COM memory that the
 * caller reads and frees.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.WFSScheduler.Win10Scheduler
{
    // COM interop for the Windows Task Scheduler 1.0 interfaces (mstask) that SchedHelper calls.
    // Interfaces list every method of their vtable, in order, so the calls land on the right slot.

    [ComImport, Guid("148BD52A-A2AB-11CE-B11F-00AA00530503")]
    internal class CTaskScheduler
    {
    }

    /// <summary>
    /// InterfaceIsIUnknown puts the first method right after IUnknown's three slots, with no
    /// IDispatch slots in between.
    /// </summary>
    [ComImport, Guid("148BD527-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ITaskScheduler
    {
        void SetTargetComputer([In, MarshalAs(UnmanagedType.LPWStr)] string pwszComputer);
        /// <summary>
        /// The name comes back as a raw pointer, so the marshaller neither converts nor frees it.
        /// The caller reads it, for instance with Marshal.PtrToStringUni, then frees it with
        /// Marshal.FreeCoTaskMem.
        /// </summary>
        void GetTargetComputer(out IntPtr ppwszComputer);
        void Enum([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems ppEnumWorkItems);
        /// <summary>
        /// riid names the interface wanted, for instance typeof(ITask).GUID, and the object returns
        /// as IUnknown to be cast to that interface. An unknown name surfaces as a COMException
        /// because the HRESULT is not preserved.
        /// </summary>
        void Activate([In, MarshalAs(UnmanagedType.LPWStr)] string pwszName, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
        void Delete([In, MarshalAs(UnmanagedType.LPWStr)] string pwszName);
        /// <summary>
        /// rclsid picks the class of the new item and riid the interface returned, which is cast
        /// the same way as after Activate.
        /// </summary>
        void NewWorkItem([In, MarshalAs(UnmanagedType.LPWStr)] string pwszTaskName, [In] ref Guid rclsid, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
        void AddWorkItem([In, MarshalAs(UnmanagedType.LPWStr)] string pwszTaskName, [MarshalAs(UnmanagedType.Interface)] IScheduledWorkItem pWorkItem);
        void IsOfType([In, MarshalAs(UnmanagedType.LPWStr)] string pwszName, [In] ref Guid riid);
    }

    [ComImport, Guid("148BD528-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumWorkItems
    {
        // S_FALSE (fewer fetched than asked) is a success, so the HRESULT is kept.
        [PreserveSig]
        int Next([In] uint celt, out IntPtr rgpwszNames, out uint pceltFetched);
        void Skip([In] uint celt);
        void Reset();
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems ppEnumWorkItems);
    }

    /// <summary>
    /// Any edit to these signatures or their order has to be made in ITask's copy too, or ITask's
    /// calls land on the wrong slots.
    /// </summary>
    [ComImport, Guid("A6B952F0-A4B1-11D0-997D-00AA006887EC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IScheduledWorkItem
    {
        /// <summary>
        /// piNewTrigger returns the new trigger's index, the value that DeleteTrigger, GetTrigger
        /// and GetTriggerString take.
        /// </summary>
        void CreateTrigger(out ushort piNewTrigger, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void DeleteTrigger([In] ushort iTrigger);
        void GetTriggerCount(out ushort plCount);
        void GetTrigger([In] ushort iTrigger, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void GetTriggerString([In] ushort iTrigger, out IntPtr ppwszTrigger);
        /// <summary>
        /// pCount goes in as the most run times wanted and comes back as the number found.
        /// rgstTaskTimes then points to that many SystemTime structs, 16 bytes each, in COM memory
        /// the caller frees.
        /// </summary>
        void GetRunTimes([In] ref SystemTime pstBegin, [In] ref SystemTime pstEnd, ref ushort pCount, out IntPtr rgstTaskTimes);
        void GetNextRunTime(ref SystemTime pstNextRun);
        void SetIdleWait([In] ushort wIdleMinutes, [In] ushort wDeadlineMinutes);
        void GetIdleWait(out ushort pwIdleMinutes, out ushort pwDeadlineMinutes);
        void Run();
        void Terminate();
        void EditWorkItem([In] IntPtr hParent, [In] uint dwReserved);
        void GetMostRecentRunTime(out SystemTime pstLastRun);
        void GetStatus(out int phrStatus);
        void GetExitCode(out uint pdwExitCode);
        void SetComment([In, MarshalAs(UnmanagedType.LPWStr)] string pwszComment);
        void GetComment(out IntPtr ppwszComment);
        void SetCreator([In, MarshalAs(UnmanagedType.LPWStr)] string pwszCreator);
        void GetCreator(out IntPtr ppwszCreator);
        /// <summary>
        /// cbData is a ushort, so at most 65 535 bytes can be passed; rgbData points to native
        /// memory the caller allocates and fills.
        /// </summary>
        void SetWorkItemData([In] ushort cbData, [In] IntPtr rgbData);
        void GetWorkItemData(out ushort pcbData, out IntPtr prgbData);
        void SetErrorRetryCount([In] ushort wRetryCount);
        void GetErrorRetryCount(out ushort pwRetryCount);
        void SetErrorRetryInterval([In] ushort wRetryInterval);
        void GetErrorRetryInterval(out ushort pwRetryInterval);
        void SetFlags([In] uint dwFlags);
        void GetFlags(out uint pdwFlags);
        /// <summary>
        /// The password travels as a raw pointer, so the caller owns the native buffer and decides
        /// when to clear and free it.
        /// </summary>
        void SetAccountInformation([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAccountName, [In] IntPtr pwszPassword);
        void GetAccountInformation(out IntPtr ppwszAccountName);
    }

    // ITask extends IScheduledWorkItem: its vtable repeats the base methods before its own.
    [ComImport, Guid("148BD524-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ITask
    {
        /// <summary>
        /// The inherited methods are copied rather than inherited from IScheduledWorkItem, because
        /// a ComImport interface's vtable holds only the members it declares itself.
        /// </summary>
        void CreateTrigger(out ushort piNewTrigger, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void DeleteTrigger([In] ushort iTrigger);
        void GetTriggerCount(out ushort plCount);
        void GetTrigger([In] ushort iTrigger, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger ppTrigger);
        void GetTriggerString([In] ushort iTrigger, out IntPtr ppwszTrigger);
        void GetRunTimes([In] ref SystemTime pstBegin, [In] ref SystemTime pstEnd, ref ushort pCount, out IntPtr rgstTaskTimes);
        void GetNextRunTime(ref SystemTime pstNextRun);
        void SetIdleWait([In] ushort wIdleMinutes, [In] ushort wDeadlineMinutes);
        void GetIdleWait(out ushort pwIdleMinutes, out ushort pwDeadlineMinutes);
        void Run();
        void Terminate();
        void EditWorkItem([In] IntPtr hParent, [In] uint dwReserved);
        void GetMostRecentRunTime(out SystemTime pstLastRun);
        void GetStatus(out int phrStatus);
        void GetExitCode(out uint pdwExitCode);
        void SetComment([In, MarshalAs(UnmanagedType.LPWStr)] string pwszComment);
        void GetComment(out IntPtr ppwszComment);
        void SetCreator([In, MarshalAs(UnmanagedType.LPWStr)] string pwszCreator);
        void GetCreator(out IntPtr ppwszCreator);
        void SetWorkItemData([In] ushort cbData, [In] IntPtr rgbData);
        void GetWorkItemData(out ushort pcbData, out IntPtr prgbData);
        void SetErrorRetryCount([In] ushort wRetryCount);
        void GetErrorRetryCount(out ushort pwRetryCount);
        void SetErrorRetryInterval([In] ushort wRetryInterval);
        void GetErrorRetryInterval(out ushort pwRetryInterval);
        void SetFlags([In] uint dwFlags);
        void GetFlags(out uint pdwFlags);
        void SetAccountInformation([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAccountName, [In] IntPtr pwszPassword);
        void GetAccountInformation(out IntPtr ppwszAccountName);
        /// <summary>
        /// ITask's own methods start here: after IUnknown's 3 slots and the 29 copied methods, this
        /// is slot 32, counting from 0.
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
        /// The time is in milliseconds in a uint: one hour is 3 600 000, and the largest value, 4
        /// 294 967 295, is about 49.7 days.
        /// </summary>
        void SetMaxRunTime([In] uint dwMaxRunTimeMS);
        void GetMaxRunTime(out uint pdwMaxRunTimeMS);
    }

    [ComImport, Guid("148BD52B-A2AB-11CE-B11F-00AA00530503"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ITaskTrigger
    {
        /// <summary>
        /// GetTrigger fills a TASK_TRIGGER the same way, so reading, changing one field and writing
        /// back keeps the union and flags the caller did not touch.
        /// </summary>
        void SetTrigger([In] ref TASK_TRIGGER pTrigger);
        void GetTrigger(out TASK_TRIGGER pTrigger);
        void GetTriggerString(out IntPtr ppwszTrigger);
    }

    [ComImport, Guid("4086658A-CBBB-11CF-B604-00C04FD8D565"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IProvideTaskPage
    {
        /// <summary>
        /// fPersistChanges marshals as a 4-byte Win32 BOOL. phPage returns a native page handle,
        /// the kind that PropSheetHeader.phpage points to an array of.
        /// </summary>
        void GetPage([In] _TASKPAGE tpType, [In, MarshalAs(UnmanagedType.Bool)] bool fPersistChanges, out IntPtr phPage);
    }

    /// <summary>
    /// Each value n matches the PropPages bit 1 &lt;&lt; n, so Schedule (1) pairs with
    /// PropPages.Schedule (0x2).
    /// </summary>
    internal enum _TASKPAGE
    {
        TASKPAGE_TASK = 0,
        TASKPAGE_SCHEDULE = 1,
        TASKPAGE_SETTINGS = 2
    }

    /// <summary>
    /// Stored in TASK_TRIGGER as a 4-byte int; it says which layout the Type union holds.
    /// </summary>
    internal enum TASK_TRIGGER_TYPE
    {
        TASK_TIME_TRIGGER_ONCE = 0,
        TASK_TIME_TRIGGER_DAILY = 1,
        TASK_TIME_TRIGGER_WEEKLY = 2,
        TASK_TIME_TRIGGER_MONTHLYDATE = 3,
        TASK_TIME_TRIGGER_MONTHLYDOW = 4,
        TASK_EVENT_TRIGGER_ON_IDLE = 5,
        TASK_EVENT_TRIGGER_AT_SYSTEMSTART = 6,
        TASK_EVENT_TRIGGER_AT_LOGON = 7
    }

    /// <summary>
    /// Combine this bit with the flags already read rather than replacing them: flags 0x1 with this
    /// bit set become 0x5, and 0x5 &amp; ~0x4 clears it back to 0x1.
    /// </summary>
    [Flags]
    internal enum TaskFlags : uint
    {
        TASK_FLAG_DISABLED = 0x4
    }

    /// <summary>
    /// Same bit value as TaskFlags.TASK_FLAG_DISABLED, but for TASK_TRIGGER.rgFlags, so it turns
    /// off one trigger rather than the whole task.
    /// </summary>
    [Flags]
    internal enum TriggerFlags : uint
    {
        TASK_TRIGGER_FLAG_DISABLED = 0x4
    }

    /// <summary>
    /// Matches the Win32 SYSTEMTIME layout: eight ushorts, 16 bytes, with DayOfWeek between Month
    /// and Day, so the field order must stay as it is.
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

    // The trigger-type union (daily, weekly, monthly data), carried through unchanged.
    [StructLayout(LayoutKind.Sequential)]
    internal struct TRIGGER_TYPE_UNION
    {
        /// <summary>
        /// Data1 (4 bytes) with Data2 and Data3 (2 each) gives 8 bytes, the size of the native
        /// union; callers read or write these fields by the layout that TriggerType selects.
        /// </summary>
        public uint Data1;
        public ushort Data2;
        public ushort Data3;
    }

    /// <summary>
    /// Marshal.SizeOf gives 48 bytes: ten ushorts (20), three uints (12), the enum (4), the union
    /// (8) and two ushorts (4). cbTriggerSize carries that size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TASK_TRIGGER
    {
        public ushort cbTriggerSize;
        public ushort Reserved1;
        public ushort wBeginYear;
        public ushort wBeginMonth;
        public ushort wBeginDay;
        public ushort wEndYear;
        public ushort wEndMonth;
        public ushort wEndDay;
        public ushort wStartHour;
        public ushort wStartMinute;
        public uint MinutesDuration;
        public uint MinutesInterval;
        public uint rgFlags;
        public TASK_TRIGGER_TYPE TriggerType;
        public TRIGGER_TYPE_UNION Type;
        public ushort Reserved2;
        public ushort wRandomMinutesInterval;
    }

    // The pages of the task's property sheet that ShowTaskEditor can show.
    [Flags]
    internal enum PropPages
    {
        /// <summary>
        /// The bits combine: Task | Settings is 0x5 and asks for those two pages.
        /// </summary>
        Task = 0x1,
        Schedule = 0x2,
        Settings = 0x4
    }

    /// <summary>
    /// Bits for PropSheetHeader.dwFlags, combined with OR.
    /// </summary>
    internal enum PropSheetFlags : uint
    {
        PSH_NOAPPLYNOW = 0x80
    }

    // comctl32's PROPSHEETHEADER (ANSI, as PropertySheet is bound). nPages is an IntPtr so the
    // pointer-sized unions after it keep their native offsets.
    [StructLayout(LayoutKind.Sequential)]
    internal struct PropSheetHeader
    {
        /// <summary>
        /// Set to the struct's marshalled size from Marshal.SizeOf: two uints plus eleven
        /// pointer-sized fields, which is 52 bytes in a 32-bit process and 96 in a 64-bit one.
        /// </summary>
        public uint dwSize;
        public uint dwFlags;
        public IntPtr hwndParent;
        public IntPtr hInstance;
        public IntPtr hIcon;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pszCaption;
        public IntPtr nPages;
        public IntPtr nStartPage;
        /// <summary>
        /// Points to a native array of nPages page handles, such as GetPage returns; the array has
        /// to stay allocated for the whole PropertySheet call.
        /// </summary>
        public IntPtr phpage;
        public IntPtr pfnCallback;
        public IntPtr hbmWatermark;
        public IntPtr hplWatermark;
        public IntPtr hbmHeader;
    }
}
