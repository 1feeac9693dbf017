/*
 * Defines a workflow activity that reads network login profile data through WMI. It subclasses
 * WMIActivityBase and returns Win32_NetworkLoginProfile from the WMIClass override. The attributes
 * place it in the designer with its images, its localized name and description keys, and a spot
 * under the Windows networking tree. They also type the Output property as NetworkLoginProfile
 * with a matching description. The constructor only assigns the default activity name.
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
    [BaseActivityDesigner(AssemblyType = typeof(GetLoginProfileInfo), ImageResourceName = "Resources.GetLoginProfileInfo32.png")]
    // These values can not be read from the DLL when the DLL is in use, so they need to be hard-coded
    [ToolboxBitmap(typeof(GetLoginProfileInfo), "Resources.GetLoginProfileInfo16.png")]
    [LocDisplayName("ActivityName_GetLoginProfileInfo", typeof(GetLoginProfileInfo))]
    [LocDescription("ActivityDesc_GetLoginProfileInfo", typeof(GetLoginProfileInfo))]
    [ActivityTreePath("ActivityTreePath_WindowsNetworking", typeof(GetLoginProfileInfo))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The network login profile information.")]
    [BindTypesOverride("Output", typeof(NetworkLoginProfile))]
    
    // Special Reference to the Property Editors Assembly
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    public class GetLoginProfileInfo : WMIActivityBase
    {
        public GetLoginProfileInfo()
        {
            this.InitializeComponent();
        }

        // A field initializer, so each instance starts with this class name with no work in the
        // constructor.
        private string _wmiClass = "Win32_NetworkLoginProfile";
        // Hidden from the property grid, so users cannot retarget the activity to another WMI
        // class from the designer.
        [Browsable(false)]
        [LocCategory("Parameters", typeof(GetLoginProfileInfo))]
        [LocDisplayName("PropName_WMIClass", typeof(GetLoginProfileInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetLoginProfileInfo))]
        public override string WMIClass
        {
            get { return this._wmiClass; }
            set { this._wmiClass = value; }
        }

        // Marked as non-user code so the debugger steps over it. It sets the default activity
        // name.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLoginProfileInfo";
        }
    }
}
