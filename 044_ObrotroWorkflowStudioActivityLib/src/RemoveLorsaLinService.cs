/*
 * Defines the Remove-LorsaLin.Service activity, which passes ServiceName to the cmdlet as its Name
 * parameter. It inherits connection lookup and write-back from LorsaLinActivityBase. Besides the
 * validator named in its attributes, ExtraParameterValidation rejects a missing or blank name by
 * throwing.
 */
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Deletes one service on the device by running Remove-LorsaLin.Service. The connection comes
    /// from the base class lookup.
    /// </summary>
    [ToolboxBitmap(typeof(RemoveLorsaLinService), "Resources.000_RemoveService_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner)), BaseActivityDesigner(ImageResourceName = "Resources.000_RemoveService_h32bit_32.png", AssemblyType = typeof(RemoveLorsaLinService))]
    [CTXPSCmdletInfo("Remove-LorsaLin.Service", "LorsaLinPSSnapIn")]
    [LocDisplayName("ActivityName_RemoveLorsaLinService", typeof(RemoveLorsaLinService))]
    [LocDescription("ActivityDesc_RemoveLorsaLinService", typeof(RemoveLorsaLinService))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(RemoveLorsaLinService))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityValidator(typeof(RemoveLorsaLinServiceValidator))]
    public class RemoveLorsaLinService : LorsaLinActivityBase
    {
        #region public Output property
        // Read-only output, bindable only as a string; unlike the load-balancing server activity
        // it uses its own display-name key.
        [Browsable(true)]
        [LocCategory("Read_Only_Output", typeof(RemoveLorsaLinService))]
        [LocDescription("PropDesc_RemoveLorsaLinService_Output", typeof(RemoveLorsaLinService))]
        [LocDisplayName("PropName_RemoveLorsaLinService_Output", typeof(RemoveLorsaLinService))]
        [ReadOnly(true)]
        [ShowInWFSEditors(), Output()]
        [BindTypes(new Type[] { typeof(string) })]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        #region ServiceName property
        // Registered as string, so the getter's cast works for any stored string or null.
        // CTXPSParameterInfo maps the value to the cmdlet parameter Name.
        public static DependencyProperty ServiceNameProperty = DependencyProperty.Register("ServiceName", typeof(string), typeof(RemoveLorsaLinService));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropName_RemoveLorsaLinService_ServiceName", typeof(RemoveLorsaLinService))]
        [LocCategory("Parameters", typeof(RemoveLorsaLinService))]
        [LocDescription("PropDesc_RemoveLorsaLinService_ServiceName", typeof(RemoveLorsaLinService))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ServiceName
        {
            get
            {
                // Yields null when nothing has been set, which ExtraParameterValidation treats as
                // missing.
                return ((string)(base.GetValue(RemoveLorsaLinService.ServiceNameProperty)));
            }
            set
            {
                base.SetValue(RemoveLorsaLinService.ServiceNameProperty, value);
            }
        }
        #endregion

        #region Constructor
        public RemoveLorsaLinService()
        {
            InitializeComponent();
        }
        #endregion

        // Trim makes whitespace-only input count as missing: "   " trims to length 0 and throws,
        // while " web1 " passes and stays untrimmed in the property. The null test comes first, so
        // Trim is never called on null.
        protected override void ExtraParameterValidation()
        {
            if (ServiceName == null || ServiceName.Trim().Length == 0)
                throw new Exception("The mandatory \"Service Name\" property was not provided.");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "removeLorsaLinService";
        }
    }
}
