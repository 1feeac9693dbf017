/*
 * Design-time validators for two group policy activities. Each one checks only when the object is
 * the expected activity and has a parent. It adds whatever GPOHelper.ValidateGPMCInstalled
 * reports, checks which inputs are present and whether a literal GUID filter is well formed, and
 * ends with LocalUtilities.ValidateStopOnError. The error collection is passed by reference to
 * each helper, so all of them append to the one collection that is returned.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Design-time checks for RestoreGPO, after the rules of its Execute: the backups come from an
    /// InputGPO binding or from BackupDir, and a literal GPO GUID filter must be a GUID.
    /// </summary>
    public class RestoreGPOValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RestoreGPO activity = obj as RestoreGPO;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            if (activity != null && activity.Parent != null)
            {
                // This runs first, so any error it adds comes before the property errors in the
                // list.
                GPOHelper.ValidateGPMCInstalled(ref errors);

                // A binding on InputGPO is enough on its own. Without one, BackupDir must pass
                // StringValidates.
                if (!activity.IsBindingSet(RestoreGPO.InputGPOProperty) && !GlobalUtilities.StringValidates(activity, activity.BackupDir, RestoreGPO.BackupDirProperty))
                {
                    // The same rule is reported twice, once against each property and with the two
                    // names swapped in the message, so the designer flags both fields.
                    errors.Add(new ValidationError(String.Format(Resources.VALERR_OneOfTwoPropertiesRequired, Resources.PropName_InputBackupGPO, Resources.PropName_BackupFolder), 101, false, EnglishOnly.Activity_Prop_InputGPO));
                    errors.Add(new ValidationError(String.Format(Resources.VALERR_OneOfTwoPropertiesRequired, Resources.PropName_BackupFolder, Resources.PropName_InputBackupGPO), 101, false, EnglishOnly.Activity_Prop_BackupDir));
                }

                string guid = activity.GPOGuid;
                // An empty GPOGuid is skipped, so the GUID filter is optional. A value that
                // contains a binding string is not checked as a GUID at all.
                if (!string.IsNullOrEmpty(guid) && !GlobalUtilities.StringContainsBindingString(guid))
                {
                    LocalUtilities.ValidateStringAsGuid(activity, RestoreGPO.GPOGuidProperty, guid, ref errors);
                }

                // ValidateStopOnError runs last on every validated activity, whatever the earlier
                // checks found.
                LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            return errors;
        }
    }

    /// <summary>
    /// Design-time checks for GetGPOSettingsReport, after the rules of its Execute: without an
    /// InputGPO binding the domain and a name or GUID are needed; the destination folder is always
    /// needed.
    /// </summary>
    public class GetGPOSettingsReportValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetGPOSettingsReport activity = obj as GetGPOSettingsReport;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            if (activity != null && activity.Parent != null)
            {
                GPOHelper.ValidateGPMCInstalled(ref errors);

                // The four flags are worked out once and drive a single else-if chain, so at most
                // one dependency message is added.
                bool inputBound = activity.IsBindingSet(GetGPOSettingsReport.InputGPOProperty);
                bool domain = GlobalUtilities.StringValidates(activity, activity.GPODomain, GetGPOSettingsReport.GPODomainProperty);
                bool name = GlobalUtilities.StringValidates(activity, activity.GPOName, GetGPOSettingsReport.GPONameProperty);
                bool guid = GlobalUtilities.StringValidates(activity, activity.GPOGuid, GetGPOSettingsReport.GPOGuidProperty);
                // Nothing is given at all. Message 1 is attached to both InputGPO and GPODomain.
                if (!inputBound && !domain && !name && !guid)
                {
                    string message = String.Format(Resources.VALERR_ParameterDependencies_1, Resources.PropName_InputGPO, Resources.PropName_GPODomain, Resources.PropName_GPOName, Resources.PropName_GPOGUID);
                    errors.Add(new ValidationError(message, 101, false, EnglishOnly.Activity_Prop_InputGPO));
                    errors.Add(new ValidationError(message, 101, false, EnglishOnly.Activity_Prop_GPODomain));
                }
                else if (!inputBound && !domain)
                {
                    // A name or GUID is given but no domain. For example, GPOName set with
                    // GPODomain empty and no binding lands here, and message 2 goes on the same
                    // two properties.
                    string message = String.Format(Resources.VALERR_ParameterDependencies_2, Resources.PropName_InputGPO, Resources.PropName_GPODomain, Resources.PropName_GPOName, Resources.PropName_GPOGUID);
                    errors.Add(new ValidationError(message, 101, false, EnglishOnly.Activity_Prop_InputGPO));
                    errors.Add(new ValidationError(message, 101, false, EnglishOnly.Activity_Prop_GPODomain));
                }
                else if (!inputBound && !name && !guid)
                {
                    // A domain is given but neither a name nor a GUID. Message 3 is attached to
                    // GPOGuid and GPOName. With an InputGPO binding none of the three branches
                    // fires.
                    string message = String.Format(Resources.VALERR_ParameterDependencies_3, Resources.PropName_GPODomain, Resources.PropName_GPOName, Resources.PropName_GPOGUID);
                    errors.Add(new ValidationError(message, 101, false, EnglishOnly.Activity_Prop_GPOGuid));
                    errors.Add(new ValidationError(message, 101, false, EnglishOnly.Activity_Prop_GPOName));
                }

                // The GUID is checked even when the chain above has already reported, so a
                // malformed literal GUID adds its own error as well.
                string guidText = activity.GPOGuid;
                if (!string.IsNullOrEmpty(guidText) && !GlobalUtilities.StringContainsBindingString(guidText))
                {
                    LocalUtilities.ValidateStringAsGuid(activity, GetGPOSettingsReport.GPOGuidProperty, guidText, ref errors);
                }

                // DestinationFolder is checked on every call, whether the GPO comes from a binding
                // or from the domain, name and GUID.
                LocalUtilities.ValidateObjectBindings(activity, GetGPOSettingsReport.DestinationFolderProperty, activity.DestinationFolder, ref errors);
                // The result of ValidateObjectBindings decides whether CreateDestinationFolder is
                // also converted to text and checked as a boolean. The boolean check runs only
                // when that call returns false.
                if (!LocalUtilities.ValidateObjectBindings(activity, GetGPOSettingsReport.CreateDestinationFolderProperty, activity.CreateDestinationFolder, ref errors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, GetGPOSettingsReport.CreateDestinationFolderProperty, LocalUtilities.ConvertObjectToString(activity.CreateDestinationFolder), ref errors);
                }
                LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            return errors;
        }
    }
}
