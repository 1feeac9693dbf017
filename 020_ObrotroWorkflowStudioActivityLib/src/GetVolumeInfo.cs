/*
 * Defines a workflow activity that targets the WMI class Win32_Volume for disk volume data and
 * returns that name through its override of WMIClass from WMIActivityBase. Attributes give it
 * localized text keyed by resource names, place it under the Windows storage branch of the
 * activity tree beside the disk quota activity, attach its icons and designer, and retarget its
 * Output property. Construction only sets the default name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [LocDisplayName("ActivityName_GetVolumeInfo", typeof(GetVolumeInfo))]
    [LocDescription("ActivityDesc_GetVolumeInfo", typeof(GetVolumeInfo))]
    [ActivityReferenceAssemblies("CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec")]
    [ActivityTreePath("ActivityTreePath_WindowsStorage", typeof(GetVolumeInfo))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The disk volume information.")]
    [BindTypesOverride("Output", typeof(ROOT.CIMV2.Win32.Volume))]
    [BaseActivityDesigner(AssemblyType = typeof(GetVolumeInfo), ImageResourceName = ("Resources.GetVolumeInfo32.png"))]
    [ToolboxBitmap(typeof(GetVolumeInfo), "Resources.GetVolumeInfo16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    public class GetVolumeInfo : WMIActivityBase
    {
        private string _wmiClass = "Win32_Volume";

        public GetVolumeInfo()
        {
            this.InitializeComponent();
        }

        [LocDisplayName("PropName_WMIClass", typeof(GetVolumeInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetVolumeInfo))]
        [LocCategory("Parameters", typeof(GetVolumeInfo))]
        [Browsable(false)]
        public override string WMIClass
        {
            get
            {
                return this._wmiClass;
            }
            set
            {
                // The setter accepts any string, including null, without checks.
                this._wmiClass = value;
            }
        }

        /// <summary>
        /// Gives each new instance the default name getVolumeInfo.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getVolumeInfo";
        }
    }
}
