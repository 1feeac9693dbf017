/*
 * Wraps the Get-Service PowerShell cmdlet as a workflow activity, with each cmdlet parameter held
 * in a bindable dependency property and the cmdlet itself run by PSActivityBase. When InputServs
 * is set, ExtraParameterValidation reduces the incoming objects to a delimited string of service
 * names kept in _serviceNames. AddParameters later splits that string back into an array and
 * passes it as the cmdlet's name parameter. That field is the only state the two methods share, so
 * AddParameters sees input names only after ExtraParameterValidation has run on the same instance.
 * ServiceName starts at EnglishOnly.ALLSERVICES, and Output is typed for ServiceController
 * objects.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// Custom activity that calls Powershell Cmdlet: Get-Service
    /// </summary>
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(GetService))]
    [LocDisplayName("ActivityName_GetService", typeof(GetService))]
    [LocDescription("ActivityDesc_GetService", typeof(GetService))]
    [ActivityReferenceAssemblies(new string[] { "System.ServiceProcess, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
    [BindTypesOverrideAttribute("Input", new[] { typeof(String) })]
    [BindTypesOverrideAttribute("Output", new[] { typeof(System.ServiceProcess.ServiceController) })]
    [ActivityValidator(typeof(GetServiceValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(
    ImageResourceName = "Resources.000_GetService_h32bit_32.png",
    AssemblyType = typeof(GetService))]
    [ToolboxBitmap(typeof(GetService), "Resources.000_GetService_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Get-Service")]
    public class GetService : PSActivityBase
    {
        /// <summary>Register parameter ServiceName as a dependency property</summary>
        public static DependencyProperty ServiceNameProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("ServiceName", typeof(System.String), typeof(GetService));

        /// <summary>Register parameter DisplayName as a dependency property</summary>
        public static DependencyProperty DisplayNameProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("DisplayName", typeof(System.String), typeof(GetService));

        /// <summary>Register parameter Include as a dependency property</summary>
        public static DependencyProperty IncludeFilterProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("IncludeFilter", typeof(System.String), typeof(GetService));

        /// <summary>Register parameter Exclude as a dependency property</summary>
        public static DependencyProperty ExcludeFilterProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("ExcludeFilter", typeof(System.String), typeof(GetService));

        /// <summary>Register parameter InputServs as a dependency property</summary>
        public static DependencyProperty InputServsProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("InputServs", typeof(object), typeof(GetService));

        /// <summary>
        /// Service names
        /// </summary>
        private string _serviceNames;

        #region BEGIN constructor and parameters
        // Names the activity first, then gives ServiceName its default so a new activity queries
        // services without further setup; the LocDefaultValue attribute on ServiceName points at
        // an ALLSERVICES entry in the EnglishOnly resource set.
        public GetService()
        {
            InitializeComponent();

            // Set default value
            ServiceName = EnglishOnly.ALLSERVICES;
        }

        /// <summary>
        /// Specifies one or more Services by Service name.  You can use * and ? wildcards.
        /// </summary>
        [CTXPSParameterInfo("name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Specifies one or more Services by Service name.  You can use * and ? wildcards.")]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_GetService_ServiceName", typeof(GetService))]
        [LocCategory("Parameters", typeof(GetService))]
        [LocDisplayName("PropName_GetService_ServiceName", typeof(GetService))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "ALLSERVICES", typeof(GetService), ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.EnglishOnly")]
        public String ServiceName
        {
            // The value lives in the dependency property store rather than a field, which lets the
            // workflow bind it to other activities' values; ServiceName is the only property in
            // this class that the constructor fills.
            get { return (String)GetValue(GetService.ServiceNameProperty); }
            set { SetValue(GetService.ServiceNameProperty, value); }
        }

        /// <summary>
        /// Specifies the name to display for a service.
        /// </summary>
        [Browsable(true)]
        [CTXPSParameterInfo("displayName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(GetService))]
        [LocDescription("PropDesc_GetService_DisplayName", typeof(GetService))]
        [LocDisplayName("PropName_GetService_DisplayName", typeof(GetService))]
        public string DisplayName
        {
            // Stays null until set, since the constructor gives only ServiceName a default; its
            // CTXPSParameterInfo attribute carries the displayName parameter name.
            get { return (string)GetValue(GetService.DisplayNameProperty); }
            set { SetValue(GetService.DisplayNameProperty, value); }
        }

        /// <summary>
        /// Specifies one or more Services by Service name or display name.
        /// </summary>
        [Browsable(true)]
        [CTXPSParameterInfo("include", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(GetService))]
        [LocDescription("PropDesc_GetService_IncludeFilter", typeof(GetService))]
        [LocDisplayName("PropName_GetService_IncludeFilter", typeof(GetService))]
        public String IncludeFilter
        {
            // Also null until set, and no code in this class reads or checks it.
            get { return (String)GetValue(GetService.IncludeFilterProperty); }
            set { SetValue(GetService.IncludeFilterProperty, value); }
        }

        /// <summary>
        /// Specifies one or more Services by Service name or display name and prevents the corresponding services from being sent to the output.
        /// </summary>
        [Browsable(true)]
        [CTXPSParameterInfo("exclude", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(GetService))]
        [LocDescription("PropDesc_GetService_ExcludeFilter", typeof(GetService))]
        [LocDisplayName("PropName_GetService_ExcludeFilter", typeof(GetService))]
        public String ExcludeFilter
        {
            // Like IncludeFilter, it has no default and is left to the attributes and the base
            // class.
            get { return (String)GetValue(GetService.ExcludeFilterProperty); }
            set { SetValue(GetService.ExcludeFilterProperty, value); }
        }

        #endregion BEGIN constructor and parameters

        #region BEGIN override properties
        /// <summary>
        /// Get or set the Input parameter value
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override object Input
        {
            get
            {
                // Input is overridden only to hide it from the property grid with
                // Browsable(false); get and set pass straight through to the base value, and
                // InputServs is the input a user sees instead.
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }

        /// <summary>
        /// Get or set the Input parameter value
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_GetService_Input", typeof(GetService))]
        [ShowInWFSEditors()]
        [LocCategory("Parameters", typeof(GetService))]
        [LocDisplayName("PropName_GetService_Input", typeof(GetService))]
        public object InputServs
        {
            // Accepts any object because ExtraParameterValidation converts it with
            // WrapInPSObjectCollectionIfNeeded; within this class only ExtraParameterValidation
            // reads it, and AddParameters never does.
            get { return GetValue(GetService.InputServsProperty); }
            set { SetValue(GetService.InputServsProperty, value); }
        }

        /// <summary>
        /// Get or set the Output parameter value
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [OutputAttribute]
        [ShowInWFSEditorsAttribute()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_GetService_Output", typeof(GetService))]
        [LocCategory("Read_Only_Output", typeof(GetService))]
        [LocDisplayName("PropName_GetService_Output", typeof(GetService))]
        public override object Output
        {
            get
            {
                // Read-only in the designer and marked as the output; the getter and setter only
                // pass through to base.Output.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
        #endregion END override properties

        #region private methods
        // Sets the activity's Name to a fixed default; the constructor calls it before any
        // property is assigned.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            Name = "getService";
        }
        #endregion private methods

        #region BEGIN override methods
        // Converts InputServs into a list of names. A null collection skips everything, an empty
        // one throws ERR_GetService_InputRequired, and otherwise each usable item adds one name.
        // For example, an item whose Name property is " alpha " followed by a plain string "beta"
        // gives "alpha" + EnglishOnly.COMMA_CHAR + "beta".
        protected override void ExtraParameterValidation()
        {
            // Convert parameter Input to PowerShell collection of Service Controllers
            Collection<PSObject> servicesCollection = WrapInPSObjectCollectionIfNeeded(InputServs);

            if (servicesCollection != null)
            {
                if (servicesCollection.Count == 0)
                {
                    throw new Exception(Resources.ERR_GetService_InputRequired);
                }

                // Save names of service in a string that will be passed to cmdlet, so that cmdlet returns correct ordering.
                _serviceNames = "";
                // The branch below depends on whether anything has been written yet, not on the
                // index. Items that contribute nothing before the first usable one therefore leave
                // no leading separator.
                for (int index = 0; index < servicesCollection.Count; index++)
                {
                    if (_serviceNames.Length == 0)
                    {
                        // Properties[...] yields null when the object has no member with that
                        // name, which sends plain values such as strings to the BaseObject branch;
                        // names taken from the property are trimmed, but BaseObject text is not.
                        if (servicesCollection[index].Properties[EnglishOnly.Service_PropName_Name] != null)
                        {
                            _serviceNames = servicesCollection[index].Properties[EnglishOnly.Service_PropName_Name].Value.ToString().Trim();
                        }
                        else if (servicesCollection[index].BaseObject != null)
                        {
                            _serviceNames = servicesCollection[index].BaseObject.ToString();
                        }
                    }
                    else
                    {
                        // Appends with EnglishOnly.COMMA_CHAR while AddParameters splits on ',',
                        // so the two must stay the same character; a name that itself contains ','
                        // becomes two names there.
                        if (servicesCollection[index].Properties[EnglishOnly.Service_PropName_Name] != null)
                        {
                            _serviceNames = _serviceNames + EnglishOnly.COMMA_CHAR + servicesCollection[index].Properties[EnglishOnly.Service_PropName_Name].Value.ToString().Trim();
                        }
                        else if (servicesCollection[index].BaseObject != null)
                        {
                            // An item with neither the name property nor a BaseObject is skipped
                            // without error.
                            _serviceNames = _serviceNames + EnglishOnly.COMMA_CHAR + servicesCollection[index].BaseObject.ToString();
                        }
                    }
                }
            }
        }   


        // The base class adds its parameters first, and the names gathered from InputServs are
        // then set on the command as the name parameter through UpdateParameter.
        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);

            // Null or empty means no input names were gathered, and the command keeps only what
            // base.AddParameters put on it.
            if (_serviceNames != null && _serviceNames.Length > 0)
            {
                // Split names into an array, because Get-Service does not return the results in the right order if named parameters wer supplied as comma delimited string.
                string[] namesArray = _serviceNames.Split(new char[] { ',' });

                // With ',' as the separator, two collected names such as alpha and beta arrive as
                // a two-element array rather than as one string.
                this.UpdateParameter(cmd, EnglishOnly.PSCmdlet_Parameter_Name, namesArray);
            }
        }

        #endregion END override methods
    } // end class GetService
} // end namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
