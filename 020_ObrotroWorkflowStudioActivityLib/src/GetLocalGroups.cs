/*
 * Declares a workflow activity whose WMIClass defaults to Win32_Group and which otherwise relies
 * on User.WMIActivityBase. Its class attributes link it to designer images, localized resource
 * strings and a toolbox bitmap, and declare that its Output binds to ROOT.CIMV2.Win32.Group.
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
    BaseActivityDesignerAttribute(ImageResourceName="Resources.GetLocalGroups32.png", AssemblyType=typeof(GetLocalGroups)), 
    PropertyAttributeOverrideAttribute("Output", typeof(DescriptionAttribute), new object[] { "The local security group information." }), 
    BindTypesOverride("Output", new Type[] { typeof(ROOT.CIMV2.Win32.Group) }), 
    LocDescription("ActivityDesc_GetLocalGroups", typeof(GetLocalGroups)), 
    LocDisplayName("ActivityName_GetLocalGroups", typeof(GetLocalGroups)), 
    ActivityTreePath("ActivityTreePath_WindowsSecurity", typeof(GetLocalGroups)), 
    ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" }), 
    Designer(typeof(BaseActivityDesigner)), 
    ToolboxBitmap(typeof(GetLocalGroups), "Resources.GetLocalGroups16.png")
    ]
    public class GetLocalGroups : User.WMIActivityBase
    {
        // Backing value for WMIClass; it stays Win32_Group unless the setter assigns something
        // else.
        private string _wmiClass = "Win32_Group";

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLocalGroups";
        }

        public GetLocalGroups()
        {
            // Sets the default activity name, so a new instance is called getLocalGroups until it
            // is renamed.
            this.InitializeComponent();
        }

        // Browsable(false) hides this property from the designer's property grid, so the class
        // cannot be edited there, although code can still change it through the setter.
        [LocCategory("Parameters", typeof(GetLocalGroups)), LocDescription("PropDesc_WMIClass", typeof(GetLocalGroups)), LocDisplayName("PropName_WMIClass", typeof(GetLocalGroups)), Browsable(false)]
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
