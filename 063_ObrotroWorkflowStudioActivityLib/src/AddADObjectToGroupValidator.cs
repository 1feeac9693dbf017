/*
 * Design-time validation for the AddADObjectToGroup activity, run only when the object is that
 * activity and has a Parent; otherwise it returns an empty collection. The group side and the
 * member-object side follow the same rule. The target must come from a bound Input property, from
 * a Path, or from a Domain plus Name pair. Each failed rule adds one error per property involved,
 * so the designer flags every one of them. It then checks that some bindings still resolve, and
 * finally passes the collection to LocalUtilities.ValidateStopOnError. Every error added here uses
 * number 101 with the warning flag false.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public class AddADObjectToGroupValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            AddADObjectToGroup objActivity = obj as AddADObjectToGroup;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            // Without a Parent, for example while the activity stands alone as a root, nothing is
            // checked.
            if(null != objActivity && null != objActivity.Parent)
            {
                // InputGroup needs to be set if GroupDomain, GroupName and GroupPath are not set
                if (!GlobalUtilities.StringValidates(objActivity, objActivity.GroupDomain, AddADObjectToGroup.GroupDomainProperty) &&
                    !GlobalUtilities.StringValidates(objActivity, objActivity.GroupName, AddADObjectToGroup.GroupNameProperty) &&
                    !GlobalUtilities.StringValidates(objActivity, objActivity.GroupPath, AddADObjectToGroup.GroupPathProperty) &&
                    !objActivity.IsBindingSet(AddADObjectToGroup.InputGroupProperty))
                {
                    // These are four copies of one message, each attached to a different property
                    // so that all four are marked. The first format argument names the property
                    // the error belongs to, and the others name the alternatives.
                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_1, Resources.PropName_InputGroup, Resources.PropName_GroupPath, Resources.PropName_GroupDomain, Resources.PropName_GroupName),
                        101, false, EnglishOnly.Activity_Prop_InputGroup));

                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_1, Resources.PropName_GroupPath, Resources.PropName_InputGroup, Resources.PropName_GroupDomain, Resources.PropName_GroupName),
                        101, false, EnglishOnly.Activity_Prop_GroupPath));

                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_1, Resources.PropName_GroupDomain, Resources.PropName_GroupPath, Resources.PropName_InputGroup, Resources.PropName_GroupName),
                        101, false, EnglishOnly.Activity_Prop_GroupDomain));

                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_1, Resources.PropName_GroupName, Resources.PropName_GroupDomain, Resources.PropName_InputGroup, Resources.PropName_GroupPath),
                        101, false, EnglishOnly.Activity_Prop_GroupName));
                }

                // GroupDomain and GroupName need to be set if neither InputGroup nor GroupPath is set
                if (!GlobalUtilities.StringValidates(objActivity, objActivity.GroupDomain, AddADObjectToGroup.GroupDomainProperty) ||
                    !GlobalUtilities.StringValidates(objActivity, objActivity.GroupName, AddADObjectToGroup.GroupNameProperty))
                {
                    // Reached when either Domain or Name is missing. Example: GroupDomain is set,
                    // GroupName and GroupPath are empty, and InputGroup is unbound. The first
                    // block is skipped, but this one adds two errors. When all four are missing,
                    // both blocks fire, giving six errors for the group side.
                    if (!GlobalUtilities.StringValidates(objActivity, objActivity.GroupPath, AddADObjectToGroup.GroupPathProperty) &&
                        !objActivity.IsBindingSet(AddADObjectToGroup.InputGroupProperty))
                    {
                        // In the _2 message the first argument is InputGroup for both errors; only
                        // the order of the last two arguments differs between them.
                        errors.Add(new ValidationError(
                            string.Format(Resources.VALERR_AddADObjectToGroup_2, Resources.PropName_InputGroup, Resources.PropName_GroupPath, Resources.PropName_GroupDomain, Resources.PropName_GroupName),
                            101, false, EnglishOnly.Activity_Prop_GroupDomain));

                        errors.Add(new ValidationError(
                            string.Format(Resources.VALERR_AddADObjectToGroup_2, Resources.PropName_InputGroup, Resources.PropName_GroupPath, Resources.PropName_GroupName, Resources.PropName_GroupDomain),
                            101, false, EnglishOnly.Activity_Prop_GroupName));
                    }
                }

                // InputObject needs to be set if ObjectDomain, ObjectName and ObjectPath are not set
                if (!GlobalUtilities.StringValidates(objActivity, objActivity.ObjectDomain, AddADObjectToGroup.ObjectDomainProperty) &&
                    !GlobalUtilities.StringValidates(objActivity, objActivity.ObjectName, AddADObjectToGroup.ObjectNameProperty) &&
                    !GlobalUtilities.StringValidates(objActivity, objActivity.ObjectPath, AddADObjectToGroup.ObjectPathProperty) &&
                    !objActivity.IsBindingSet(AddADObjectToGroup.InputObjectProperty))
                {
                    // Same four-way message as the group side, for the object being added. Again,
                    // the first argument names the property the error is attached to.
                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_3, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName),
                        101, false, EnglishOnly.Activity_Prop_InputObject));

                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_3, Resources.PropName_ObjectPath, Resources.PropName_InputObject, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName),
                        101, false, EnglishOnly.Activity_Prop_ObjectPath));

                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_3, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName, Resources.PropName_InputObject, Resources.PropName_ObjectPath),
                        101, false, EnglishOnly.Activity_Prop_ObjectDomain));

                    errors.Add(new ValidationError(
                        string.Format(Resources.VALERR_AddADObjectToGroup_3, Resources.PropName_ObjectName, Resources.PropName_ObjectDomain, Resources.PropName_InputObject, Resources.PropName_ObjectPath),
                        101, false, EnglishOnly.Activity_Prop_ObjectName));
                }

                // ObjectDomain and ObjectName need to be set if neither InputObject nor ObjectPath is set
                if (!GlobalUtilities.StringValidates(objActivity, objActivity.ObjectDomain, AddADObjectToGroup.ObjectDomainProperty) ||
                    !GlobalUtilities.StringValidates(objActivity, objActivity.ObjectName, AddADObjectToGroup.ObjectNameProperty))
                {
                    // Mirrors the group-side check: two errors, on ObjectDomain and ObjectName,
                    // when neither ObjectPath nor an InputObject binding supplies the object.
                    if (!GlobalUtilities.StringValidates(objActivity, objActivity.ObjectPath, AddADObjectToGroup.ObjectPathProperty) &&
                        !objActivity.IsBindingSet(AddADObjectToGroup.InputObjectProperty))
                    {
                        errors.Add(new ValidationError(
                            string.Format(Resources.VALERR_AddADObjectToGroup_4, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName),
                            101, false, EnglishOnly.Activity_Prop_ObjectDomain));

                        errors.Add(new ValidationError(
                            string.Format(Resources.VALERR_AddADObjectToGroup_4, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectName, Resources.PropName_ObjectDomain),
                            101, false, EnglishOnly.Activity_Prop_ObjectName));
                    }
                }

                // Beyond the presence rules, these checks ask OptionalBindingValidates about
                // InputGroup, GroupDomain and InputObject. Each one that fails adds a
                // VALERR_BindingNoLongerValid error.
                if (!GlobalUtilities.OptionalBindingValidates(objActivity, AddADObjectToGroup.InputGroupProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_BindingNoLongerValid, Resources.PropName_InputGroup), 101, false, EnglishOnly.Activity_Prop_InputGroup));
                }

                if (!GlobalUtilities.OptionalBindingValidates(objActivity, AddADObjectToGroup.GroupDomainProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_BindingNoLongerValid, Resources.PropName_GroupDomain), 101, false, EnglishOnly.Activity_Prop_InputGroup));
                }

                if (!GlobalUtilities.OptionalBindingValidates(objActivity, AddADObjectToGroup.InputObjectProperty))
                {
                    errors.Add(new ValidationError(string.Format(Resources.VALERR_BindingNoLongerValid, Resources.PropName_InputObject), 101, false, EnglishOnly.Activity_Prop_InputObject));
                }

                // This runs last and takes the collection by ref, so it can add to it or replace
                // it; whatever errors holds afterwards is what Validate returns.
                LocalUtilities.ValidateStopOnError(objActivity, ref errors);
            }
            return errors;
        }
    }
}
