/*
 * Fills an activity's OwnerWindowHandle property with the handle of the WPF window that hosts the
 * designer, as a string. The lookup runs after every layout position pass. It walks up the Windows
 * Forms parents to the WPF interop adapter, then up the WPF parents to the root Window.
 */
using System.Diagnostics;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;


namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    using Obrotro.WorkflowStudio.Helpers;

    public class UserInteractionActivityDesigner : BaseActivityDesigner
    {
        /// <summary>
        /// Refreshes the handle on every layout position pass, after the base layout has run.
        /// </summary>
        protected override void OnLayoutPosition(ActivityDesignerLayoutEventArgs e)
        {
            base.OnLayoutPosition(e);

            SetActivityOwnerWindow();
        }

        /// <summary>
        /// Does nothing when the activity has no public instance OwnerWindowHandle property or when
        /// ParentView is null. Any exception, including SetValue failing because the property does
        /// not take a string, is traced rather than thrown.
        /// </summary>
        private void SetActivityOwnerWindow()
        {
            try
            {
                //find OwnerWindowHandle property of Activity through reflection
                var prop = this.Activity.GetType().GetProperty("OwnerWindowHandle",
                                                                BindingFlags.Instance |
                                                                BindingFlags.Public |
                                                                BindingFlags.FlattenHierarchy);
                
                if (prop != null)
                {
                    if (ParentView != null)
                    {
                        Control currentCtr = ParentView;
                        while (true)
                        {
                            string containerType = currentCtr.GetType().FullName;
                            // The adapter is matched by full type name and its private _host field
                            // is read by reflection; if the field is missing or holds no
                            // WindowsFormsHost, the search stops.
                            if (containerType == "System.Windows.Forms.Integration.WinFormsAdapter")
                            {
                                //adapter has one child, which is the host
                                var dInfo = currentCtr.GetType().GetField("_host", BindingFlags.Instance | BindingFlags.NonPublic);
                                if (dInfo == null)
                                    break;
                                WindowsFormsHost host = dInfo.GetValue(currentCtr) as WindowsFormsHost;
                                if (host == null)
                                    break;
                                FrameworkElement fe = host.Parent as FrameworkElement;
                                if (fe == null)
                                    break;
                                
                                //go up to the root
                                while (true)
                                {
                                    if (fe.Parent == null)
                                        break;
                                    fe = fe.Parent as FrameworkElement;
                                }
                                // Stores the handle as a decimal string and stops. If the root is
                                // not a Window, the outer loop keeps climbing from the adapter's
                                // parent.
                                Window window = fe as Window;
                                if (window != null)
                                {
                                    var wih = new WindowInteropHelper(window);
                                    prop.SetValue(this.Activity, wih.Handle.ToString(), null);
                                    return;
                                }
                            }
                            if (currentCtr.Parent == null)
                                break;
                            currentCtr = currentCtr.Parent;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged instead of rethrown, so layout continues even when the handle
                // cannot be set.
                TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8307);
            }
        }
    }
}
