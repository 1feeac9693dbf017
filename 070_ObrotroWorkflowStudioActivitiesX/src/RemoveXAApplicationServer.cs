/*
 * Defines a workflow designer activity for the Remove-XAApplicationServer command and, in the same
 * file, a validator that checks RemoveXAApplication activities. The activity stores each command
 * parameter in a dependency property. PassThru and WhatIf are switch parameters held as text.
 * Their setters store a value only after EditorHelper turns it into a string that passes the
 * boolean check; otherwise they show an error dialog and keep the old value. The validator
 * requires the Applications binding and, when StopOnError is false, a fault handlers child that
 * still holds activities.
 */
namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.XenApp.Commands;
    using Obrotro.WorkflowStudio.ActivityLibrary;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    #region Class RemoveXAApplication

    /// <summary>
    /// The validator attribute names RemoveXAApplicationServerValidator as the type the validation
    /// pass runs for this activity. The two image resources supply the designer icon and the
    /// toolbox bitmap.
    /// </summary>
    [ActivityValidator(typeof(RemoveXAApplicationServerValidator))]
    [ActivityTreePath("ActivityTreePath", typeof(RemoveXAApplicationServer))]
    [BaseActivityDesigner(ImageResourceName="Resources.000_DeleteServer_h32bit_32.png", AssemblyType=typeof(RemoveXAApplicationServer))]
    [LocDescription("ActRemoveApplicationServer_Desc", typeof(RemoveXAApplicationServer))]
    [LocDisplayName("ActRemoveApplicationServer", typeof(RemoveXAApplicationServer))]
    [CTXPSCmdletInfo("Remove-XAApplicationServer", "Obrotro.XenApp.Commands")]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(RemoveXAApplicationServer), "Resources.000_DeleteServer_h32bit_16.png")]
    public class RemoveXAApplicationServer : XenAppActivityBase
    {
        #region Dependency Properties

        /// <summary>
        /// All five parameters are registered with RemoveXAApplicationServer as owner. PassThru and
        /// WhatIf are typed as String, not Boolean, so they hold the boolean text produced by the
        /// editors.
        /// </summary>
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(String), typeof(RemoveXAApplicationServer));
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(String), typeof(RemoveXAApplicationServer));
        public static DependencyProperty PassThruProperty = DependencyProperty.Register("PassThru", typeof(String), typeof(RemoveXAApplicationServer));
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(String), typeof(RemoveXAApplicationServer));
        /// <summary>
        /// Applications is typed as object so it can hold a bound array of XAApplication.
        /// </summary>
        public static DependencyProperty ApplicationsProperty = DependencyProperty.Register("Applications", typeof(object), typeof(RemoveXAApplicationServer));
        #endregion
			
        public RemoveXAApplicationServer()
        {
            // Gives each new instance the default Name removeApplicationServer.
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "removeApplicationServer";
        }

        /// <summary>
        /// Redeclared only to hide the inherited output from the property grid; reads and writes go
        /// straight to the base class.
        /// </summary>
        [Browsable(false)]
        public override object Output {
            get {
                return base.Output;
            }
            set {
                base.Output = value;
            }
        }

		/// <summary>
		/// Hidden from the grid yet still serialized. It is passed to the command's BrowserName
		/// parameter with the StringList kind, while the CLR property holds a single string.
		/// </summary>
		[Browsable(false)]
        [LocDescription("PropDescription_BrowserName", typeof(RemoveXAApplicationServer))]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(RemoveXAApplicationServer))]
        [LocCategory("PropParameters", typeof(RemoveXAApplicationServer))]
        [CTXPSParameterInfo("BrowserName", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]

        public string BrowserName
        {
            get
            {
                return ((string)(base.GetValue(RemoveXAApplicationServer.BrowserNameProperty)));
            }
            set
            {

                base.SetValue(RemoveXAApplicationServer.BrowserNameProperty, value);
            }
        }

        /// <summary>
        /// The property is called ServerName, but its CTXPSParameterInfo entry names the parameter
        /// ServerNames, and that parameter name is what ties it to the command.
        /// </summary>
        [LocDescription("PropDescription_ServerName", typeof(RemoveXAApplicationServer))]
        [LocDisplayName("PropDisplayName_ServerName", typeof(RemoveXAApplicationServer))]
        [LocCategory("PropParameters", typeof(RemoveXAApplicationServer))]
        [CTXPSParameterInfo("ServerNames", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ServerName {
            get {
                return ((string)(base.GetValue(RemoveXAApplicationServer.ServerNameProperty)));
            }
            set {
				
                base.SetValue(RemoveXAApplicationServer.ServerNameProperty, value);
            }
        }

        /// <summary>
        /// Hidden from the grid but still serialized; its drop-down editor shows the boolean
        /// choices loaded by the getter.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        [Category("Parameters")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfo("PassThru", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("PassThru")]
        public string PassThru
        {
            get
            {
                // Each read refills the shared DropDownList.listEntries with a copy of the boolean
                // choices before the value is returned, so the drop-down editor offers them.
                DropDownList.listEntries = (string[])GlobalUtilities.BoolValues.Clone();
                return ((string)(base.GetValue(RemoveXAApplicationServer.PassThruProperty)));
            }
            set
            {

               
                    // A null value is ignored and the stored value stays.
                    if ((value != null))
                    {
                        DependencyProperty property = RemoveXAApplicationServer.PassThruProperty;
                        string result, propertyName;
                        // EditorHelper receives the new and current values and returns the text to
                        // store. It also reports the property name that the error dialog uses.
                        string propertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value,
                                                                                                 base.GetValue(property),
                                                                                                 this, property,
                                                                                                 out propertyName,
                                                                                                 out result);
                        // Only text that passes IsValidBooleanValue is stored. For anything else,
                        // a modal error dialog names the property and quotes the raw value, and
                        // the previous value is kept, so an invalid entry leaves the activity
                        // unchanged.
                        if (GlobalUtilities.IsValidBooleanValue(propertyValue))
                        {
                            base.SetValue(property, propertyValue);
                        }
                        else
                        {
                            MessageBox.Show(
                                string.Format("The \"" + propertyName +
                                              "\" property value of '{0}' is not a boolean value. Please provide a boolean value.",
                                              value), "Invalid Property Value", MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    
                }
            }
        }

        [Category("Parameters")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfo("WhatIf", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("WhatIf")]
        public string WhatIf
        {
            get
            {
                // Uses the same boolean choice list as PassThru, reloaded on every read.
                DropDownList.listEntries = (string[])GlobalUtilities.BoolValues.Clone();
                return ((string)(base.GetValue(RemoveXAApplicationServer.WhatIfProperty)));
            }
            set
            {

                
                    // Follows the same rule as PassThru. Null is ignored, and the converted text
                    // is stored only if it is a valid boolean; otherwise the dialog appears and
                    // the old value stays.
                    if ((value != null))
                    {
                        DependencyProperty property = RemoveXAApplicationServer.WhatIfProperty;
                string result, propertyName;
                        string propertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value,
                                                                                                 base.GetValue(property),
                                                                                                 this, property,
                                                                                                 out propertyName,
                                                                                                 out result);
                        if (GlobalUtilities.IsValidBooleanValue(propertyValue))
                        {
                        base.SetValue(property, propertyValue);
                    }
                        else
                        {
                            MessageBox.Show(
                                string.Format("The \"" + propertyName +
                                              "\" property value of '{0}' is not a boolean value. Please provide a boolean value.",
                                              value), "Invalid Property Value", MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        }

                    
                }
            }
        }

        /// <summary>
        /// Its localized description, display name and category come from resources looked up
        /// against the RemoveXAApplication type. The value goes to the InputObject parameter as a
        /// PowerShell object array and binds to an array of XAApplication.
        /// </summary>
        [LocDescription("PropDescription_Applications", typeof(RemoveXAApplication))]
        [LocDisplayName("PropDisplayName_Applications", typeof(RemoveXAApplication))]
        [LocCategory("PropParameters", typeof(RemoveXAApplication))]
        [CTXPSParameterInfo("InputObject", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] {
            typeof(XAApplication[])})]
        [Browsable(true)]
        public object Applications {
            get {
                return ((object)(base.GetValue(RemoveXAApplicationServer.ApplicationsProperty)));
            }
            set {
                base.SetValue(RemoveXAApplicationServer.ApplicationsProperty, value);
            }
        }
    }
    #endregion

    /// <summary>
    /// Validator to check if Remove-XAApplication is set correctly.
    /// </summary>
    public partial class RemoveXAApplicationValidator : ActivityValidator {
        /// <summary>
        /// Overrides the validate function of this activity.
        /// </summary>
        /// <param name="manager">The current validation manager.</param>
        /// <param name="obj">The root activity.</param>
        /// <returns>A validation error collection that contains the errors for this activity and all child activities in the tree.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            // Checks only RemoveXAApplication instances. Any other type, or an activity with no
            // parent, gets an empty collection.
            RemoveXAApplication myActivity = obj as RemoveXAApplication;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (myActivity != null && myActivity.Parent != null) {
                // Applications must be bound, not just assigned. IsBindingSet is true only for an
                // activity binding, so a plain value does not satisfy the check. The error is tied
                // to the Applications property name.
                if (!myActivity.IsBindingSet(RemoveXAApplication.ApplicationsProperty)) {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertyMissing, Properties.Resources.PropDisplayName_Applications), 101, false, RemoveXAApplication.ApplicationsProperty.Name));
                }

                // When StopOnError is false, the first child whose exact runtime type is
                // FaultHandlersActivity must hold at least one activity. A missing handler or an
                // empty one adds one StopOnError error. If Activities is null, the check adds
                // nothing.
                if (!myActivity.StopOnError) {
                    bool handlerFound = false;
                    if (myActivity.Activities != null) {
                        for (int i = 0; i < myActivity.Activities.Count && !handlerFound; i++) {
                            if (myActivity.Activities[i].GetType() == typeof (FaultHandlersActivity)) {
                                handlerFound = true;
                                CompositeActivity faultHandlerActivity = (CompositeActivity) myActivity.Activities[i];
                                if (faultHandlerActivity.Activities == null ||
                                    faultHandlerActivity.Activities.Count == 0) {
                                    validationErrors.Add(
                                        new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted,
                                                            101, false, "StopOnError"));
                                }
                            }
                        }

                        if (!handlerFound) {
                            validationErrors.Add(new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted,
                                                                     101,
                                                                     false,
                                                                     "StopOnError"));
                        }
                    }
                }
            }

            // Only this method's errors are returned, since base.Validate is not called.
            return validationErrors;
        }            
    }
}
