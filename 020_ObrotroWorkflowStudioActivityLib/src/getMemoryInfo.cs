/*
 * Defines a workflow activity for physical memory whose WMIClass override returns
 * Win32_PhysicalMemory. Its attributes place it under the hardware tree path and type its Output
 * property as ROOT.CIMV2.Win32.PhysicalMemory. Its only runtime logic is the constructor, which
 * names the activity, and the class-name property.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.GetMemoryInfo32.png", AssemblyType = typeof(GetMemoryInfo))]
    [ToolboxBitmap(typeof(GetMemoryInfo), "Resources.GetMemoryInfo16.png")]
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    [LocDisplayName("ActivityName_GetMemoryInfo", typeof(GetMemoryInfo))]
    [LocDescription("ActivityDesc_GetMemoryInfo", typeof(GetMemoryInfo))]
    [ActivityTreePath("ActivityTreePath_WindowsHardware", typeof(GetMemoryInfo))]
    [BindTypesOverride("Output", new Type[] { typeof(ROOT.CIMV2.Win32.PhysicalMemory) })]
    [PropertyAttributeOverride("Output", typeof(System.ComponentModel.DescriptionAttribute), new object[] { "The physical memory information." })]
    public class GetMemoryInfo : WMIActivityBase
    {
        #region Designer generated code

        // Sets the default name getMemoryInfo and is called once, from the constructor.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getMemoryInfo";
        }

        #endregion

        // Set by its initializer before the constructor runs. Changing this string changes which
        // class name WMIClass returns.
        private string _wmiClass = "Win32_PhysicalMemory";

        public GetMemoryInfo()
        {
            InitializeComponent();
        }

        // Hidden from the property grid, so the class name cannot be edited in the designer. The
        // setter still stores any string, null included, without validation.
        [System.ComponentModel.Browsable(false)]
        [LocDescription("PropDesc_WMIClass", typeof(GetMemoryInfo))]
        [LocCategory("Parameters", typeof(GetMemoryInfo))]
        [LocDisplayName("PropName_WMIClass", typeof(GetMemoryInfo))]
        public override string WMIClass
        {
            get { return _wmiClass; }
            set { _wmiClass = value; }
        }
    }
}
