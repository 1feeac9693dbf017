/*
 * Defines a workflow activity that targets the Win32_OperatingSystem WMI class by returning that
 * name from its WMIClass override on WMIActivityBase. Its attributes set the toolbox and designer
 * images, the localized texts and tree path, and bind Output as OperatingSystem. The constructor
 * assigns the default activity name.
 */
using System.ComponentModel;
using System.Drawing;
using ROOT.CIMV2.Win32;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [ToolboxBitmap(typeof(GetOSInfo), "Resources.GetOSInfo16.png")]
    [PropertyAttributeOverrideAttribute("Output", typeof(DescriptionAttribute), "The operating system information.")]
    [ActivityReferenceAssembliesAttribute("CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.GetOSInfo32.png", AssemblyType = typeof(GetOSInfo))]
    [LocDisplayName("ActivityName_GetOSInfo", typeof(GetOSInfo))]
    [LocDescription("ActivityDesc_GetOSInfo", typeof(GetOSInfo))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(GetOSInfo))]
    [BindTypesOverride("Output", typeof(OperatingSystem))]
    public class GetOSInfo : WMIActivityBase
    {
        /// <summary>
        /// Holds the WMI class name returned by WMIClass; only the WMIClass setter changes it.
        /// </summary>
        private string _wmiClass = "Win32_OperatingSystem";
        

        public GetOSInfo()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Hidden from the property grid through Browsable(false), so designers cannot change the
        /// WMI class.
        /// </summary>
        [LocDescription("PropDesc_WMIClass", typeof(GetOSInfo)), LocCategory("Parameters", typeof(GetOSInfo)), LocDisplayName("PropName_WMIClass", typeof(GetOSInfo)), Browsable(false)]
        public override string WMIClass
        {
            get { return _wmiClass; }
            set { _wmiClass = value; }
        }

        /// <summary>
        /// Sets "getOSInfo" as the default name of each new instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getOSInfo";
        }
    }
}
