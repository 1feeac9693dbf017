/*
 * Declares a workflow activity whose WMIClass defaults to Win32_StartupCommand and which leaves
 * the rest of its behaviour to User.WMIActivityBase. The attributes tie it to its images and
 * localized strings, place it under the Windows tree path, and declare that its Output binds to
 * ROOT.CIMV2.Win32.StartupCommand.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;

    [
    BaseActivityDesignerAttribute(ImageResourceName="Resources.GetStartupCommands32.png", AssemblyType=typeof(GetStartupCommands)), 
    PropertyAttributeOverrideAttribute("Output", typeof(DescriptionAttribute), new object[] { "The startup command information." }), 
    BindTypesOverride("Output", new Type[] { typeof(ROOT.CIMV2.Win32.StartupCommand) }), 
    LocDescription("ActivityDesc_GetStartupCommands", typeof(GetStartupCommands)), 
    LocDisplayName("ActivityName_GetStartupCommands", typeof(GetStartupCommands)), 
    ActivityTreePath("ActivityTreePath_Windows", typeof(GetStartupCommands)), 
    ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" }), 
    Designer(typeof(BaseActivityDesigner)), 
    ToolboxBitmap(typeof(GetStartupCommands), "Resources.GetStartupCommands16.png")
    ]
    public class GetStartupCommands : User.WMIActivityBase
    {
        // Value returned by the WMIClass getter; it is Win32_StartupCommand unless code assigns
        // another name through the setter.
        private string _wmiClass = "Win32_StartupCommand";

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getStartupCommands";
        }

        public GetStartupCommands()
        {
            // Gives each new instance the default name getStartupCommands, which the designer
            // shows until the activity is renamed.
            this.InitializeComponent();
        }

        // Hidden from the property grid by Browsable(false), so designer users see only the fixed
        // class name, while the public setter still lets code replace it.
        [Browsable(false), LocCategory("Parameters", typeof(GetStartupCommands)), LocDescription("PropDesc_WMIClass", typeof(GetStartupCommands)), LocDisplayName("PropName_WMIClass", typeof(GetStartupCommands))]
        public override string WMIClass
        {
            get
            {
                return this._wmiClass;
            }
            set
            {
                this._wmiClass = value;
            }
        }
    }
}
