/*
 * Describes a designer activity that fetches service information from a LorsaLin device, tied by
 * its attributes to the "Get-LorsaLin.Service" cmdlet. It exposes three parameters, each held in a
 * registered DependencyProperty: a service name that is a string or a binding, and two switches,
 * All and Internal, that are edited through a shared drop-down list. The switch getters fill that
 * list as they are read, and their setters normalise the value. The validator checks the
 * service-name binding, the device connection, both switch values and the stop-on-error setting,
 * in that order.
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
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

    /// <summary>
    ///  This activity retrieves service information from Obrotro LorsaLin device
    /// </summary>
    [ActivityTreePathAttribute("ActivityTreePath_Configuration_Basic", typeof(GetLorsaLinService))]
    [ToolboxBitmap(typeof(GetLorsaLinService), "Resources.000_GetService_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Get-LorsaLin.Service", "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_GetLorsaLinService", typeof(GetLorsaLinService))]
    [ActivityReferenceAssembliesAttribute(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [LocDisplayName("ActivityName_GetLorsaLinService", typeof(GetLorsaLinService))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetService_h32bit_32.png", AssemblyType = typeof(GetLorsaLinService))]
    [Designer(typeof(BaseActivityDesigner))]  
    [ActivityValidator(typeof(GetLorsaLinServiceValidator))]
    public class GetLorsaLinService : LorsaLinActivityBase
    {
        #region Private methods

        /// <summary>
        /// Method to initialize the activity
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinService";
        }

        #endregion Private methods

        #region Constructors

        /// <summary>
        /// Constructor of the activity
        /// </summary>
        public GetLorsaLinService()
        {
            // The name must be set before the defaults below, which keeps the constructor in the
            // same order as the other activities.
            InitializeComponent();

            // Set default values for bool combo properties.
            Internal = Obrotro_WorkflowStudio_ActivityLibrary_LorsaLin.FALSE;
            // Both defaults are assigned through the property setters, not through SetValue
            // directly. They therefore take the same EditorHelper path as a value chosen in the
            // designer.
            All = Obrotro_WorkflowStudio_ActivityLibrary_LorsaLin.FALSE;
        }

        #endregion Constructors

        #region Activity output

        // Only forwards to the base storage. It is overridden so that service can be declared as
        // the bindable output type and so that the property is read-only in the grid.
        [Browsable(true)]
        [ShowInWFSEditors]
        [Output]
        [BindTypes(new Type[] { typeof(service) })]
        [LocCategory("ReadOnlyOutput", typeof(GetLorsaLinService))]
        [LocDescription("PropDesc_GetLorsaLinService_Output", typeof(GetLorsaLinService))]
        [LocDisplayName("PropName_GetLorsaLinService_Output", typeof(GetLorsaLinService))]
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

        #region Common service parameters

        /// <summary>
        /// Service name parameter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(String) })]
        [LocDisplayName("PropName_GetLorsaLinService_ServiceName", typeof(GetLorsaLinService))]
        [LocDescription("PropDesc_GetLorsaLinService_ServiceName", typeof(GetLorsaLinService))]
        [LocCategory("Parameters", typeof(GetLorsaLinService))]
        public object ServiceName
        {
            get
            {
                // The value is typed object so that it can hold a literal entered in the
                // TextEditor or a binding to another activity's String property.
                return GetValue(GetLorsaLinService.ServiceNameProperty);
            }
            set
            {
                // SetValue stores the value in the activity's dependency-property storage, which
                // is where workflow bindings on this property are resolved.
                SetValue(GetLorsaLinService.ServiceNameProperty, value);
            }
        }

        // The registered name "ServiceName" must match the CLR property name for workflow
        // serialization and binding to find it. The owner type is this activity.
        public static DependencyProperty ServiceNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ServiceName", typeof(System.Object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinService));

        #endregion Common service parameters

        #region Service parameters

        /// <summary>
        /// All parameter.
        /// </summary>
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfo("All", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(GetLorsaLinService))]
        [LocDescription("PropDesc_GetLorsaLinService_All", typeof(GetLorsaLinService))]
        [LocDefaultValue(typeof(string), "FALSE", typeof(GetLorsaLinService))]
        [LocDisplayName("PropName_GetLorsaLinService_All", typeof(GetLorsaLinService))]
        public object All
        {
            get
            {
                // The shared boolean choices are copied into a new array, so the drop-down
                // receives its own copy rather than GlobalUtilities.BoolValues itself.
                string[] values = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(values, 0);

                // DropDownList.listEntries is set through the type, so it is shared state. Reading
                // this property is what loads the boolean choices into the editor, and the last
                // property read decides what the drop-down shows.
                DropDownList.listEntries = values;

                // Returns whatever was stored, which may be a string or a binding.
                return GetValue(GetLorsaLinService.AllProperty);
            }
            set
            {
                // When a value is supplied, it goes through EditorHelper together with the current
                // value so the editor can turn it into the string that is stored. The display and
                // actual texts it returns are not used here.
                if (value != null)
                {
                    DependencyProperty dp = GetLorsaLinService.AllProperty;
                    string displayText = null, actualText = null;
                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dp), this, dp, out displayText, out actualText);
                    SetValue(dp, newValue);
                }
                else
                {
                    // Clearing the property, for example by setting it to null, stores
                    // Boolean.FalseString ("False") instead of leaving the property empty.
                    SetValue(GetLorsaLinService.AllProperty, Boolean.FalseString);
                }
            }
        }

        // This is the backing store for the All switch. The CTXPSParameterInfo attribute above
        // marks it as a Switch-type cmdlet parameter named "All".
        public static DependencyProperty AllProperty = System.Workflow.ComponentModel.DependencyProperty.Register("All", typeof(System.Object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinService));

        /// <summary>
        /// Internal parameter.
        /// </summary>
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Internal", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(GetLorsaLinService))]
        [LocDescription("PropDesc_GetLorsaLinService_InternalProperty", typeof(GetLorsaLinService))]
        [LocDefaultValue(typeof(string), "FALSE", typeof(GetLorsaLinService))]
        [LocDisplayName("PropName_GetLorsaLinService_InternalProperty", typeof(GetLorsaLinService))]
        public object Internal
        {
            get
            {
                // This works the same way as the All getter: it copies the shared boolean choices
                // and loads them into the static drop-down list before returning the stored value.
                string[] values = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(values, 0);

                DropDownList.listEntries = values;

                return GetValue(GetLorsaLinService.InternalProperty);
            }
            set
            {
                // As with All, a non-null value is normalised by EditorHelper against the current
                // value.
                if (value != null)
                {
                    DependencyProperty dp = GetLorsaLinService.InternalProperty;
                    string displayText = null, actualText = null;
                    string newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dp), this, dp, out displayText, out actualText);
                    SetValue(dp, newValue);
                }
                else
                {
                    // A null value falls back to Boolean.FalseString.
                    SetValue(GetLorsaLinService.InternalProperty, Boolean.FalseString);
                }
            }
        }

        // This is the backing store for the Internal switch, which is passed as the Switch
        // parameter "Internal".
        public static DependencyProperty InternalProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Internal", typeof(System.Object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinService));

        #endregion Service parameters

    }

    /// <summary>
    /// Validator to validate activity when properties change.
    /// </summary>
    public class GetLorsaLinServiceValidator : ActivityValidator
    {
        #region Protected methods

        /// <summary>
        /// Validate activity
        /// </summary>
        /// <param name="manager">The validation manager.</param>
        /// <param name="obj">The activity object.</param>
        /// <returns>The validation errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Validation only happens when obj is this activity type and it sits inside a parent.
            // Otherwise only the base validator's errors come back.
            GetLorsaLinService activity = obj as GetLorsaLinService;
            // Unlike the feature validator, this one does the cast before the base call, but the
            // effect is the same: the base errors seed the collection that is returned.
            ValidationErrorCollection baseErrors = base.Validate(manager, obj);

            // An activity with no parent skips every extra check, so only the base errors are
            // reported for it.
            if ((activity != null) && (activity.Parent != null))
            {
                // The binding on the service name is optional, so this reports only a binding that
                // is present and fails to validate. An empty service name adds no error here.
                if (!GlobalUtilities.OptionalBindingValidates(activity, GetLorsaLinService.ServiceNameProperty))
                {
                    // Service name binding doesn't validate
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_GetLorsaLinService_InvalidServiceNameBinding), 101, false, GetLorsaLinService.ServiceNameProperty.Name));
                }

                // ConnectToDevice activity is not in fragment
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // This is a hard error (the third argument is false), and it is attached to
                    // the connection property so the designer can point at that property.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // The connection property is not set and more than one ConnectToDevice
                // activity is in the fragment.
                else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty)
                      && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // This is a warning (the third argument is true). It is raised when the
                    // connection is not bound and the helper does not find exactly one
                    // ConnectToDevice activity.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The connection property has a binding that doesn't validate
                if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    // This check runs whatever the two connection checks above found, so a single
                    // activity can report both a missing ConnectToDevice and a bad binding.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The string check runs only when ValidateObjectBindings returns false. When it
                // returns true, the boolean-string check is skipped for that switch.
                if (!LocalUtilities.ValidateObjectBindings(activity, GetLorsaLinService.AllProperty, activity.All, ref baseErrors))
                {
                    // Here the stored value is turned into text with ToString and checked as a
                    // boolean string. For example, the "False" stored by a null assignment goes
                    // through this check.
                    LocalUtilities.ValidateStringAsBoolean(activity, GetLorsaLinService.AllProperty, activity.All.ToString(), ref baseErrors);
                }
                if (!LocalUtilities.ValidateObjectBindings(activity, GetLorsaLinService.InternalProperty, activity.Internal, ref baseErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, GetLorsaLinService.InternalProperty, activity.Internal.ToString(), ref baseErrors);
                }

                // The stop-on-error check is appended last, after both switch checks.
                LocalUtilities.ValidateStopOnError(activity, ref baseErrors);
            }
            
            // This is the combined list of base errors plus any added above, or the base errors
            // alone when obj is not this type or has no parent.
            return baseErrors;
        }

        #endregion Protected methods
    }
}
