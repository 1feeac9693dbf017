/*
 * Defines the Remove-LorsaLin.LBVServer activity and its design-time validator. ServerName is
 * passed to the cmdlet as its Name parameter, while LorsaLinActivityBase resolves the device
 * connection before the run and writes it back afterwards. The validator checks the ServerName
 * binding first and then repeats the connection checks used for DisconnectFromDevice, so both
 * activities report connection problems with the same numbers and messages.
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
    /// Deletes a load-balancing virtual server by running Remove-LorsaLin.LBVServer. The
    /// connection comes from the base class lookup.
    /// </summary>
    [ToolboxBitmap(typeof(RemoveLorsaLinLBVServer), "Resources.000_RemoveLorsaLinLBVServer_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner)), BaseActivityDesigner(ImageResourceName = "Resources.000_RemoveLorsaLinLBVServer_h32bit_32.png", AssemblyType = typeof(RemoveLorsaLinLBVServer))]
    [CTXPSCmdletInfo("Remove-LorsaLin.LBVServer", "LorsaLinPSSnapIn")]
    [LocDisplayName("ActivityName_RemoveLorsaLinLBVServer", typeof(RemoveLorsaLinLBVServer))]
    [LocDescription("ActivityDesc_RemoveLorsaLinLBVServer", typeof(RemoveLorsaLinLBVServer))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(RemoveLorsaLinLBVServer))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityValidator(typeof(RemoveLorsaLinLBVServerValidator))]
    public class RemoveLorsaLinLBVServer : LorsaLinActivityBase
    {
        #region ServerName property
        // Registered as object while BindTypes allows only string sources. The getter returns the
        // stored value with no cast, and the validator checks it with ValidateObjectBindings.
        // CTXPSParameterInfo maps it to the cmdlet parameter Name.
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(object), typeof(RemoveLorsaLinLBVServer));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropName_RemoveLorsaLinLBVServer_ServerName", typeof(RemoveLorsaLinLBVServer))]
        [LocCategory("Parameters", typeof(RemoveLorsaLinLBVServer))]
        [LocDescription("PropDesc_RemoveLorsaLinLBVServer_ServerName", typeof(RemoveLorsaLinLBVServer))]
        [BindTypes(new Type[] { typeof(string) })]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object ServerName
        {
            get
            {
                return base.GetValue(RemoveLorsaLinLBVServer.ServerNameProperty);
            }
            set
            {
                base.SetValue(RemoveLorsaLinLBVServer.ServerNameProperty, value);
            }
        }
        #endregion

        #region Output Property
        // Re-exposes the base Output as read-only and bindable only as a string, and also marks it
        // for designer serialization.
        [Browsable(true)]
        [LocCategory("Read_Only_Output", typeof(RemoveLorsaLinLBVServer))]
        [LocDescription("PropDesc_RemoveLorsaLinLBVServer_Output", typeof(RemoveLorsaLinLBVServer))]
        [LocDisplayName("PropName_Output", typeof(RemoveLorsaLinLBVServer))]
        [ReadOnly(true)]
        [ShowInWFSEditors(), Output()]
        [BindTypes(new Type[] { typeof(string) })]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        #region Constructor
        public RemoveLorsaLinLBVServer()
        {
            InitializeComponent();
        }
        #endregion

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "removeLorsaLinLBVServer";
        }
    };

    public class RemoveLorsaLinLBVServerValidator : ActivityValidator
    {
        #region Validate
        /// <summary>
        /// Returns an empty collection for anything that is not a RemoveLorsaLinLBVServer with a
        /// parent. Otherwise server-name findings come first, then connection messages, and
        /// ValidateStopOnError extends the same collection last.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection lret_errors = new ValidationErrorCollection();

            RemoveLorsaLinLBVServer theSourceActivity = obj as RemoveLorsaLinLBVServer;
            if (theSourceActivity != null && theSourceActivity.Parent != null)
            {
                // Receives both the property and its current value, and adds any findings through
                // ref to the shared collection.
                LocalUtilities.ValidateObjectBindings(theSourceActivity, RemoveLorsaLinLBVServer.ServerNameProperty, theSourceActivity.ServerName, ref lret_errors);

                // A missing ConnectToDevice is an error. The else-if raises the multiple-candidate
                // warning (third argument true) only when the LorsaLinConnection binding does not
                // validate.
                if (!GlobalUtilities.DependentActivityValidates(theSourceActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    lret_errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(theSourceActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    lret_errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Checked regardless of the branch above, so an invalid binding is reported
                // alongside either ConnectToDevice message.
                if (!GlobalUtilities.OptionalBindingValidates(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    lret_errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                LocalUtilities.ValidateStopOnError(theSourceActivity, ref lret_errors);
            }
            return lret_errors;
        }
        #endregion
    }
}
