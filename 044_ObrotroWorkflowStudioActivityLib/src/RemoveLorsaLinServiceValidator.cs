/*
 * Checks a RemoveLorsaLinService activity at design time in three steps: the required service
 * name, then the device connection, then the stop-on-error setting. All findings go into one
 * ValidationErrorCollection, and the checks run only once the activity has a parent.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Design-time validator for RemoveLorsaLinService. Every entry it adds uses number 101 and
    /// names the property it concerns.
    /// </summary>
    public class RemoveLorsaLinServiceValidator : ActivityValidator
    {
        /// <summary>
        /// A null or wrong-type obj, or an activity with no Parent, yields an empty collection.
        /// "as" turns a wrong type into null, and the &amp;&amp; on the next condition skips
        /// reading Parent in that case.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RemoveLorsaLinService removeLorsaLinService = obj as RemoveLorsaLinService;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if ( removeLorsaLinService != null && removeLorsaLinService.Parent != null )
            {
                // The service name is required. StringValidates gets both the current value and
                // its dependency property, and a failure adds a non-warning error that names
                // ServiceName.
                if( !GlobalUtilities.StringValidates( removeLorsaLinService,
                                                      removeLorsaLinService.ServiceName,
                                                      RemoveLorsaLinService.ServiceNameProperty ) )
                {
                    validationErrors.Add( new ValidationError(string.Format( Resources.ERR_RemoveLorsaLinService_ServiceNameReqd ), 101, false, RemoveLorsaLinService.ServiceNameProperty.Name));
                }
                
                // If no "ConnectToDevice" activity typed LorsaLinActivityBase validates, it adds
                // an error on the connection property. The ambiguity check in the else branch is
                // then skipped.
                if( !GlobalUtilities.DependentActivityValidates( removeLorsaLinService,
                                                                 "ConnectToDevice",
                                                                 typeof(LorsaLinActivityBase) ) )
                {
                    validationErrors.Add( new ValidationError(string.Format(Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else
                {
                    // Adds a warning (third argument true) only when the connection property's
                    // binding does not validate and the single-candidate check also fails. A valid
                    // explicit binding suppresses this warning.
                    if( !GlobalUtilities.BindingValidates( removeLorsaLinService,
                                                           LorsaLinActivityBase.LorsaLinConnectionProperty ) &&
                        !GlobalUtilities.OnlyOneDependentActivityValidates( removeLorsaLinService,
                                                                            "ConnectToDevice",
                                                                            typeof(LorsaLinActivityBase) ) )
                    {
                        validationErrors.Add( new ValidationError(string.Format( Resources.ERR_MultipleConnectToDeviceActivity,
                                                                                 GlobalUtilities.GetPropertyDisplayName( removeLorsaLinService,
                                                                                                                         LorsaLinActivityBase.LorsaLinConnectionProperty.Name ) ),
                                                                  101,
                                                                  true,
                                                                  LorsaLinActivityBase.LorsaLinConnectionProperty.Name ) );
                    }
                }

                // Runs whatever the earlier branch decided, so a missing ConnectToDevice error and
                // an invalid-binding error can both appear in one result.
                if( !GlobalUtilities.OptionalBindingValidates( removeLorsaLinService,
                                                               LorsaLinActivityBase.LorsaLinConnectionProperty ) )
                {
                    validationErrors.Add( new ValidationError(string.Format(Resources.ERR_InvalidConnectionBinding,
                                                                            GlobalUtilities.GetPropertyDisplayName( removeLorsaLinService, LorsaLinActivityBase.LorsaLinConnectionProperty.Name ) ), 101, false,
                                                                            LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // Runs last with the collection passed by reference, so any entries it adds follow
                // the name and connection findings.
                LocalUtilities.ValidateStopOnError( removeLorsaLinService, ref validationErrors );
            }
            // No check returns early, so one pass reports every finding. The collection is empty
            // when all checks pass.
            return validationErrors;
        }
    }
}
