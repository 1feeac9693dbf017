/*
 * Validates a GetXAApplication activity placed in a workflow. At most one of five filter
 * properties may be given: BrowserName, FolderPath, FileTypeName, Account and LoadEvaluatorName.
 * When StopOnError is off, a non-empty FaultHandlersActivity child must also be present. Validate
 * first calls CheckMutuallyExclusiveArguments, which appends into the same collection, then runs
 * the fault-handler check and returns everything found.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;


namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    #region GetXAApplicationValidator
    public class GetXAApplicationValidator : ActivityValidator
    {
        #region CheckMutuallyExclusiveArguments
        /// <summary>
        /// Counts the filter properties for which GlobalUtilities.StringValidates returns true.
        /// Convert.ToInt32 turns each true into 1 and each false into 0, so the sum ranges from 0
        /// to 5.
        /// </summary>
        private void CheckMutuallyExclusiveArguments(GetXAApplication MyActivity, ref ValidationErrorCollection errs)
        {
            int numberOfArgs = 0;

            numberOfArgs += Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity, MyActivity.BrowserName, GetXAApplication.BrowserNameProperty));
            numberOfArgs += Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity, MyActivity.FolderPath, GetXAApplication.FolderPathProperty));
            numberOfArgs += Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity, MyActivity.FileTypeName, GetXAApplication.FileTypeNameProperty));
            numberOfArgs += Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity, MyActivity.Account, GetXAApplication.AccountProperty));
            numberOfArgs += Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity, MyActivity.LoadEvaluatorName, GetXAApplication.LoadEvaluatorNameProperty));
            
            // A count of zero or one passes. If, say, BrowserName and Account both count, the sum
            // is 2 and five errors are added.
            if (numberOfArgs > 1)
            {
                // The message is the resource text followed by all five property names, each on
                // its own tab-indented line, so the user sees the whole group whichever ones were
                // set.
                string strerror = Resources.VALERR_OnlyOneProperty;
                strerror = strerror + "\n\t" + GetXAApplication.BrowserNameProperty.Name;
                strerror = strerror + "\n\t" + GetXAApplication.FolderPathProperty.Name;
                strerror = strerror + "\n\t" + GetXAApplication.FileTypeNameProperty.Name;
                strerror = strerror + "\n\t" + GetXAApplication.AccountProperty.Name;
                strerror = strerror + "\n\t" + GetXAApplication.LoadEvaluatorNameProperty.Name;

                // One identical error is attached to each of the five properties, including those
                // that were not set, so every member of the group is flagged.
                errs.Add(new ValidationError(strerror, 101, false, GetXAApplication.BrowserNameProperty.Name));
                errs.Add(new ValidationError(strerror, 101, false, GetXAApplication.FolderPathProperty.Name));
                errs.Add(new ValidationError(strerror, 101, false, GetXAApplication.FileTypeNameProperty.Name));
                errs.Add(new ValidationError(strerror, 101, false, GetXAApplication.AccountProperty.Name));
                errs.Add(new ValidationError(strerror, 101, false, GetXAApplication.LoadEvaluatorNameProperty.Name));
            }
        }
        #endregion


        #region Validate Impelementation
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetXAApplication MyActivity = obj as GetXAApplication;
            ValidationErrorCollection Errors = new ValidationErrorCollection();

            // Objects of another type and activities without a Parent produce an empty collection.
            // Unlike the other validators, there is no required-binding check here.
            if (MyActivity != null && MyActivity.Parent != null)
            {
                CheckMutuallyExclusiveArguments(MyActivity, ref Errors);

                // if not StopOnError, should check the fault handler activity if there is at least one child activity inside
                if (!MyActivity.StopOnError)
                {
                    bool IsFaultHandlerActivityFound = false;
                    // The Activities collection cannot be empty forever
                    if (MyActivity.Activities != null)
                    {
                        // Stops at the first child whose type is exactly FaultHandlersActivity; a
                        // derived type would not match.
                        for (int i = 0; i < MyActivity.Activities.Count && !IsFaultHandlerActivityFound; i++)
                        {
                            if (MyActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                IsFaultHandlerActivityFound = true;

                                FaultHandlersActivity FaultHandlerActivity = (FaultHandlersActivity)MyActivity.Activities[i];
                                // An empty fault handler container is reported with the same
                                // message as a missing one.
                                if (FaultHandlerActivity.Activities == null || FaultHandlerActivity.Activities.Count == 0)
                                {
                                    Errors.Add(new ValidationError(Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                                }
                            }
                        }

                        // Only evaluated when Activities is non-null, so a null collection raises
                        // no fault-handler error.
                        if (!IsFaultHandlerActivityFound)
                        {
                            Errors.Add(new ValidationError(Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                        }
                    }
                }
            }


            return Errors;
        }
        #endregion
    }
    #endregion
}
