/*
 * Design-time validator for ImportFromXML activities. It collects ValidationError entries instead
 * of throwing. It checks that InputFile is present and, when it holds a literal value, ends in the
 * XML extension. It also checks that turning StopOnError off is matched by a non-empty fault
 * handler inside the activity.
 */
using System;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;

using Obrotro.WorkflowStudio.User;
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    public class ImportFromXMLValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ImportFromXML theActivity = obj as ImportFromXML;
            ValidationErrorCollection valerrs = new ValidationErrorCollection();

            // Nothing is checked for a null object, an object of another type or an activity
            // without a Parent; the returned collection is then empty.
            if ((theActivity != null) && (theActivity.Parent != null))
            {
                // Validate mandatory InputFile parameter                                  
                if (!GlobalUtilities.StringValidates(theActivity, theActivity.InputFile, ImportFromXML.InputFileProperty))
                {
                    // The false argument marks the entry as an error rather than a warning, and
                    // the last argument names the property it belongs to.
                    valerrs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_ImportFromXML_InputFileRequired,
                            GlobalUtilities.GetPropertyDisplayName(theActivity, EnglishOnly.ActivityProp_InputFile)),
                            101, false, EnglishOnly.ActivityProp_InputFile));
                }
                else if ((!theActivity.IsBindingSet(ImportFromXML.InputFileProperty)) && (String.Compare(Path.GetExtension(theActivity.InputFile), EnglishOnly.XML_FILE_EXTENSION, StringComparison.CurrentCultureIgnoreCase) != 0))
                {
                    // A bound InputFile skips this test; only a literal path is compared.
                    // Path.GetExtension keeps the leading dot, so "data.XML" yields ".XML", which
                    // is then compared case-insensitively with the constant.
                    valerrs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_ImportFromXML_InputFileWrongExtension,
                            GlobalUtilities.GetPropertyDisplayName(theActivity, EnglishOnly.ActivityProp_InputFile)),
                            101, false, EnglishOnly.ActivityProp_InputFile));
                }

                // If StopOnError is false, make sure the user opted in in the Design
                if (!theActivity.StopOnError)
                {
                    bool faultHandleFound = false;
                    // With a null Activities collection no StopOnError error is added at all.
                    if (theActivity.Activities != null)
                    {
                        // The loop stops at the first FaultHandlersActivity found, so any later
                        // ones are not inspected.
                        for (int index = 0; index < theActivity.Activities.Count && !faultHandleFound; index++)
                        {
                            // Exact type equality, so a type derived from FaultHandlersActivity
                            // does not count as the handler.
                            if (theActivity.Activities[index].GetType() == typeof(FaultHandlersActivity))
                            {
                                faultHandleFound = true;
                                FaultHandlersActivity faultActivity = (FaultHandlersActivity)theActivity.Activities[index];
                                // An empty handler block gets the same message and property as a
                                // missing one.
                                if ((faultActivity.Activities == null) || (faultActivity.Activities.Count == 0))
                                {
                                    valerrs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError,
                                        GlobalUtilities.GetPropertyDisplayName(theActivity, EnglishOnly.ActivityProp_StopOnError)),
                                        101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }

                        if (!faultHandleFound)
                        {
                            valerrs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError,
                                GlobalUtilities.GetPropertyDisplayName(theActivity, EnglishOnly.ActivityProp_StopOnError)),
                                101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }

            return valerrs;
        }
    }
}
