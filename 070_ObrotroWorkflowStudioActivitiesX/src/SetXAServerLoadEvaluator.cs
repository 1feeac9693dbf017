/*
 * Describes a workflow activity for the Set-XAServerLoadEvaluator cmdlet, together with its
 * validator. Each parameter lives in a dependency property registered on the class. Servers,
 * LoadEvaluatorName and BrowserName are shown in the property grid, while ServerName, PassThru and
 * WhatIf are hidden but still serialized. Servers feeds the cmdlet's InputObject. The switches are
 * strings whose getters load the shared DropDownList choices and whose setters keep only boolean
 * text. For an activity that has a parent, the validator requires Servers to be bound and
 * LoadEvaluatorName to be filled, and when StopOnError is off it requires a non-empty fault
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Management.Automation;

using Obrotro.XenApp.Commands;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Display name and description keys are resolved against this type, and both the toolbox and
    /// designer images use the AttachServer icon resources.
    /// </summary>
    [Obrotro.WorkflowStudio.Common.LocDisplayName("ActSetServerLoadEvaluator", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator))]
    [Obrotro.WorkflowStudio.Common.LocDescription("ActSetServerLoadEvaluator_Desc", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePathAttribute("ActivityTreePath", typeof(SetXAServerLoadEvaluator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(SetXAServerLoadEvaluatorValidator))]
    [ToolboxBitmap(typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator), "Resources.000_AttachServer_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Set-XAServerLoadEvaluator", "Obrotro.XenApp.Commands")]
    [BaseActivityDesigner(ImageResourceName="Resources.000_AttachServer_h32bit_32.png", AssemblyType=typeof(SetXAServerLoadEvaluator))]
    public class SetXAServerLoadEvaluator : XenAppActivityBase
    {
        #region Activity Properties

        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator));

        /// <summary>
        /// Hidden string passed to the cmdlet's ServerName parameter. Its setter stores any value,
        /// null included, and the validator does not examine it.
        /// </summary>
        [Browsable(false)]
        [Description("Specifies the names of the servers.")]
        [Category("Parameters")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("ServerName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [DisplayName("ServerName")]
        public System.String ServerName
        {
            get
            {
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.ServerNameProperty)));
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.ServerNameProperty, value);
            }
        }
        /// <summary>
        /// Required parameter: the validator adds a missing-property error when
        /// activity.IsNullOrEmpty reports this value and property as empty.
        /// </summary>
        public static DependencyProperty LoadEvaluatorNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("LoadEvaluatorName", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator));
        /// <summary>
        /// Shown in the grid under the parameters category. Its display texts are resource keys
        /// resolved against this class and edited with the text editor.
        /// </summary>
        [LocCategory("PropParameters", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator))]
        [LocDisplayName("PropLoadEvaluatorName", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator))]
        [LocDescription("PropLoadEvaluatorName_Desc", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator))]
        [Browsable(true)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("LoadEvaluatorName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public System.String LoadEvaluatorName
        {
            get
            {
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.LoadEvaluatorNameProperty)));
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.LoadEvaluatorNameProperty, value);
            }
        }
        public static DependencyProperty BrowserNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("BrowserName", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator));
        /// <summary>
        /// The category, name and description keys are resolved with RemoveXAApplication as the
        /// resource type rather than this class. The setter stores the value unchecked, and
        /// validation skips it.
        /// </summary>
        [LocCategory("PropParameters", typeof(RemoveXAApplication))]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(RemoveXAApplication))]
        [LocDescription("PropDescription_BrowserName", typeof(RemoveXAApplication))]
        [Browsable(true)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public System.String BrowserName
        {
            get
            {
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.BrowserNameProperty)));
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.BrowserNameProperty, value);
            }
        }
        /// <summary>
        /// PassThru is stored as text so it can hold the drop-down choice; only boolean text gets
        /// past the setter.
        /// </summary>
        public static DependencyProperty PassThruProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PassThru", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator));

        [Browsable(false)]
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        [Category("Parameters")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("PassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("PassThru")]
        public System.String PassThru
        {
            get
            {
                // Each read copies BoolValues into a new array and places it in the static
                // DropDownList.listEntries. Every property using that editor shares this field, so
                // the list shown is the one set by the last such getter. The stored string, or
                // null, is returned unchanged.
                string[] listEntries = new string[Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.GetLength(0)];
                Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.PassThruProperty)));
            }
            set
            {
                // get metadata needed to validate input
                string error_property_name, tmpErrorPropName;
                DependencyProperty error_dependency_property;

                // Null is ignored and keeps the current value.
                if (value != null)
                {
                    error_dependency_property = PassThruProperty;
                    // The helper gets both the incoming value and the stored one, returns the text
                    // to test, and supplies the property name for the message. The second out name
                    // is not used.
                    string eval = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(error_dependency_property), this, error_dependency_property, out error_property_name, out tmpErrorPropName);
                    // The helper's returned text, not the raw value, is what gets stored when it
                    // passes the boolean test. A failing value is quoted in a message box and the
                    // previous value stays.
                    if (GlobalUtilities.IsValidBooleanValue(eval))
                        base.SetValue(error_dependency_property, eval);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + error_property_name + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
             }
        }
        /// <summary>
        /// WhatIf repeats the PassThru pattern under its own registered key.
        /// </summary>
        public static DependencyProperty WhatIfProperty = System.Workflow.ComponentModel.DependencyProperty.Register("WhatIf", typeof(System.String), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator));

        [Browsable(false)]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Category("Parameters")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("WhatIf")]
        public System.String WhatIf
        {
            get
            {
                // Refreshes the shared drop-down list with the boolean choices on every read, just
                // as PassThru's getter does.
                string[] listEntries = new string[Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.GetLength(0)];
                Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.WhatIfProperty)));
            }
            set
            {
                // get metadata needed to validate input
                string error_property_name, tmpErrorPropName;
                DependencyProperty error_dependency_property;

                if (value != null)
                {
                    error_dependency_property = WhatIfProperty;
                    // The same boolean gate as PassThru: store the helper's text if it is valid,
                    // otherwise show the raw value in a message box.
                    string eval = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(error_dependency_property), this, error_dependency_property, out error_property_name, out tmpErrorPropName);
                    if (GlobalUtilities.IsValidBooleanValue(eval))
                        base.SetValue(error_dependency_property, eval);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + error_property_name + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
             }
        }
        /// <summary>
        /// Registered as object and mapped to the cmdlet's InputObject as a PowerShell object
        /// array, with XAServer[] listed as the type it can bind to. Its display texts are resolved
        /// with ResetXAServerLoadEvaluator as the resource type.
        /// </summary>
        public static DependencyProperty ServersProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Servers", typeof(System.Object), typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator));
        [LocDisplayName("PropDisplayName_Servers", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator))]
        [LocDescription("PropRemoveServers_Servers_Desc", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator))]
        [LocCategory("PropParameters", typeof(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ResetXAServerLoadEvaluator))]        
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.XAServer[]) })]
        public System.Object Servers
        {
            get
            {
                return ((System.Object)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.ServersProperty)));
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.ServersProperty, value);
            }
        }
        /// <summary>
        /// Overridden only to hide Output from the grid, delegating to the base class.
        /// </summary>
        [Browsable(false)]
        public override System.Object Output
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
        #endregion
        #region Constructor

        /// <summary>
        /// Sets the default activity name through InitializeComponent.
        /// </summary>
        public SetXAServerLoadEvaluator()
        {
            this.InitializeComponent();
        }

        #endregion

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "setServerLoadEvaluator";
        }
    }

    /// <summary>
    /// Validator attached to SetXAServerLoadEvaluator through the class attribute. All of its
    /// errors use number 101 and are not warnings.
    /// </summary>
    public class SetXAServerLoadEvaluatorValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Obtain a reference to the activity and instantiate an error collection
            SetXAServerLoadEvaluator activity = obj as SetXAServerLoadEvaluator;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            
            // An object of another type, or an activity without a parent, produces an empty
            // collection.
            if ((activity != null) && (activity.Parent!=null))
            {
				// Perform validation

				// Determine whether the Servers property is bound
				bool boundServers;
				// IsBindingSet is true only when the stored value is a binding. A Servers value
				// assigned directly is therefore still reported as missing.
				boundServers = activity.IsBindingSet(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.SetXAServerLoadEvaluator.ServersProperty);

				if(!boundServers)
				{
					// create a ValidationError object
					ValidationError validateError = new ValidationError(String.Format(Resources.VALERR_PropertyMissing, XenAppActivityLibrary.Properties.Resources.PropDisplayName_Servers),
						101, false, SetXAServerLoadEvaluator.ServersProperty.Name);
						
					// add it to the validation error collection
					errors.Add(validateError);
				}

				// Determine whether the LoadEvaluatorName property is empty
				if(activity.IsNullOrEmpty(activity.LoadEvaluatorName, SetXAServerLoadEvaluator.LoadEvaluatorNameProperty))
				{
					// create a ValidationError object
					ValidationError validateError = new ValidationError(String.Format(Resources.VALERR_PropertyMissing, XenAppActivityLibrary.Properties.Resources.PropLoadEvaluatorName),
						101, false, SetXAServerLoadEvaluator.LoadEvaluatorNameProperty.Name);
						
					// add it to the validation error collection
					errors.Add(validateError);
				}


				// With StopOnError off, the activity must keep a fault-handler child that holds at
				// least one activity; otherwise the error is tied to the StopOnError property.
				if (!activity.StopOnError)
				{
					bool found = false;
					if (activity.Activities != null)
					{
						// The scan stops at the first child whose exact type is
						// FaultHandlersActivity. Example: for children [Sequence, FaultHandlers
						// with 2 activities], index 1 matches and no error is added.
						for (int i = 0; (i < activity.Activities.Count) && (!found); ++i)
						{
							if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
							{
								found = true;
								// A found handler with a null or empty activity list yields one
								// error.
								CompositeActivity faults = activity.Activities[i] as CompositeActivity;
								if ((faults.Activities == null) || (faults.Activities.Count == 0))
									errors.Add(new ValidationError(XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
							}
						}
						// No matching child yields the same error once. A null Activities list
						// skips the check entirely.
						if(!found)
							errors.Add(new ValidationError(XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
					}
				}
			}

			// Return any validation errors that were generated
			return errors;
		}
    }
}
