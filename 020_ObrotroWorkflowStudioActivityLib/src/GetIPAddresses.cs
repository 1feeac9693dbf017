/*
 * Defines a workflow activity that reads IP address data by pointing WMIActivityBase at
 * Win32_NetworkAdapterConfiguration through the WMIClass override. The attributes set its designer
 * images and its localized name and description keys. They also file it under the Windows
 * networking tree and make the Output property bind to NetworkAdapterConfiguration with a fitting
 * description. Construction does nothing beyond naming the activity.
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
    [BaseActivityDesigner(AssemblyType = typeof(GetIPAddresses), ImageResourceName = "Resources.GetIPAddresses32.png")]
    // These values can not be read from the DLL when the DLL is in use, so they need to be hard-coded
    [ToolboxBitmap(typeof(GetIPAddresses), "Resources.GetIPAddresses16.png")]
    [LocDisplayName("ActivityName_GetIPAddresses", typeof(GetIPAddresses))]
    [LocDescription("ActivityDesc_GetIPAddresses", typeof(GetIPAddresses))]
    [ActivityTreePath("ActivityTreePath_WindowsNetworking", typeof(GetIPAddresses))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The IP address information.")]
    [BindTypesOverride("Output", typeof(NetworkAdapterConfiguration))]
    
    // Special Reference to the Property Editors Assembly
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    public class GetIPAddresses : WMIActivityBase
    {
        public GetIPAddresses()
        {
            this.InitializeComponent();
        }

        private string _wmiClass = "Win32_NetworkAdapterConfiguration";
        // Browsable(false) hides this from the property grid, so the class name can only be
        // changed in code. The Loc attributes still supply its category, display name and
        // description keys.
        [Browsable(false)]
        [LocCategory("Parameters", typeof(GetIPAddresses))]
        [LocDescription("PropDesc_WMIClass", typeof(GetIPAddresses))]
        [LocDisplayName("PropName_WMIClass", typeof(GetIPAddresses))]
        public override string WMIClass
        {
            get { return this._wmiClass; }
            set { this._wmiClass = value; }
        }

        // The debugger skips this method. It sets the name a newly dropped activity gets.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getIPAddresses";
        }
    }
}
