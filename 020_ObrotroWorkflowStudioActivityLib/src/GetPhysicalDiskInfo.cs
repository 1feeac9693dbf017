/*
 * Defines a workflow activity for physical disk data that names the Win32_DiskDrive WMI class
 * through its WMIClass override on WMIActivityBase. Its attributes set the toolbox and designer
 * images, the localized name and description, and place it under the Windows storage tree path.
 * They also make Output bind as DiskDrive. The constructor sets the default activity name.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using ROOT.CIMV2.Win32;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [Designer(typeof(BaseActivityDesigner))]
    [PropertyAttributeOverrideAttribute("Output", typeof(DescriptionAttribute), "The physical disk information.")]
    [ActivityReferenceAssembliesAttribute("CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec")]
    [ToolboxBitmap(typeof(GetPhysicalDiskInfo), "Resources.GetPhysicalDiskInfo16.png")]
    [LocDisplayName("ActivityName_GetPhysicalDiskInfo", typeof(GetPhysicalDiskInfo))]
    [BindTypesOverride("Output", typeof(DiskDrive))]
    [BaseActivityDesigner(ImageResourceName = "Resources.GetPhysicalDiskInfo32.png", AssemblyType = typeof(GetPhysicalDiskInfo))]
    [LocDescription("ActivityDesc_GetPhysicalDiskInfo", typeof(GetPhysicalDiskInfo))]
    [ActivityTreePath("ActivityTreePath_WindowsStorage", typeof(GetPhysicalDiskInfo))]
    public class GetPhysicalDiskInfo : WMIActivityBase
    {
        /// <summary>
        /// Holds the WMI class name returned by WMIClass; only the WMIClass setter changes it.
        /// </summary>
        private string _wmiClass = "Win32_DiskDrive";
        

        public GetPhysicalDiskInfo()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Browsable(false) keeps this property out of the property grid, so the WMI class cannot
        /// be edited in the designer.
        /// </summary>
        [Browsable(false), LocDisplayName("PropName_WMIClass", typeof(GetPhysicalDiskInfo)), LocDescription("PropDesc_WMIClass", typeof(GetPhysicalDiskInfo)), LocCategory("Parameters", typeof(GetPhysicalDiskInfo))]
        public override string WMIClass
        {
            get { return _wmiClass; }
            set { _wmiClass = value; }
        }

        /// <summary>
        /// Sets "getPhysicalDiskInfo" as the default name of each new instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getPhysicalDiskInfo";
        }
    }
}
