/*
 * Design-time validator for GetADObjectAttribute. The object must be given by an InputObject
 * binding, an ObjectPath, or both ObjectDomain and ObjectName, and AttributeName is always
 * required. Errors are added to each property involved so the designer marks every field that
 * could fix the problem. An invalid InputObject binding is reported as well, and the shared
 * stop-on-error check runs last.
 */
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public class GetADObjectAttributeValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetADObjectAttribute activity = obj as GetADObjectAttribute;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                // None of the four ways to name the object is given. One error is added for each
                // property, with that property's name first in the message.
                if (!GlobalUtilities.StringValidates(activity, activity.ObjectDomain, GetADObjectAttribute.ObjectDomainProperty)
                        && !GlobalUtilities.StringValidates(activity, activity.ObjectName, GetADObjectAttribute.ObjectNameProperty)
                        && !GlobalUtilities.StringValidates(activity, activity.ObjectPath, GetADObjectAttribute.ObjectPathProperty)
                        && !activity.IsBindingSet(GetADObjectAttribute.InputObjectProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_RequiredProperties_1
                        , Resources.PropName_InputObject
                        , Resources.PropName_ObjectPath
                        , Resources.PropName_ObjectDomain
                        , Resources.PropName_ObjectName),
                        101, false, EnglishOnly.Activity_Prop_InputObject));
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_RequiredProperties_1
                        , Resources.PropName_ObjectPath
                        , Resources.PropName_InputObject
                        , Resources.PropName_ObjectDomain
                        , Resources.PropName_ObjectName),
                        101, false, EnglishOnly.Activity_Prop_ObjectPath));
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_RequiredProperties_3
                        , Resources.PropName_ObjectDomain
                        , Resources.PropName_ObjectName
                        , Resources.PropName_InputObject
                        , Resources.PropName_ObjectPath),
                        101, false, EnglishOnly.Activity_Prop_ObjectDomain));
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_RequiredProperties_3
                        , Resources.PropName_ObjectName
                        , Resources.PropName_ObjectDomain
                        , Resources.PropName_InputObject
                        , Resources.PropName_ObjectPath),
                        101, false, EnglishOnly.Activity_Prop_ObjectName));
                }

                // Example: if only ObjectDomain is set, the first block is skipped, but here the
                // missing ObjectName and the absence of any path or binding add two errors. If
                // ObjectPath is set, nothing is added. If all four are missing, both blocks fire
                // and six errors result.
                if (!GlobalUtilities.StringValidates(activity, activity.ObjectDomain, GetADObjectAttribute.ObjectDomainProperty)
                        || !GlobalUtilities.StringValidates(activity, activity.ObjectName, GetADObjectAttribute.ObjectNameProperty))
                {
                    if (!GlobalUtilities.StringValidates(activity, activity.ObjectPath, GetADObjectAttribute.ObjectPathProperty)
                        && !activity.IsBindingSet(GetADObjectAttribute.InputObjectProperty))
                    {
                        validationErrors.Add(new ValidationError(string.Format(Resources.ERR_RequiredProperties_2
                        , Resources.PropName_InputObject
                        , Resources.PropName_ObjectPath
                        , Resources.PropName_ObjectDomain
                        , Resources.PropName_ObjectName),
                        101, false, EnglishOnly.Activity_Prop_ObjectDomain));
                        validationErrors.Add(new ValidationError(string.Format(Resources.ERR_RequiredProperties_2
                            , Resources.PropName_InputObject
                            , Resources.PropName_ObjectPath
                            , Resources.PropName_ObjectName
                            , Resources.PropName_ObjectDomain),
                            101, false, EnglishOnly.Activity_Prop_ObjectName));
                    }
                }

                // Reports an InputObject binding that no longer resolves. The binding itself is
                // optional.
                if (!GlobalUtilities.OptionalBindingValidates(activity, GetADObjectAttribute.InputObjectProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_BindingNoLongerValid,
                        Resources.PropName_InputObject), 101, false, EnglishOnly.Activity_Prop_InputObject));
                }

                // AttributeName is mandatory whichever way the object is given.
                if (!GlobalUtilities.StringValidates(activity, activity.AttributeName, GetADObjectAttribute.AttributeNameProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_MandatoryPropertyMissing,
                        Resources.PropName_AttributeName), 101, false, EnglishOnly.Activity_Prop_AttributeName));
                }
                
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
