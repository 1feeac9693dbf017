/*
 * Defines a workflow activity that reads processor data by giving WMIActivityBase the class name
 * Win32_Processor through the WMIClass override. The attributes supply its 32 and 16 pixel images
 * and its localized name and description keys. They place it under the Windows hardware tree and
 * declare Processor as the bind type for Output, with its description. Construction only names the
 * activity.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using ROOT.CIMV2.Win32;
using BaseActivityDesigner = Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(AssemblyType = typeof (GetProcessorInfo), ImageResourceName = "Resources.GetProcessorInfo32.png")]
    // These values can not be read from the DLL when the DLL is in use, so they need to be hard-coded
    [ToolboxBitmap(typeof(GetProcessorInfo), "Resources.GetProcessorInfo16.png")]
    [LocDisplayName("ActivityName_GetProcessorInfo", typeof(GetProcessorInfo))]
    [LocDescription("ActivityDesc_GetProcessorInfo", typeof(GetProcessorInfo))]
    [ActivityTreePath("ActivityTreePath_WindowsHardware", typeof(GetProcessorInfo))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The system processor information.")]
    [BindTypesOverride("Output", typeof(Processor))]
    
    // Special Reference to the Property Editors Assembly
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    public class GetProcessorInfo : WMIActivityBase
    {
        public GetProcessorInfo()
        {
            this.InitializeComponent();
        }

        // Initialized at declaration, so every new instance targets Win32_Processor until the
        // setter changes it.
        private string _wmiClass = "Win32_Processor";
        // Browsable(false) keeps this out of the property grid. Its Loc attributes still name the
        // category and text keys.
        [Browsable(false)]
        [LocCategory("Parameters", typeof(GetProcessorInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetProcessorInfo))]
        [LocDisplayName("PropName_WMIClass", typeof(GetProcessorInfo))]
        public override string WMIClass
        {
            get { return this._wmiClass; }
            set { this._wmiClass = value; }
        }

        // The debugger steps over this method. It sets the default name for a new activity.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getProcessorInfo";
        }
    }
}
