/*
 * Declares an activity that takes one server-name input and exposes the inherited read-only
 * output. Both are stored through dependency properties, with attributes that give the cmdlet and
 * parameter names and localized labels.
 */
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System;
using System.Diagnostics;
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Activity that enables a load-balancing vserver. It is listed under the load-balancing
    /// configuration tree path and checked by EnableLorsaLinLBVServerValidator.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(EnableLorsaLinLBVServer))]
    [ToolboxBitmap(typeof(EnableLorsaLinLBVServer), "Resources.000_GetLBVService_h32bit_16.png")]
    [CTXPSCmdletInfo("Enable-LorsaLin.LBVServer", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof (EnableLorsaLinLBVServerValidator))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_EnableLorsaLinLBVServer", typeof(EnableLorsaLinLBVServer))]
    [LocDescription("ActivityDesc_EnableLorsaLinLBVServer", typeof(EnableLorsaLinLBVServer))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLBVService_h32bit_32.png", AssemblyType = typeof(EnableLorsaLinLBVServer))]
    public class EnableLorsaLinLBVServer : LorsaLinActivityBase
    {
        /// <summary>
        /// Only sets the default Name through InitializeComponent. No input default is seeded, so
        /// ServerName returns its registered default until it is assigned.
        /// </summary>
        public EnableLorsaLinLBVServer()
        {
            this.InitializeComponent();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "enableLorsaLinLBVServer";
        }

        /// <summary>
        /// Typed object with no filtering in the setter, so null and empty values are stored as
        /// given. The parameter info names it as the cmdlet's Name parameter with string type, and
        /// BindTypes limits binding sources to string.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [BindTypes( new Type[] { typeof(string)} )]
        [LocCategory("Parameters", typeof(EnableLorsaLinLBVServer))]
        [LocDisplayName("PropName_EnableLorsaLinLBVServer_ServerName", typeof(EnableLorsaLinLBVServer))]
        [Browsable(true)]
        [LocDescription("PropDesc_EnableLorsaLinLBVServer_ServerName", typeof(EnableLorsaLinLBVServer))]
        public object ServerName
        {
            get
            {
                return this.GetValue( ServerNameProperty );
            }
            set
            {
                this.SetValue( ServerNameProperty, value );
            }
        }

        /// <summary>
        /// Static key that both ServerName accessors use. It is registered as object to match the
        /// property's declared type.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register( "ServerName", typeof( object ), typeof( EnableLorsaLinLBVServer ) );

        /// <summary>
        /// Overridden only to attach the read-only output attributes with localized labels. Both
        /// accessors forward directly to LorsaLinActivityBase.Output.
        /// </summary>
        [LocCategory("Read_Only_Output", typeof(EnableLorsaLinLBVServer))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes( new Type[] { typeof(string)} )]
        [CustomActivities.Editors.ShowInWFSEditors]
        [CustomActivities.Editors.Output]
        [ReadOnly(true)]
        [LocDescription("PropDesc_EnableLorsaLinLBVServer_Output", typeof(EnableLorsaLinLBVServer))]
        [LocDisplayName("PropName_Output", typeof(EnableLorsaLinLBVServer))]
        [Browsable(true)]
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
