/*
 * Defines a workflow activity that creates a local storage repository on a XenServer host from a
 * device path and returns it as a CTXSR. The designer sets its inputs, which are stored in
 * dependency properties. At run time Execute expands string properties and checks that the host,
 * name, device path and storage type are usable. It then calls SR.create and SR.get_record on the
 * session returned by GetConnection. The storage type comes from a two-entry list built in the
 * constructor, which both the LSType getter and the run-time check use, and a nested validator
 * checks bindings at design time.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Text;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using XenAPI;

    /// <summary>
    /// The ActivityValidator attribute ties this activity to the nested AddLocalDiskSRValidator
    /// below, and the reference-assembly entry names the XenServer assembly whose XenAPI types
    /// Execute calls.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" }), ActivityTreePath("ActivityTreePath_XenServer_Host", typeof(AddLocalDiskSR)), BaseActivityDesignerAttribute(ImageResourceName="Resources.000_AttachStorageRepository_h32bit_32.png", AssemblyType=typeof(AddLocalDiskSR)), DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer)), LocDescription("ActivityDesc_AddLocalDiskSR", typeof(AddLocalDiskSR)), LocDisplayName("ActivityName_AddLocalDiskSR", typeof(AddLocalDiskSR)), ToolboxBitmap(typeof(AddLocalDiskSR), "Resources.000_AttachStorageRepository_h32bit_16.png"), ActivityValidator(typeof(AddLocalDiskSR.AddLocalDiskSRValidator))]
    public class AddLocalDiskSR : XenServerActivityBase
    {
        public static DependencyProperty DevicePathProperty = DependencyProperty.Register("DevicePath", typeof(string), typeof(AddLocalDiskSR));
        public static DependencyProperty HostInputProperty = DependencyProperty.Register("HostInput", typeof(CTXHost), typeof(AddLocalDiskSR));
        // Holds the allowed storage-type strings, filled in the constructor from the EXT and LVM
        // resource entries. The LSType getter hands this array to the drop-down editor, and
        // Execute rejects any LSType that is not in it.
        private string[] lsTypeList;
        // Registered as object. Execute only uses its ToString(), which it checks against
        // lsTypeList and then passes to SR.create as the repository type.
        public static DependencyProperty LSTypeProperty = DependencyProperty.Register("LSType", typeof(object), typeof(AddLocalDiskSR));
        public static DependencyProperty SRContentTypeProperty = DependencyProperty.Register("SRContentType", typeof(string), typeof(AddLocalDiskSR));
        public static DependencyProperty SRNameProperty = DependencyProperty.Register("SRName", typeof(string), typeof(AddLocalDiskSR));
        public static DependencyProperty SROutputProperty = DependencyProperty.Register("SROutput", typeof(CTXSR), typeof(AddLocalDiskSR));

        public AddLocalDiskSR()
        {
            this.InitializeComponent();
            this.lsTypeList = new string[] { Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.LSTypeDropDown_EXT, Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.LSTypeDropDown_LVM };
            // The default is the first list entry, so a new activity passes the drop-down check in
            // Execute without any edit.
            this.LSType = Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.LSTypeDropDown_EXT;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "addLocalDiskSR";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // String properties are expanded before any check, so the emptiness checks and the
            // drop-down check below see the expanded values.
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                Session session = null;
                session = this.GetConnection();
                // These input checks throw plain exceptions, and the catch below only handles
                // XenAPI Failure, so these errors reach the workflow unwrapped.
                if (this.HostInput == null)
                {
                    throw new ArgumentNullException(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, HostInputProperty.Name)));
                }
                if (string.IsNullOrEmpty(this.SRName))
                {
                    throw new Exception(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, SRNameProperty.Name)));
                }
                if (string.IsNullOrEmpty(this.DevicePath))
                {
                    throw new Exception(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, DevicePathProperty.Name)));
                }
                // LSType cannot be null here because its setter replaces null with the EXT entry.
                // A bound value outside lsTypeList, such as a misspelled type, fails with a
                // message formatted from that value.
                if (!XenServerUtility.IsValidDropDownValue(this.lsTypeList, this.LSType.ToString()))
                {
                    throw new Exception(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_VMType0_Invalid, this.LSType.ToString()));
                }
                Session sess = session;
                // The host is looked up again by uuid on this session, so the CTXHost input is
                // only used for its uuid.
                XenRef<XenAPI.Host> host = XenAPI.Host.get_by_uuid(sess, this.HostInput.uuid);
                Dictionary<string, string> deviceConfig = new Dictionary<string, string>();
                // Only the device key is sent in the device configuration, so a DevicePath of
                // /dev/sdb becomes a one-entry map from device to /dev/sdb.
                deviceConfig.Add("device", this.DevicePath);
                // Arguments in order are the host, the device map, a physical size of 0, SRName as
                // the label, an empty description, the LSType string as the SR type, SRContentType
                // as given, and shared set to false.
                XenRef<XenAPI.SR> sr = XenAPI.SR.create(sess, host, deviceConfig, 0L, this.SRName, "", this.LSType.ToString(), this.SRContentType, false);
                // The new SR is read back as a full record, so SROutput carries the values the
                // server holds for it rather than only the inputs.
                XenAPI.SR record = XenAPI.SR.get_record(sess, sr);
                CTXSR ctxsr = new CTXSR(record);
                this.SROutput = ctxsr;
            }
            catch (Failure exFailure)
            {
                // Joins the failure's description entries with ': ' and ends with the ERR_Dot text
                // plus a space, so entries A, B, C give a message starting 'A: B: C'. A failure
                // without a description uses the ERR_IP_Retrieve_Failed text instead, and the
                // caught Failure is kept as the inner exception.
                StringBuilder err = new StringBuilder();
                if (exFailure.ErrorDescription != null)
                {
                    for (int i = 0; i < exFailure.ErrorDescription.Count; i++)
                    {
                        err.Append(exFailure.ErrorDescription[i]);
                        if (i < (exFailure.ErrorDescription.Count - 1))
                        {
                            err.Append(": ");
                        }
                    }
                    err.Append(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Dot + " ");
                }
                else
                {
                    err.Append(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_IP_Retrieve_Failed);
                }
                throw new XenServerException(err.ToString(), exFailure);
            }
            // All the work happens synchronously inside Execute, so the activity reports Closed as
            // soon as it returns.
            return ActivityExecutionStatus.Closed;
        }

        // Required input: the validator demands that it be bound, and Execute reads only its uuid.
        [BindTypes(new Type[] { typeof(CTXHost) }), Browsable(true), LocCategory("PropCat_Parameters", typeof(AddLocalDiskSR)), DefaultValue((string) null), LocDescription("PropDesc_AddSR_XSHost", typeof(AddLocalDiskSR)), LocDisplayName("PropName_XSHost", typeof(AddLocalDiskSR))]
        public CTXHost HostInput
        {
            get
            {
                return (CTXHost) base.GetValue(HostInputProperty);
            }
            set
            {
                base.SetValue(HostInputProperty, value);
            }
        }

        // The label of the new SR. Null or empty fails at run time after string expansion.
        [LocCategory("PropCat_Parameters", typeof(AddLocalDiskSR)), BindTypes(new Type[] { typeof(string) }), Editor(typeof(TextEditor), typeof(UITypeEditor)), Browsable(true), LocDisplayName("PropName_SRName", typeof(AddLocalDiskSR)), LocDescription("PropDesc_SRName", typeof(AddLocalDiskSR))]
        public string SRName
        {
            get
            {
                return (string) base.GetValue(SRNameProperty);
            }
            set
            {
                base.SetValue(SRNameProperty, value);
            }
        }

        [Browsable(true), BindTypes(new Type[] { typeof(string) }), Editor(typeof(DropDownList), typeof(UITypeEditor)), LocCategory("PropCat_Parameters", typeof(AddLocalDiskSR)), LocDefaultValue(typeof(object), "LSTypeDropDown_EXT", typeof(AddLocalDiskSR)), LocDescription("PropDesc_AddLocalDiskSR_LSType", typeof(AddLocalDiskSR)), LocDisplayName("PropName_AddLocalDiskSR_LSType", typeof(AddLocalDiskSR))]
        public object LSType
        {
            get
            {
                // Each read stores this activity's storage types in the static
                // DropDownList.listEntries, and DropDownList is the editor type attached to this
                // property.
                DropDownList.listEntries = this.lsTypeList;
                return base.GetValue(LSTypeProperty);
            }
            set
            {
                // Null falls back to the EXT entry, so LSType.ToString() in Execute never meets a
                // null.
                if (value != null)
                {
                    base.SetValue(LSTypeProperty, value);
                }
                else
                {
                    base.SetValue(LSTypeProperty, Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.LSTypeDropDown_EXT);
                }
            }
        }

        // Becomes the only entry of the device map given to SR.create. Null or empty fails at run
        // time.
        [Browsable(true), LocCategory("PropCat_Parameters", typeof(AddLocalDiskSR)), BindTypes(new Type[] { typeof(string) }), Editor(typeof(TextEditor), typeof(UITypeEditor)), LocDescription("PropDesc_AddLocalDiskSR_DevicePath", typeof(AddLocalDiskSR)), LocDisplayName("PropName_AddLocalDiskSR_DevicePath", typeof(AddLocalDiskSR))]
        public string DevicePath
        {
            get
            {
                return (string) base.GetValue(DevicePathProperty);
            }
            set
            {
                base.SetValue(DevicePathProperty, value);
            }
        }

        // Passed straight to SR.create as the content type. Its default is empty and no check
        // applies to it.
        [Editor(typeof(TextEditor), typeof(UITypeEditor)), LocCategory("PropCat_Parameters", typeof(AddLocalDiskSR)), Browsable(true), BindTypes(new Type[] { typeof(string) }), LocDefaultValue(""), LocDescription("PropDesc_SRContentType", typeof(AddLocalDiskSR)), LocDisplayName("PropName_SRContentType", typeof(AddLocalDiskSR))]
        public string SRContentType
        {
            get
            {
                return (string) base.GetValue(SRContentTypeProperty);
            }
            set
            {
                base.SetValue(SRContentTypeProperty, value);
            }
        }

        // Written only at the end of a successful Execute, so it keeps its earlier value when
        // creation fails.
        [BindTypes(new Type[] { typeof(CTXSR) }), LocCategory("PropCat_ListOutput", typeof(AddLocalDiskSR)), Output, ReadOnly(true), LocDescription("PropDesc_AddLocalDiskSR_SROutput", typeof(AddLocalDiskSR)), LocDisplayName("PropName_SROutput", typeof(AddLocalDiskSR))]
        public CTXSR SROutput
        {
            get
            {
                return (CTXSR) base.GetValue(SROutputProperty);
            }
            set
            {
                base.SetValue(SROutputProperty, value);
            }
        }

        public class AddLocalDiskSRValidator : XenServerActivityBaseValidator
        {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                AddLocalDiskSR activity = obj as AddLocalDiskSR;
                ValidationErrorCollection validationErrors = base.Validate(manager, obj);
                // Checks beyond the base ones run only when the activity sits inside a parent, so
                // a lone activity gets just the base results.
                if ((activity != null) && (activity.Parent != null))
                {
                    // HostInput must be bound, because IsBindingSet is false for a value set
                    // directly. The error carries number 0x65, isWarning set to false, and the
                    // property name so the designer can mark that property.
                    if (!activity.IsBindingSet(AddLocalDiskSR.HostInputProperty))
                    {
                        validationErrors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(activity, AddLocalDiskSR.HostInputProperty.Name)), 0x65, false, AddLocalDiskSR.HostInputProperty.Name));
                    }
                    // SRName, DevicePath and LSType are not required to be bound. Each one is
                    // handed, with its current value, to LocalUtilities.ValidateObjectBindings,
                    // which receives the same collection by reference.
                    LocalUtilities.ValidateObjectBindings(activity, AddLocalDiskSR.SRNameProperty, activity.SRName, ref validationErrors);
                    LocalUtilities.ValidateObjectBindings(activity, AddLocalDiskSR.DevicePathProperty, activity.DevicePath, ref validationErrors);
                    LocalUtilities.ValidateObjectBindings(activity, AddLocalDiskSR.LSTypeProperty, activity.LSType, ref validationErrors);
                    LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
                }
                return validationErrors;
            }
        }
    }
}
