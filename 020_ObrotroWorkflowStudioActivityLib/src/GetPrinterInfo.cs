/*
 * Declares a workflow activity that derives from WMIActivityBase and supplies "Win32_Printer" as
 * its WMI class through the overridden WMIClass property. Class attributes attach the designer,
 * the toolbox and designer images, localized display text, the activity tree path, and a bindable
 * type and description for the inherited Output property. The constructor sets the default
 * activity name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

using ROOT.CIMV2.Win32;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;                //Required for ActivityDesigner

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    /// <summary>
    /// The 32-pixel designer image and the 16-pixel toolbox bitmap are found by resource name in
    /// the assembly of GetPrinterInfo.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    [BaseActivityDesigner(ImageResourceName = @"Resources.GetPrinterInfo32.png", AssemblyType = typeof(GetPrinterInfo))]
    [ToolboxBitmap(typeof(GetPrinterInfo), "Resources.GetPrinterInfo16.png")]
    [LocDisplayName("ActivityName_GetPrinterInfo", typeof(GetPrinterInfo))]
    [LocDescription("ActivityDesc_GetPrinterInfo", typeof(GetPrinterInfo))]
    [ActivityTreePath("ActivityTreePath_WindowsHardware", typeof(GetPrinterInfo))]
    [BindTypesOverride("Output", new Type[] { typeof(Printer) })]
    [PropertyAttributeOverrideAttribute("Output", typeof(DescriptionAttribute), new object[] { "The printer information." })]
    
    public class GetPrinterInfo : WMIActivityBase
    {
        // Backing field for WMIClass, preset so each new instance targets Win32_Printer until the
        // setter changes it.
        private string _wmiClass = "Win32_Printer";

        public GetPrinterInfo()
        {
            InitializeComponent();
        }

        // Browsable(false) keeps this property out of the designer's property grid, though code
        // can still assign it through the setter.
        [Browsable(false)]
        [LocDisplayName("PropName_WMIClass", typeof(GetPrinterInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetPrinterInfo))]
        [LocCategory("Parameters", typeof(GetPrinterInfo))]
        public override string WMIClass
        {
            get { return _wmiClass; }
            set { _wmiClass = value; }
        }

        // DebuggerNonUserCode lets the debugger step over this method when stepping through the
        // constructor.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getPrinterInfo";
        }
    }

}
