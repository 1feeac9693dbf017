/*
 * Wraps the Windows Task Scheduler COM interfaces to list, enable, disable, delete, create and
 * describe scheduled jobs, and to show the native schedule property pages for a job. A job is
 * addressed by a prefix plus its GUID, and its schedule travels as the raw bytes of a job file.
 * Methods write those bytes to a temp file, Load them into a work item, and Save or read them
 * back. Each method creates its own CTaskScheduler, so calls share no state apart from the cached
 * ResourceManager. Strings returned by the COM calls go through CoTaskMem.LPWStrToString, which
 * also frees them.
 */
using System;
using System.Globalization;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using System.Security.AccessControl;
using System.Xml;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using Obrotro.WFSScheduler.Win10Scheduler;

namespace Obrotro.WorkflowStudio.Helpers.SchedHelper
{
    /// <summary>
    /// Has no members; Win10Scheduler derives from it.
    /// </summary>
    public class WFSScheduler //Base class for Schedulers
    {

    }

    /// <summary>
    /// Holds a task name and declares the schedule operations that Win10Task implements against the
    /// COM scheduler.
    /// </summary>
    public abstract class WFSTask //Base class for Tasks 
    {
        /// <summary>
        /// Backing field for Name; it is set only through the constructor or the Name setter.
        /// </summary>
        private string name;

        public abstract string GetTaskDefinitionXml();
        /// <summary>
        /// Two overloads: this one edits a job file on disk in place, while the byte[] one edits a
        /// copy and returns the resulting bytes, or null if the user cancels.
        /// </summary>
        public abstract void EditTaskProperties(string taskName, String fileName);
        public abstract byte[] EditTaskProperties(string taskName, byte[] taskDataIn);
        public abstract string GetTaskSummary(byte[] taskData);
        public abstract void ScheduleTask(string serviceName, Guid jobID, byte[] scheduleInfo);

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// The name is stored through the Name property. Win10Task later uses it to activate the
        /// scheduler item and as the property sheet caption.
        /// </summary>
        public WFSTask(string value)
        {
            Name = value;
        }
    }
}

namespace Obrotro.WorkflowStudio.Helpers.SchedHelper.Properties 
{
    /// <summary>
    /// Typed accessor for the three localized error messages thrown by the scheduler classes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        /// <summary>
        /// Created on first use by ResourceManager and reused afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Stays null unless Culture is set, in which case lookups use the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's full name, or every
                    // GetString below fails to find its resource.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Helpers.SchedHelper.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentCulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Message thrown by GetScheduledTasks when the scheduler object cannot be obtained as
        /// ITaskScheduler.
        /// </summary>
        internal static string ERR_NOCONN_SCHEDULER {
            get {
                return ResourceManager.GetString("ERR_NOCONN_SCHEDULER", resourceCulture);
            }
        }

        /// <summary>
        /// Message thrown by ShowTaskEditor when the requested PropPages flags select no page.
        /// </summary>
        internal static string ERR_NOPROPPAGES_SCHEDULER {
            get {
                return ResourceManager.GetString("ERR_NOPROPPAGES_SCHEDULER", resourceCulture);
            }
        }

        /// <summary>
        /// Message thrown by ShowTaskEditor when PropertySheet returns a negative value.
        /// </summary>
        internal static string ERR_PROPSHEETFAILED_SCHEDULER {
            get {
                return ResourceManager.GetString("ERR_PROPSHEETFAILED_SCHEDULER", resourceCulture);
            }
        }
    }
}


