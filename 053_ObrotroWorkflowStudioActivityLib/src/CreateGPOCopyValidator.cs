/*
 * Design-time validator for the GPO copy activity; it collects errors in a collection instead of
 * throwing. It runs only for an activity that has a parent, and first checks that GPMC is
 * installed. It then checks the template inputs in three mutually exclusive cases close to
 * Execute's run-time checks, attaching the same message to every property involved so each field
 * is flagged. Finally it checks a literal template GUID's format, the bindings of the destination
 * domain and name, and the stop-on-error setting.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    public class CreateGPOCopyValidator : ActivityValidator
    {

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CreateGPOCopy activity = obj as CreateGPOCopy;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            // With a null or parentless activity no check runs, and the empty collection is
            // returned.
            if ((activity != null) && (activity.Parent != null))
            {
                // Records an error in the collection when GPMC is not installed; the remaining
                // checks still run.
                GPOHelper.ValidateGPMCInstalled(ref errors);

                // First case: no input binding and none of GUID, name or domain validates. It
                // produces four errors with the same message and code 101, one per property.
                if (!activity.IsBindingSet(CreateGPOCopy.InputGPOTemplateProperty) && !GlobalUtilities.StringValidates(activity, activity.GPOTemplateGuid, CreateGPOCopy.GPOTemplateGuidProperty) && !GlobalUtilities.StringValidates(activity, activity.GPOTemplateName, CreateGPOCopy.GPOTemplateNameProperty) && !GlobalUtilities.StringValidates(activity, activity.GPOTemplateDomain, CreateGPOCopy.GPOTemplateDomainProperty))
                {
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_1, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_InputGPOTemplate));
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_1, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_GPOTemplateGuid));
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_1, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_GPOTemplateName));
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_1, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_GPOTemplateDomain));
                } else if (!activity.IsBindingSet(CreateGPOCopy.InputGPOTemplateProperty) && !GlobalUtilities.StringValidates(activity, activity.GPOTemplateDomain, CreateGPOCopy.GPOTemplateDomainProperty))
                {
                    // Reached only when no input is bound and at least one of GUID or name
                    // validates but the domain does not. The input and domain fields are flagged.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_2, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_InputGPOTemplate));
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_2, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_GPOTemplateDomain));
                }
                else if (!activity.IsBindingSet(CreateGPOCopy.InputGPOTemplateProperty) && !GlobalUtilities.StringValidates(activity, activity.GPOTemplateGuid, CreateGPOCopy.GPOTemplateGuidProperty) && !GlobalUtilities.StringValidates(activity, activity.GPOTemplateName, CreateGPOCopy.GPOTemplateNameProperty))
                {
                    // Third case: the domain validates but neither GUID nor name does. Only those
                    // two fields are flagged, and the message leaves out the input property.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_3, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_GPOTemplateGuid));
                    errors.Add(new ValidationError(String.Format(Properties.Resources.VALERR_ParameterDependencies_3, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID), 101, false, EnglishOnly.Activity_Prop_GPOTemplateName));
                }

                // The GUID format check runs regardless of the cases above, and only on a literal
                // value; a value containing a binding string is resolved at run time and skipped
                // here.
                string strValue = activity.GPOTemplateGuid;
                if (strValue != null && strValue.Length > 0)
                {
                    if (!GlobalUtilities.StringContainsBindingString(strValue))
                    {
                        LocalUtilities.ValidateStringAsGuid(activity, CreateGPOCopy.GPOTemplateGuidProperty, strValue, ref errors);
                    }
                }
                // The destination domain and name are only checked for their bindings here;
                // Execute enforces that they are present at run time.
                LocalUtilities.ValidateObjectBindings(activity, CreateGPOCopy.GPODomainProperty, activity.GPODomain, ref errors);
                LocalUtilities.ValidateObjectBindings(activity, CreateGPOCopy.GPONameProperty, activity.GPOName, ref errors);
                LocalUtilities.ValidateStopOnError(activity, ref errors);

            }
            return errors;
        }
    }
}
