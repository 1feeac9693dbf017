/*
 * Imports a virtual machine from an .xva file on disk into a XenServer pool as a workflow
 * activity. Designer-editable dependency properties hold the file location, the restore, force and
 * start flags, an optional storage repository uuid and an optional target host. Execute validates
 * them, creates a server task, builds an HTTP import URL tied to the session and that task, and
 * streams the file to it through uploadFile. It then polls the task until it leaves pending, finds
 * the VM whose other_config entry "import_task" names the task, may start it, and publishes its
 * record through NewVMOutput. The nested validator checks the same flags and bindings at design
 * time.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Collections.Generic;
    using XenAPI;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using ActivityLibrary.XenServer.V2.Properties;
    using System.ComponentModel;

    /// <summary>
    /// The validator is the nested ImportFromXVAValidator below. The 16-pixel toolbox bitmap is
    /// looked up against ExportToXVA's assembly, while the 32-pixel designer image uses this type's
    /// assembly.
    /// </summary>
    [ActivityValidator(typeof(ImportFromXVAValidator))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(ImportFromXVA))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ToolboxBitmap(typeof(ExportToXVA), "Resources.000_ImportFromXVA_h32bit_16.png")]
    [LocDescription("ActivityDesc_ImportFromXVA", typeof(ImportFromXVA))]
    [LocDisplayName("ActivityName_ImportFromXVA", typeof(ImportFromXVA))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ImportFromXVA_h32bit_32.png", AssemblyType = typeof(ImportFromXVA))]
    [ActivityReferenceAssemblies(new[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    public class ImportFromXVA : XenServerActivityBase
    {
        // Directory that holds the .xva file. Execute throws before any server call is made if it
        // is null or empty.
        public static readonly DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(string), typeof(ImportFromXVA));
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(ImportFromXVA))]
        [LocDescription("PropDesc_ImportFromXVA_FolderPath", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_FolderPath", typeof(ImportFromXVA))]
        public string FolderPath
        {
            get { return (string)GetValue(ImportFromXVA.FolderPathProperty); }
            set { SetValue(ImportFromXVA.FolderPathProperty, value); }
        }

        // Name of the .xva file inside FolderPath. uploadFile joins the two with a backslash, so
        // this should be a bare file name rather than a path.
        public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register("Filename", typeof(string), typeof(ImportFromXVA));
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(ImportFromXVA))]
        [LocDescription("PropDesc_ImportFromXVA_Filename", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_Filename", typeof(ImportFromXVA))]
        public string Filename
        {
            get { return (string)GetValue(ImportFromXVA.FilenameProperty); }
            set { SetValue(ImportFromXVA.FilenameProperty, value); }
        }

        // Static, so every instance shares one array. Each constructor call replaces it with a
        // fresh copy of GlobalUtilities.BoolValues, and the drop-down getters hand it to the
        // editor.
        private static string[] dropDownList = null;

        // Typed as object so it can be bound or hold text, but the setter always stores a string.
        // Execute sends its text unchanged as the restore query parameter.
        public static DependencyProperty RestoreProperty = DependencyProperty.Register("Restore", typeof(object), typeof(ImportFromXVA));
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ImportFromXVA))]
        [LocDefaultValue(typeof(object), "BoolDropdown_False", typeof(ImportFromXVA))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ImportFromXVA_Restore", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_Restore", typeof(ImportFromXVA))]
        public object Restore
        {
            get
            {
                // DropDownList.listEntries is a static shared by every drop-down, so it is
                // re-pointed at the boolean list on every read rather than once. This makes the
                // editor offer the right choices whichever property was read last.
                DropDownList.listEntries = dropDownList;
                return GetValue(RestoreProperty);
            }

            set
            {
                if (value != null)
                {
                    DependencyProperty dependencyProperty = RestoreProperty;
                    string one; string two;
                    // The incoming value and the current stored value both go through
                    // EditorHelper, and only its returned string is stored. The two out strings
                    // are discarded.
                    string result = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dependencyProperty), this, dependencyProperty, out one, out two);
                    SetValue(dependencyProperty, result);
                }
                else
                {
                    // Assigning null does not clear the property; it resets it to the localized
                    // false string, so Execute's ToString calls have a value to work on.
                    SetValue(ImportFromXVA.RestoreProperty, Resources.BoolDropdown_False);
                }
            }
        }

        // Same storage rules as Restore. Its text is sent unchanged as the force query parameter
        // of the import URL.
        public static DependencyProperty ForceProperty = DependencyProperty.Register("Force", typeof(object), typeof(ImportFromXVA));
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ImportFromXVA))]
        [LocDefaultValue(typeof(object), "BoolDropdown_False", typeof(ImportFromXVA))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ImportFromXVA_Force", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_Force", typeof(ImportFromXVA))]
        public object Force
        {
            get
            {
                // Reset for the same reason as in Restore's getter.
                DropDownList.listEntries = dropDownList;
                return GetValue(ForceProperty);
            }

            set
            {
                if (value != null)
                {
                    DependencyProperty dependencyProperty = ForceProperty;
                    string one; string two;
                    // The stored value is normalised through the same EditorHelper path as
                    // Restore.
                    string result = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dependencyProperty), this, dependencyProperty, out one, out two);
                    SetValue(dependencyProperty, result);
                }
                else
                {
                    SetValue(ImportFromXVA.ForceProperty, Resources.BoolDropdown_False);
                }
            }
        }

        // Optional storage repository uuid. When it is null or empty, the sr_uuid parameter is
        // left out of the import URL entirely.
        public static DependencyProperty SRuuidProperty = DependencyProperty.Register("SRuuid", typeof(string), typeof(ImportFromXVA));
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ImportFromXVA))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ImportFromXVA_SRuuid", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_SRuuid", typeof(ImportFromXVA))]
        [BindTypes(new Type[] { typeof(string) })]
        public string SRuuid
        {
            get { return (string)GetValue(ImportFromXVA.SRuuidProperty); }
            set { SetValue(ImportFromXVA.SRuuidProperty, value); }
        }

        // Accepts a CTXHost or a plain host-name string. It is read only when the imported VM is
        // to be started; null lets the server choose the host.
        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(object), typeof(ImportFromXVA));
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ImportFromXVA))]
        [BindTypes(new Type[] { typeof(CTXHost), typeof(string) })]
        [LocDefaultValue(typeof(object), "PropDefVal_BlankStr", typeof(ImportFromXVA))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ImportFromXVA_HostName", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_HostNameFilter", typeof(ImportFromXVA))]
        public object HostName
        {
            get { return GetValue(ImportFromXVA.HostNameProperty); }
            set { SetValue(ImportFromXVA.HostNameProperty, value); }
        }

        // Decides whether the imported VM is started after import. It is ignored when the import
        // produced a template.
        public static DependencyProperty StartAutomaticallyProperty = DependencyProperty.Register("StartAutomatically", typeof(object), typeof(ImportFromXVA));
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(ImportFromXVA))]
        [LocDefaultValue(typeof(object), "BoolDropdown_True", typeof(ImportFromXVA))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ImportFromXVA_StartAutomatically", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_StartAutomatically", typeof(ImportFromXVA))]
        public object StartAutomatically
        {
            get
            {
                // Reset for the same reason as in Restore's getter.
                DropDownList.listEntries = dropDownList;
                return GetValue(StartAutomaticallyProperty);
            }

            set
            {
                if (value != null)
                {
                    DependencyProperty dependencyProperty = StartAutomaticallyProperty;
                    string one; string two;
                    // The stored value is normalised through the same EditorHelper path as
                    // Restore.
                    string result = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dependencyProperty), this, dependencyProperty, out one, out two);
                    SetValue(dependencyProperty, result);
                }
                else
                {
                    // As with the other flags, null is stored as the localized false string.
                    SetValue(ImportFromXVA.StartAutomaticallyProperty, Resources.BoolDropdown_False);
                }
            }
        }

        // Set only at the very end of a successful Execute, to a CTXVM built from the new VM's
        // record.
        public static DependencyProperty NewVMOutputProperty = DependencyProperty.Register("NewVMOutput", typeof(object), typeof(ImportFromXVA));
        [Output]
        [Browsable(true)]
        [ReadOnly(true)]
        [LocCategory("PropCat_ListOutput", typeof(ImportFromXVA))]
        [LocDescription("PropDesc_ImportFromXVA_Output", typeof(ImportFromXVA))]
        [LocDisplayName("PropName_VMObjOutput", typeof(ImportFromXVA))]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        public object NewVMOutput
        {
            get { return GetValue(ImportFromXVA.NewVMOutputProperty); }
            set { SetValue(ImportFromXVA.NewVMOutputProperty, value); }
        }

        public ImportFromXVA()
        {
            this.InitializeComponent();
            // Copying BoolValues into a new array means the static list handed to the editor is
            // not the GlobalUtilities array itself.
            dropDownList = new string[GlobalUtilities.BoolValues.Length];
            GlobalUtilities.BoolValues.CopyTo(dropDownList, 0);
            vmTypeList = new string[2];
            vmTypeList[0] = Resources.VMTypeDropDown_VM;
            vmTypeList[1] = Resources.VMTypeDropDown_Template;
            // These assignments go through the property setters, so each initial value is
            // normalised by EditorHelper like a designer edit.
            Restore = Resources.BoolDropdown_False;
            Force = Resources.BoolDropdown_False;
            StartAutomatically = Resources.BoolDropdown_False;
        }

        private string[] vmTypeList;
        // Execute runs all steps synchronously and returns Closed only after the upload, the task
        // wait, the optional start and the output assignment have all finished.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expands string properties before any of them is read, so the checks below see the
            // expanded values.
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                Session session = null;
                // The connection is opened before the property checks, so a connection failure is
                // reported even when the properties are also invalid.
                session = GetConnection();

                // Checks run in a fixed order: FolderPath, Filename, Restore, Force,
                // StartAutomatically. Only the first failing property is reported, naming it by
                // its display name.
                if (string.IsNullOrEmpty(FolderPath))
                {
                    throw new Exception(string.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, ImportFromXVA.FolderPathProperty.Name)));
                }
                else if (string.IsNullOrEmpty(Filename))
                {
                    throw new Exception(string.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, ImportFromXVA.FilenameProperty.Name)));
                }
                else if (!GlobalUtilities.BooleanValidates(this.Restore.ToString()))
                {
                    throw new Exception(string.Format(Resources.ERR_Boolean0_Invalid, GlobalUtilities.GetPropertyDisplayName(this, ImportFromXVA.RestoreProperty.Name)));
                }
                else if (!GlobalUtilities.BooleanValidates(this.Force.ToString()))
                {
                    throw new Exception(string.Format(Resources.ERR_Boolean0_Invalid, GlobalUtilities.GetPropertyDisplayName(this, ImportFromXVA.ForceProperty.Name)));
                }

                else if (!GlobalUtilities.BooleanValidates(this.StartAutomatically.ToString()))
                {
                    throw new Exception(string.Format(Resources.ERR_Boolean0_Invalid, GlobalUtilities.GetPropertyDisplayName(this, ImportFromXVA.StartAutomaticallyProperty.Name)));
                }

                Session session2 = session;
                // The server-side task is what the import handler reports progress to. Its opaque
                // reference later identifies which VM this import created.
                XenRef<Task> task = Task.create(session2, "importTask", "");
                StringBuilder sb = new StringBuilder("http://");
                sb.Append(Host.get_address(session2, session2.this_host));
                sb.Append(string.Format("/import?session_id={0}", session2.uuid));
                sb.Append(string.Format("&task_id={0}", task.ServerOpaqueRef));
                sb.Append(string.Format("&restore={0}", Restore.ToString()));
                sb.Append(string.Format("&force={0}", Force.ToString()));
                if (!string.IsNullOrEmpty(SRuuid))
                {
                    sb.Append(string.Format("&sr_uuid={0}", SRuuid));
                }

                Uri url = new Uri(sb.ToString());
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
                // Returns only after the whole file has been sent and the HTTP response has been
                // received.
                uploadFile(webrequest);

                // Any status other than pending ends the loop. Each pass reads the status first
                // and then waits 3000 ms, so the loop exits up to three seconds after the task
                // finishes.
                task_status_type status = XenAPI.Task.get_status(session2, task);
                while (status == XenAPI.task_status_type.pending)
                {
                    status = XenAPI.Task.get_status(session2, task);
                    System.Threading.Thread.Sleep(3000);
                }

                // Failure and cancellation are both treated alike here, as import failure.
                if (status != XenAPI.task_status_type.success)
                {
                    throw new Exception(Resources.ERR_Import_Failed);
                }

                // Scans every VM and takes the first one whose other_config "import_task" entry
                // equals this task's opaque reference. TryGetValue leaves value null for VMs
                // without the key, and IsNullOrEmpty skips them.
                List<XenRef<VM>> allVMRefs = XenAPI.VM.get_all(session2);
                Dictionary<string, string> other_config = null;
                string value = null;
                XenRef<VM> newVMRef = null;
                foreach (XenRef<XenAPI.VM> vmRef in allVMRefs)
                {
                    other_config = XenAPI.VM.get_other_config(session2, vmRef);
                    other_config.TryGetValue("import_task", out value);
                    if (!string.IsNullOrEmpty(value) && task.ServerOpaqueRef == value)
                    {
                        newVMRef = vmRef;
                        break;
                    }
                }

                // Templates are never started, even when StartAutomatically is true.
                if (GlobalUtilities.GetBooleanValue(StartAutomatically.ToString()) && !XenAPI.VM.get_is_a_template(session2, newVMRef))
                {
                    XenRef<Host> hostRef = null;
                    try
                    {
                        // When HostName is null, hostRef stays null and the VM is later started
                        // without a host, leaving placement to the server.
                        if (HostName != null)
                        {
                            if (HostName is CTXHost)
                            {
                                // A CTXHost is resolved by its name_label rather than by its
                                // hostname.
                                hostRef = XenServerUtility.GetUniqueHostReference(session, ((CTXHost)HostName).name_label);
                                string hostname = ((CTXHost)HostName).hostname;
                            }
                            else if (HostName is string)
                            {
                                hostRef = XenServerUtility.GetUniqueHostReference(session, (string)HostName);
                            }
                            else
                            {
                                // Raised inside the try so that the catch below wraps it with the
                                // "not started" message, like lookup errors.
                                throw new XenServerException(Resources.ERR_HostProp_InvalidType);
                            }
                        }
                    }
                    catch (XenServerException e)
                    {
                        // The message is the "not started" prefix, then a reason for INVALID_HOST
                        // or MULTIPLE_HOST, then a full stop. Any other code gets only the prefix
                        // and the full stop. The original exception is kept as the inner
                        // exception.
                        StringBuilder exceptionMessage = new StringBuilder();
                        exceptionMessage.Append(Resources.ERR_VM_Create_Not_Started);

                        if (e.Code == ErrorCode.INVALID_HOST)
                        {
                            exceptionMessage.Append(Resources.ERR_As_HostName_Invalid);
                        }
                        else if (e.Code == ErrorCode.MULTIPLE_HOST)
                        {
                            exceptionMessage.Append(Resources.ERR_As_Multiple_Host_Found);
                        }

                        exceptionMessage.Append(Resources.ERR_Dot);
                        throw new XenServerException(exceptionMessage.ToString(), e);
                    }

                    // A host reference is used only if XenServerUtility judges it valid; otherwise
                    // plain start runs the VM wherever the server places it. The two false
                    // arguments are the start_paused and force flags.
                    if (XenServerUtility.IsReferenceValid(hostRef))
                    {
                        XenAPI.VM.start_on(session, newVMRef, hostRef, false, false);
                    }
                    else
                    {
                        XenAPI.VM.start(session, newVMRef, false, false);
                    }
                }

                // The record is read after any start, so the output reflects the VM's state at
                // that point.
                VM vm = XenAPI.VM.get_record(session2, newVMRef);
                NewVMOutput = new CTXVM(session2, vm);
            }
            catch (Failure xmlRpcFailure)
            {
                // Only XenAPI Failure is caught here; the validation exceptions and
                // XenServerExceptions above pass out unchanged. Description parts are joined with
                // ": ", so ["A","B","C"] becomes "A: B: C", followed by the localized full stop
                // and a space.
                StringBuilder exceptionMessage = new StringBuilder();
                List<string> errorDescription = xmlRpcFailure.ErrorDescription;
                if (errorDescription != null)
                {
                    for (int i = 0; i < errorDescription.Count; i++)
                    {
                        exceptionMessage.Append(errorDescription[i]);
                        if (i < errorDescription.Count - 1)
                        {
                            exceptionMessage.Append(": ");
                        }
                    }

                    exceptionMessage.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    // A Failure with no error description gets a fixed resource message instead.
                    exceptionMessage.Append(Resources.ERR_IP_Retrieve_Failed);
                }

                throw new XenServerException(exceptionMessage.ToString(), xmlRpcFailure);
            }

            return ActivityExecutionStatus.Closed;
        }

        // Streams the local .xva file as the body of a PUT to the import URL and waits for the
        // server's response. It throws if the file cannot be opened or the HTTP exchange fails.
        private void uploadFile(HttpWebRequest web)
        {
            // Maximum timeouts keep long uploads of large images from being cut off. Turning off
            // write buffering makes the body stream straight from disk instead of being held in
            // memory.
            web.ContentType = "application/octet-stream";
            web.Method = "PUT";
            web.KeepAlive = true;
            web.Timeout = System.Int32.MaxValue;
            web.ReadWriteTimeout = System.Int32.MaxValue;
            web.AllowWriteStreamBuffering = false;


            FileStream vmFileStream = new FileStream(FolderPath + "\\" + Filename, FileMode.Open, System.IO.FileAccess.Read);
            // With write buffering off, ContentLength must be set before GetRequestStream is
            // called.
            web.ContentLength = vmFileStream.Length;


            Stream requestStream;
            requestStream = web.GetRequestStream();

            long sLenght = vmFileStream.Length;
            long dataLeftTosSend = 0L;
            const int sBuffer = 65535;
            byte[] inBuffer = new byte[sBuffer];
            int bytesRead = 0;
            // Copies the file in chunks of up to 65535 bytes until the byte count reaches the file
            // length. For example, a 150000-byte file takes reads of 65535, 65535 and 18930 bytes.
            while (dataLeftTosSend < sLenght)
            {
                bytesRead = vmFileStream.Read(inBuffer, 0, sBuffer);
                requestStream.Write(inBuffer, 0, bytesRead);
                dataLeftTosSend += bytesRead;
            }

            // Closing the request stream finishes the body before GetResponse is called. The
            // response is disposed without being read; fetching it only completes the exchange,
            // and GetResponse throws a WebException on an error status.
            requestStream.Close();
            vmFileStream.Close();
            using (HttpWebResponse response = (HttpWebResponse)web.GetResponse())
            {
            }
        }

        // Gives a new instance its default activity name.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "importFromXVA";
        }

        // Design-time checks added to those of XenServerActivityBaseValidator. Missing FolderPath
        // or Filename values are not reported here; Execute rejects them at run time.
        public class ImportFromXVAValidator : XenServerActivityBaseValidator
        {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                ImportFromXVA activity = obj as ImportFromXVA;
                ValidationErrorCollection retValue = base.Validate(manager, obj);
                // Property checks run only once the activity sits inside a workflow, that is, when
                // it has a parent.
                if (activity != null && activity.Parent != null)
                {
                    // Whenever ValidateObjectBindings returns false for a flag, its literal text
                    // is also checked as a boolean. Errors collect in retValue.
                    if (!LocalUtilities.ValidateObjectBindings(activity, ImportFromXVA.ForceProperty, activity.Force, ref retValue))
                    {
                        LocalUtilities.ValidateStringAsBoolean(activity, ImportFromXVA.ForceProperty, activity.Force.ToString(), ref retValue);
                    }
                    if (!LocalUtilities.ValidateObjectBindings(activity, ImportFromXVA.RestoreProperty, activity.Restore, ref retValue))
                    {
                        LocalUtilities.ValidateStringAsBoolean(activity, ImportFromXVA.RestoreProperty, activity.Restore.ToString(), ref retValue);
                    }
                    if (!LocalUtilities.ValidateObjectBindings(activity, ImportFromXVA.StartAutomaticallyProperty, activity.StartAutomatically, ref retValue))
                    {
                        LocalUtilities.ValidateStringAsBoolean(activity, ImportFromXVA.StartAutomaticallyProperty, activity.StartAutomatically.ToString(), ref retValue);
                    }


                    // FolderPath and Filename get only the binding check, and their emptiness is
                    // left to Execute. The stop-on-error setting is checked last.
                    LocalUtilities.ValidateObjectBindings(activity, FolderPathProperty, activity.FolderPath, ref retValue);
                    LocalUtilities.ValidateObjectBindings(activity, FilenameProperty, activity.Filename, ref retValue);
                    LocalUtilities.ValidateStopOnError(activity, ref retValue);
                }

                return retValue;
            }
        }
    }
}
