using System.ComponentModel;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.App.UserControls;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>Base class for Read only tasks which present a property grid.</summary>
    /// <typeparam name="T">A type that can be used with a PropertyGrid</typeparam>
    public class ReadOnlyPropertiesTaskBase<T> : CustomViewTaskBase where T : ReadOnlyPropertyModel, new()
    {
        #region Construction

        /// <summary>constructor</summary>
        protected ReadOnlyPropertiesTaskBase(PSESubsystem localSubsystem, string localLocalizedNameKey, string localLocalizedDescriptionKey)
            : base(IsMultiSelectable.No, IsACommonTask.Yes, localSubsystem, localLocalizedNameKey, localLocalizedDescriptionKey)
        {
        }
        #endregion Construction

        protected override CustomViewBase CreateCustomControl(CustomControlContext context)
        {
            // This stays null if DoWork throws or never runs, and GetInstance then receives null.
            T model = null;

            /// Loading the values is generally quick, but is done on a background
            /// thread to allow time to pump messages on the WMI connection thread.
            BackgroundWorker worker = new BackgroundWorker();
            try
            {
                /// Perform the property read in the background
                worker.DoWork += delegate(object obj, DoWorkEventArgs e)
                {
                    // This runs on the worker thread and reads only the first selected object; the
                    // constructor disallows multi-select.
                    model = new T();
                    model.Initialize(context.Cmos[0]);
                };

                /// Launch the background thread, showing a progress
                ProgressWorkerLauncher.LaunchProgressWorker(worker, context,
                    ServiceManager.Services.ResString.GetGlobal("$ReadingPropertiesText"),
                    ServiceManager.Services.ResString.GetGlobal("$ReadingPropertiesTitle"),
                    PopupHandlerFactory.CreateInstance(context.Extension));
            }
            finally
            {
                if (worker != null)
                {
                    worker.Dispose();
                }
            }

            // The model is read after the launcher returns, so the launcher must not return before
            // DoWork completes.
            return (ReadOnlyPropertyGrid.GetInstance(model));
        }
    }
}
