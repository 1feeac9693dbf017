/*
 * Describes a designer activity that fetches information about a load-balancing virtual server,
 * tied by its attributes to the "Get-LorsaLin.LBVServer" cmdlet and to
 * GetLorsaLinLBVServerValidator. It takes one parameter, the server name. The name is stored as a
 * String in a registered DependencyProperty and passed to the cmdlet as its "Name" parameter. The
 * result is exposed as a read-only output whose bindable type is lbvserver.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Diagnostics;

    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro_WorkflowStudio_ActivityLibrary_LorsaLin = Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

    /// <summary>
    /// This activity retrieves information regarding a Load Balancing Virtual Server
    /// </summary>
    [ActivityTreePathAttribute("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(GetLorsaLinLBVServer))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLBVServer_h32bit_32.png", AssemblyType = typeof(GetLorsaLinLBVServer))]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDescription("ActivityDesc_Description_GetLorsaLinLBVServer", typeof(GetLorsaLinLBVServer))]
    [ActivityReferenceAssembliesAttribute(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [LocDisplayName("ActivityName_GetLorsaLinLBVServer", typeof(GetLorsaLinLBVServer))]
    [CTXPSCmdletInfoAttribute("Get-LorsaLin.LBVServer", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(GetLorsaLinLBVServerValidator))]
    [ToolboxBitmap(typeof(GetLorsaLinLBVServer), "Resources.000_GetLBVServer_h32bit_16.png")]
    public class GetLorsaLinLBVServer : LorsaLinActivityBase
    {
        #region Private methods

        /// <summary>
        /// Method to initialize the activity
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinLBVServer";
        }

        #endregion Private methods

        #region Activity output

        // This only forwards to the base output storage. The attributes declare lbvserver as the
        // bindable type, and ReadOnly keeps the grid from editing the value.
        [Browsable(true)]
        [ShowInWFSEditors]
        [Output]
        [BindTypes(new Type[] { typeof(lbvserver) })]
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinLBVServer))]
        [LocDescription("PropDesc_GetLorsaLinLBVServer_Output", typeof(GetLorsaLinLBVServer))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinLBVServer))]
        [ReadOnly(true)]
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

        #endregion Activity output

        #region Constructors

        /// <summary>
        /// Constructor of the activity
        /// </summary>
        public GetLorsaLinLBVServer()
        {
            // The only setup is the default Name "getLorsaLinLBVServer". ServerName is left unset,
            // so it reads as null until a value is assigned.
            InitializeComponent();
        }
        
        #endregion Constructors

        #region Parameters

        /// <summary>
        /// Name parameter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(BindLorsaLinLBVServerToService))]
        [LocDisplayName("PropName_GetLorsaLinLBVServer_ServerName", typeof(GetLorsaLinLBVServer))]
        [LocDescription("PropDesc_GetLorsaLinLBVServer_ServerName", typeof(GetLorsaLinLBVServer))]
        public String ServerName
        {
            // Unlike the object-typed parameters of the service activity, this property is typed
            // String. The getter casts whatever is stored.
            get
            {
                // The explicit cast succeeds for null or a string. The setter below only accepts
                // String values, so that is what it stores.
                return (String)(GetValue(GetLorsaLinLBVServer.ServerNameProperty));
            }
            set
            {
                // Assigning null clears the name, and no default is substituted.
                SetValue(GetLorsaLinLBVServer.ServerNameProperty, value);
            }
        }

        // The registered type is String, which matches the CLR property. The name "ServerName"
        // must equal the property name for serialization, while the CTXPSParameterInfo attribute
        // supplies the separate cmdlet parameter name "Name".
        public static DependencyProperty ServerNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ServerName", typeof(String), typeof(GetLorsaLinLBVServer));
        #endregion Parameters

    }
}