namespace Obrotro.WorkflowStudio.Helpers.SchedHelper
{
    /// <summary>
    /// Static methods here act on one job by GUID. They swallow all exceptions, so a missing job or
    /// a COM failure returns silently.
    /// </summary>
    public class Win10Scheduler : WFSScheduler //Win10 scheduler class
    {
        /// <summary>
        /// Enumerates every work item name in batches of up to uCount (5), wrapping each name in a
        /// Win10Task. For example, 12 items arrive as batches of 5, 5 and 2, then a batch of 0 ends
        /// the loop. Returns null when Enum yields no enumerator, and an empty array when there are
        /// no items.
        /// </summary>
        public WFSTask[] GetScheduledTasks()
        {
            var sched = new CTaskScheduler();
            ITaskScheduler itaskSched = (ITaskScheduler)sched;
            if (null == itaskSched)
                throw new Exception(Obrotro.WorkflowStudio.Helpers.SchedHelper.Properties.Resources.ERR_NOCONN_SCHEDULER);

            IEnumWorkItems iEnumWorkItems = null;
            itaskSched.Enum(out iEnumWorkItems);
            if (null != iEnumWorkItems)
            {
                // The initial value is overwritten by the out parameter of Next; only the count
                // Next reports is used.
                uint lCount = 5;

                IntPtr p_names = IntPtr.Zero;
                uint uCount = 5;
                iEnumWorkItems.Next(uCount, out p_names, out lCount);

                List<Win10Task> taskList = new List<Win10Task>();
                // lCount is the number of names actually fetched by the last Next call, so a short
                // final batch is read only up to its real size.
                while (lCount > 0)
                {
                    for (int i = 0; i < lCount; i++)
                    {
                        // p_names points to an array of string pointers. Entry i sits at byte
                        // offset i * IntPtr.Size, for example 16 for i = 2 in a 64-bit process.
                        IntPtr p_name = Marshal.ReadIntPtr(p_names, i * IntPtr.Size);
                        string name = CoTaskMem.LPWStrToString(p_name);
                        Win10Task wfTask = new Win10Task(name);
                        taskList.Add(wfTask);
                    }

                    iEnumWorkItems.Next(uCount, out p_names, out lCount);
                }

                // The array is returned as WFSTask[] through array covariance.
                Win10Task[] retTasks = new Win10Task[taskList.Count];
                taskList.CopyTo(retTasks);

                return retTasks;
            }

            return null;
        }

