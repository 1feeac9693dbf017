/*
 * Defines a LorsaLin activity that unbinds a service from a load-balancing virtual server, whose
 * CTXPSCmdletInfo attribute names Unbind-LorsaLin.LBVServerFromService in LorsaLinPSSnapIn,
 * together with its designer validator. The activity holds two required parameters, ServerName and
 * ServiceName, stored in dependency properties typed as object. Problems surface at two points:
 * the validator collects designer errors for missing parameters and for the device connection, and
 * ExtraParameterValidation throws when either parameter is null or blank. The validator adds its
 * own entries first, then the connection checks, then LocalUtilities.ValidateStopOnError, all into
 * one collection.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Drawing;
    using System.Drawing.Design;

    using Obrotro.WorkflowStudio;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
	using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

    #region Activity Helper Classes

    // Activity Validator
    public class UnbindLorsaLinLBVServerFromServiceValidator : ActivityValidator
    {
        /// <summary>
        /// Every entry added here carries number 101 and names the property it concerns, so the
        /// designer can point at ServerName, ServiceName or the connection property.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            UnbindLorsaLinLBVServerFromService thisActivity = obj as UnbindLorsaLinLBVServerFromService;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // A non-matching object, or an activity with no parent yet, gets an empty collection
            // back.
            if ((thisActivity != null) && (thisActivity.Parent != null))
            {
                // Check for required parameter bindings
                if (!LocalUtilities.ValidateObjectBindings(thisActivity, UnbindLorsaLinLBVServerFromService.ServerNameProperty, thisActivity.ServerName, ref validationErrors)
                    && !GlobalUtilities.StringValidates(thisActivity, thisActivity.ServerName.ToString(), UnbindLorsaLinLBVServerFromService.ServerNameProperty))
                {
                    // Added only when both checks fail; ValidateObjectBindings gets the collection
                    // by ref and may add entries itself, and StringValidates is evaluated only
                    // when that check returns false.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_UnbindLorsaLinLBVServerFromService_ServerNameReqd),
                    101, false, UnbindLorsaLinLBVServerFromService.ServerNameProperty.Name));
                }
                // ServiceName goes through the same two checks independently, so a workflow
                // missing both parameters receives two separate errors.
                if (!LocalUtilities.ValidateObjectBindings(thisActivity, UnbindLorsaLinLBVServerFromService.ServiceNameProperty, thisActivity.ServiceName, ref validationErrors)
                    && !GlobalUtilities.StringValidates(thisActivity, thisActivity.ServiceName.ToString(), UnbindLorsaLinLBVServerFromService.ServiceNameProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_UnbindLorsaLinLBVServerFromService_ServiceNameReqd),
                    101, false, UnbindLorsaLinLBVServerFromService.ServiceNameProperty.Name));
                }

                // LorsaLin connection activity validation.  There can be only one active LorsaLin connection activity in the workflow scope.
                if (!GlobalUtilities.DependentActivityValidates(thisActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // This error sits beside any parameter errors above; the else branch then
                    // keeps the multiple-connection warning from also appearing.
                    validationErrors.Add(new ValidationError(Properties.Resources.ERR_NoConnectToDeviceActivity,
                        101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!(GlobalUtilities.BindingValidates(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                    && !(GlobalUtilities.OnlyOneDependentActivityValidates(thisActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                    )
                {
                    // A warning (third argument true), raised only when the connection property
                    // lacks a valid binding and more than one ConnectToDevice candidate exists.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity,
                        GlobalUtilities.GetPropertyDisplayName(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)),
                        101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // Runs regardless of the connection checks above, so an invalid connection binding
                // is always reported.
                if (!GlobalUtilities.OptionalBindingValidates(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding,
                        GlobalUtilities.GetPropertyDisplayName(thisActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)),
                        101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Appends any stop-on-error problems to the same collection by ref before it is
                // returned.
                LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }

    #endregion Activity Helper Classes

    #region Unbind LorsaLin LB VServer From Service (STA)

    // General Information
    [CTXPSCmdletInfo("Unbind-LorsaLin.LBVServerFromService", "LorsaLinPSSnapIn")]

    // Appearance
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = @"Resources.000_UnbindLBVserverFromService_h32bit_32.png", AssemblyType = typeof(UnbindLorsaLinLBVServerFromService))]
    [ToolboxBitmap(typeof(UnbindLorsaLinLBVServerFromService), "Resources.000_UnbindLBVserverFromService_h32bit_16.png")]

    // Designer-Activity Bindings
    [LocDisplayName("ActivityName_UnbindLorsaLinLBVServerFromService", typeof(UnbindLorsaLinLBVServerFromService))]
    [LocDescription("ActivityDesc_Description_UnbindLorsaLinLBVServerFromService", typeof(UnbindLorsaLinLBVServerFromService))]

    // Activity Builder 
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(UnbindLorsaLinLBVServerFromService))]

    // Activity
	[ActivityValidator(typeof(UnbindLorsaLinLBVServerFromServiceValidator))]
    public class UnbindLorsaLinLBVServerFromService : LorsaLinActivityBase
    {
        // Typed as object rather than string, so the property can hold whatever value the designer
        // stores; the validator and ExtraParameterValidation read it through ToString().
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(object), typeof(UnbindLorsaLinLBVServerFromService));
        
        // Registered the same way as ServerNameProperty and read by both validation paths in the
        // same manner.
        public static DependencyProperty ServiceNameProperty = DependencyProperty.Register("ServiceName", typeof(object), typeof(UnbindLorsaLinLBVServerFromService));

        // New instances start with the default name assigned in InitializeComponent.
        public UnbindLorsaLinLBVServerFromService()
        {
            this.InitializeComponent();
        }

        #region Activity Properties

        // General Category
        [Browsable(true)]
        [Output]
        [ReadOnly(true)]
        [LocDescription("PropDesc_UnbindLorsaLinLBVServerFromService_Output", typeof(UnbindLorsaLinLBVServerFromService))]
        [LocCategory("Read_Only_Output", typeof(UnbindLorsaLinLBVServerFromService))]
        [LocDisplayName("PropName_Output", typeof(UnbindLorsaLinLBVServerFromService))]
        [BindTypes(new Type[] { typeof(string) })]
        [ShowInWFSEditors]
        public override Object Output
        {
            // Output only forwards to the base property; the override exists to attach read-only,
            // string-binding and editor metadata.
            get
            {
                return (base.Output);
            }
            set
            {
                base.Output = value;
            }
        }

        #endregion Activity Properties

        // The category resource is looked up against BindLorsaLinLBVServerToService and the
        // display name and description against GetLorsaLinLBVServer, while CTXPSParameterInfo tags
        // this property with "Name" rather than "ServerName".
        [LocCategory("Parameters", typeof(BindLorsaLinLBVServerToService))]
        [LocDisplayName("PropName_GetLorsaLinLBVServer_ServerName", typeof(GetLorsaLinLBVServer))]
        [LocDescription("PropDesc_GetLorsaLinLBVServer_ServerName", typeof(GetLorsaLinLBVServer))]
        [BindTypes(new Type[] { typeof(String) })]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ServerName
        {
            // Reads and writes go through ServerNameProperty, the same storage the validator and
            // ExtraParameterValidation inspect.
            get
            {
                return base.GetValue(ServerNameProperty);
            }
            set
            {
                base.SetValue(ServerNameProperty, value);
            }
        }

        // Unlike ServerName, the category, description and display name here are literal strings,
        // not resource lookups, and the parameter info keeps the name ServiceName.
        [Category("Parameters"), Description("Specifies the name of the service to be unbound from the load-balancing virtual server.")]
        [DisplayName("Service Name")]       
        [BindTypes(new Type[] { typeof(String) })]
        [CTXPSParameterInfo("ServiceName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ServiceName
        {
            // Reads and writes go through ServiceNameProperty.
            get
            {
                return base.GetValue(ServiceNameProperty);
            }
            set
            {
                base.SetValue(ServiceNameProperty, value);
            }
        }

        #region Client-side parameter validation
        
        /// <summary>
        /// Client-side validation of the mandatory parameters of this activity.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // Validate required arguments for this activity here.
            if (null == this.ServerName || String.IsNullOrEmpty(this.ServerName.ToString().Trim()))
                throw new Exception("The mandatory \"Server Name\" property was not provided.");

            // ServerName is tested first, so when both are missing only the Server Name exception
            // is thrown; a value such as "   " trims to "" and fails just as null does.
            if (null == this.ServiceName || String.IsNullOrEmpty(this.ServiceName.ToString().Trim()))
                throw new Exception("The mandatory \"Service Name\" property was not provided.");
        }

        #endregion

        // DebuggerNonUserCode makes the debugger step over this method, which only sets the
        // default activity name.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "unbindLorsaLinLBVServerFromService";
        }
    } // End Activity

    #endregion Unbind LorsaLin LB VServer From Service (STA)
}
