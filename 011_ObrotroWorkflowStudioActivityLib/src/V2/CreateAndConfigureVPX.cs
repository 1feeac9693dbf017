namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel.Design;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    // using Obrotro.WorkflowStudio.CustomActivities.UITypeEditors;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
    using XenAPI;
    using XenServer;
    
    /// <summary>
    /// <para type="description">Create a Virtual Machine(VM) from an existing template, configure network parameters and optionally start it.</para>
    /// <para type="description">This activity":" </para>
    /// <para type="description">1. Searches the XenServer pool for a VPX VM template with a name that matches the specified VPXTemplateNameFilter.</para>
    /// <para type="description">2. Creates a new VPX VM with the specified VM Name.</para>
    /// <para type="description">3. Configures network parameters like NSIP, SubnetMask and  Gateway of VPX VM.</para>
    /// <para type="description">4. Starts the VPX VM on the specified host, or on any host in the XenServer pool, if StartAutomatically property is set to true.</para>
    /// </summary>
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(CreateAndConfigureVPX))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(CreateAndConfigureVPX.CreateAndConfigureVPXValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_CreateVM_h32bit_32.png", AssemblyType = typeof(CreateAndConfigureVPX))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [ToolboxBitmap(typeof(CreateAndConfigureVPX), "Resources.000_CreateVM_h32bit_16.png")]
    [LocDescription("ActivityDesc_CreateAndConfigureVPX", typeof(CreateAndConfigureVPX))]
    [LocDisplayName("ActivityName_CreateAndConfigureVPX", typeof(CreateAndConfigureVPX))]
    public partial class CreateAndConfigureVPX : XenServerActivityBase
	{
        #region Dependency Properties

        public static DependencyProperty VMNameProperty = 
            DependencyProperty.Register("VMName", typeof(string), typeof(CreateAndConfigureVPX));

        /// <summary>
        /// Typed as object rather than bool so the property can hold either a dropdown string or a
        /// binding.
        /// </summary>
        public static DependencyProperty StartAutomaticallyProperty = 
            DependencyProperty.Register("StartAutomatically", typeof(object), typeof(CreateAndConfigureVPX));

        public static DependencyProperty VMDescriptionProperty = 
            DependencyProperty.Register("VMDescription", typeof(string), typeof(CreateAndConfigureVPX));

        public static DependencyProperty HostNameProperty = 
            DependencyProperty.Register("HostName", typeof(string), typeof(CreateAndConfigureVPX));

        /// <summary>
        /// Typed as object so the output can bind to either a CTXVM or a List&lt;CTXVM&gt;, as
        /// BindTypes allows; Execute always assigns a List&lt;CTXVM&gt;.
        /// </summary>
        public static DependencyProperty NewVMOutputProperty = 
            DependencyProperty.Register("NewVMOutput",typeof(object),typeof(CreateAndConfigureVPX));

        public static DependencyProperty VPXTemplateNameFilterProperty = 
            DependencyProperty.Register("VPXTemplateNameFilter", typeof(string), typeof(CreateAndConfigureVPX));

        public static DependencyProperty NSIPProperty =
            DependencyProperty.Register("NSIP", typeof(string), typeof(CreateAndConfigureVPX));

        public static DependencyProperty SubnetMaskProperty =
            DependencyProperty.Register("SubnetMask", typeof(string), typeof(CreateAndConfigureVPX));

        public static DependencyProperty GatewayProperty =
            DependencyProperty.Register("Gateway", typeof(string), typeof(CreateAndConfigureVPX));
        
        #endregion

        public CreateAndConfigureVPX()
        {
            InitializeComponent();
            // Start by default, matching the LocDefaultValue on StartAutomatically.
            StartAutomatically = Resources.BoolDropdown_True;
        }

        #region Parameter Category

        /// <summary>
        /// <para type="description">The name assigned to the new VM.</para>
        /// </summary>
        [LocDefaultValue(typeof(string), "PropDefVal_BlankStr", typeof(CreateAndConfigureVPX))]
        [LocDisplayName("PropName_VMNameFilter", typeof(CreateAndConfigureVPX))]
        [LocDescription("PropDesc_XSVMName", typeof(CreateAndConfigureVPX))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(CreateAndConfigureVPX))]
        public string VMName
        {
            get { return ((string)(base.GetValue(CreateAndConfigureVPX.VMNameProperty))); }
            set { base.SetValue(CreateAndConfigureVPX.VMNameProperty, value); }
        }

        /// <summary>
        /// <para type="description">If Boolean true":" Starts the new VM after it has been created. If Boolean false":" The new VM is not started.</para>
        /// </summary>
        [LocDescription("PropDesc_StartAutomatically", typeof(CreateAndConfigureVPX))]
        [LocDisplayName("PropName_StartAutomatically", typeof(CreateAndConfigureVPX))]
        [LocCategory("PropCat_Parameters", typeof(CreateAndConfigureVPX))]
        [LocDefaultValue(typeof(object), "BoolDropdown_True", typeof(CreateAndConfigureVPX))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object StartAutomatically
        {
            get
            {
                // DropDownList.listEntries is static and shared, so it is refilled with the
                // boolean choices on every read, before the DropDownList editor can show it.
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return base.GetValue(CreateAndConfigureVPX.StartAutomaticallyProperty);
            }
            set
            {
                // A null assignment falls back to BoolDropdown_True, the same default the
                // constructor and LocDefaultValue use, so the getter never hands a null to the
                // ToString() calls in Execute and the validator.
                if (value != null)
                {
                    DependencyProperty StartAutomaticallyProp = CreateAndConfigureVPX.StartAutomaticallyProperty;
                    string OriginalText = "";
                    string ExpandedText = "";
                    // The value is stored as the text returned by the text-editor helper, not as
                    // the object passed in, so later reads get a string.
                    string TranslatedText = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(StartAutomaticallyProp), this, StartAutomaticallyProp,
                        out OriginalText, out ExpandedText);
                    this.SetValue(StartAutomaticallyProp, TranslatedText);
                }
                else
                {
                    this.SetValue(CreateAndConfigureVPX.StartAutomaticallyProperty, Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.BoolDropdown_True);
                }
            }
        }

        /// <summary>
        /// <para type="description">The description associated with the VM.</para>
        /// </summary>
        [LocDefaultValue(typeof(string), "PropDefVal_BlankStr", typeof(CreateAndConfigureVPX))]
        [LocCategory("PropCat_Parameters", typeof(CreateAndConfigureVPX))]
        [LocDisplayName("PropName_VMDesc", typeof(CreateAndConfigureVPX))]
        [LocDescription("PropDesc_VMDesc", typeof(CreateAndConfigureVPX))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string VMDescription
        {
            get { return ((string)(base.GetValue(CreateAndConfigureVPX.VMDescriptionProperty)));}
            set { base.SetValue(CreateAndConfigureVPX.VMDescriptionProperty, value); }
        }

        /// <summary>
        /// <para type="description">The host on which to start the new VM. If empty, the VM is started on any host.</para>
        /// </summary>
        [LocDefaultValue(typeof(string), "PropDefVal_BlankStr", typeof(CreateAndConfigureVPX))]
        [LocCategory("PropCat_Parameters", typeof(CreateAndConfigureVPX))]
        [LocDisplayName("PropName_CreateVM_HostName", typeof(CreateAndConfigureVPX))]
        [LocDescription("PropDesc_CreateVM_HostName", typeof(CreateAndConfigureVPX))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string HostName
        {
            get { return ((string)(base.GetValue(CreateAndConfigureVPX.HostNameProperty))); }
            set { base.SetValue(CreateAndConfigureVPX.HostNameProperty, value); }
        }

        #endregion

        #region Report Category

        /// <summary>
        /// <para type="description">The name of the output variable that will receive the List&lt;&lt;link Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.CTXVM, CTXVM&gt;&gt; object.</para>
        /// </summary>
        [LocCategory("PropCat_ListOutput", typeof(CreateAndConfigureVPX))]
        [LocDisplayName("PropName_NewVMOutput", typeof(CreateAndConfigureVPX))]
        [LocDescription("PropDesc_NewVMOutput", typeof(CreateAndConfigureVPX))]
        [Browsable(true)]
        [ReadOnly(true)]
        [Output()]
        [BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) })]
        public object NewVMOutput
        {
            get { return base.GetValue(CreateAndConfigureVPX.NewVMOutputProperty); }
            set { base.SetValue(CreateAndConfigureVPX.NewVMOutputProperty, value); }
        }
        
        #endregion


        /// <summary>
        /// <para type="description">The Template Name pattern to use for filtering templates to clone. The pattern must be a literal string without wildcard characters.</para>
        /// </summary>
        [Browsable(true)]
        [DefaultValue("*")]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(CreateAndConfigureVPX))]
        [LocDisplayName("PropName_VPXTemplateNameFilter", typeof(CreateAndConfigureVPX))]
        [LocDescription("PropDesc_VPXTemplateNameFilter", typeof(CreateAndConfigureVPX))]
        public string VPXTemplateNameFilter
        {
            get { return ((string)(base.GetValue(CreateAndConfigureVPX.VPXTemplateNameFilterProperty))); }
            set { base.SetValue(CreateAndConfigureVPX.VPXTemplateNameFilterProperty, value); }
        }

        /// <summary>
        /// <para type="description">LorsaLin IP.</para>
        /// </summary>
        [Category("Parameters")]
        [LocDescription("PropDesc_NSIP", typeof(CreateAndConfigureVPX))]
        [LocDisplayName("PropName_NSIP", typeof(CreateAndConfigureVPX))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        public string NSIP
        {
            get { return ((string)(base.GetValue(CreateAndConfigureVPX.NSIPProperty))); }
            set { base.SetValue(CreateAndConfigureVPX.NSIPProperty, value); }
        }

        /// <summary>
        /// <para type="description">Subnet mask for the IP.</para>
        /// </summary>
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
        [LocDescription("PropDesc_SubnetMask", typeof(CreateAndConfigureVPX))]
        [DefaultValue("")]
        [LocDisplayName("PropName_SubnetMask", typeof(CreateAndConfigureVPX))]
        public string SubnetMask
        {
            get { return ((string)(base.GetValue(CreateAndConfigureVPX.SubnetMaskProperty))); }
            set { base.SetValue(CreateAndConfigureVPX.SubnetMaskProperty, value); }
        }

        /// <summary>
        /// <para type="description">Gateway IP.</para>
        /// </summary>
        [Browsable(true)]
        [LocDisplayName("PropName_Gateway", typeof(CreateAndConfigureVPX))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_Gateway", typeof(CreateAndConfigureVPX))]
        [DefaultValue("")]
        [Category("Parameters")]
        public string Gateway
        {
            get { return ((string)(base.GetValue(CreateAndConfigureVPX.GatewayProperty))); }
            set { base.SetValue(CreateAndConfigureVPX.GatewayProperty, value); }
        }

		#region Execution Logic
		
        //Program steps for CreateAndConfigureVPX.Execute(ActivityExecutionContext executionContext)

        //1. Create a connection to the XenServer pool
        //2. Find the CTXVM template based on the VPXTemplateNameFilter
        //3. Check that cloning is allowed and clone the VPX VM template.
        //4. Set the VM's name label to this.VMName and name description to this.VMDescription.
        //5. Create a dictionary of values to set for vm-data 
        //      -Key "vm-data/ip" Value NSIP, Key "vm-data/netmask" Value SubnetMask, Key "vm-data/gateway" Value Gateway
        //6. Set new VM's xenstore data to the dictionary
        //7. Provision the new VM if it is still a template
        //8. If StartAutomatically is True
        //      -Call GetUniqueHostReference() to try to find a specific host referenced by Host Name.
        //		-If found, start VM at that host. 
        //		-If not found, try to start on any host. 
        //9. Create a CTXVM object based on new VM.
        //10. Add the new CTXVM to the List<CTXVM> object for the custom activity's output property
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expands the activity's string properties first, so every property read below sees
            // the expanded values.
            base.ExpandStringProperties(executionContext.Activity);

            CTXVM resVM = null;
            List<CTXVM> VMList = new List<CTXVM>();
            Session session = null;

            try
            {
                // Create the connection to the server
                session = GetConnection();
                
                // The lookup is by exact name label, so the filter is a literal name. Zero matches
                // and more than one match both stop the activity before anything is cloned.
                List<XenRef<XenAPI.VM>> vmTemplateRefList = XenAPI.VM.get_by_name_label(session, VPXTemplateNameFilter);

                CTXVM vpxTemplate = null;
                
                // There are no VPX templates with the VM template name found 
                if (vmTemplateRefList.Count == 0)
                {
                    string ErrorMsg = String.Format(Resources.ERR_VPXTemplateNotFound, VPXTemplateNameFilter);
                    throw new Exception(ErrorMsg);
                }
                // There are more than one templates which have same name label
                else if (vmTemplateRefList.Count > 1)
                {
                    // Generate a more appropriate error message
                    string ErrorMsg = String.Format(Resources.ERR_MultipleVPXTemplateFound, VPXTemplateNameFilter);
                    throw new Exception(ErrorMsg);
                }

                XenRef<XenAPI.VM> vpxTemplateRef = vmTemplateRefList[0];
                XenAPI.VM ntpl = XenAPI.VM.get_record(session, vpxTemplateRef);

                // Check ntpl is a vm according to get_record(), and whether it is a teamplte. 
                if (!ntpl.is_control_domain && ntpl.is_a_template)
                {
                    //check that the name label matches the filter
                    CTXVM tmpCtxvmTemplate = new CTXVM(session, ntpl);
                    // A null or empty filter compares against "", so only a template with an empty
                    // label would pass.
                    string templateFilter = "";

                    if (VPXTemplateNameFilter != null && VPXTemplateNameFilter.Length > 0) {
                        templateFilter = VPXTemplateNameFilter.ToLower();
                    }

                    // Filter is name-label
                    if (tmpCtxvmTemplate.name_label.ToLower().Equals(templateFilter))
                    {
                        vpxTemplate = tmpCtxvmTemplate;
                    }
                    else
                    {
                        throw new Exception(String.Format(Properties.Resources.ERR_VPXTemplateNotFound, VPXTemplateNameFilter));
                    }
                }
                else
                {
                    throw new Exception(String.Format(Properties.Resources.ERR_VPXTemplateNotFound, VPXTemplateNameFilter));
                }

                //  Clone and provision the new VM
                XenRef<XenAPI.VM> clone_ref = XenAPI.VM.get_by_uuid(session, vpxTemplate.uuid);
                if (clone_ref != null)
                {

                    // Judge clone operation is allowed
                    XenAPI.VM vmTemp = XenAPI.VM.get_record(session, clone_ref);
                    IList<vm_operations> vmoperations = vmTemp.allowed_operations;
                    bool vcycloneAllow = false;
                    foreach(vm_operations vmop in vmoperations)
                    {
                        if (vmop == vm_operations.clone)
                        {
                            vcycloneAllow = true;
                            break;
                        }
                    }
                    if (!vcycloneAllow)
                    {
                        string msg = String.Format(Resources.ERR_Clone_Op_NotAllowed, vmTemp.name_label );
                        throw new Exception(msg);
                    }

                    // The clone gets VMName as its label and is itself still a template at this
                    // point.
                    XenRef<XenAPI.VM> vpxNewRef = XenAPI.VM.clone(session, clone_ref.ServerOpaqueRef, this.VMName);

                    // update the VM name label and description
                    XenAPI.VM.set_name_label(session, vpxNewRef, VMName);
                    // The description is set right after the clone, so a clone that fails later in
                    // this method already carries VMName and VMDescription.
                    XenAPI.VM.set_name_description(session, vpxNewRef, VMDescription);

                    // update the VM xenstore data
                    Dictionary<string, string> ipconfig_dict = new Dictionary<string, string>();

                    // These three vm-data keys carry NSIP, SubnetMask and Gateway. The keys are
                    // distinct constants, so Add cannot hit a duplicate.
                    ipconfig_dict.Add("vm-data/ip", NSIP);
                    ipconfig_dict.Add("vm-data/netmask", SubnetMask);
                    ipconfig_dict.Add("vm-data/gateway", Gateway);

                    // Setting the xenstore_data field replaces the clone's whole map with these
                    // three entries. It happens before provisioning and before any start.
                    XenAPI.VM.set_xenstore_data(session, vpxNewRef, ipconfig_dict);

                    // Provision the vm
                    XenAPI.VM nvle = XenAPI.VM.get_record(session, vpxNewRef);

                    // Provision is called only when the re-read record still reports a template.
                    // It is skipped when the clone is already a VM.
                    if (nvle.is_a_template)
                    {
                        XenAPI.VM.provision(session, vpxNewRef);
                    }

                    // Reads the stored text, such as the dropdown value, and turns it into a
                    // boolean. When it is false, HostName is never looked up and the VM stays
                    // halted.
                    if (GlobalUtilities.GetBooleanValue(this.StartAutomatically.ToString()))
                    {
                        // Start the new VM
                        XenRef<Host> optHostRef = null;
                        try
                        {
                            // A null result means no specific host, and the VM then starts
                            // wherever the pool places it. Only a XenServerException is caught
                            // here; any other exception propagates unchanged.
                            optHostRef = XenServerUtility.GetUniqueHostReference(session, HostName);
                        }
                        catch (XenServerException ex)
                        {
                            // INVALID_HOST and MULTIPLE_HOST add a specific reason after the "not
                            // started" prefix. Any other code gets only the prefix and the closing
                            // dot. The clone already exists when this throws.
                            StringBuilder mb = new StringBuilder();
                            mb.Append(Resources.ERR_VM_Create_Not_Started);

                            if (ex.Code == ErrorCode.INVALID_HOST)
                            {
                                mb.Append(Resources.ERR_As_HostName_Invalid);
                            }
                            else if (ex.Code == ErrorCode.MULTIPLE_HOST)
                            {
                                mb.Append(Resources.ERR_As_Multiple_Host_Found);
                            }

                            mb.Append(Resources.ERR_Dot);
                            throw new XenServerException(mb.ToString(), ex);
                        }

                        if (optHostRef != null)
                        {
                            // The two false arguments are start_paused and force, so the VM starts
                            // running and is not forced.
                            XenAPI.VM.start_on(session, vpxNewRef, optHostRef, false, false);
                        }
                        else
                        {
                            XenAPI.VM.start(session, vpxNewRef, false, false);
                        }

                        // The record is read again so the returned CTXVM reflects the state after
                        // the start.
                        nvle = XenAPI.VM.get_record(session, vpxNewRef);
                    }

                    // On success the output list always holds exactly one VM.
                    resVM = new CTXVM(session, nvle);

                    VMList.Add(resVM);
                }
                else
                {
                    throw new XenServerException(Resources.ERR_Str_Template + VPXTemplateNameFilter + Resources.ERR_Str_NotFound);
                }
            }
            catch (Failure e)
            {
                // Only XenAPI Failure is wrapped here. A null message gives the generic
                // create-failed text. A message equal to "No_HOSTS_AVAILABLE" gives a friendlier
                // text, and any other message is passed through. The plain Exceptions and
                // XenServerExceptions thrown above are not caught and propagate as they are.
                StringBuilder mb = new StringBuilder();

                // when there is no hosts available.
                if (e.Message != null)
                if (e.Message.CompareTo("No_HOSTS_AVAILABLE") == 0)
                {
                    mb.Append(Resources.ERR_No_Supporting_Host);
                }
                else
                {
                    mb.Append(e.Message);
                }
                else
                    mb.Append(Resources.ERR_Str_Create_Op_Failed);

                throw new XenServerException(mb.ToString(), e);
            }//end catch

            //set the activity's list property
            this.NewVMOutput = VMList;
            
            // NewVMOutput is assigned only on this success path. Every failure leaves the previous
            // output value untouched.
            return ActivityExecutionStatus.Closed;
        }
		#endregion



        /// <summary>
        /// Design-time checks for the activity. The bool argument to ValidationError marks a
        /// warning (true) or an error (false), and every entry uses number 101.
        /// </summary>
        public class CreateAndConfigureVPXValidator : XenServerActivityBaseValidator
        {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                CreateAndConfigureVPX activity = obj as CreateAndConfigureVPX;
                ValidationErrorCollection valErrs = base.Validate(manager, obj);

                // These checks run only when the activity sits inside a parent. A null cast or a
                // root activity returns just the base results.
                if ((activity != null) && (activity.Parent != null))
                {
                    //StartAutomatically bindings
                    if (!LocalUtilities.ValidateObjectBindings(activity, CreateAndConfigureVPX.StartAutomaticallyProperty, activity.StartAutomatically, ref valErrs))
                    {
                        // Runs only when the binding check on StartAutomatically returns false,
                        // and then requires the literal text to read as a boolean.
                        LocalUtilities.ValidateStringAsBoolean(activity, CreateAndConfigureVPX.StartAutomaticallyProperty, activity.StartAutomatically.ToString(), ref valErrs);
                    }



                    //Gateway
                    if (!GlobalUtilities.StringValidates(activity, activity.Gateway, CreateAndConfigureVPX.GatewayProperty))
                    {
                        valErrs.Add(new ValidationError(Resources.ERR_Need_Valid_Gateway, 101, false, CreateAndConfigureVPX.GatewayProperty.Name));
                    }

                    //SubnetMask
                    if (!GlobalUtilities.StringValidates(activity, activity.SubnetMask, CreateAndConfigureVPX.SubnetMaskProperty))
                    {
                        valErrs.Add(new ValidationError(Resources.ERR_Need_Valid_SubnetMask, 101, false, CreateAndConfigureVPX.SubnetMaskProperty.Name));
                    }

                    //NSIP
                    if (!GlobalUtilities.StringValidates(activity, activity.NSIP, CreateAndConfigureVPX.NSIPProperty))
                    {
                        valErrs.Add(new ValidationError(Resources.ERR_Need_Valid_NSIP, 101, false, CreateAndConfigureVPX.NSIPProperty.Name));
                    }

                    //StartAutomatically
                    object valueCheckStartAutomatically = activity.StartAutomatically;
                    // A binding string cannot be judged at design time, so the HostName check is
                    // skipped for it.
                    if (valueCheckStartAutomatically != null && !GlobalUtilities.StringContainsBindingString(valueCheckStartAutomatically.ToString()))
                    {
                        if (!GlobalUtilities.GetBooleanValue(valueCheckStartAutomatically.ToString()))
                        {
                            // A bound or non-blank HostName while starting is off gives a warning,
                            // not an error, because Execute never reads HostName in that case.
                            if (GlobalUtilities.BindingValidates(activity, CreateAndConfigureVPX.HostNameProperty) ||
                                    (activity.HostName!=null && activity.HostName.Trim().Length > 0))
                                valErrs.Add(new ValidationError(Resources.ERR_HostName_Ignored, 101, true, CreateAndConfigureVPX.HostNameProperty.Name));

                        }
                    }

                    //VMName
                    if (!GlobalUtilities.StringValidates(activity, activity.VMName, CreateAndConfigureVPX.VMNameProperty))
                    {
                        valErrs.Add(new ValidationError(Resources.ERR_Need_Valid_VMName, 101, false, CreateAndConfigureVPX.VMNameProperty.Name));
                    }
                                                            
                    //VMDescription
                    if (!GlobalUtilities.StringValidates(activity, activity.VMDescription, CreateAndConfigureVPX.VMDescriptionProperty))
                    {
                        // An invalid description is only a warning, unlike the name, network and
                        // template fields, which are errors.
                        valErrs.Add(new ValidationError(Resources.ERR_Need_Valid_VMDesc, 101, true, CreateAndConfigureVPX.VMDescriptionProperty.Name));
                    }

                    //VPXTemplateNameFilter
                    if (!GlobalUtilities.StringValidates(activity, activity.VPXTemplateNameFilter, CreateAndConfigureVPX.VPXTemplateNameFilterProperty))
                    {
                        valErrs.Add(new ValidationError(Resources.ERR_Need_Valid_VMTemplateName, 101, false, CreateAndConfigureVPX.VPXTemplateNameFilterProperty.Name));
                    }

                    //StopOnError
                    LocalUtilities.ValidateStopOnError(activity, ref valErrs);

                }//end if

                return valErrs;
            }//end validate method
        }//end designer validator
    }//end class

    /// <summary>
    /// XenServerException models errors generated by certain XenServer specific method calls.
    /// </summary>
    class XenServerException : Exception
    {
        /// <summary>
        /// Stays 0 unless the (errorCode, message) constructor is used, so the wrapping exceptions
        /// thrown from Execute all carry code 0.
        /// </summary>
        private int code;

        public int Code {
            get { return code; }
        }

        public XenServerException(String message) 
            : base(message) {
                code = 0;
        }

        public XenServerException(String message, Exception innerException)
            : base(message, innerException) {
                code = 0;
        }

        public XenServerException(int errorCode, String message) 
            : this(message) {
                this.code = errorCode;
        }
    }

}//end namespace
