/*
 * Wraps the Start-Service PowerShell cmdlet as a workflow activity, which PSActivityBase runs;
 * this class supplies the cmdlet parameters as bindable dependency properties. Input stays visible
 * and bindable. According to its BindTypesOverride attribute, it accepts service names or
 * ServiceController objects, either singly or in collections. ExtraParameterValidation adds no
 * checks of its own. AddParameters appends PassThru after the base parameters, so the started
 * services come back as Output.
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
    /// Activity to call Start-Service PowerShell Cmdlet
    /// </summary>
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(StartService))]
    [LocDisplayName("ActivityName_StartService", typeof(StartService))]
    [LocDescription("ActivityDesc_StartService", typeof(StartService))]
    [ActivityReferenceAssemblies(new string[] { "System.ServiceProcess, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" })]
    [BindTypesOverrideAttribute("Input", new[] { typeof(String), typeof(System.ServiceProcess.ServiceController), typeof(Collection<String>), typeof(Collection<System.ServiceProcess.ServiceController>) })]
    [BindTypesOverrideAttribute("Output", new[] { typeof(System.ServiceProcess.ServiceController) })]
    [ActivityValidator(typeof(StartServiceValidator))]
    [InputPropertyDataType(typeof(String))]
    [OutputPropertyDataType(typeof(System.ServiceProcess.ServiceController))]    
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(
    ImageResourceName = "Resources.000_StartService_h32bit_32.png",
    AssemblyType = typeof(StartService))]
    [ToolboxBitmap(typeof(StartService), "Resources.000_StartService_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Start-Service")]
    public class StartService : PSActivityBase
    {
        /// <summary>Register parameter ServiceName as a dependency property</summary>
        public static DependencyProperty ServiceNameProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("ServiceName", typeof(System.String), typeof(StartService));

        /// <summary>Register parameter DisplayName as a dependency property</summary>
        public static DependencyProperty DisplayNameProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("DisplayName", typeof(System.String), typeof(StartService));

        /// <summary>Register parameter Include as a dependency property</summary>
        public static DependencyProperty IncludeProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("Include", typeof(System.String), typeof(StartService));

        /// <summary>Register parameter Exclude as a dependency property</summary>
        public static DependencyProperty ExcludeProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("Exclude", typeof(System.String), typeof(StartService));

        #region BEGIN constructor and parameters
        // Only names the activity. Unlike GetService, no property gets a default, so every
        // parameter stays null until it is set or bound.
        public StartService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Specifies the service name. A comma delimited list of names may be specified to start multiple services.
        /// </summary>
        [Browsable(true)]
        [CTXPSParameterInfo("name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_StartService_ServiceName", typeof(StartService))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(StartService))]
        [LocDisplayName("PropName_StartService_ServiceName", typeof(StartService))]
        public String ServiceName
        {
            // ServiceName, DisplayName, Include and Exclude all read and write the dependency
            // property store, so each can be bound to values from other activities; each carries
            // its cmdlet parameter name in a CTXPSParameterInfo attribute.
            get { return (String)GetValue(StartService.ServiceNameProperty); }
            set { SetValue(StartService.ServiceNameProperty, value); }
        }

        /// <summary>
        /// Specifies the name to display for the service.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("displayName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [LocDescription("PropDesc_StartService_DisplayName", typeof(StartService))]
        [LocCategory("Parameters", typeof(StartService))]
        [LocDisplayName("PropName_StartService_DisplayName", typeof(StartService))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DisplayName
        {
            // Null until set, and ExtraParameterValidation here does not check it.
            get { return (string)GetValue(StartService.DisplayNameProperty); }
            set { SetValue(StartService.DisplayNameProperty, value); }
        }

        /// <summary>
        /// Specifies the service name or display name to start. Wildcards are permitted.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("include", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [LocDisplayName("PropName_StartService_Include", typeof(StartService))]
        [LocCategory("Parameters", typeof(StartService))]
        [LocDescription("PropDesc_StartService_Include", typeof(StartService))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String Include
        {
            // The descriptions say Include and Exclude accept wildcards; this class passes their
            // text along without inspecting it.
            get { return (String)GetValue(StartService.IncludeProperty); }
            set { SetValue(StartService.IncludeProperty, value); }
        }

        /// <summary>
        /// Specifies the service name or display name to start a service that the Include parameter omits. Wildcards permitted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(StartService))]
        [LocDisplayName("PropName_StartService_Exclude", typeof(StartService))]
        [Browsable(true)]
        [CTXPSParameterInfo("exclude", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        [LocDescription("PropDesc_StartService_Exclude", typeof(StartService))]
        public String Exclude
        {
            // Has no default, like the other parameters of this activity.
            get { return (String)GetValue(StartService.ExcludeProperty); }
            set { SetValue(StartService.ExcludeProperty, value); }
        }

        #endregion  END constructor and parameters

        #region BEGIN override properties
        /// <summary>
        /// Get or set the Input parameter value
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_StartService_Input", typeof(StartService))]
        [LocDisplayName("PropName_StartService_Input", typeof(StartService))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(StartService))]
        [ShowInWFSEditors()]
        public override object Input
        {
            get
            {
                // Unlike GetService, Input is shown in the grid and in the editors here; get and
                // set pass straight through to base.Input.
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }

        /// <summary>
        /// Get or set the Output parameter value
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [OutputAttribute]
        [ShowInWFSEditorsAttribute()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_StartService_Output", typeof(StartService))]
        [LocCategory("Read_Only_Output", typeof(StartService))]
        [LocDisplayName("PropName_StartService_Output", typeof(StartService))]
        public override object Output
        {
            get
            {
                // Read-only in the designer. Because AddParameters requests PassThru, the
                // class-level BindTypesOverride types this value for ServiceController objects.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
        #endregion END override properties

        #region BEGIN override methods

        // Left empty, so this class adds no input or parameter checks beyond those the base class
        // and StartServiceValidator perform.
        protected override void ExtraParameterValidation()
        {
        }


        // The base parameters go on first, and PassThru is then added under the name
        // EnglishOnly.PSCmdlet_Parameter_PassThru with a null value.
        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);
            // PassThru is the Start-Service switch that makes the cmdlet write each started
            // service to the pipeline; without it, the cmdlet emits nothing for Output to hold.
            cmd.Parameters.Add(EnglishOnly.PSCmdlet_Parameter_PassThru, null);

        }
        #endregion END override methods

        #region private methods
        // Sets the default activity Name, which is the constructor's only work.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            Name = "startService";
        }
        #endregion private methods
    } // end StartService class
} // end namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
