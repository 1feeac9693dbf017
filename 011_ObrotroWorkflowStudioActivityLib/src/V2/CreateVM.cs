/*
 * Clones each given XenServer template into a new VM, names and describes it, provisions and
 * optionally starts it, and outputs every created VM as a list. Execute first turns VMTemplate,
 * which may be a single CTXVM or a List<CTXVM>, into a list. It then loops over it with one
 * session: it checks that clone is allowed, clones, renames, provisions if the clone is still a
 * template, and starts the VM on a resolved host or wherever the server chooses.
 * StartAutomatically is held as a dropdown string and parsed with GetBooleanValue, both at run
 * time and in CreateVMValidator. The validator also warns when a host is given but will be
 * ignored, and requires a name and a bound template.
 */
using System.ComponentModel.Design.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Text;

using XenAPI;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Resources = Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{    
    #region CreateVM

    /// <summary>
    /// CreateVMValidator is declared at namespace level below rather than nested, unlike some
    /// sibling activities.
    /// </summary>
    [ActivityValidator(typeof(CreateVMValidator))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(CreateVM))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [LocDisplayName("ActivityName_CreateVM", typeof(CreateVM))]
    [LocDescription("ActivityDesc_CreateVM", typeof(CreateVM))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(AssemblyType = typeof(CreateVM), ImageResourceName = "Resources.000_CreateVM_h32bit_32.png")]
    [ToolboxBitmap(typeof(CreateVM), "Resources.000_CreateVM_h32bit_16.png")]
    [ActivityReferenceAssemblies(@"XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    public class CreateVM : XenServerActivityBase
    {
        #region Constructors

        /// <summary>
        /// StartAutomatically defaults to the resource string for true. A null set later restores
        /// the same default.
        /// </summary>
        public CreateVM()
        {
            InitializeComponent();
            StartAutomatically = Properties.Resources.BoolDropdown_True;
        }

        #endregion

        #region Properties

        /// <summary>
        /// VMName is passed to clone and then set again with set_name_label, so the label on the
        /// new VM is always exactly this value.
        /// </summary>
        public static DependencyProperty VMNameProperty =
            DependencyProperty.Register("VMName", typeof(string), typeof(CreateVM));
        [LocCategory("PropCat_Parameters",typeof(CreateVM))]
        [LocDisplayName("PropName_VMNameFilter", typeof(CreateVM))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]    // Use multi-singleline editor
        [LocDescription("PropDesc_XSVMName", typeof(CreateVM))]
        [LocDefaultValue(typeof(string), "PropDefVal_BlankStr", typeof(CreateVM))]
        [Browsable(true)]
        public string VMName
        {
            get
            {
                return ((string)(base.GetValue(VMNameProperty)));
            }
            set
            {
                base.SetValue(VMNameProperty, value);
            }
        }

        public static DependencyProperty VMDescriptionProperty =
            DependencyProperty.Register("VMDescription", typeof(string), typeof(CreateVM));
        [LocCategory("PropCat_Parameters", typeof(CreateVM))] 
        [LocDisplayName("PropName_VMDesc", typeof(CreateVM))] 
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]    // Use multi-singleline editor
        [LocDescription("PropDesc_VMDesc", typeof(CreateVM))] 
        [LocDefaultValue(typeof(string), "PropDefVal_BlankStr", typeof(CreateVM))]
        [Browsable(true)]
        public string VMDescription
        {
            get
            {
                return ((string)(base.GetValue(VMDescriptionProperty)));
            }
            set
            {
                base.SetValue(VMDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Typed object so that a single CTXVM or a List&lt;CTXVM&gt; can be bound. Any other
        /// value, null included, makes Execute throw INVALID_PROPERTY_TYPE.
        /// </summary>
        public static DependencyProperty VMTemplateProperty =
            DependencyProperty.Register("VMTemplate", typeof(object), typeof(CreateVM));
        [LocCategory("PropCat_Parameters", typeof(CreateVM))]
        [LocDisplayName("PropName_VMTemplate", typeof(CreateVM))]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]  // let the designer know what type(s) of runtime property to expect
        [LocDescription("PropDesc_VMTemplate", typeof(CreateVM))]
        [LocDefaultValue(typeof(object), "PropDefVal_BlankStr", typeof(CreateVM))]
        [Browsable(true)]
        public object VMTemplate
        {
            get
            {
                return base.GetValue(VMTemplateProperty);
            }
            set
            {
                base.SetValue(VMTemplateProperty, value);
            }
        }

        /// <summary>
        /// Accepts a CTXHost or a host name string. It is read only when the VM is to be started;
        /// any other type fails with ERR_HostProp_InvalidType at run time.
        /// </summary>
        public static DependencyProperty HostNameProperty =
            DependencyProperty.Register("HostName", typeof(object), typeof(CreateVM));
        [LocCategory("PropCat_Parameters", typeof(CreateVM))]
        [LocDisplayName("PropName_CreateVM_HostName", typeof(CreateVM))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]    // Use multi-singleline editor
        [BindTypes(new Type[] { typeof(CTXHost), typeof(String) })]  // let the designer know what type(s) of runtime property to expect
        [LocDescription("PropDesc_CreateVM_HostName", typeof(CreateVM))]
        [LocDefaultValue(typeof(object), "PropDefVal_BlankStr", typeof(CreateVM))]
        [Browsable(true)]
        public object HostName
        {
            get
            {
                return base.GetValue(HostNameProperty);
            }
            set
            {
                base.SetValue(HostNameProperty, value);
            }
        }

        /// <summary>
        /// Holds a boolean as a string chosen from a drop-down or a binding. Execute converts it
        /// with GetBooleanValue(ToString()).
        /// </summary>
        public static DependencyProperty StartAutomaticallyProperty =
            DependencyProperty.Register("StartAutomatically", typeof(object), typeof(CreateVM));
        [LocCategory("PropCat_Parameters", typeof(CreateVM))]
        [LocDisplayName("PropName_StartAutomatically", typeof(CreateVM))]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]  // let the designer know what kind of editor to use
        [LocDescription("PropDesc_StartAutomatically", typeof(CreateVM))]
        [LocDefaultValue(typeof(object), "BoolDropdown_True", typeof(CreateVM))]
        [Browsable(true)]
        public object StartAutomatically
        {
            get
            {
                // Each read copies GlobalUtilities.BoolValues into a new array and hands that copy
                // to DropDownList.listEntries. The drop-down editor therefore shows these entries,
                // and the shared source array is never handed out itself.
                string[] BoolValues = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(BoolValues, 0);
                DropDownList.listEntries = BoolValues; // need to store the reference to the array containing the dropdown entries
                return base.GetValue(StartAutomaticallyProperty);
            }
            set
            {
                // A non-null value is run through EditorHelper, which turns it into the string
                // that is stored. A null value resets the property to the true default rather than
                // clearing it.
                if (value != null)
                {
                    //fill expected type parameter so constants are expanded properly
                    System.Workflow.ComponentModel.DependencyProperty expectedType = StartAutomaticallyProperty; //reference to dependency property
                    string serializedString; //serialized object expressed as a string
                    string typeName; //name of type the serialized string represents
                    // serializedString and typeName are out parameters required by the helper;
                    // only the returned string is kept.
                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(expectedType), this, expectedType, out serializedString, out typeName);
                    this.SetValue(expectedType, newValue);
                }
                else //set the value even if it is null so we can see what the binding/default value is
                    base.SetValue(StartAutomaticallyProperty, Properties.Resources.BoolDropdown_True);
            }
        }

        /// <summary>
        /// Execute always assigns a List&lt;CTXVM&gt;, even when only one template was supplied.
        /// </summary>
        public static DependencyProperty NewVMOutputProperty =
            DependencyProperty.Register("NewVMOutput", typeof(object), typeof(CreateVM));
        [LocCategory("PropCat_ListOutput", typeof(CreateVM))]
        [LocDisplayName("PropName_NewVMOutput", typeof(CreateVM))]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]  // let the designer know what type(s) of runtime property to expect
        [LocDescription("PropDesc_NewVMOutput", typeof(CreateVM))]
        [Browsable(true)]
        [ReadOnly(true)]
        [Output()]     // Specify that this property is an output property of this activity
        public object NewVMOutput
        {
            get
            {
                return base.GetValue(NewVMOutputProperty);
            }
            set
            {
                base.SetValue(NewVMOutputProperty, value);
            }
        }
       
        #endregion

        #region Protected Methods

        /// <summary>
        /// Output is written only after every template has been cloned. If an exception occurs
        /// partway through, VMs cloned for earlier templates stay on the server but NewVMOutput is
        /// not updated.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //ensure any embedded constants get expanded - also takes care of situation where
            //only expected type is known from set datatype for property with no value
            base.ExpandStringProperties(executionContext.Activity);

            List<CTXVM> VMTemplateList;
            // A bound List<CTXVM> is used as it is. A single CTXVM is wrapped into a new list of
            // one. An empty list means the loop does nothing and the output is an empty list.
            if ((VMTemplateList = VMTemplate as List<CTXVM>) == null)
            {
                VMTemplateList = new List<CTXVM>();
                CTXVM VMTemplateObj = VMTemplate as CTXVM;
                if (VMTemplateObj != null)
                {
                    VMTemplateList.Add(VMTemplateObj);
                }
                else
                {
                    // A null VMTemplate also lands here, because the as cast yields null for it.
                    throw new XenServerException(string.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "VMTemplate")));
                }
            }
            
            CTXVM NewVM = null;
            List<CTXVM> NewVMList = new List<CTXVM>();

            try
            {
                // Get a connection to the server
                Session session = null;
                session = GetConnection();

                foreach (CTXVM TemplateVM in VMTemplateList)
                {
                    // Check if there is any VM created from "template" name
                    XenRef<VM> TemplateVMXr = VM.get_by_uuid(session, TemplateVM.uuid);
                    // A null reference from the uuid lookup takes the else branch below and stops
                    // the whole run with a not-found error.
                    if (TemplateVMXr != null)
                    {
                        VM TemplateVMRec = VM.get_record(session, TemplateVMXr.opaque_ref);

                        // RBAC VM.clone
                        List<vm_operations> vmops = TemplateVMRec.allowed_operations;
                        // Cloning is attempted only if the template's allowed_operations contains
                        // clone. Otherwise a plain Exception is thrown, which the Failure handler
                        // below does not catch.
                        bool operationValid = false;
                        // VM.Clone
                        foreach (vm_operations op in vmops)
                        {
                            if (op == vm_operations.clone)
                            {
                                operationValid = true;
                                break;
                            }
                        }
                        if (!operationValid)
                        {
                            string message = String.Format(Properties.Resources.ERR_Clone_Op_NotAllowed, TemplateVMRec.name_label);
                            throw new Exception(message);
                        }
                
                        //Clone template to create the new VM that was specified in NewVMName property
                        XenRef<VM> NewVMXr = VM.clone(session, TemplateVMXr.opaque_ref, VMName);
                        // The label is set again after cloning, then the description, so both are
                        // in place before the record is read.
                        VM.set_name_label(session, NewVMXr.opaque_ref, VMName);
                        VM.set_name_description(session, NewVMXr.opaque_ref, VMDescription);
                        // The record is read after renaming, so is_a_template and the name reflect
                        // the clone as it now stands.
                        VM NewVMRec = VM.get_record(session, NewVMXr.opaque_ref);
                
                        //provision the VM if is_a_template is set
                        if (NewVMRec.is_a_template)
                        {
                            // A clone that is still a template is provisioned before it can be
                            // started or returned.
                            VM.provision(session, NewVMXr.opaque_ref);
                        }

                        //start the VM if input startAutomatically is set to true
                        if (GlobalUtilities.GetBooleanValue(StartAutomatically.ToString()))
                        {
                            // host stays null when HostName is null, so the VM is started without
                            // a chosen host.
                            XenRef<Host> host = null;

                            // Set the host by a string at this time to align with what is expected from the string.
                            try
                            {
                                // A CTXHost is looked up by its name_label and a string by its
                                // value. Both must resolve to exactly one host, or the lookup's
                                // error code is reported below.
                                if (HostName != null)
                                {
                                    if (HostName is CTXHost)
                                    {
                                        host = XenServerUtility.GetUniqueHostReference(session, ((CTXHost)HostName).name_label);
                                    }
                                    else if (HostName is String)
                                    {
                                        host = XenServerUtility.GetUniqueHostReference(session, (string)HostName);
                                    }
                                    else
                                    {
                                        // This exception is caught by the handler just below and
                                        // rewrapped with the not-started prefix.
                                        throw new XenServerException(Resources.ERR_HostProp_InvalidType);
                                    }
                                }
                            }
                            // Host related failures
                            catch (XenServerException exp)
                            {
                                // The message is built as the not-started prefix, plus a suffix
                                // only for INVALID_HOST or MULTIPLE_HOST, plus ERR_Dot. The
                                // original exception is kept as the inner exception.
                                StringBuilder sb = new StringBuilder();
                                sb.Append(Resources.ERR_VM_Create_Not_Started);
                                if (exp.Code == ErrorCode.INVALID_HOST)
                                {
                                    sb.Append(Resources.ERR_As_HostName_Invalid);
                                }
                                else if (exp.Code == ErrorCode.MULTIPLE_HOST)
                                {
                                    sb.Append(Resources.ERR_As_Multiple_Host_Found);
                                }
                                sb.Append(Resources.ERR_Dot);
                                throw new XenServerException(sb.ToString(), exp);
                            }

                            // When a host reference was resolved, start_on pins the VM to that
                            // host; otherwise start lets the server place it. In both calls the
                            // two false flags request a start that is neither paused nor forced.
                            if (XenServerUtility.IsReferenceValid<Host>(host))
                            {
                                //Start the VM on the host
                                VM.start_on(session, NewVMXr.opaque_ref, host.opaque_ref, false, false);
                            }
                            else
                            {
                                //Start the VM
                                VM.start(session, NewVMXr.opaque_ref, false, false);
                            }

                            // The record is read again after start, so the output reflects the new
                            // power state instead of the pre-start record.
                            NewVMRec = VM.get_record(session, NewVMXr.opaque_ref);
                        }

                        // Since CreateVM always creates a new VM, will always add into the new VM list
                        NewVM = new CTXVM(session, NewVMRec);
                        // One entry is added per template, in the order of VMTemplateList, so the
                        // outputs line up with the inputs.
                        NewVMList.Add(NewVM);
                    }
                    else
                    {                    
                        // Neither new nor existing VM is found with inputed name
                        throw new XenServerException(Resources.ERR_Str_Template + VMTemplate + Resources.ERR_Str_NotFound);
                    }
                }
            }
            catch (Failure f)
            {
                // A Failure whose Message matches "No_HOSTS_AVAILABLE" exactly, case included, is
                // replaced with a resource text. Any other message is passed through as it is, and
                // a null message falls back to a generic create-failed text.
                StringBuilder messageBuilder = new StringBuilder();
                String message = f.Message;
                if (message != null)
                {
                    if (f.Message.CompareTo("No_HOSTS_AVAILABLE") == 0)
                    {
                        messageBuilder.Append(Resources.ERR_No_Supporting_Host);
                    }
                    else
                    {
                        messageBuilder.Append(message);
                    }
                }
                else
                {
                    messageBuilder.Append(Resources.ERR_Str_Create_Op_Failed);
                }
                throw new XenServerException(messageBuilder.ToString(), f);
            }

            // Assigned only after the loop ends without an exception, so a failed run never
            // publishes a partial list.
            NewVMOutput = NewVMList;
            return ActivityExecutionStatus.Closed;
        }
       

        #endregion

        #region Private Methods

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "createVM";
        }

        #endregion
    }

    /// <summary>
    /// Checks run only for an activity that has a parent. Each ValidationError uses 101; the
    /// boolean marks whether it is a warning (true) or a blocking error (false).
    /// </summary>
    public class CreateVMValidator : XenServerActivityBaseValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CreateVM activity = obj as CreateVM;
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // if activity is not null, validate.  Else do nothing...
            if (activity != null && activity.Parent != null)
            {
                // is startautomatically either an input binding or a valid bool as string (other possible type)
                if (!LocalUtilities.ValidateObjectBindings(activity, CreateVM.StartAutomaticallyProperty, activity.StartAutomatically, ref errors))  // if no binding
                {
                    // The literal string check runs only when StartAutomatically is not a valid
                    // binding, so a bound value is never parsed as a boolean here.
                    LocalUtilities.ValidateStringAsBoolean(activity, CreateVM.StartAutomaticallyProperty, activity.StartAutomatically.ToString(), ref errors);
                }

                // if bound value validates or an explicit value is supplied, provide information message that it will be ignored when startautomatically = false
                object startAutomaticallyProp = activity.StartAutomatically;
                // Only literal values are examined. Anything containing a binding string is
                // skipped, because its boolean value is unknown until run time.
                if (startAutomaticallyProp != null && !GlobalUtilities.StringContainsBindingString(startAutomaticallyProp.ToString()))
                {
                    // literal value; if false...
                    bool startAutomatically = GlobalUtilities.GetBooleanValue(startAutomaticallyProp.ToString());
                    if (!startAutomatically)
                    {
                        // check if hostname was bound or set...
                        if (GlobalUtilities.BindingValidates(activity, CreateVM.HostNameProperty) ||
                            activity.HostName != null && ((String)activity.HostName).Trim().Length > 0)
                        {
                            // This is a warning only: a host that is set is ignored when the VM
                            // will not be started.
                            errors.Add(new ValidationError(Properties.Resources.ERR_HostName_Ignored, 101, true, CreateVM.HostNameProperty.Name));
                        }
                    }
                }
                // Check NewVMName - it can not be blank
                if (!GlobalUtilities.StringValidates(activity, activity.VMName, CreateVM.VMNameProperty))
                {
                    // The name is required, so a blank or invalid VMName is a blocking error.
                    errors.Add(new ValidationError(Properties.Resources.ERR_Need_Valid_VMName, 101, false, CreateVM.VMNameProperty.Name));
                }
                if (!GlobalUtilities.StringValidates(activity, activity.VMDescription, CreateVM.VMDescriptionProperty))
                {
                    // An invalid description only produces a warning, so it does not stop the
                    // build.
                    errors.Add(new ValidationError(Properties.Resources.ERR_Need_Valid_VMDesc, 101, true, CreateVM.VMDescriptionProperty.Name));
                }

                // Check if VMTemplate is set to be a minimal required value
                if (!activity.IsBindingSet(CreateVM.VMTemplateProperty))
                {
                    // VMTemplate must be bound. A literal value does not satisfy IsBindingSet, so
                    // this is a blocking error.
                    errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(activity, CreateVM.VMTemplateProperty.Name)), 101, false, CreateVM.VMTemplateProperty.Name));
                }
                LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            return errors;
        }
    }

    #endregion
}
