/*
 * Defines a workflow activity whose WMI class name is fixed to Win32_DiskQuota and returned
 * through the WMIClass property it overrides from WMIActivityBase. The class attributes supply its
 * localized name and description, place it under the Windows storage branch of the activity tree,
 * attach its icons and designer, and retarget its Output property. The constructor only assigns
 * the activity's default name.
 */
using System.ComponentModel;
using System.Diagnostics;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.Drawing;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    [LocDisplayName("ActivityName_GetDiskQuotas", typeof(GetDiskQuotaInfo))]
    [LocDescription("ActivityDesc_GetDiskQuotas", typeof(GetDiskQuotaInfo))]
    [ActivityReferenceAssemblies("CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec")]
    [ActivityTreePath("ActivityTreePath_WindowsStorage", typeof(GetDiskQuotaInfo))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The disk quota information.")]
    [BindTypesOverride("Output", typeof(ROOT.CIMV2.Win32.DiskQuota))]
    [BaseActivityDesigner(AssemblyType = typeof(GetDiskQuotaInfo), ImageResourceName = ("Resources.GetDiskQuotaInfo32.png"))]
    [ToolboxBitmap(typeof(GetDiskQuotaInfo), "Resources.GetDiskQuotaInfo16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    public class GetDiskQuotaInfo : WMIActivityBase
    {
        private string _wmiClass = "Win32_DiskQuota";

        public GetDiskQuotaInfo()
        {
            this.InitializeComponent();
        }

        [LocDisplayName("PropName_WMIClass", typeof(GetDiskQuotaInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetDiskQuotaInfo))]
        [LocCategory("Parameters", typeof(GetDiskQuotaInfo))]
        [Browsable(false)]
        public override string WMIClass
        {
            get { return this._wmiClass; }
            set
            {
                // Any value is stored without checks, null included.
                this._wmiClass = value;
            }
        }

        /// <summary>
        /// Gives each new instance the default name getDiskQuotas.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getDiskQuotas";
        }
    }
}
