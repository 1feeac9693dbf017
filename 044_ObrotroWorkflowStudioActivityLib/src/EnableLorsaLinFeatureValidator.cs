/*
 * Checks an EnableLorsaLinFeature activity at design time and returns every problem found in one
 * ValidationErrorCollection rather than throwing. Checks run only for that activity type when it
 * has a parent, so any other object, or an activity without a parent, yields an empty collection.
 * It requires a feature list, checks the ConnectToDevice dependency and the connection binding,
 * and then hands the collection to ValidateStopOnError.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Design-time check for EnableLorsaLinFeature. It requires a literal feature list unless
    /// FeatureName is bound, a ConnectToDevice dependency, and a valid connection binding when one
    /// is given.
    /// </summary>
    public class EnableLorsaLinFeatureValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            EnableLorsaLinFeature activity = obj as EnableLorsaLinFeature;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (activity != null)
            {
                if (activity.Parent != null)
                {
                    // A bound FeatureName skips this check. Only a literal list is tested, and a
                    // null list or Count 0 adds an error that names the property by its display
                    // name.
                    if (!activity.IsBindingSet(EnableLorsaLinFeature.FeatureNameProperty))
                    {
                        if (activity.FeatureName == null || activity.FeatureName.Count <= 0)
                        {
                            errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_NOFeatureToEnable, GlobalUtilities.GetPropertyDisplayName(activity, EnableLorsaLinFeature.FeatureNameProperty.Name)), 101, false, EnableLorsaLinFeature.FeatureNameProperty.Name));
                        }
                    }

                    // A missing ConnectToDevice dependency is an error. Otherwise, if the
                    // connection is not bound and not exactly one ConnectToDevice qualifies, the
                    // entry is added with isWarning set to true. It is the only warning here;
                    // every other entry is an error.
                    if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }
                    else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }

                    //if a value is supplied for this property make sure that it ValidateObjectBindings 
                    if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }

                    // Runs last and takes the collection by ref, so it can add to the errors
                    // gathered above.
                    ActivityUtilities.LocalUtilities.ValidateStopOnError(activity, ref errors);
                }
            }

            return errors;
        }
    }
}
