/*
 * Design-time validator for SetADObjectAttributes. It requires a way to locate the target object:
 * ObjectPath, the pair ObjectDomain plus ObjectName, or a binding on InputObject. It also checks
 * that an InputObject binding is still valid and that ADAttributes is present, then adds the
 * shared stop-on-error checks. Every error uses code 101, is not a warning, and is attached to a
 * property name, so the designer marks the offending property.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;

using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public class SetADObjectAttributesValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate( ValidationManager manager, object obj )
        {
            // If obj is not a SetADObjectAttributes, or the activity has no parent, an empty
            // collection is returned and no checks run.
            SetADObjectAttributes activity = obj as SetADObjectAttributes;
            ValidationErrorCollection retVal = new ValidationErrorCollection();

            if ( activity != null && activity.Parent != null )
            {
                // When none of the four sources is given, one error is added per property, so all
                // four are marked in the property grid.
                if ( !GlobalUtilities.StringValidates( activity, activity.ObjectDomain, SetADObjectAttributes.ObjectDomainProperty ) && !GlobalUtilities.StringValidates( activity, activity.ObjectName, SetADObjectAttributes.ObjectNameProperty ) && !GlobalUtilities.StringValidates( activity, activity.ObjectPath, SetADObjectAttributes.ObjectPathProperty ) && !activity.IsBindingSet( SetADObjectAttributes.InputObjectProperty ) )
                {
                    retVal.Add( new ValidationError( String.Format( Resources.ERR_RequiredProperties_1, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName ), 101, false, EnglishOnly.Activity_Prop_InputObject ) );
                    retVal.Add( new ValidationError( String.Format( Resources.ERR_RequiredProperties_1, Resources.PropName_ObjectPath, Resources.PropName_InputObject, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName ), 101, false, EnglishOnly.Activity_Prop_ObjectPath ) );
                    retVal.Add( new ValidationError( String.Format( Resources.ERR_RequiredProperties_1, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName, Resources.PropName_InputObject, Resources.PropName_ObjectPath ), 101, false, EnglishOnly.Activity_Prop_ObjectDomain ) );
                    retVal.Add( new ValidationError( String.Format( Resources.ERR_RequiredProperties_1, Resources.PropName_ObjectName, Resources.PropName_ObjectDomain, Resources.PropName_InputObject, Resources.PropName_ObjectPath ), 101, false, EnglishOnly.Activity_Prop_ObjectName ) );
                }
                // Catches an incomplete name/domain pair that has no path or input binding to fall
                // back on. If every source is missing, this block and the one above both fire,
                // giving 4 + 2 = 6 errors.
                if ( !GlobalUtilities.StringValidates( activity, activity.ObjectDomain, SetADObjectAttributes.ObjectDomainProperty ) || !GlobalUtilities.StringValidates( activity, activity.ObjectName, SetADObjectAttributes.ObjectNameProperty ) )
                {
                    if ( !GlobalUtilities.StringValidates( activity, activity.ObjectPath, SetADObjectAttributes.ObjectPathProperty ) && !activity.IsBindingSet( SetADObjectAttributes.InputObjectProperty ) )
                    {
                        retVal.Add( new ValidationError( String.Format( Resources.ERR_RequiredProperties_2, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectDomain, Resources.PropName_ObjectName ), 101, false, EnglishOnly.Activity_Prop_ObjectDomain ) );
                        retVal.Add( new ValidationError( String.Format( Resources.ERR_RequiredProperties_2, Resources.PropName_InputObject, Resources.PropName_ObjectPath, Resources.PropName_ObjectName, Resources.PropName_ObjectDomain ), 101, false, EnglishOnly.Activity_Prop_ObjectName ) );
                    }
                }

                // This check runs regardless of the checks above, so a failing InputObject binding
                // adds an error even when a path or name/domain is set.
                if ( !GlobalUtilities.OptionalBindingValidates( activity, SetADObjectAttributes.InputObjectProperty ) )
                {
                    retVal.Add( new ValidationError( String.Format( Resources.VALERR_BindingNoLongerValid, Resources.PropName_InputObject ), 101, false, EnglishOnly.Activity_Prop_InputObject ) );
                }

                // A null ADAttributes counts as missing only when it is neither bound nor holding
                // binding text. A non-null collection with zero entries always counts as missing.
                if ( ( activity.ADAttributes == null && !activity.IsBindingSet( SetADObjectAttributes.ADAttributesProperty ) && !GlobalUtilities.StringContainsBindingString( Convert.ToString( activity.ADAttributes ) ) ) || ( activity.ADAttributes != null && activity.ADAttributes.Count == 0 ) )
                {
                    retVal.Add( new ValidationError( String.Format( Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_Attributes ), 101, false, EnglishOnly.Activity_Prop_ADAttributes ) );
                }
                // The stop-on-error checks append their errors to the same collection through the
                // ref parameter.
                WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError( activity, ref retVal );
            }
            // An empty collection means the activity passed every check.
            return retVal;
        }
    }
}
