/*
 * Defines a workflow activity bound to the WMI class Win32_QuickFixEngineering, which holds
 * installed patch records, and returns that name through its override of WMIClass from
 * WMIActivityBase. Attributes register it under the Windows software branch of the activity tree,
 * give it localized text, embedded 16 and 32 pixel icons and the shared designer, and retarget its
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
    [LocDisplayName("ActivityName_GetQFEInfo", typeof(GetQFEInfo))]
    [LocDescription("ActivityDesc_GetQFEInfo", typeof(GetQFEInfo))]
    [ActivityReferenceAssemblies("CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec")]
    [ActivityTreePath("ActivityTreePath_WindowsSoftware", typeof(GetQFEInfo))]
    [PropertyAttributeOverride("Output", typeof(DescriptionAttribute), "The quick fix engineering (QFE), a.k.a. patch, information.")]
    [BindTypesOverride("Output", typeof(ROOT.CIMV2.Win32.QuickFixEngineering))]
    [BaseActivityDesigner(AssemblyType = typeof(GetQFEInfo), ImageResourceName = ("Resources.GetQFEInfo32.png"))]
    [ToolboxBitmap(typeof(GetQFEInfo), "Resources.GetQFEInfo16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    public class GetQFEInfo : WMIActivityBase
    {
        private string _wmiClass = "Win32_QuickFixEngineering";

        public GetQFEInfo()
        {
            this.InitializeComponent();
        }

        [LocDisplayName("PropName_WMIClass", typeof(GetQFEInfo))]
        [LocDescription("PropDesc_WMIClass", typeof(GetQFEInfo))]
        [LocCategory("Parameters", typeof(GetQFEInfo))]
        [Browsable(false)]
        public override string WMIClass
        {
            get { return this._wmiClass; }
            set
            {
                // The setter stores the value as given, with no validation.
                this._wmiClass = value;
            }
        }

        /// <summary>
        /// Gives each new instance the default name getQFEInfo.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getQFEInfo";
        }
    }
}
