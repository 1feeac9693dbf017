/*
 * Defines a workflow activity that queries the Win32_ComputerSystem WMI class by supplying that
 * class name through the WMIClass override on WMIActivityBase. Its attributes set the toolbox and
 * designer images, the localized name, description and tree path, and make the Output property
 * bind as ComputerSystem. The constructor only sets the default activity name.
 */
using System.ComponentModel;
using System.Drawing;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using ROOT.CIMV2.Win32;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [ToolboxBitmap(typeof(GetComputerSystemInfo), "Resources.GetComputerSystemInfo16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.GetComputerSystemInfo32.png", AssemblyType = typeof(GetComputerSystemInfo))]
    [ActivityReferenceAssembliesAttribute("CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec")]
    [LocDisplayName("ActivityName_GetComputerInfo", typeof(GetComputerSystemInfo))]
    [LocDescription("ActivityDesc_GetComputerInfo", typeof(GetComputerSystemInfo))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(GetComputerSystemInfo))]
    [BindTypesOverride("Output", typeof(ComputerSystem))]
    [PropertyAttributeOverrideAttribute("Output", typeof(DescriptionAttribute), "The computer system information.")]
    public class GetComputerSystemInfo : WMIActivityBase
    {
        /// <summary>
        /// Holds the WMI class name that WMIClass returns; it is reassigned only through the
        /// WMIClass setter.
        /// </summary>
        private string _wmiClass = "Win32_ComputerSystem";
        

        public GetComputerSystemInfo()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Browsable(false) hides this property from the property grid, so the WMI class stays
        /// fixed in the designer.
        /// </summary>
        [LocDescription("PropDesc_WMIClass", typeof(GetComputerSystemInfo)), LocCategory("Parameters", typeof(GetComputerSystemInfo)), Browsable(false), LocDisplayName("PropName_WMIClass", typeof(GetComputerSystemInfo))]
        public override string WMIClass
        {
            get { return _wmiClass; }
            set { _wmiClass = value; }
        }

        /// <summary>
        /// Sets the default name given to new instances of the activity.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getComputerInfo";
        }
}
}
