/*
 * Defines the ADObjectType enum of searchable object kinds and the design-time validator for
 * GetADObject. The validator requires either ObjectPath or both ObjectDomain and ObjectName. This
 * mirrors the EnableDisableUser rules without an input binding. Errors use number 101, are not
 * warnings, and are attached to the offending properties. Activities without a parent are not
 * checked.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// The enumeration ADObjectType specifies the type of object to be returned from a search.
    /// </summary>
    [TypeConverter(typeof(ADObjectTypeConverter))]
    [Serializable]
    public enum ADObjectType 
    {
        /// <summary>
        /// Computer objects represent any computer object in Active Directory.
        /// </summary>
        Computer,
        /// <summary>
        /// Group objects represent any group object in Active Directory.
        /// </summary>
        Group,
        /// <summary>
        /// User objects represent any user object in Active Directory.
        /// </summary>
        User
    }

    /// <summary>
    /// Returns an empty collection for a null or parentless activity, so only activities placed
    /// inside a workflow are checked.
    /// </summary>
    public class GetADObjectValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetADObject thisActivity = obj as GetADObject;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (thisActivity != null && thisActivity.Parent != null)
            {
                // All three identifying properties are empty. One error is added per property,
                // using the ERR_RequiredProperties_5 text with that property listed first.
                if (!GlobalUtilities.StringValidates(thisActivity, thisActivity.ObjectDomain, GetADObject.ObjectDomainProperty) &&
                    !GlobalUtilities.StringValidates(thisActivity, thisActivity.ObjectName, GetADObject.ObjectNameProperty) &&
                    !GlobalUtilities.StringValidates(thisActivity, thisActivity.ObjectPath, GetADObject.ObjectPathProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_5, Properties.Resources.PropName_ObjectPath, Properties.Resources.PropName_ObjectDomain, Properties.Resources.PropName_ObjectName), 101, false, EnglishOnly.Activity_Prop_ObjectPath));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_5, Properties.Resources.PropName_ObjectDomain, Properties.Resources.PropName_ObjectName, Properties.Resources.PropName_ObjectPath), 101, false, EnglishOnly.Activity_Prop_ObjectDomain));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_5, Properties.Resources.PropName_ObjectName, Properties.Resources.PropName_ObjectDomain, Properties.Resources.PropName_ObjectPath), 101, false, EnglishOnly.Activity_Prop_ObjectName));
                }

                // ObjectDomain and ObjectName must come as a pair unless ObjectPath is given. For
                // example, a domain with no name and no path adds the two ERR_RequiredProperties_4
                // errors below.
                if (!GlobalUtilities.StringValidates(thisActivity, thisActivity.ObjectDomain, GetADObject.ObjectDomainProperty) ||
                    !GlobalUtilities.StringValidates(thisActivity, thisActivity.ObjectName, GetADObject.ObjectNameProperty))
                {
                    if (!GlobalUtilities.StringValidates(thisActivity, thisActivity.ObjectPath, GetADObject.ObjectPathProperty))
                    {
                        // These two are added in addition to the three above when all properties
                        // are empty, giving five errors in that case.
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_4, Properties.Resources.PropName_ObjectPath, Properties.Resources.PropName_ObjectDomain, Properties.Resources.PropName_ObjectName), 101, false, EnglishOnly.Activity_Prop_ObjectDomain));
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_RequiredProperties_4, Properties.Resources.PropName_ObjectPath, Properties.Resources.PropName_ObjectName, Properties.Resources.PropName_ObjectDomain), 101, false, EnglishOnly.Activity_Prop_ObjectName));
                    }
                }

                // The stop-on-error check runs last, so its error, if any, follows the identity
                // errors.
                LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
