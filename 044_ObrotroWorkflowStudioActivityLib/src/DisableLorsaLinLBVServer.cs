/*
 * Defines the activity that disables a LorsaLin load-balancing vserver, as the workflow designer
 * sees it. The class attributes place it in the load-balancing branch of the activity tree and
 * give it its toolbox and designer images. They also attach DisableLorsaLinLBVServerValidator and
 * map the activity to the Disable-LorsaLin.LBVServer cmdlet in LorsaLinPSSnapIn. Connection
 * handling comes from LorsaLinActivityBase. ServerName is the one input: it is stored in a
 * dependency property and sent as the cmdlet's Name parameter. Output is overridden only to attach
 * read-only output attributes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Disable a load balancing(LB) virtual server(vserver) serving an application in a LorsaLin ADC.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(DisableLorsaLinLBVServer))]
    [ToolboxBitmap(typeof(DisableLorsaLinLBVServer), "Resources.000_DisableLorsaLinLBVServer_h32bit_16.png")]
    [CTXPSCmdletInfo("Disable-LorsaLin.LBVServer", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(DisableLorsaLinLBVServerValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_DisableLorsaLinLBVServer", typeof(DisableLorsaLinLBVServer))]
    [LocDescription("ActivityDesc_DisableLorsaLinLBVServer", typeof(DisableLorsaLinLBVServer))]
    [BaseActivityDesigner(ImageResourceName = @"Resources.000_DisableLorsaLinLBVServer_h32bit_32.png", AssemblyType = typeof(DisableLorsaLinLBVServer))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    public class DisableLorsaLinLBVServer : LorsaLinActivityBase
    {
        /// <summary>
        /// Specifies the name of the load balancing vserver to be disabled.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(System.Object), typeof(DisableLorsaLinLBVServer));

        /// <summary>  
        /// Name of the Vserver we want to disable.
        /// </summary>  
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDescription("PropDesc_DisableLorsaLinLBVServer_ServerName", typeof(DisableLorsaLinLBVServer))]
        [LocCategory("Parameters", typeof(DisableLorsaLinLBVServer))]
        [LocDisplayName("PropName_DisableLorsaLinLBVServer_ServerName", typeof(DisableLorsaLinLBVServer))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object ServerName
        {
            get
            {
                // The value lives in the workflow dependency-property store under
                // ServerNameProperty. Its type is object, so it can hold either literal text or a
                // binding, and BindTypes limits bindings to String.
                return GetValue(DisableLorsaLinLBVServer.ServerNameProperty);
            }
            set
            {
                SetValue(DisableLorsaLinLBVServer.ServerNameProperty, value);
            }
        }

        // Gives each new instance the default name disableLorsaLinLBVServer.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "disableLorsaLinLBVServer";
        }

        // Each construction runs InitializeComponent, so a new instance starts with the default
        // Name before any property is set.
        public DisableLorsaLinLBVServer()
        {
            InitializeComponent();
        }

        // Output adds no behavior of its own. It overrides the base property only so that it shows
        // in the read-only output category, with String as its bind type.
        [LocDescription("PropDesc_DisableLorsaLinLBVServer_Output", typeof(DisableLorsaLinLBVServer))]
        [Browsable(true)]
        [ShowInWFSEditors]
        [Output]
        [LocDisplayName("PropName_Output", typeof(DisableLorsaLinLBVServer))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Read_Only_Output", typeof(DisableLorsaLinLBVServer))]
        [ReadOnly(true)]
        [BindTypes(typeof(System.String))]
        public override object Output
        {
            get
            {
                // Both accessors pass straight through to the base property, so the value read and
                // written is the one LorsaLinActivityBase holds.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
    }
}
