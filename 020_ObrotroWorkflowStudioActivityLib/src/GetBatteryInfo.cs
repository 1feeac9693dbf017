/*
 * Defines a workflow activity that reads battery data through WMI. It derives from WMIActivityBase
 * and gives it the class name Win32_Battery through the WMIClass override. The attributes place it
 * in the designer: its 32 and 16 pixel images, its localized name and description keys, a spot
 * under the Windows hardware tree, and a Battery bind type and description for the Output
 * property. The constructor only sets the default activity name.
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
    [BaseActivityDesigner(AssemblyType = typeof(GetBatteryInfo), ImageResourceName = "Resources.GetBatteryInfo32.png")]
    // These values can not be read from the DLL when the DLL is in use, so they need to be hard-coded
    [ToolboxBitmap(typeof(GetBatteryInfo), "Resources.GetBatteryInfo16.png")]
    [LocDisplayName("ActivityName_GetBatteryInfo", typeof(GetBatteryInfo))]
    [LocDescription("ActivityDesc_GetBatteryInfo", typeof(GetBatteryInfo))]
    [ActivityTreePath("ActivityTreePath_WindowsHardware", typeof(GetBatteryInfo))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The mobile computer battery information.")]
    [BindTypesOverride("Output", typeof(Battery))]
    
    // Special Reference to the Property Editors Assembly
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    public class GetBatteryInfo : WMIActivityBase
    {
        public GetBatteryInfo()
        {
            this.InitializeComponent();
        }

        // Set as a field initializer, so each new instance starts with Win32_Battery before the
        // constructor body runs.
        private string _wmiClass = "Win32_Battery";
        [Browsable(false)]
        [LocCategory("Parameters", typeof(GetBatteryInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetBatteryInfo))]
        [LocDisplayName("PropName_WMIClass", typeof(GetBatteryInfo))]
        public override string WMIClass
        {
            get { return this._wmiClass; }
            set { this._wmiClass = value; }
        }

        // The debugger steps over this method. It gives a newly created activity its default name.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getBatteryInfo";
        }
    }
}
