/*
 * Defines a designer activity that holds two inputs, a monitor name and a service name, for the
 * Unbind-LorsaLin.LBMonitorFromService cmdlet. It also re-declares Output so it can carry output
 * attributes. Both inputs live in dependency properties typed as object. Each uses a text editor
 * and declares string as its bind type. The constructor assigns a default name, and the class has
 * no execution logic of its own.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// This activity runs Unbind-LorsaLin.LBMonitorFromService. LBMonitorName feeds the cmdlet's
    /// Name parameter and ServiceName feeds its ServiceName parameter.
    /// </summary>
    [ActivityValidator(typeof(UnbindLorsaLinLBMonitorFromServiceValidator))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_UnbindLorsaLinLBMonitorFromService_h32bit_32.png", AssemblyType = typeof(UnbindLorsaLinLBMonitorFromService))]
    [Designer(typeof(BaseActivityDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(UnbindLorsaLinLBMonitorFromService), "Resources.000_UnbindLorsaLinLBMonitorFromService_h32bit_16.png")]
    [CTXPSCmdletInfo("Unbind-LorsaLin.LBMonitorFromService", "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_UnbindLorsaLinLBMonitorFromService", typeof(UnbindLorsaLinLBMonitorFromService))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(UnbindLorsaLinLBMonitorFromService))]
    [LocDisplayName("ActivityName_UnbindLorsaLinLBMonitorFromService", typeof(UnbindLorsaLinLBMonitorFromService))]
    public class UnbindLorsaLinLBMonitorFromService : LorsaLinActivityBase
    {       
     #region Parameter Property Definitions
     
        /// <summary>
        /// Backing store for LBMonitorName. It is registered with type object, so whatever the
        /// setter receives is stored without conversion.
        /// </summary>
        public static DependencyProperty LBMonitorNameProperty = DependencyProperty.Register("LBMonitorName", typeof(object), typeof(UnbindLorsaLinLBMonitorFromService));

        /// <summary>
        /// CTXPSParameterInfo gives this property the name "Name" with the String attribute type,
        /// which differs from the property's own name. BindTypes declares string as its bind type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropName_UnbindLorsaLinLBMonitorFromService_LBMonitorName", typeof(UnbindLorsaLinLBMonitorFromService))]
        [BindTypes(typeof(string))]
        [LocCategory("Parameters", typeof(UnbindLorsaLinLBMonitorFromService))]
        [LocDescription("PropDesc_UnbindLorsaLinLBMonitorFromService_LBMonitorName", typeof(UnbindLorsaLinLBMonitorFromService))]
        public object LBMonitorName
        {
            get
            {
                // Returns the stored object unchanged, with no cast or conversion to string.
                // Callers that need text must convert it themselves.
                return base.GetValue(UnbindLorsaLinLBMonitorFromService.LBMonitorNameProperty);
            }
            set
            {
                // Stores the value as given. No type or emptiness check happens here, so any such
                // checking has to be done elsewhere.
                base.SetValue(UnbindLorsaLinLBMonitorFromService.LBMonitorNameProperty, value);
            }
        }
     
        /// <summary>
        /// Backing store for ServiceName, registered as object just like LBMonitorNameProperty.
        /// </summary>
        public static DependencyProperty ServiceNameProperty = DependencyProperty.Register("ServiceName", typeof(object), typeof(UnbindLorsaLinLBMonitorFromService));
        
        /// <summary>
        /// Here the CTXPSParameterInfo name and the property name are both "ServiceName". Otherwise
        /// the attributes match LBMonitorName: String type, text editor, and string as the bind
        /// type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo("ServiceName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropName_UnbindLorsaLinLBMonitorFromService_ServiceName", typeof(UnbindLorsaLinLBMonitorFromService))]
        [BindTypes(typeof(string))]
        [LocCategory("Parameters", typeof(UnbindLorsaLinLBMonitorFromService))]
        [LocDescription("PropDesc_UnbindLorsaLinLBMonitorFromService_ServiceName", typeof(UnbindLorsaLinLBMonitorFromService))]
        public object ServiceName
        {
            get
            {
                // Returns the stored object unchanged, with no conversion.
                return base.GetValue(UnbindLorsaLinLBMonitorFromService.ServiceNameProperty);
            }
            set
            {
                base.SetValue(UnbindLorsaLinLBMonitorFromService.ServiceNameProperty, value);
            }
        }
        #endregion

        #region Output Property Definitions
        
        /// <summary>
        /// Overridden only to attach output attributes: Output, ReadOnly(true), ShowInWFSEditors
        /// and a string bind type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Output]
        [LocCategory("Read_Only_Output", typeof(UnbindLorsaLinLBMonitorFromService))]
        [LocDisplayName("PropName_Output", typeof(UnbindLorsaLinLBMonitorFromService))]
        [LocDescription("PropDesc_UnbindLorsaLinLBMonitorFromService_Output", typeof(UnbindLorsaLinLBMonitorFromService))]
        [BindTypes(typeof(string))]
        [ShowInWFSEditors]
        [ReadOnly(true)]
        public override object Output
        {
            // Pass-through to the base Output, so reads and writes here behave exactly like the
            // inherited property.
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Calls InitializeComponent so that the default Name is set as soon as construction
        /// finishes.
        /// </summary>
        public UnbindLorsaLinLBMonitorFromService()
        {
            this.InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Sets the default name "unbindLorsaLinLBMonitorFromService". The constructor calls this
        /// for every new instance.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "unbindLorsaLinLBMonitorFromService";
        }
    }
}
