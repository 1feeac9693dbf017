/*
 * Defines the activity that carries the parameter for the Get-LorsaLin.GlobalLBVServerStatistics
 * cmdlet and exposes the cmdlet's result. ServerName is passed as the cmdlet's Name parameter.
 * Output re-declares the base output only to attach designer attributes that make it read-only and
 * bindable as gslbvserverstats. The class attributes also name the validator, the toolbox images
 * and the referenced cmdlet assembly.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Management.Automation;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Statistics activity linked through CTXPSCmdletInfo to the
    /// Get-LorsaLin.GlobalLBVServerStatistics cmdlet. Its result appears in the read-only Output
    /// property.
    /// </summary>
    [LocDisplayName("ActivityName_GetLorsaLinGlobalLBVServerStatistics", typeof(GetLorsaLinGlobalLBVServerStatistics))]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDescription("ActivityDesc_GetLorsaLinGlobalLBVServerStatistics", typeof(GetLorsaLinGlobalLBVServerStatistics))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLorsaLinGlobalLBVServerStatistics_h32bit_32.png", AssemblyType = typeof(GetLorsaLinGlobalLBVServerStatistics))]
    [ToolboxBitmap(typeof(GetLorsaLinGlobalLBVServerStatistics), "Resources.000_GetLorsaLinGlobalLBVServerStatistics_h32bit_16.png")]
    [CTXPSCmdletInfo("Get-LorsaLin.GlobalLBVServerStatistics", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(GetLorsaLinGlobalLBVServerStatisticsValidator))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Statistics", typeof(GetLorsaLinGlobalLBVServerStatistics))]
    public class GetLorsaLinGlobalLBVServerStatistics : LorsaLinActivityBase
    {
        /// <summary>
        /// Backing store for ServerName; no default is assigned anywhere in this class, so it reads
        /// as null until set.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(string), typeof(GetLorsaLinGlobalLBVServerStatistics));

        /// <summary>
        /// Only sets the activity name; no property starting values are assigned here.
        /// </summary>
        public GetLorsaLinGlobalLBVServerStatistics()
        {
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinGlobalLBVServerStatistics";
        }

        /// <summary>
        /// The CTXPSParameterInfo below maps this property to the cmdlet's Name parameter, not to a
        /// parameter called ServerName.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(GetLorsaLinGlobalLBVServerStatistics))]
        [LocDisplayName("PropName_GetLorsaLinGlobalLBVServerStatistics_ServerName", typeof(GetLorsaLinGlobalLBVServerStatistics))]
        [LocDescription("PropDesc_GetLorsaLinGlobalLBVServerStatistics_ServerName", typeof(GetLorsaLinGlobalLBVServerStatistics))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string ServerName
        {
            get { return ((string)(base.GetValue(GetLorsaLinGlobalLBVServerStatistics.ServerNameProperty))); }
            set { base.SetValue(GetLorsaLinGlobalLBVServerStatistics.ServerNameProperty, value); }
        }

        /// <summary>
        /// Output stores nothing itself: both accessors go to the base class Output. The override
        /// exists so the attributes below can place it in the read-only output category and limit
        /// bindings to gslbvserverstats.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinGlobalLBVServerStatistics))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinGlobalLBVServerStatistics))]
        [LocDescription("PropDesc_GetLorsaLinGlobalLBVServerStatistics_Output", typeof(GetLorsaLinGlobalLBVServerStatistics))]
        [Browsable(true)]
        [ReadOnly(true)]
        [ShowInWFSEditors]
        [Output]
        [BindTypes(new Type[] { typeof(gslbvserverstats) })]
        public override object Output
        {
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
    }
}
