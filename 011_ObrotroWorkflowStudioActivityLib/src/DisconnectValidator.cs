/*
 * Checks a Disconnect activity against its siblings in the same parent. At least one
 * ConnectToServer must be among the parent's direct children, and no other Disconnect may come
 * before this one. Errors from both checks and from the shared StopOnError check collect in one
 * collection. That collection is empty when the object is not a Disconnect or has no parent.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    public class DisconnectValidator : ActivityValidator
    {
        /// <summary>
        /// Validates the disconnect XenServer activity's properties.
        /// </summary>
        /// <param name="manager">The current validation manager.</param>
        /// <param name="obj">The activity being validated.</param>
        /// <returns>The collection of validation errors encountered</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            Disconnect disconnect = obj as Disconnect;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if ((null != disconnect) && (disconnect.Parent != null))
            {
                CompositeActivity parent = disconnect.Parent;
                Activity connect = null;
                Activity disconnectActivity = null;
                Boolean foundConnect = false;

                // Only direct children are scanned and their order is ignored, so a
                // ConnectToServer placed after the Disconnect counts, while one nested inside a
                // child composite is not seen.
                foreach (Activity activity in parent.Activities)
                {
                    connect = activity as ConnectToServer;
                    if (connect != null)
                    {
                        foundConnect = true;
                        break;
                    }
                }

                if (false == foundConnect)
                {
                    validationErrors.Add(new ValidationError("Activity 'Connect to server' not found", 100, false));
                }

                // Walks the siblings in order and stops at this activity. With children Connect,
                // DisconnectA, DisconnectB, validating A stops at A with no error, while
                // validating B meets A first and gets error 200.
                foreach (Activity activity in parent.Activities)
                {
                    disconnectActivity = activity as Disconnect;
                    if (disconnectActivity == disconnect)
                    {
                        break;
                    }
                    if (disconnectActivity != null)
                    {
                        validationErrors.Add(new ValidationError("Duplicate 'Disconnect' activity found", 200, false));
                        break;
                    }
                }

                LocalUtilities.ValidateStopOnError(disconnect, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
