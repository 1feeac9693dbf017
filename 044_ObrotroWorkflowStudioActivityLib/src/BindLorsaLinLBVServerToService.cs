/*
 * Defines a designer activity that collects a server name, a service name and a weight for the
 * Bind-LorsaLin.LBVServerToService cmdlet, together with the validator the workflow designer runs
 * on it. Each value is kept in a DependencyProperty typed as object, so both literals and bindings
 * fit. Weight falls back to "1" when given null or empty. The validator checks the literal names,
 * the weight's range and the ConnectToDevice and LorsaLinConnection setup. It gathers every
 * problem into one collection instead of stopping at the first, while the run-time check throws on
 * the first missing name.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.User;

#endregion // Using directives

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Designer activity for the Bind-LorsaLin.LBVServerToService cmdlet of LorsaLinPSSnapIn.
    /// Each property marked CTXPSParameterInfo is passed as the named cmdlet parameter. Inputs are
    /// checked twice: at design time by BindLorsaLinLBVServerToServiceValidator and at run time by
    /// ExtraParameterValidation.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(BindLorsaLinLBVServerToService))]
    [LocDisplayName("ActivityName_BindLorsaLinLBVServerToService", typeof(BindLorsaLinLBVServerToService))]
    [LocDescription("ActivityDesc_Description_BindLorsaLinLBVServerToService", typeof(BindLorsaLinLBVServerToService))]
    [BaseActivityDesigner(AssemblyType = typeof (BindLorsaLinLBVServerToService),
        ImageResourceName = "Resources.000_BindLBVserverToService_h32bit_32.png")]
    [ToolboxBitmap(typeof (BindLorsaLinLBVServerToService), "Resources.000_BindLBVservertoService_h32bit_16.png")]
    [Designer(typeof (BaseActivityDesigner))]
    [CTXPSCmdletInfo("Bind-LorsaLin.LBVServerToService", "LorsaLinPSSnapIn")]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [ActivityValidator(typeof(BindLorsaLinLBVServerToServiceValidator))]
    public class BindLorsaLinLBVServerToService : LorsaLinActivityBase
    {
        /// <summary>
        /// All three are registered as object, so ServerName here can hold a bound value of another
        /// type. In AddLorsaLinLBVServer the same parameter is registered as string.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(object), typeof(BindLorsaLinLBVServerToService));
        public static DependencyProperty ServiceNameProperty = DependencyProperty.Register("ServiceName", typeof(object), typeof(BindLorsaLinLBVServerToService));
        public static DependencyProperty WeightProperty = DependencyProperty.Register("Weight", typeof(object), typeof(BindLorsaLinLBVServerToService));

        /// <summary>
        /// Sent to the cmdlet as the parameter "Name". The setter has no fallback: null or empty is
        /// stored, and only the validator and ExtraParameterValidation reject it.
        /// </summary>
        [LocDisplayName("PropName_BindLorsaLinLBVServerToService_ServerName", typeof(BindLorsaLinLBVServerToService))]
        [LocCategory("Parameters", typeof(BindLorsaLinLBVServerToService))]
        [LocDescription("PropDesc_BindLorsaLinLBVServerToService_ServerName", typeof(BindLorsaLinLBVServerToService))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(string))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object ServerName
        {
            get
            {
                return GetValue(ServerNameProperty);
            }
            set
            {
                SetValue(ServerNameProperty, value);
            }
        }

        [LocDisplayName("PropName_BindLorsaLinLBVServerToService_ServiceName", typeof(BindLorsaLinLBVServerToService))]
        [LocCategory("Parameters", typeof(BindLorsaLinLBVServerToService))]
        [LocDescription("PropDesc_BindLorsaLinLBVServerToService_ServiceName", typeof(BindLorsaLinLBVServerToService))]
        [CTXPSParameterInfo("ServiceName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(string))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object ServiceName
        {
            get
            {
                return GetValue(ServiceNameProperty);
            }
            set
            {
                SetValue(ServiceNameProperty, value);
            }
        }

        [LocCategory("Parameters", typeof(BindLorsaLinLBVServerToService))]
        [LocDescription("PropDesc_BindLorsaLinLBVServerToService_Weight", typeof(BindLorsaLinLBVServerToService))]
        [LocDisplayName("PropName_BindLorsaLinLBVServerToService_Weight", typeof(BindLorsaLinLBVServerToService))]
        [LocDefaultValue(typeof(string), "NUM1", typeof(BindLorsaLinLBVServerToService))]
        [CTXPSParameterInfo("Weight", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(int), typeof(string), typeof(Int16), typeof(Int64), typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(Single), typeof(Double), typeof(Decimal), typeof(Byte), typeof(Boolean), typeof(SByte))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object Weight
        {
            get
            {
                return GetValue(WeightProperty);
            }
            set
            {
                // Null or "" stores the string "1". A non-empty value such as 250 is kept as
                // given, and the validator's range check with bounds 1 and 100 is what flags it.
                if (value != null && value.ToString().Length > 0)
                    SetValue(WeightProperty, value);
                else
                    SetValue(WeightProperty, "1");
            }
        }

        [LocDisplayName("PropName_Output", typeof(BindLorsaLinLBVServerToService))]
        [LocCategory("Read_Only_Output", typeof(BindLorsaLinLBVServerToService))]
        [LocDescription("PropDesc_BindLorsaLinLBVServerToService_Output", typeof(BindLorsaLinLBVServerToService))]
        [ReadOnly(true)]
        [Browsable(true)]
        [Output]
        [ShowInWFSEditors]
        [BindTypes(typeof(string))]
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

        /// <summary>
        /// Storing "1" through the setter gives Weight a value from the start, so Weight.ToString()
        /// in the validator has something to convert on a fresh activity.
        /// </summary>
        public BindLorsaLinLBVServerToService()
        {
            InitializeComponent();
            this.Weight = "1";
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "bindLorsaLinLBVServerToService";
        }

        /// <summary>
        /// Names are trimmed before their length is tested, so a name made only of spaces fails
        /// here, although the Weight setter would keep such text. ServerName is checked first, so
        /// when both names are missing only the Server Name message is raised.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            if (this.ServerName == null || this.ServerName.ToString().Trim().Length == 0)
            {
                throw new Exception("The mandatory \"Server Name\" property was not provided.");
            }
            if (this.ServiceName == null || this.ServiceName.ToString().Trim().Length == 0)
            {
                throw new Exception("The mandatory \"Service Name\" property was not provided.");
            }
        }
    }

    #region BindLorsaLinLBVServerToServiceValidator class

    /// <summary>
    /// Attached to the activity through its ActivityValidator attribute. Every entry it creates
    /// carries error number 101 and names the property it concerns.
    /// </summary>
    public class BindLorsaLinLBVServerToServiceValidator : ActivityValidator
    {
        /// <summary>
        /// This method validates the properties object passed on to it and returns the errors if any associated with it.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            BindLorsaLinLBVServerToService nsActivity = obj as BindLorsaLinLBVServerToService;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An object of another type, or an activity whose Parent is null, skips all checks,
            // and an empty collection is returned.
            if (nsActivity != null && nsActivity.Parent != null)
            {
                // The literal check runs only when ValidateObjectBindings returns false. That
                // helper receives the collection by ref and may add entries of its own.
                if (!LocalUtilities.ValidateObjectBindings(nsActivity, BindLorsaLinLBVServerToService.ServerNameProperty, nsActivity.ServerName, ref validationErrors))
                {
                    // Null becomes the empty string, so StringValidates always receives text. A
                    // failure is added as an error, not a warning, against the ServerName property
                    // name.
                    string sServerNameValue = nsActivity.ServerName == null ? string.Empty : nsActivity.ServerName.ToString();
                    if (!GlobalUtilities.StringValidates(nsActivity, sServerNameValue, BindLorsaLinLBVServerToService.ServerNameProperty))
                    {
                        ValidationError validationError = new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.ERR_BindLorsaLinLBVServerToService_ServerNameReqd), 101, false, BindLorsaLinLBVServerToService.ServerNameProperty.Name);
                        validationErrors.Add(validationError);
                    }
                }

                // Same two steps as for ServerName, each with its own resource message and
                // property name.
                if (!LocalUtilities.ValidateObjectBindings(nsActivity, BindLorsaLinLBVServerToService.ServiceNameProperty, nsActivity.ServiceName, ref validationErrors))
                {
                    string sServiceNameValue = nsActivity.ServiceName == null ? string.Empty : nsActivity.ServiceName.ToString();
                    if (!GlobalUtilities.StringValidates(nsActivity, sServiceNameValue, BindLorsaLinLBVServerToService.ServiceNameProperty))
                    {
                        ValidationError validationError = new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.ERR_BindLorsaLinLBVServerToService_ServiceNameReqd), 101, false, BindLorsaLinLBVServerToService.ServiceNameProperty.Name);
                        validationErrors.Add(validationError);
                    }
                }

                // Weight's text is checked as an Int32 with bounds 1 and 100. Input such as "abc",
                // or "0" below the lower bound, is left for ValidateStringAsInt32 to report into
                // the collection.
                if (!LocalUtilities.ValidateObjectBindings(nsActivity, BindLorsaLinLBVServerToService.WeightProperty, nsActivity.Weight, ref validationErrors))
                {
                    //validate the string as an integer value
                    LocalUtilities.ValidateStringAsInt32(nsActivity, BindLorsaLinLBVServerToService.WeightProperty, nsActivity.Weight.ToString(), 1, 100, ref validationErrors);
                }

                // A ConnectToDevice activity must be found by the helper. Without one, the error
                // is reported against the LorsaLinConnection property.
                if (!GlobalUtilities.DependentActivityValidates(nsActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // The message is formatted with no arguments.
                    ValidationError validationError = new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name);
                    validationErrors.Add(validationError);
                }
                else
                {
                    // Having more than one ConnectToDevice counts only when LorsaLinConnection is
                    // not bound explicitly. This entry is created with isWarning true, so it shows
                    // as a warning, unlike every other entry here.
                    if (!GlobalUtilities.BindingValidates(nsActivity, LorsaLinActivityBase.LorsaLinConnectionProperty)
                        && !GlobalUtilities.OnlyOneDependentActivityValidates(nsActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                    {
                        // The message is formatted with the LorsaLinConnection property's display
                        // name, so the user sees the name shown in the property grid.
                        ValidationError validationError = new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(nsActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name);
                        validationErrors.Add(validationError);
                    }
                }
                // Runs whatever the ConnectToDevice checks found, so LorsaLinConnection can
                // collect more than one entry in a single pass.
                if (!GlobalUtilities.OptionalBindingValidates(nsActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    ValidationError validationError = new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(nsActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name);
                    validationErrors.Add(validationError);
                }
                // The last step adds its own entries to the same collection by ref, after all
                // property and connection checks.
                LocalUtilities.ValidateStopOnError(nsActivity, ref validationErrors);
            }
            // Holds every error and warning gathered above. It is empty when no check failed or
            // when the checks were skipped.
            return validationErrors;
        }
    }

    #endregion // BindLorsaLinLBVServerToServiceValidator class
}
