/*
 * Gives custom-view tasks a guarded way to build their view. Both constructors forward to TaskBase
 * and mark the task as Custom. CreateViewControl wraps the extension and selected objects in a
 * CustomControlContext and passes it to the derived CreateCustomControl. Any exception from that
 * factory is reported through the exception service with the task's failure text and title, and an
 * empty UserControl is returned instead.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>Base class for tasks which present their own view</summary>
    public abstract class CustomViewTaskBase : TaskBase
    {
        /// <summary>A method where a derived class must create a suitable
        /// control that can take a CustomControlContext.</summary>
        protected abstract CustomViewBase CreateCustomControl(CustomControlContext context);

        #region Construction

        /// <summary>Constructor</summary>
        protected CustomViewTaskBase(IsMultiSelectable multiSelectAllowed, IsACommonTask commonTask, PSESubsystem localSubsystem, string localLocalisedNameKey, string localLocalisedDescriptionKey)
            : base(multiSelectAllowed, commonTask, localSubsystem, localLocalisedNameKey, localLocalisedDescriptionKey)
        {
            // The type is set after the base constructor runs, so a derived task reports Custom
            // whichever overload it uses.
            TaskType = TaskType.Custom;
        }

        /// <summary>Constructor for global tasks</summary>
        protected CustomViewTaskBase(IsMultiSelectable multiSelectAllowed, IsACommonTask commonTask, string globalLocalisedNameKey, string globalLocalisedDescriptionKey)
            : base(multiSelectAllowed, commonTask, globalLocalisedNameKey, globalLocalisedDescriptionKey)
        {
            TaskType = TaskType.Custom;
        }

        #endregion Construction

        /// <summary>Implements ITask.CreateViewControl</summary>
        public override System.Windows.Forms.UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
        {
            try
            {
                return CreateCustomControl(new CustomControlContext(extension, theCmos));
            }
            catch (Exception e)
            {
                // The extension must be the PSE assembly's Extension type for this cast to
                // succeed.
                ServiceManager.Services.Exception.DisplayExceptionError((Obrotro.CMI.PSE.Assembly.Extension)extension, e, FailureErrorText, FailureErrorTitle);
                // Returning a blank control instead of rethrowing still gives the caller a control
                // once the error has been shown.
                return new System.Windows.Forms.UserControl();
            }
        }
    }
}
