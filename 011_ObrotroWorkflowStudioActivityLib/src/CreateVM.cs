/*
 * Workflow activity that creates XenServer virtual machines by cloning one template or a list of
 * templates, optionally starts each clone, and publishes the created machines as a list. Execute
 * accepts VMTemplate as a single CTXVM or a List<CTXVM> and turns it into a list. It takes one
 * session from GetConnection and runs the same steps for each template in order: clone permission
 * check, clone, naming, provisioning, an optional start on a resolved host, and a final record
 * read. XenAPI failures become XenServerException, and NewVMOutput is assigned only after every
 * template has succeeded. CreateVMValidator runs at design time and checks the connection, the
 * StartAutomatically value, the host name, the name, the description and the template binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;

using XenAPI;

using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    ///<summary>
    /// Creates a XenServer virtual machine from a virtual machine template and optionally starts
    /// the new virtual machine.                                            
    /// </summary>
    [ToolboxBitmap(typeof(CreateVM), "Resources.000_CreateVM_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(
       ImageResourceName = "Resources.000_CreateVM_h32bit_32.png",
        AssemblyType = typeof(CreateVM))]
    [Description("Creates a XenServer virtual machine from a virtual machine template and optionally starts the new virtual machine. Automatically binds to the first XenServer connection object preceding this activity.")]
    [DisplayName("Create VM")]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidatorAttribute(typeof(CreateVMValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class CreateVM : XenServerActivityBase
    {
        #region Custom Activity Dependency Properties

        // Backs VMName, which is used as the clone name and again as the new machine's name label.
        public static DependencyProperty VMNameProperty = DependencyProperty.Register("VMName", typeof(string), typeof(CreateVM));
        
        public static DependencyProperty VMDescriptionProperty = DependencyProperty.Register("VMDescription", typeof(string), typeof(CreateVM));
        
        // Typed as object so it can hold either a CTXVM or a List<CTXVM>, the two types named in
        // BindTypes; any other value makes Execute throw before it connects.
        public static DependencyProperty VMTemplateProperty = DependencyProperty.Register("VMTemplate", typeof(object), typeof(CreateVM));
        
        public static DependencyProperty HostNameProperty = DependencyProperty.Register("HostName", typeof(string), typeof(CreateVM));
        
        // Typed as object because the setter stores strings; Execute reads the value through
        // ToString() and GlobalUtilities.GetBooleanValue.
        public static DependencyProperty StartAutomaticallyProperty = DependencyProperty.Register("StartAutomatically", typeof(object), typeof(CreateVM));
        
        // Receives the List<CTXVM> of created machines at the end of a fully successful Execute.
        public static DependencyProperty NewVMOutputProperty = DependencyProperty.Register("NewVMOutput", typeof(object), typeof(CreateVM));
        
        #endregion

        #region Custom Activity Properties

        #region VMName


        [DisplayName("VM Name")]
        [DefaultValue("")]
        [Category("Parameters")]
        [Description("Specifies the name for the new virtual machine.")]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string VMName
        {
            get
            {
                return ((string)(base.GetValue(CreateVM.VMNameProperty)));
            }
            set
            {
                base.SetValue(CreateVM.VMNameProperty, value);
            }
        }

        #endregion

        #region VMDescription


        [DisplayName("VM Description")]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        [Category("Parameters")]
        [Description("Specifies the description for the new virtual machine.")]
        [Browsable(true)]
        public string VMDescription
        {
            get
            {
                return ((string)(base.GetValue(CreateVM.VMDescriptionProperty)));
            }
            set
            {
                base.SetValue(CreateVM.VMDescriptionProperty, value);
            }
        }

        #endregion

        #region VMTemplate


        [DisplayName("VM Template(s)")]
        [Editor(typeof(BindingDropDownListEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        [DefaultValue("")]
        [Category("Parameters")]
        [Description("Specifies the virtual machine template object to use to create the virtual machine.")]
        [Browsable(true)]
        public object VMTemplate
        {
            get
            {
                return base.GetValue(CreateVM.VMTemplateProperty);
            }
            set
            {
                base.SetValue(CreateVM.VMTemplateProperty, value);
            }
        }

        #endregion

        #region HostName


        [DisplayName("Host name")]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        [Category("Parameters")]
        [Description("Specifies the XenServer host name on which to start the new virtual machine. This parameter is ignored if ‘Start VM Automatically’ is False.")]
        [Browsable(true)]
        public string HostName
        {
            get
            {
                return ((string)(base.GetValue(CreateVM.HostNameProperty)));
            }
            set
            {
                base.SetValue(CreateVM.HostNameProperty, value);
            }
        }

        #endregion

        #region StartAutomatically


        [Category("Parameters")]
        [DisplayName("Start VM Automatically")]
        [Description("Specifies whether to start the new virtual machine immediately after creating it.")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [DefaultValue("True")]
        [Browsable(true)]
        public object StartAutomatically
        {
            get
            {
                // Each read copies GlobalUtilities.BoolValues into a new array and hands it to
                // DropDownList.listEntries, so the drop-down editor shows the boolean choices and
                // can change its own array without changing BoolValues.
                string[] values = new string[GlobalUtilities.BoolValues.Length];
                GlobalUtilities.BoolValues.CopyTo(values, 0);
                DropDownList.listEntries = values;
                return this.GetValue(CreateVM.StartAutomaticallyProperty);
            }
            set
            {
                // A non-null value is passed to EditorHelper together with the currently stored
                // value, and the string it returns is what gets stored.
                if (value != null)
                {
                    string fromText;
                    string toObject;
                    DependencyProperty StartAutomaticallyProp = StartAutomaticallyProperty;
                    string stringOut = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(StartAutomaticallyProp), this, StartAutomaticallyProp, out fromText, out toObject);
                    this.SetValue(StartAutomaticallyProp, stringOut);
                }
                else
                {
                    // Null falls back to "True", which matches the DefaultValue attribute.
                    this.SetValue(CreateVM.StartAutomaticallyProperty, "True");
                }
            }
        }

        #endregion

        #region NewVMOutput


        [ReadOnly(true)]
        [Browsable(true)]
        [Output]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        [Category("Read-Only Output")]
        [DisplayName("New VM(s) Output")]
        [Description("Contains the object for the created virtual machine. This is a read-only output parameter.")]
        public object NewVMOutput
        {
            get
            {
                return base.GetValue(CreateVM.NewVMOutputProperty);
            }
            set
            {
                base.SetValue(CreateVM.NewVMOutputProperty, value);
            }
        }

        #endregion

        #endregion

        // Set at the start of Execute and used by every XenAPI call in that run.
        private Session connObject = null;

        public CreateVM()
        {
            InitializeComponent();
            // The default goes through the setter with the non-null string "True", so it is stored
            // the same way a value from the editor would be.
            StartAutomatically = true.ToString();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "createVM";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Called before any property is read, so all later reads of VMName, VMDescription,
            // HostName and StartAutomatically see the values it leaves behind.
            this.ExpandStringProperties(executionContext.Activity);
            // A list is used as it is. A single CTXVM becomes a one-item list. Anything else,
            // including null, fails both casts and throws INVALID_PROPERTY_TYPE before any
            // connection is made.
            List<CTXVM> vmTemplates = VMTemplate as List<CTXVM>;
            if (vmTemplates == null)
            {
                vmTemplates = new List<CTXVM>();
                CTXVM vmTemplate = VMTemplate as CTXVM;
                if (vmTemplate != null)
                {
                    vmTemplates.Add(vmTemplate);
                }
                else
                {
                    throw new XenServerException(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE,
                        GlobalUtilities.GetPropertyDisplayName(this, "VMTemplate")));
                }
            }

            CTXVM newVM = null;
            // Collects the clones in template order; it is only published if the loop finishes
            // without an exception.
            List<CTXVM> newVMList = new List<CTXVM>();
            try
            {
                // Inside the try so that a XenAPI.Failure raised while connecting is translated as
                // well.
                connObject = GetConnection();

                foreach (CTXVM template in vmTemplates)
                {
                    // Retrieve reference for template object
                    XenRef<VM> templateRef = VM.get_by_uuid(connObject, template.uuid);
                    // A lookup that yields null ends the run through the exception in the else
                    // branch, after any earlier templates have already been cloned.
                    if (templateRef != null)
                    {
                        // The clone operation may not be permitted for this VM.  Check 
                        // the allowed operations
                        VM templateRecord = VM.get_record(connObject, templateRef);
                        // The clone is attempted only if vm_operations.clone appears in the
                        // template's allowed_operations list; an empty list counts as not allowed.
                        List<vm_operations> vmOps = templateRecord.allowed_operations;
                        bool cloneAllowed = false;
                        foreach (vm_operations vmOp in vmOps)
                        {
                            if (vmOp == vm_operations.clone)
                            {
                                cloneAllowed = true;
                                break;
                            }
                        }

                        if (!cloneAllowed)
                        {
                            string errorMsg = String.Format("Clone operation not allowed on VM {0}", templateRecord.name_label);
                            // This is a plain Exception, not a XenAPI.Failure, so it passes the
                            // catch below without translation.
                            throw new Exception(errorMsg);
                        }

                        // Clone the VM
                        XenRef<VM> cloneVM = VM.clone(connObject, templateRef.ServerOpaqueRef, VMName);

                        // Rename the cloned VM
                        VM.set_name_label(connObject, cloneVM, VMName);
                        // The name label is set again after the clone call, and then the
                        // description is applied.
                        VM.set_name_description(connObject, cloneVM, VMDescription);

                        // The clone's record is read back so that is_a_template describes the new
                        // machine, not the source template.
                        VM cloneVMRecord = VM.get_record(connObject, cloneVM);

                        // If this VM is a template object, call provision
                        if (cloneVMRecord.is_a_template)
                        {
                            // Provisioning runs only when the clone is still marked as a template.
                            VM.provision(connObject, cloneVM);
                        }

                        // Checked once per template, so the start decision applies to every clone
                        // in the list.
                        if (GlobalUtilities.GetBooleanValue(StartAutomatically.ToString()))
                        {
                            XenRef<Host> hostRef = null;
                            
                            // Retrieve the host reference
                            try
                            {
                                // Resolves HostName to a single host. The two known error codes
                                // get their own reason in the message, and the original exception
                                // is kept as the inner exception.
                                hostRef = XenServerUtility.GetUniqueHostReference(connObject, HostName);
                            }
                            catch(XenServerException xse)
                            {
                                // The clone already exists at this point, and any templates still
                                // left in the list are not processed.
                                StringBuilder errorMessage = new StringBuilder("VM succesfully created but could not be started");
                                if (xse.Code == ErrorCode.INVALID_HOST)
                                {
                                    errorMessage.Append(" as host name is invalid");
                                }
                                else if (xse.Code == ErrorCode.MULTIPLE_HOST)
                                {
                                    errorMessage.Append(" as multiple hosts were found for given host name");
                                }
                                errorMessage.Append(".");
                                throw new XenServerException(errorMessage.ToString(), xse);
                            }
                           
                            // When no host reference is returned, the server picks the host
                            // through VM.start; otherwise VM.start_on targets the resolved host.
                            // Both boolean arguments are passed as false.
                            if (hostRef != null)
                            {
                                VM.start_on(connObject, cloneVM, hostRef, false, false);
                                
                            }
                            else
                            {
                                VM.start(connObject, cloneVM, false, false);
                            }

                            // Read again after the start so the output object carries the
                            // machine's state after it was started.
                            cloneVMRecord = VM.get_record(connObject, cloneVM);
                        }

                        // Wraps the session and the final record; this object is what later
                        // activities receive through NewVMOutput.
                        newVM = new CTXVM(connObject, cloneVMRecord);
                        newVMList.Add(newVM);
                    }
                    else
                    {
                        throw new XenServerException("Template " + VMTemplate + " not found.");
                    }
                }
            }
            catch (XenAPI.Failure xenAPIFailure)
            {
                // Only XenAPI failures are translated. A message that exactly equals
                // "No_HOSTS_AVAILABLE" gets a friendlier text, other messages are passed on
                // unchanged, and a null message becomes a generic create failure.
                StringBuilder summaryBuilder = new StringBuilder();
                string msg = xenAPIFailure.Message;
                if (msg != null)
                {
                    if (xenAPIFailure.Message.CompareTo("No_HOSTS_AVAILABLE") == 0)
                    {
                        summaryBuilder.Append("No host available that supports the VM configuration.");
                    }
                    else
                    {
	                    summaryBuilder.Append(msg);                    
                    }
                }
                else
	            {
                    summaryBuilder.Append("Create operation failed.");                    
	            }
                throw new XenServerException(summaryBuilder.ToString(), xenAPIFailure);
            }

            // Always a list, even for a single template: one template gives a one-item list.
            NewVMOutput = newVMList;
            return ActivityExecutionStatus.Closed;
        }
    }

    #region CreateVMValidator

    /// <summary>
    /// Design-time validator; it adds errors or warnings and never throws for the cases it checks.
    /// </summary>
    public class CreateVMValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CreateVM activity = obj as CreateVM;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Checks run only when the object is a CreateVM placed inside a workflow; otherwise an
            // empty collection is returned.
            if ((activity != null) && (activity.Parent != null))
            {
                // Does a XenServer connection activity precede this activity
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    // The third argument of ValidationError is isWarning, so false here makes this
                    // a blocking error.
                    validationErrors.Add(new ValidationError("You must have a 'Connect To Server' activity in the workflow" +
                    " to obtain a connection.", 101, false, "XenServerConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToServer",
                    typeof(XenServerActivityBase)))
                {
                    // Several connection activities with no explicit binding give a warning
                    // (isWarning true), not an error.
                    validationErrors.Add(new ValidationError(String.Format("You have more than one 'Connect To Server'" +
                        " activity in the workflow.  You should bind the \"{0}\" property to the output of" +
                        " the desired 'Connect To Server' actvity to obtain the proper connection.",
                        GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")), 101, true, "XenServerConnection"));
                }

                if (!GlobalUtilities.OptionalBindingValidates(activity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                        GlobalUtilities.GetPropertyDisplayName(activity, "XenServerConnection")),
                        101, false, "XenServerConnection"));
                }

                // If StartAutomatically is not a valid binding, its text must parse as a boolean;
                // otherwise an error is added.
                if (!LocalUtilities.ValidateObjectBindings(activity, CreateVM.StartAutomaticallyProperty, activity.StartAutomatically, ref validationErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, CreateVM.StartAutomaticallyProperty, activity.StartAutomatically.ToString(), ref validationErrors);
                }

                // If start automatically is true, then user can optionally provide host for starting this VM.
                bool startAuto = GlobalUtilities.GetBooleanValue(activity.StartAutomatically.ToString());

                // A host name is only reported when starting is off, and then as a warning that it
                // will be ignored.
                if (!startAuto)
                {
                    // A name made only of whitespace counts as empty.
                    if (activity.HostName != null && activity.HostName.Trim().Length > 0)
                    {
                        validationErrors.Add(new ValidationError("'Host name' property is set but will be ignored during execution as" +
                            " 'Start VM Automatically' is set to false.", 101, true, "HostName"));
                    }
                }

                // A missing VM name is an error, while a missing description below is only a
                // warning.
                if (!GlobalUtilities.StringValidates(activity, activity.VMName, CreateVM.VMNameProperty))
                {
                    validationErrors.Add(new ValidationError("You must specify a value for the 'VM Name' property.",
                        101, false, "VMName"));
                }

                if (!GlobalUtilities.StringValidates(activity, activity.VMDescription, CreateVM.VMDescriptionProperty))
                {
                    validationErrors.Add(new ValidationError("You must specify a value for the 'VM Description' property.",
                        101, true, "VMDescription"));
                }

                // The template must be supplied through a binding; a literal value does not
                // satisfy this check.
                if (!activity.IsBindingSet(CreateVM.VMTemplateProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format("The property '{0}' must be set.",
                        GlobalUtilities.GetPropertyDisplayName(activity, "VMTemplate")), 101, false, "VMTemplate"));
                }

                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            return validationErrors;
        }
    }

    #endregion
}
