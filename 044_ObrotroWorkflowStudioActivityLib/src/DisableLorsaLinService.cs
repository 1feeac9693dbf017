/*
 * Defines the workflow activity that disables a named service on a LorsaLin device, along with its
 * design-time validator. The activity exposes two designer-bound dependency properties: a service
 * name string and a delay held as a plain object. At run time, ExtraParameterValidation throws an
 * exception on the first missing or malformed value. At design time,
 * DisableLorsaLinServiceValidator adds errors to a collection instead, and it also checks how the
 * activity gets its device connection and its StopOnError setting.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// This activity allows you to disable a service on a LorsaLin device.
    /// </summary>
    [CTXPSCmdletInfo("Disable-LorsaLin.Service",
        "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_DisableLorsaLinService", typeof(DisableLorsaLinService))]
    [LocDisplayName("ActivityName_DisableLorsaLinService", typeof(DisableLorsaLinService))]
    [ActivityValidator(typeof(DisableLorsaLinServiceValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(DisableLorsaLinService), "Resources.000_DisableService_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_DisableService_h32bit_32.png", AssemblyType = typeof(DisableLorsaLinService))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(DisableLorsaLinService))]
    public class DisableLorsaLinService : LorsaLinActivityBase
    {

        #region ActivityBase overrides

        /// <summary>
        /// Validates extra parameters that the control activity itself must validate.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // ServiceName property
            if ((this.ServiceName == null) || (this.ServiceName.Trim().Length == 0))
            {
                // Both a null name and a whitespace-only name such as "   " are rejected here,
                // because the value is trimmed before its length is tested.
                throw new System.Exception("The mandatory \"Service Name\" property was not provided.");
            }

            // Delay property
            if ((this.Delay == null) || (this.Delay.ToString().Trim().Length == 0))
            {
                // Delay is typed as object, so it is tested through its ToString text; a null
                // value or a value whose text is blank both stop the activity here.
                throw new System.Exception(String.Format("The mandatory \"Delay\" property was not provided."));
            }
            else
            {
                String strDelay = this.Delay.ToString();
                if ((strDelay != null) && (strDelay.Trim().Length > 0))
                {
                    // The trimmed text goes to the unsigned-int check, so a value like " 30 " is
                    // tested as "30".
                    if (!GlobalUtilities.IsValidUIntValue(strDelay.Trim()))
                    {
                        // The message shows the untrimmed text, so any surrounding spaces appear
                        // in it as the user typed them.
                        throw new System.Exception(String.Format("The \"Delay\" property's value, {0}, is not a valid unsigned int.  Please provide a valid delay value.", strDelay));
                    }
                }
            }
        #endregion
        }

        #region DesignerProperties
        /// <summary>
        /// Service name of the lorsalin service that needs to be disabled.
        /// </summary>
        public static DependencyProperty ServiceNameProperty = DependencyProperty.Register("ServiceName", typeof(string), typeof(DisableLorsaLinService));

        /// <summary>
        /// Service name of the lorsalin service that needs to be disabled.
        /// </summary>
        [LocCategory("Parameters", typeof(DisableLorsaLinService))]
        [LocDisplayName("PropName_DisableLorsaLinService_ServiceName", typeof(DisableLorsaLinService))]
        [LocDescription("PropDesc_DisableLorsaLinService_ServiceName", typeof(DisableLorsaLinService))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string ServiceName
        {
            get
            {
                // The getter reads the value from dependency-property storage, so workflow
                // bindings on ServiceNameProperty are resolved through the base class rather than
                // through a backing field.
                return (string)(base.GetValue(DisableLorsaLinService.ServiceNameProperty));
            }
            set
            {
                // Writing through SetValue keeps the value in the same dependency-property store
                // that the validators read from.
                base.SetValue(DisableLorsaLinService.ServiceNameProperty, value);
            }
        }

        /// <summary>
        /// The delay time before disabling a service on a LorsaLin device.
        /// </summary>
        public static DependencyProperty DelayProperty = DependencyProperty.Register("Delay", typeof(object), typeof(DisableLorsaLinService));

        /// <summary>
        /// The delay time before disabling a service on a LorsaLin device.
        /// </summary>     
        [LocCategory("Parameters", typeof(DisableLorsaLinService))]
        [LocDisplayName("PropName_DisableLorsaLinService_Delay", typeof(DisableLorsaLinService))]
        [LocDescription("PropDesc_DisableLorsaLinService_Delay", typeof(DisableLorsaLinService))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [CTXPSParameterInfo("Delay", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte) })]
        public object Delay
        {
            get
            {
                // The value comes back as a raw object, which can be any of the bound types such
                // as int, string or bool. Both validation paths therefore work on its ToString
                // text rather than on a number.
                return base.GetValue(DisableLorsaLinService.DelayProperty);
            }
            set
            {
                // The setter accepts any object; checking the range and format is left to
                // ExtraParameterValidation and to the validator.
                base.SetValue(DisableLorsaLinService.DelayProperty, value);
            }
        }
        #endregion

        public DisableLorsaLinService()
        {
            // InitializeComponent gives each new instance the default activity name before the
            // designer or the caller changes it.
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "disableLorsaLinService";
        }
    }

    #region Validator

    /// <summary>
    /// The validator class for DisableLorsaLinService activity
    /// </summary>
    /// <remarks>
    /// This validator validates the service name, the delay, the connection to the device
    /// and the StopOnError configuration.
    /// </remarks>
    public class DisableLorsaLinServiceValidator : ActivityValidator
    {
        #region ActivityValidator implementation

        /// <summary>
        /// This function validates that the activity has been propertly configured; required properties are provided and valid values are used.
        /// </summary>
        /// <param name="manager">validation manager</param>
        /// <param name="obj">activity to be verified</param>
        /// <returns></returns>
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            //Cast the object into the correct type so that wel can extract the parameter values
            DisableLorsaLinService rslTypedObj = obj as DisableLorsaLinService;
            // Errors are gathered into this collection and the checks never stop early, so the
            // designer can show every problem at once.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // If the object is not this activity, or it has no parent, none of the checks run and
            // an empty collection is returned.
            if ((rslTypedObj != null) && (rslTypedObj.Parent != null))
            {
                // Validate the ServiceName property
                if (!GlobalUtilities.StringValidates(rslTypedObj, rslTypedObj.ServiceName, DisableLorsaLinService.ServiceNameProperty))
                {
                    // Error number 101 with isWarning false makes a missing service name a
                    // blocking error, reported against the ServiceName property.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_DisableLorsaLinService_ServiceNameReqd), 101, false, DisableLorsaLinService.ServiceNameProperty.Name));
                }

                // The Delay text is checked as an Int32 only when ValidateObjectBindings returns
                // false. The allowed range runs from 0 to int.MaxValue, so a value of -5 falls
                // outside it and 2147483647 is the largest value accepted.
                if (!LocalUtilities.ValidateObjectBindings(rslTypedObj, DisableLorsaLinService.DelayProperty, rslTypedObj.Delay, ref errors))
                {
                    // Calling ToString on Delay here assumes it is not null at this point, since
                    // ValidateObjectBindings returned false for it.
                    LocalUtilities.ValidateStringAsInt32(rslTypedObj,
                        DisableLorsaLinService.DelayProperty,
                        rslTypedObj.Delay.ToString(),
                        0,
                        int.MaxValue,
                        ref errors);
                }
                
                // validate the LorsaLinconnection
                if (!GlobalUtilities.DependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // This is a blocking error raised when no ConnectToDevice activity validates
                    // for a LorsaLinActivityBase. When it fires, the check for multiple connection
                    // activities below is skipped.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty) &&
                    (!GlobalUtilities.OnlyOneDependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase))))
                {
                    // This branch runs only when the connection property is not bound and more
                    // than one ConnectToDevice activity is found. It is passed isWarning true, so
                    // the designer reports it as a warning naming the property's display name
                    // rather than as an error.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                //Ensure that the connection property is bound correctly if it is bound
                if (!GlobalUtilities.OptionalBindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    // This check runs whatever the two connection checks above decided. A
                    // connection property that is bound but fails OptionalBindingValidates is
                    // reported as a separate blocking error.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Validate the StopOnError property
                LocalUtilities.ValidateStopOnError(rslTypedObj, ref errors);

            }

            // The collection may be empty, which the workflow validation framework treats as the
            // activity having passed validation.
            return errors;
        }

        #endregion
    }

    #endregion
}
