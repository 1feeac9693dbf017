/*
 * Collects design-time errors for a WMI activity that sits inside a workflow. An activity without
 * a parent, or an object of another type, yields an empty collection. Class and namespace are
 * judged by GlobalUtilities.StringValidates together with their dependency properties. The query
 * properties and each of the four filter lists report at most one error each, on their first blank
 * entry. Every message names the property by its display name.
 */
using System.ComponentModel;
using System.Globalization;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.User
{
    /// <summary>
    /// Design-time checks for WMI steps: the class and namespace are required (literal or bound),
    /// each query property must name something and each filter entry needs a property name, since
    /// Execute writes them into the WQL text as they are.
    /// </summary>
    public class WMIActivityBaseValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            WMIActivityBase vActivity = obj as WMIActivityBase;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();

            if (vActivity != null && vActivity.Parent != null)
            {
                AddRequiredError(vActivity, vActivity.WMIClass, WMIActivityBase.WMIClassProperty, EnglishOnly.PropName_WMIClass, valErrors);
                AddRequiredError(vActivity, vActivity.WMINamespace, WMIActivityBase.WMINamespaceProperty, EnglishOnly.PropName_WMINamespace, valErrors);

                if (vActivity.QueryProps != null)
                {
                    foreach (StringEdit queryProp in vActivity.QueryProps)
                    {
                        // Null, empty and whitespace-only entries all count as blank; for example,
                        // entries "Name" then " " give one error at the second.
                        if (queryProp == null || string.IsNullOrEmpty(queryProp.Value) || queryProp.Value.Trim().Length == 0)
                        {
                            // The false marks this as an error rather than a warning, and the last
                            // argument ties it to QueryProps in the designer.
                            valErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resource1.VALERR_QueryPropEmpty,
                                GlobalUtilities.GetPropertyDisplayName(vActivity, "QueryProps")), 101, false, "QueryProps"));
                            // break keeps this to one message however many entries are blank.
                            break;
                        }
                    }
                }

                // Each filter list is checked on its own, so up to four filter errors can appear
                // together.
                AddFilterError(vActivity, vActivity.FilterEqual, "FilterEqual", valErrors);
                AddFilterError(vActivity, vActivity.FilterNotEqual, "FilterNotEqual", valErrors);
                AddFilterError(vActivity, vActivity.FilterGreaterThan, "FilterGreaterThan", valErrors);
                AddFilterError(vActivity, vActivity.FilterLessThan, "FilterLessThan", valErrors);
            }
            return valErrors;
        }

        private static void AddRequiredError(WMIActivityBase vActivity, string value, System.Workflow.ComponentModel.DependencyProperty prop, string propName, ValidationErrorCollection valErrors)
        {
            // Which values pass, literal or bound, is decided entirely by StringValidates with the
            // given dependency property.
            if (!GlobalUtilities.StringValidates(vActivity, value, prop))
            {
                valErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resource1.VALERR_Required,
                    GlobalUtilities.GetPropertyDisplayName(vActivity, propName)), 101, false, propName));
            }
        }

        private static void AddFilterError(WMIActivityBase vActivity, BindingList<VariableEdit> filter, string propName, ValidationErrorCollection valErrors)
        {
            // A null list counts as having no filters.
            if (filter == null)
            {
                return;
            }
            foreach (VariableEdit entry in filter)
            {
                // The same blank rule as for query properties applies, here to the filter entry's
                // VariableName.
                if (entry == null || string.IsNullOrEmpty(entry.VariableName) || entry.VariableName.Trim().Length == 0)
                {
                    valErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resource1.VALERR_FilterNameRequired,
                        GlobalUtilities.GetPropertyDisplayName(vActivity, propName)), 101, false, propName));
                    // return stops at the first blank name in this list, giving one error per
                    // list.
                    return;
                }
            }
        }
    }
}
