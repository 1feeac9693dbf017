/*
 * Adds the SuccessOnly switch to ImportXALegacyApplication and supplies the validator attached to
 * that activity. SuccessOnly uses the string-switch pattern: the getter refills the shared
 * DropDownList with the boolean choices, and the setter keeps only text that passes the boolean
 * check. The validator reports nothing for an activity without a parent. Otherwise it flags a
 * non-boolean SkipLogOnCheck, an empty FilePath, and, when StopOnError is off, a missing or empty
 * fault handler. Every error it adds uses number 101 and is marked as an error rather than a
 * warning.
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
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Management.Automation;

using Obrotro.XenApp.Commands;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    public partial class ImportXALegacyApplication : XenAppActivityBase
    {
        #region Activity Properties

        public static DependencyProperty SuccessOnlyProperty = DependencyProperty.Register("SuccessOnly", typeof(System.String), typeof(ImportXALegacyApplication));

        [Browsable(false)]
        [Description("Indicates that the cmdlet will create applications only when all specified engines exist on the server.")]
        [Category("Parameters")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("SuccessOnly", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("SuccessOnly")]
        public System.String SuccessOnly
        {
            get
            {
                // A fresh copy of BoolValues replaces the static list shared by all DropDownList
                // properties, so the editor shows the boolean choices on each read.
                string[] listEntries = new string[Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.GetLength(0)];
                Obrotro.WorkflowStudio.Common.GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return ((System.String)(base.GetValue(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.ImportXALegacyApplication.SuccessOnlyProperty)));
            }
            set
            {
                // get metadata needed to validate input
                string error_property_name, tmpErrorPropName;
                DependencyProperty error_dependency_property;

                if (value != null)
                {
                    error_dependency_property = SuccessOnlyProperty;
                    // Null leaves the stored value as it was. Otherwise the helper's text is saved
                    // only if it is boolean, and a rejected value is quoted in a message box.
                    string eval = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(error_dependency_property), this, error_dependency_property, out error_property_name, out tmpErrorPropName);
                    if (GlobalUtilities.IsValidBooleanValue(eval))
                        base.SetValue(error_dependency_property, eval);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + error_property_name + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
             }
        }
        #endregion
    }

    /// <summary>
    /// Validator for ImportXALegacyApplication. The helper method collects optional boolean errors
    /// into the caller's collection, which Validate then returns.
    /// </summary>
    public class ImportXALegacyApplicationValidator : ActivityValidator
    {
		// Validate optional boolean properties
		protected void ValidateOptionalBoolean(Activity activity, DependencyProperty dep_prop, object property, String prop_display_name, ref ValidationErrorCollection errs)
		{
			ValidationErrorCollection error_collection = new ValidationErrorCollection();
			// The literal is checked only when the binding helper returns false. Entries the
			// helper puts in error_collection are not copied into errs.
			if (!LocalUtilities.ValidateObjectBindings(activity, dep_prop, property, ref error_collection)) // property is not bound
			{
				// is it a non-blank and not a valid boolean value?
				if ((property != null) && !GlobalUtilities.IsValidBooleanValue(property.ToString().Trim().ToString()))
				{
					// Null counts as unset and passes. Any other value is converted to a string
					// and trimmed before the test, so surrounding spaces are removed first. The
					// error quotes the display name and points at dep_prop's registered name.
					errs.Add(new ValidationError(String.Format(Resources.VALERR_BooleanExpression, prop_display_name), 101, false, dep_prop.Name));
				}
			}
		}
 
        /// <summary>
        /// Returns an empty collection when obj is not an ImportXALegacyApplication or the activity
        /// has no parent.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Obtain a reference to the activity and instantiate an error collection
            ImportXALegacyApplication activity = obj as ImportXALegacyApplication;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            
            if ((activity != null) && (activity.Parent!=null))
            {
				ValidateOptionalBoolean(activity, ImportXALegacyApplication.SkipLogOnCheckProperty, activity.SkipLogOnCheck,  XenAppActivityLibrary.Properties.Resources.DisplayName_SkipLogOnCheck, ref errors);
				

				// Perform validation

				// Determine whether the FilePath property is empty
				if(activity.IsNullOrEmpty(activity.FilePath, ImportXALegacyApplication.FilePathProperty))
				{
					// create a ValidationError object
					ValidationError validateError = new ValidationError(String.Format(Resources.VALERR_PropertyMissing, XenAppActivityLibrary.Properties.Resources.PropDisplayName_FilePath),
						101, false, ImportXALegacyApplication.FilePathProperty.Name);
						
					// add it to the validation error collection
					errors.Add(validateError);
				}


				// With StopOnError off, a fault-handler child holding at least one activity is
				// required. The loop stops at the first child whose exact type is
				// FaultHandlersActivity, so a subclass would not match. Example: for children
				// [Sequence, FaultHandlers with 0 activities], the handler is found at index 1 and
				// one error is added. If no child matches, the same error is added once. A null
				// Activities skips the check.
				if (!activity.StopOnError)
				{
					bool found = false;
					if (activity.Activities != null)
					{
						for (int i = 0; (i < activity.Activities.Count) && (!found); ++i)
						{
							if (activity.Activities[i].GetType() == typeof(FaultHandlersActivity))
							{
								found = true;
								CompositeActivity faults = activity.Activities[i] as CompositeActivity;
								if ((faults.Activities == null) || (faults.Activities.Count == 0))
									errors.Add(new ValidationError(XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
							}
						}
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
