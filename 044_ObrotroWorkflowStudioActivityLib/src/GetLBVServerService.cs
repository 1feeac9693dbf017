/*
 * Declares an activity tagged with the Get-LBVserver.Service cmdlet name. It takes a
 * load-balancing vserver name and exposes the inherited Output. The input's labels come from
 * localized resource keys, while the Output's category, display name and description are fixed
 * English text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using System.Diagnostics;
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{    
    [CTXPSCmdletInfo("Get-LBVserver.Service", "LorsaLinPSSnapIn")]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(GetLBVServerService))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLBVService_h32bit_32.png", AssemblyType = typeof(GetLBVServerService))]
    [ActivityValidator(typeof(GetLBVServerServiceValidator))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [LocDisplayName("ActivityName_GetLBVServerService", typeof(GetLBVServerService))]
    [LocDescription("ActivityDesc_GetLBVServerService", typeof(GetLBVServerService))]
    [ToolboxBitmap(typeof(GetLBVServerService), "Resources.000_GetLBVService_h32bit_16.png")]    
    public class GetLBVServerService: LorsaLinActivityBase
    {
        /// <summary>
        /// Only assigns the default Name. LBVserverName keeps its registered default until it is
        /// set.
        /// </summary>
        public GetLBVServerService()
        {
            this.InitializeComponent();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLBVServerService";
        }

        /// <summary>
        /// Unlike most inputs in this library, it is typed string and registered as string, so the
        /// getter casts the stored value to string. No BindTypes attribute is applied, and the
        /// parameter info names it as the cmdlet's Name parameter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_GetLBVServerService_LBVserverName", typeof(GetLBVServerService))]
        [LocCategory("Parameters", typeof(GetLBVServerService))]
        [LocDisplayName("PropName_GetLBVServerService_LBVserverName", typeof(GetLBVServerService))]
        [Browsable(true)]
        public string LBVserverName
        {
            get
            {
                return (string)this.GetValue(LBVserverNameProperty);
            }
            set
            {
                this.SetValue(LBVserverNameProperty, value);
            }
        }

        /// <summary>
        /// Registered with typeof(string), matching the property's declared type and the cast in
        /// its getter.
        /// </summary>
        public static DependencyProperty LBVserverNameProperty = DependencyProperty.Register("LBVserverName", typeof(string), typeof(GetLBVServerService));

        /// <summary>
        /// Uses Category, DisplayName and Description from System.ComponentModel with literal text
        /// instead of the Loc attributes, so these labels are not looked up by resource key.
        /// </summary>
        [Category("Read-Only Output")]
        [DisplayName("Output")]
        [CustomActivities.Editors.ShowInWFSEditors]
        [CustomActivities.Editors.Output]
        [Description("Contains a list of the services attached to a load-balancing vserver. This is a read-only output parameter.")]
        [BindTypes(new Type[] { typeof(String) })]
        [Browsable(true)]
        [ReadOnly(true)]
        public override object Output
        {
            // Both accessors forward directly to LorsaLinActivityBase.Output. The override exists
            // only to attach the attributes above.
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
