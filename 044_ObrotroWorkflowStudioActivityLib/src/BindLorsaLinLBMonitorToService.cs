/*
 * Defines a workflow activity with four inputs: monitor name, service name, weight and state.
 * Attributes tag it with the cmdlet name Bind-LorsaLin.LBMonitorToService and tag each input with
 * a parameter name and type. It also defines the validator that its ActivityValidator attribute
 * attaches to it. Every input is kept in a dependency property, read and written through GetValue
 * and SetValue. The constructor names the activity and then seeds Weight and State through their
 * own setters, so defaults and user edits pass the same empty-value fallbacks. At design time the
 * validator checks the two name inputs, then the device connection, then stop-on-error, and adds
 * each finding to one collection that it returns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using System.Diagnostics;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(BindLorsaLinLBMonitorToService), "Resources.000_BindLorsaLinLBMonitorToService_h32bit_16.png")]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_LoadBalancing", typeof(BindLorsaLinLBMonitorToService))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_BindLorsaLinLBMonitorToService_h32bit_32.png", AssemblyType = typeof(BindLorsaLinLBMonitorToService))]
    [LocDisplayName("ActivityName_BindLorsaLinLBMonitorToService", typeof(BindLorsaLinLBMonitorToService))]
    [LocDescription("ActivityDesc_BindLorsaLinLBMonitorToService", typeof(BindLorsaLinLBMonitorToService))]
    [CTXPSCmdletInfo("Bind-LorsaLin.LBMonitorToService", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(BindLorsaLinLBMonitorToServiceValidator))]
    public class BindLorsaLinLBMonitorToService: LorsaLinActivityBase
    {
        /// <summary>
        /// InitializeComponent runs before the defaults are set. State and Weight are assigned
        /// through their setters, so if the Resources.Enabled text were empty, State would still
        /// end up as "Enabled".
        /// </summary>
        public BindLorsaLinLBMonitorToService()
        {
            this.InitializeComponent();
            State = Resources.Enabled;
            Weight = "1";
        }

        /// <summary>
        /// Only assigns the activity's Name. The constructor calls it before any property default
        /// is set.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "bindLorsaLinLBMonitorToService";
        }

        /// <summary>
        /// Typed object to match its registration, so GetValue and SetValue pass values through
        /// unchanged. BindTypes limits binding sources to string, and the parameter info names it
        /// as the cmdlet's Name parameter with string type.
        /// </summary>
        [LocDisplayName("PropName_BindLorsaLinLBMonitorToService_LBMonitorName", typeof(BindLorsaLinLBMonitorToService))]
        [LocDescription("PropDesc_BindLorsaLinLBMonitorToService_LBMonitorName", typeof(BindLorsaLinLBMonitorToService))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [BindTypes(new Type[] { typeof(string) })]
        [LocCategory("Parameters", typeof(BindLorsaLinLBMonitorToService))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object LBMonitorName
        {
            get
            {
                return this.GetValue(LBMonitorNameProperty);
            }
            set
            {
                this.SetValue(LBMonitorNameProperty, value);
            }
        }
        /// <summary>
        /// The registered name must match the property name. The validator passes this static field
        /// to ValidateObjectBindings to identify the property that a finding concerns.
        /// </summary>
        public static DependencyProperty LBMonitorNameProperty = DependencyProperty.Register("LBMonitorName", typeof(object), typeof(BindLorsaLinLBMonitorToService));

        /// <summary>
        /// Same storage pattern as LBMonitorName: typed object, with no filtering in the setter, so
        /// null and empty values are stored as given. The parameter info names it as ServiceName
        /// with string type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("ServiceName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [BindTypes(new Type[] { typeof(string) })]
        [LocCategory("Parameters", typeof(BindLorsaLinLBMonitorToService))]
        [LocDisplayName("PropName_BindLorsaLinLBMonitorToService_ServiceName", typeof(BindLorsaLinLBMonitorToService))]
        [LocDescription("PropDesc_BindLorsaLinLBMonitorToService_ServiceName", typeof(BindLorsaLinLBMonitorToService))]
        [Browsable(true)]
        public object ServiceName
        {
            get
            {
                return this.GetValue(ServiceNameProperty);
            }
            set
            {
                this.SetValue(ServiceNameProperty, value);
            }
        }
        /// <summary>
        /// Static key for ServiceName, also passed to the validator's binding check.
        /// </summary>
        public static DependencyProperty ServiceNameProperty = DependencyProperty.Register("ServiceName", typeof(object), typeof(BindLorsaLinLBMonitorToService));

        /// <summary>
        /// BindTypes accepts numeric, string and bool sources, while the parameter info declares
        /// Int32. The stored value keeps whatever type was assigned, such as an int or the string
        /// "1".
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte) })]
        [CTXPSParameterInfo("Weight", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        [LocCategory("Parameters", typeof(BindLorsaLinLBMonitorToService))]
        [LocDescription("PropDesc_BindLorsaLinLBMonitorToService_Weight", typeof(BindLorsaLinLBMonitorToService))]
        [LocDisplayName("PropName_BindLorsaLinLBMonitorToService_Weight", typeof(BindLorsaLinLBMonitorToService))]
        [LocDefaultValue(typeof(String), "NUM1", typeof(BindLorsaLinLBVServerToService))]
        [Browsable(true)]
        public object Weight
        {
            get
            {
                return this.GetValue( WeightProperty );
            }
            set
            {
                // The emptiness test uses ToString, so any non-null value with a non-empty text
                // form is kept exactly as given. An int 0 gives "0" of length 1 and is stored as
                // 0, while null or "" is replaced by the string "1".
                if( (value != null) && (value.ToString().Length > 0) )
                {
                    this.SetValue( WeightProperty, value );
                }
                else
                {
                    this.SetValue( WeightProperty, "1" );
                }
            }
        }

        /// <summary>
        /// Registered as object, so both the string default "1" and assigned numeric values fit
        /// without conversion.
        /// </summary>
        public static DependencyProperty WeightProperty = DependencyProperty.Register( "Weight", typeof( object ), typeof( BindLorsaLinLBMonitorToService ) );

        /// <summary>
        /// Edited through the DropDownList editor, whose choices come from getStateNames. The
        /// parameter info names it as State with string type.
        /// </summary>
        [LocCategory("Parameters", typeof(BindLorsaLinLBMonitorToService))]
        [BindTypes( new Type[] { typeof(string)} )]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]        
        [LocDisplayName("PropName_BindLorsaLinLBMonitorToService_State", typeof(BindLorsaLinLBMonitorToService))]
        [CTXPSParameterInfo("State", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDefaultValue(typeof(String), "Enabled", typeof(BindLorsaLinLBMonitorToService))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_BindLorsaLinLBMonitorToService_State", typeof(BindLorsaLinLBMonitorToService))]
        [Browsable(true)]
        public object State
        {
            get
            {
                // Assigns the static DropDownList.listEntries on every read, before the value is
                // returned, replacing the list that was there. Reading State therefore always
                // resets the entries to Enabled and Disabled.
                DropDownList.listEntries = getStateNames();
                return (String)this.GetValue(StateProperty);
            }
            set
            {
                // Same rule as Weight. Null, or a value whose text has length zero, falls back to
                // "Enabled". For example, "Disabled" is stored unchanged and "" becomes "Enabled".
                if ((value != null) && (value.ToString().Length > 0))
                {
                    this.SetValue(StateProperty, value);
                }
                else
                {
                    this.SetValue(StateProperty, "Enabled");
                }


            }

        }
        /// <summary>
        /// Static key for State, used by both accessors.
        /// </summary>
        public static DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(object), typeof(BindLorsaLinLBMonitorToService));

        /// <summary>
        /// Overridden only to attach the read-only output attributes. Both accessors forward
        /// directly to LorsaLinActivityBase.Output.
        /// </summary>
        [LocDescription("PropDesc_BindLorsaLinLBMonitorToService_Output", typeof(BindLorsaLinLBMonitorToService))]
        [LocCategory("Read_Only_Output", typeof(BindLorsaLinLBMonitorToService))]
        [LocDisplayName("PropName_Output", typeof(BindLorsaLinLBMonitorToService))]
        [BindTypes(new Type[] { typeof(string) })]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CustomActivities.Editors.ShowInWFSEditors]
        [CustomActivities.Editors.Output]
        [ReadOnly(true)]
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

        /// <summary>
        /// Builds a new two-element array on each call, in the order Enabled then Disabled. The
        /// State getter hands it to DropDownList.listEntries in that order.
        /// </summary>
        private string[] getStateNames()
        {
            return new string[] { "Enabled", "Disabled" };
        }
    }
    /// <summary>
    /// Design-time validator for BindLorsaLinLBMonitorToService. The two object inputs are checked
    /// first and the device connection after them. Every entry uses number 101.
    /// </summary>
    public class BindLorsaLinLBMonitorToServiceValidator : ActivityValidator
    {
        /// <summary>
        /// Returns an empty collection when obj is not a BindLorsaLinLBMonitorToService, because
        /// "as" yields null. It also returns empty when the activity has no Parent.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            BindLorsaLinLBMonitorToService bindLorsaLinLBMonitorToService = obj as BindLorsaLinLBMonitorToService;

            if (bindLorsaLinLBMonitorToService != null)
            {
                if (bindLorsaLinLBMonitorToService.Parent != null)
                {
                    // ValidateObjectBindings takes the collection by ref and adds to it. Both name
                    // inputs are checked before the connection, so their entries come first.
                    LocalUtilities.ValidateObjectBindings( bindLorsaLinLBMonitorToService,
                                                           BindLorsaLinLBMonitorToService.LBMonitorNameProperty,
                                                           bindLorsaLinLBMonitorToService.LBMonitorName,
                                                           ref validationErrors );
                    LocalUtilities.ValidateObjectBindings( bindLorsaLinLBMonitorToService,
                                                           BindLorsaLinLBMonitorToService.ServiceNameProperty,
                                                           bindLorsaLinLBMonitorToService.ServiceName,
                                                           ref validationErrors );

                    // Looks for a "ConnectToDevice" activity typed LorsaLinActivityBase. If none
                    // validates, it adds a non-warning error naming the connection property and
                    // skips the ambiguity check in the else branch.
                    if( !GlobalUtilities.DependentActivityValidates( bindLorsaLinLBMonitorToService,
                                                                     "ConnectToDevice",
                                                                     typeof(LorsaLinActivityBase) ) )
                    {
                        validationErrors.Add( new ValidationError(string.Format(Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }
                    else
                    {
                        // Adds a warning (third argument true) only when two things hold: the
                        // connection property's own binding does not validate, and the
                        // single-candidate check fails. A valid explicit binding suppresses this
                        // warning.
                        if( !GlobalUtilities.BindingValidates( bindLorsaLinLBMonitorToService,
                                                               LorsaLinActivityBase.LorsaLinConnectionProperty ) &&
                            !GlobalUtilities.OnlyOneDependentActivityValidates( bindLorsaLinLBMonitorToService,
                                                                                "ConnectToDevice",
                                                                                typeof(LorsaLinActivityBase) ) )
                        {
                            validationErrors.Add( new ValidationError(string.Format( Resources.ERR_MultipleConnectToDeviceActivity,
                                                                                     GlobalUtilities.GetPropertyDisplayName( bindLorsaLinLBMonitorToService,
                                                                                                                             LorsaLinActivityBase.LorsaLinConnectionProperty.Name ) ),
                                                                      101,
                                                                      true,
                                                                      LorsaLinActivityBase.LorsaLinConnectionProperty.Name ) );
                        }
                    }

                    // Runs whatever the earlier branch decided, so one activity can report both a
                    // missing ConnectToDevice error and an invalid-binding error.
                    if( !GlobalUtilities.OptionalBindingValidates( bindLorsaLinLBMonitorToService,
                                                                   LorsaLinActivityBase.LorsaLinConnectionProperty ) )
                    {
                        validationErrors.Add( new ValidationError(string.Format(Resources.ERR_InvalidConnectionBinding,
                                                                                GlobalUtilities.GetPropertyDisplayName(bindLorsaLinLBMonitorToService, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false,
                                                                                LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }
                    // Runs last with the same collection by reference, so any entries it adds
                    // follow the connection findings.
                    LocalUtilities.ValidateStopOnError( bindLorsaLinLBMonitorToService, ref validationErrors );
                }
            }

            // Every check adds to the collection rather than returning early, so one pass reports
            // all findings.
            return validationErrors;
        }
    }
}