        public static void DeleteScheduledTask(string serviceName, Guid jobID)
        {
            string prefix = EnglishOnly.Scheduled_Job_Name_Prefix;
            // The job name is the prefix followed by the GUID in its default hyphenated form, the
            // same scheme used by EnableScheduledTask, DisableScheduledTask and GetScheduleDetail.
            string jobName = prefix + jobID.ToString();

            var sched = new CTaskScheduler();
            ITaskScheduler itaskSched = (ITaskScheduler)sched;
            // Any failure, including a job that does not exist, is ignored.
            try
            {
                itaskSched.Delete(jobName);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Marks the work item and each of its triggers as disabled, then writes the job back to
        /// its own file. Any failure along the way leaves the job as it was on disk and is not
        /// reported.
        /// </summary>
        public static void DisableScheduledTask(string serviceName, Guid jobID)
        {
            string prefix = EnglishOnly.Scheduled_Job_Name_Prefix;
            string jobName = prefix + jobID.ToString();

            var sched = new CTaskScheduler();
            ITaskScheduler itaskSched = (ITaskScheduler)sched;
            try
            {
                object task;
                // IID_ITask is passed by ref, which is why WinTask10Guids exposes it as a writable
                // static field.
                itaskSched.Activate(jobName, ref WinTask10Guids.IID_ITask, out task);
                IScheduledWorkItem scheduledWI = (IScheduledWorkItem)task;

                uint flags;
                scheduledWI.GetFlags(out flags);
                // OR sets only the disabled bit and keeps every other flag the item already had.
                flags = flags | (uint)TaskFlags.TASK_FLAG_DISABLED;
                scheduledWI.SetFlags(flags);

                ushort triggerCount;
                // Update the triggers by setting the flag 
                scheduledWI.GetTriggerCount(out triggerCount);

                for (ushort i = 0; i < triggerCount; i++)
                {
                    ITaskTrigger triggerTT;
                    scheduledWI.GetTrigger(i, out triggerTT);
                    TASK_TRIGGER TT;
                    triggerTT.GetTrigger(out TT);
                    // The change lives only in the local TASK_TRIGGER copy until SetTrigger writes
                    // it back into the trigger.
                    TT.rgFlags = TT.rgFlags | (uint)TriggerFlags.TASK_TRIGGER_FLAG_DISABLED;
                    triggerTT.SetTrigger(ref TT);
                }

                //Task needs to be replaced to be saved.
                IPersistFile file = (IPersistFile)scheduledWI;
                // A null file name saves to the file the item was activated from. Without this
                // call, the flag changes made above are not written to disk.
                file.Save(null, true);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Mirror of DisableScheduledTask: clears the disabled bit on the work item and on each
        /// trigger, then saves the job to its own file.
        /// </summary>
        public static void EnableScheduledTask(string serviceName, Guid jobID)
        {
            string prefix = EnglishOnly.Scheduled_Job_Name_Prefix;
            string jobName = prefix + jobID.ToString();

            var sched = new CTaskScheduler();
            ITaskScheduler itaskSched = (ITaskScheduler)sched;
            try
            {
                object task;
                itaskSched.Activate(jobName, ref WinTask10Guids.IID_ITask, out task);
                IScheduledWorkItem scheduledWI = (IScheduledWorkItem)task;

                uint flags;
                scheduledWI.GetFlags(out flags);
                // AND with the complement clears only the disabled bit; other flags are kept
                // unchanged.
                flags &= ~(uint)TaskFlags.TASK_FLAG_DISABLED;
                scheduledWI.SetFlags(flags);

                ushort triggerCount;
                // Update the triggers by clearing the flag 
                scheduledWI.GetTriggerCount(out triggerCount);

                for (ushort i = 0; i < triggerCount; i++)
                {
                    ITaskTrigger triggerTT;
                    scheduledWI.GetTrigger(i, out triggerTT);
                    TASK_TRIGGER TT;
                    triggerTT.GetTrigger(out TT);
                    // Clears the bit in the copy; SetTrigger below stores it back into the
                    // trigger.
                    TT.rgFlags &= ~(uint)TriggerFlags.TASK_TRIGGER_FLAG_DISABLED;
                    triggerTT.SetTrigger(ref TT);
                }

                //Task needs to be replaced to be saved.
                IPersistFile file = (IPersistFile)scheduledWI;
                // Writes back to the activated job's own file, as in DisableScheduledTask.
                file.Save(null, true);
            } catch (Exception)
            {}
        }
    }//Win10Scheduler

    /// <summary>
    /// Instance methods use Name and an ITask obtained through CTaskScheduler. The schedule bytes
    /// exchanged with callers are complete job file contents.
    /// </summary>
    public class Win10Task : WFSTask //Win10 task class
    {

        /*
         *  Private funcs follow
         */
        #region Private Functions

        public Win10Task(string name) : base(name)
        {
        
        }

        /// <summary>
        /// Builds a RegistrationInfo element with Author taken from GetCreator, a fixed Version,
        /// and Description taken from GetComment, in that child order. Every child is created in
        /// taskNode's namespace, so the elements serialize without their own namespace
        /// declarations.
        /// </summary>
        private void AddRegistrationInfo(ITask task, XmlDocument doc, XmlElement taskNode)
        {
            XmlElement regNode = doc.CreateElement(EnglishOnly.TaskXML_RegistrationInfo_Node, taskNode.NamespaceURI);
            XmlElement dateNode = doc.CreateElement(EnglishOnly.TaskXML_Date_Node, taskNode.NamespaceURI);
            XmlElement authorNode = doc.CreateElement(EnglishOnly.TaskXML_Author_Node, taskNode.NamespaceURI);
            XmlElement versionNode = doc.CreateElement(EnglishOnly.TaskXML_Version_Node, taskNode.NamespaceURI);
            XmlElement descriptionNode = doc.CreateElement(EnglishOnly.TaskXML_Description_Node, taskNode.NamespaceURI);
            IntPtr pText;
            string szText;

            task.GetCreator(out pText);
            // LPWStrToString frees pText, so pText is reused for the next COM string without
            // leaking the previous one.
            szText = CoTaskMem.LPWStrToString(pText);
            authorNode.InnerText = szText;
            regNode.AppendChild(authorNode);

            versionNode.InnerText = EnglishOnly.TaskXML_Default_Version;
            regNode.AppendChild(versionNode);

            task.GetComment(out pText);
            szText = CoTaskMem.LPWStrToString(pText);
            descriptionNode.InnerText = szText;
            regNode.AppendChild(descriptionNode);

            task.GetApplicationName(out pText);
            szText = CoTaskMem.LPWStrToString(pText);

            taskNode.AppendChild(regNode);
        }

        /// <summary>
        /// Reads each trigger's TASK_TRIGGER to switch on its type, then appends Author, Version
        /// and Description children under a Triggers element attached to taskNode.
        /// </summary>
        private void AddTriggerInfo(ITask task, XmlDocument doc, XmlElement taskNode)
        {
            XmlElement triggersNode = doc.CreateElement(EnglishOnly.TaskXML_Triggers_Node, taskNode.NamespaceURI);
            ushort triggerCount;
            task.GetTriggerCount(out triggerCount);
            for (ushort index = 0; index < triggerCount; ++index)
            {
                ITaskTrigger ct;
                task.GetTrigger(index, out ct);
                TASK_TRIGGER tt;
                ct.GetTrigger(out tt);
                switch (tt.TriggerType)
                {
                    case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_ONCE:
                        break;

                    case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY:
                        break;

                    case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY:
                        break;

                    case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE:
                        break;

                    case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW:
                        break;

                    case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_ON_IDLE:
                        break;

                    case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_AT_SYSTEMSTART:
                        break;  

                    case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_AT_LOGON:
                        break;
                }
            }

            XmlElement dateNode = doc.CreateElement(EnglishOnly.TaskXML_Date_Node, taskNode.NamespaceURI);
            XmlElement authorNode = doc.CreateElement(EnglishOnly.TaskXML_Author_Node, taskNode.NamespaceURI);
            XmlElement versionNode = doc.CreateElement(EnglishOnly.TaskXML_Version_Node, taskNode.NamespaceURI);
            XmlElement descriptionNode = doc.CreateElement(EnglishOnly.TaskXML_Description_Node, taskNode.NamespaceURI);
            IntPtr pText;
            string szText;

            task.GetCreator(out pText);
            szText = CoTaskMem.LPWStrToString(pText);
            authorNode.InnerText = szText;
            triggersNode.AppendChild(authorNode);

            versionNode.InnerText = EnglishOnly.TaskXML_Default_Version;
            triggersNode.AppendChild(versionNode);

            task.GetComment(out pText);
            szText = CoTaskMem.LPWStrToString(pText);
            descriptionNode.InnerText = szText;
            triggersNode.AppendChild(descriptionNode);

            taskNode.AppendChild(triggersNode);
        }


        /// <summary>
        /// Builds a document whose root Task element carries the task schema namespace, fills in
        /// the registration info, and saves it to the fixed default file location. This overwrites
        /// that file on every call.
        /// </summary>
        private void GetTaskDefinitionXml(ITask task)
        {
            // Get the taskdefintion of an existing task.
            XmlDocument doc = new XmlDocument();
            XmlElement taskNode = doc.CreateElement(EnglishOnly.TaskXML_Task_Node, EnglishOnly.TaskXML_Task_SchemaLink);

            // ************* REGISTRATION INFO *******************
            AddRegistrationInfo(task, doc, taskNode);

            // The root is attached after its children are built; XmlDocument accepts only one root
            // element, and this document receives just this one.
            doc.AppendChild(taskNode);
            doc.Save(EnglishOnly.TaskXML_Default_File_Location);
        }
        #endregion



        /*
         * Public functions follow
         */
        #region Public Functions

        public override string GetTaskDefinitionXml()
        {
            // Activates the item named Name and hands it to the private overload. The definition
            // reaches callers through the file that overload saves, not through the returned
            // taskDef.
            string taskDef = null;
            var taskSched = new CTaskScheduler();
            ITaskScheduler ITS = (ITaskScheduler)taskSched;
            object task = null;
            Guid guid = WinTask10Guids.IID_ITask;
            ITS.Activate(Name, ref WinTask10Guids.IID_ITask, out task);

            ITask waitingTask = (ITask)task;
            if (waitingTask != null)
            {
                GetTaskDefinitionXml(waitingTask);
            }

            return taskDef;
        }

        /// <summary>
        /// Creates a work item named taskName and tries to load the job file at fileName into it.
        /// It then shows the Schedule and Settings pages and saves the item regardless of which
        /// button closed the dialog. A file that loaded is saved back to itself; otherwise the new
        /// item is written to fileName.
        /// </summary>
        public override void EditTaskProperties(string taskName, String fileName)
        {

            CTaskScheduler ts = new CTaskScheduler();
            ITaskScheduler its = (ITaskScheduler)ts;
            object o = null;
            Guid guid = WinTask10Guids.IID_ITask;
            its.NewWorkItem(taskName, ref WinTask10Guids.CLSID_Task, ref WinTask10Guids.IID_ITask, out o);

            IPersistFile pf = (IPersistFile)o;

            ITask it = (ITask)o;
            bool loaded = false;
            try
            {
                // A failed Load, such as a missing file, is swallowed, and loaded stays false so
                // the save below creates the file instead.
                pf.Load(fileName, 2);
                loaded = true;
            } catch (Exception) { }

            if (it != null)
            {
                ShowTaskEditor(PropPages.Schedule | PropPages.Settings, it);
                pf = (IPersistFile)it;
                if (loaded)
                    pf.Save(null, false);
                else
                    pf.Save(fileName, true);
            }
        }

        /// <summary>
        /// Returns the edited job file bytes, or null when the user does not accept the dialog or
        /// any step fails. If taskName already exists, NewWorkItem throws and the existing item is
        /// activated instead. inUse then keeps that item from being deleted at the end.
        /// </summary>
        public override byte[] EditTaskProperties(string taskName, byte[] taskData)
        {
            CTaskScheduler ts = new CTaskScheduler();
            ITaskScheduler its = (ITaskScheduler)ts;
            object o = null;
            Guid guid = WinTask10Guids.IID_ITask;
            byte[] scheduleInfo = null;
            bool inUse = false;
            try
            {
                its.NewWorkItem(taskName, ref WinTask10Guids.CLSID_Task, ref WinTask10Guids.IID_ITask, out o);
            }
            catch
            {
                its.Activate(taskName, ref WinTask10Guids.IID_ITask, out o);
                inUse = true;
            }

            // No separator is inserted here, so the expansion of ENVVAR_TEMP or the prefix must
            // supply one for the file to land inside the temp folder.
            string tempPath = GetTempFolder() + EnglishOnly.Task_TempFileName_Prefix + System.Guid.NewGuid().ToString();

            try
            {
                IPersistFile pf = (IPersistFile)o;
                ITask it = (ITask)o;

                ITaskTrigger trigger = null;
                ushort temp;
                // Gives a fresh item one trigger starting at 00:00 with no flags set, so the
                // Schedule page opens with an enabled entry. If taskData is loaded afterwards, its
                // contents replace this trigger.
                it.CreateTrigger(out temp, out trigger);
                TASK_TRIGGER taskTrigger;
                trigger.GetTrigger(out taskTrigger);
                taskTrigger.wStartHour = 0;
                taskTrigger.wStartMinute = 0;
                taskTrigger.rgFlags = 0;
                trigger.SetTrigger(ref taskTrigger);


                if (taskData != null)
                {
                    // Job data is loaded only from a file, so the incoming bytes are written out
                    // first and then loaded with Load.
                    System.IO.File.WriteAllBytes(tempPath, taskData);
                    pf.Load(tempPath, 2);
                }
                if (it != null)
                {
                    // Only a return of exactly 1 counts as acceptance. Any other non-negative
                    // value gives null, and a negative value makes ShowTaskEditor throw, which the
                    // catch below turns into a null result.
                    int result = ShowTaskEditor(PropPages.Schedule | PropPages.Settings, it);

                    // User canceled - return null
                    if (result != 1)
                        return null;

                    pf = (IPersistFile)it;
                    // After a Load, a null name saves to the current file, which is tempPath. A
                    // fresh item has no file yet, so it is saved to tempPath explicitly. Either
                    // way, tempPath then holds the edited job.
                    if (taskData != null)
                        pf.Save(null, false);
                    else
                        pf.Save(tempPath, false);

                    scheduleInfo = System.IO.File.ReadAllBytes(tempPath);
                }
            } catch (Exception e)
            {

            }
            //delete the job in case we created it using the newworkitem above
            //all we need is the schedule info. Leaving it around will screw us later
            if (inUse == false)
            {
                // Skipped for an item that already existed before this call. Any delete error is
                // ignored.
                try
                {
                    its.Delete(tempPath);
                }
                catch (Exception e)
                {
                } //nevermind. maybe it didn't exist after all
            }
            return scheduleInfo;
        }//end EditTaskProperties

        /// <summary>
        /// Returns the trigger descriptions of the job encoded in taskData, one per line. It
        /// returns "" when taskData is null, because the new item has no triggers, and also when
        /// any step fails. The work item gets a fresh GUID name so it does not collide with an
        /// existing job.
        /// </summary>
        public override string GetTaskSummary(byte[] taskData)
        {
            CTaskScheduler ts = new CTaskScheduler();
            ITaskScheduler its = (ITaskScheduler)ts;
            object o = null;
            Guid guid = WinTask10Guids.IID_ITask;

            string guidString = System.Guid.NewGuid().ToString();
            try
            {
                its.NewWorkItem(guidString, ref WinTask10Guids.CLSID_Task, ref WinTask10Guids.IID_ITask, out o);
            } catch (Exception) //May throw E_ALREADY_EXISTS if job already exists
            {
                its.Activate(guidString, ref WinTask10Guids.IID_ITask, out o);   
            }

            // Same naming scheme as in EditTaskProperties; the temp file and the work item share
            // the GUID.
            string tempPath = GetTempFolder() + EnglishOnly.Task_TempFileName_Prefix + guidString;

            try
            {
                IPersistFile pf = (IPersistFile)o;
                ITask it = (ITask)o;

                // With null data, nothing is loaded and the fresh item's empty trigger list is
                // summarized.
                if (taskData != null)   // It's OK if nothing saved on disk.
                {
                    System.IO.File.WriteAllBytes(tempPath, taskData);
                    pf.Load(tempPath, 2);
                }
                if (it != null)
                {
                    string summary = GetTaskSummaryText(it);
                    return summary;
                }
            } catch (Exception e) { }

            return "";

        }//end GetTaskSummary

        /// <summary>
        /// Shows a modal property sheet with the task pages selected by the pages flags and returns
        /// PropertySheet's result. It throws if no page is selected or if the sheet fails. If the
        /// task has no trigger, one is created with its disabled bit cleared, so the Schedule page
        /// has an entry to edit.
        /// </summary>
        internal int ShowTaskEditor(PropPages pages, ITask iTask)
        {
            ushort triggerCount;
            iTask.GetTriggerCount(out triggerCount);
            if (triggerCount == 0)
            {
                ITaskTrigger trigger = null;
                ushort iTrigger;
                iTask.CreateTrigger(out iTrigger, out trigger);
                TASK_TRIGGER task;
                trigger.GetTrigger(out task);
                task.rgFlags &= ~(uint)TriggerFlags.TASK_TRIGGER_FLAG_DISABLED;
                trigger.SetTrigger(ref task);
            }

            PropSheetHeader psh = new PropSheetHeader();
            IProvideTaskPage pvTaskPage = (IProvideTaskPage)iTask;
            // Three slots cover the three possible pages. Pages are added in the order Task,
            // Schedule, Settings, so Schedule|Settings gives pgcount 2 with Schedule in slot 0.
            IntPtr[] hpages = new IntPtr[3];
            IntPtr hPage;
            int pgcount = 0;
            if ((pages & PropPages.Task) != 0)
            {
                pvTaskPage.GetPage(_TASKPAGE.TASKPAGE_TASK, false, out hPage);
                hpages[pgcount++] = hPage;
            }
            if ((pages & PropPages.Schedule) != 0)
            {
                pvTaskPage.GetPage(_TASKPAGE.TASKPAGE_SCHEDULE, false, out hPage);
                hpages[pgcount++] = hPage;
            }
            if ((pages & PropPages.Settings) != 0)
            {
                pvTaskPage.GetPage(_TASKPAGE.TASKPAGE_SETTINGS, false, out hPage);
                hpages[pgcount++] = hPage;
            }
            if (pgcount == 0)
                throw new ArgumentException(Obrotro.WorkflowStudio.Helpers.SchedHelper.Properties.Resources.ERR_NOPROPPAGES_SCHEDULER);
            // dwSize must be the marshaled size of the header, so native code can check which
            // header layout it was given.
            psh.dwSize = (uint)Marshal.SizeOf(psh);
            psh.dwFlags = (uint)PropSheetFlags.PSH_NOAPPLYNOW;
            psh.pszCaption = Name;
            // nPages counts only the filled slots; unused trailing entries in hpages are not read.
            psh.nPages = (IntPtr)pgcount;
            // Pinning keeps the array from being moved by the garbage collector while native code
            // reads phpage. The handle is freed right after the modal PropertySheet call returns.
            GCHandle gch = GCHandle.Alloc(hpages, GCHandleType.Pinned);
            psh.phpage = gch.AddrOfPinnedObject();
            IntPtr result = PropertySheetDisplay.PropertySheet(ref psh);
            gch.Free();
            if (result.ToInt32() < 0)
                throw new Exception(Obrotro.WorkflowStudio.Helpers.SchedHelper.Properties.Resources.ERR_PROPSHEETFAILED_SCHEDULER);
            return result.ToInt32();
        }


        /// <summary>
        /// Joins the scheduler's text for each trigger, adding a newline after every one. Two
        /// triggers give "A\nB\n", and a task with no triggers gives "".
        /// </summary>
        internal string GetTaskSummaryText(ITask iTask)
        {
            string taskString = "";
            ushort triggers = 0;
            iTask.GetTriggerCount(out triggers);
            for (ushort i = 0; i < triggers; i++)
            {
                IntPtr ptrString;
                iTask.GetTriggerString(i, out ptrString);
                string aTaskString = CoTaskMem.LPWStrToString(ptrString);
                taskString += (aTaskString + "\n");
            }
            return taskString;
        }
        #endregion


        /*
 * Static functions follow
 */
        #region Static Functions
        protected static string GetTaskFolder()
        {
            // Unknown environment variables are left in the string unexpanded.
            return Environment.ExpandEnvironmentVariables(EnglishOnly.ENVVAR_TASKS);
        }
        protected string GetWorkingDirectory()
        {
            return Environment.CurrentDirectory; // let the task infer its own directory
        }
        protected string GetTempFolder()
        {
            // The result is used as a path prefix without adding a separator, so callers depend on
            // how ENVVAR_TEMP expands.
            string tempFolder = Environment.ExpandEnvironmentVariables(EnglishOnly.ENVVAR_TEMP);
            return tempFolder;
        }

        /// <summary>
        /// Reads the whole job file named folder, separator, prefix, GUID and extension.
        /// ReadAllBytes throws if that file does not exist.
        /// </summary>
        public static byte[] GetScheduleBytes(Guid jobID)
        {
            string workflowFolder = GetTaskFolder();

            string jobFilename = workflowFolder + System.IO.Path.DirectorySeparatorChar + EnglishOnly.JobFile_Name_Prefix;
            jobFilename += jobID.ToString();
            jobFilename += EnglishOnly.JobFile_Extension;

            byte[] ret = null;

            ret = System.IO.File.ReadAllBytes(jobFilename); 
            return ret;
        }
        
        /// <summary>
        /// Fills inst with the job's file bytes, disabled state, next run time and per-trigger
        /// details. If the job cannot be activated, only the summary text and trigger info are
        /// reset, and the other fields keep their previous values.
        /// </summary>
        public static void GetScheduleDetail(ref Obrotro.WorkflowStudio.Services.WorkflowContracts.CTXWFScheduleInstance inst)
        {
            // The job is activated by prefix plus GUID, without the file extension that
            // GetScheduleBytes adds.
            string jobFilename = EnglishOnly.JobFile_Name_Prefix + inst.JobId.ToString();

            var taskSched = new CTaskScheduler();
            ITaskScheduler ITS = (ITaskScheduler)taskSched;
            object task = null;
            try
            {
                ITS.Activate(jobFilename, ref WinTask10Guids.IID_ITask, out task);
            }
            catch (FileNotFoundException)
            {
                //Yes. This can happen right after the job was disabled
                task = null;
                inst.ScheduleSummaryText = "";
                inst.ScheduleTriggerInfo = null;
                return;
            }

            ITask iTask = (ITask)task;
            IPersistFile pf = (IPersistFile)iTask;

            String tempFolder;
            // GetCurFile gives the path of the job file the item was activated from, so its raw
            // bytes can be returned to the caller.
            pf.GetCurFile(out tempFolder); //tempFilename
            inst.ScheduleDetailBytes = System.IO.File.ReadAllBytes(tempFolder);         

            ushort triggerCount = 0;
            uint flags = 0;
            iTask.GetFlags(out flags);
            iTask.GetTriggerCount(out triggerCount);

            SystemTime time = new SystemTime();
            ushort us=0;
            // All fields start at zero, and the code below reads a Year of zero as meaning there
            // is no next run.
            time.Milliseconds = time.Year = time.Month = time.Day = time.Hour = time.Minute = time.Second = us;
            iTask.GetNextRunTime(ref time);

            // Disabled is true only when the disabled bit is set in the task flags; other bits do
            // not affect it.
            inst.Disabled = ((uint)TaskFlags.TASK_FLAG_DISABLED == (flags & (uint)TaskFlags.TASK_FLAG_DISABLED));

            inst.ScheduleTriggerInfo = new Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAScheduleTriggerInfo[triggerCount];
            // Milliseconds are not carried into the DateTime.
            if (time.Year != 0)
                inst.NextScheduledRunTime = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
            else
                inst.NextScheduledRunTime = null;

            for (ushort index = 0; index < triggerCount; ++index)
            {
                ITaskTrigger ct;
                iTask.GetTrigger(index, out ct);
                TASK_TRIGGER tt;
                ct.GetTrigger(out tt);
                TASK_TRIGGER_TYPE t = tt.TriggerType;
                IntPtr p_text;
                iTask.GetTriggerString(index, out p_text);

                inst.ScheduleTriggerInfo[index] = new Obrotro.WorkflowStudio.Services.WorkflowContracts.GALRETIAScheduleTriggerInfo();
                inst.ScheduleTriggerInfo[index].TriggerDetails = CoTaskMem.LPWStrToString(p_text);
                // The trigger type is stored as the enum member's name, such as
                // TASK_TIME_TRIGGER_DAILY.
                inst.ScheduleTriggerInfo[index].TriggerType = t.ToString();
                // Enabled is true exactly when the trigger's disabled bit is clear.
                inst.ScheduleTriggerInfo[index].Enabled = ((uint)TriggerFlags.TASK_TRIGGER_FLAG_DISABLED != (tt.rgFlags & (uint)TriggerFlags.TASK_TRIGGER_FLAG_DISABLED));
            }
        }

        /// <summary>
        /// Creates the job or updates an existing one from the snapshot bytes in scheduleInfo. It
        /// points the job at the run executable beside this assembly, passing the service name and
        /// job GUID as arguments. It then saves the result to the job's own file.
        /// </summary>
        public override void ScheduleTask(String serviceName, Guid jobID, byte[] scheduleInfo)
        {
            string jobFilename = EnglishOnly.JobFile_Name_Prefix + jobID.ToString();
            string workflowFolder = GetTaskFolder();

            string jobFilePath = workflowFolder + System.IO.Path.DirectorySeparatorChar;
            jobFilePath += jobFilename;
            jobFilePath += EnglishOnly.JobFile_Extension;

            var taskSched = new CTaskScheduler();
            ITaskScheduler ITS = (ITaskScheduler)taskSched;
            object task = null;
            try
            {
                // Activate throws FileNotFoundException for a missing job, and then the item is
                // created below. Other exceptions pass to the caller.
                ITS.Activate(jobFilename, ref WinTask10Guids.IID_ITask, out task);
            } catch (FileNotFoundException)
            {
                task = null;
            }

            if (task == null)
            {
                try
                {
                    ITS.NewWorkItem(jobFilename, ref WinTask10Guids.CLSID_Task, ref WinTask10Guids.IID_ITask, out task);
                } catch (Exception)
                {
                }
            }

            // The temp file name is just a GUID appended to the temp folder, with no prefix and no
            // added separator.
            string tempPath = GetTempFolder() + Guid.NewGuid().ToString();
            System.IO.File.WriteAllBytes(tempPath, scheduleInfo);


                IPersistFile pf = (IPersistFile)task;
                string fileName1;
                // The path must be read before Load, because loading the snapshot makes the temp
                // file the item's current file.
                pf.GetCurFile(out fileName1); //existing task file
                pf.Load(tempPath, 0); //temp shnapshot file
                ITask it = (ITask)pf;

                string workingDir = GetWorkingDirectory();

                // Quoting keeps each value a single argument, for example a service named My Svc
                // becomes "My Svc" followed by the quoted GUID. The invariant culture makes the
                // output independent of locale.
                string parameters = String.Format(
                        System.Globalization.CultureInfo.InvariantCulture
                        , "\"{0}\" \"{1}\"", serviceName, jobID.ToString());

                String scheduleJobExecutionModulePath = Assembly.GetExecutingAssembly().Location;
                // Keeps everything up to and including the last backslash, so C:\app\lib.dll
                // becomes C:\app\. With no backslash the index is -1, Substring(0, 0) gives "",
                // and binaryPath is the bare executable name.
                int lastslashindex = scheduleJobExecutionModulePath.LastIndexOf('\\');
                scheduleJobExecutionModulePath = scheduleJobExecutionModulePath.Substring(0, lastslashindex + 1);
                String binaryPath = scheduleJobExecutionModulePath + EnglishOnly.RunScheduledJob_EXE;

                it.SetApplicationName(binaryPath);
                it.SetParameters(parameters);
                it.SetAccountInformation("", IntPtr.Zero); //Actually we need it IntPtr.Zero

                string fileName2;
                pf.GetCurFile(out fileName2); //  temp file
                // Saves to the path captured before Load, so the job file, not the temp snapshot,
                // receives the loaded schedule plus the settings set above. The true argument
                // makes that path the item's current file again.
                pf.Save(fileName1, true); // write job file. We call the shots here (on disk)
        }//end ScheduleTask

        #endregion//static functions

    }//end Win10Task
}



namespace Obrotro.WFSScheduler.Win10Scheduler
{
    /// <summary>
    /// Reads a COM-allocated Unicode string and frees its memory. The pointer must not be used
    /// again after this call, and each pointer may pass through here only once.
    /// </summary>
    internal class CoTaskMem
    {
        public static string LPWStrToString(IntPtr lpwstr)
        {
            // The copy must be made before the free below; reading after FreeCoTaskMem would read
            // released memory.
            string ret = Marshal.PtrToStringUni(lpwstr);
            Marshal.FreeCoTaskMem(lpwstr);
            return ret;
        }
    }


    /// <summary>
    /// These are writable static fields rather than readonly ones because callers pass them by ref
    /// to Activate and NewWorkItem, and C# does not allow a readonly field to be passed by ref
    /// there.
    /// </summary>
    internal class WinTask10Guids
    {
        public static Guid IID_ITask = new Guid("148BD524-A2AB-11CE-B11F-00AA00530503");
        public static Guid CLSID_Task = new Guid("148BD520-A2AB-11CE-B11F-00AA00530503");
    }

    internal class PropertySheetDisplay
    {
        /// <summary>
        /// The header is passed by ref so native code receives its address and can read the page
        /// handle array through phpage.
        /// </summary>
        [DllImport("comctl32.dll", EntryPoint = "PropertySheet")]
        public static extern IntPtr PropertySheet([In, MarshalAs(UnmanagedType.Struct)] ref PropSheetHeader psh);
    }
}
