/*
 * Decides whether an activity property is supplied: a non-empty string or a binding on it
 * suffices.
 */
using System;
using System.DirectoryServices;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    public static class ValidationHelper
    {
        /// <summary>
        /// Whitespace-only strings pass, since only null or empty is rejected.
        /// </summary>
        public static Boolean BooleanValidates(Activity callingActivity, String propString,
            DependencyProperty prop)
        {
            if (!string.IsNullOrEmpty(propString))
            {
                return true;
            }
            if (callingActivity.IsBindingSet(prop))
            {
                return true;
            }
            return false;
        }
    }
}
