/*
 * Two one-way WPF binding converters for a log view. One turns a LogEntry.Status into a small icon
 * loaded as a pack resource from the WFSResources assembly. The other turns a log timestamp into
 * text with the date followed by a time that includes seconds and milliseconds. Each Convert
 * unboxes its input directly, so the binding must supply a LogEntry.Status or a DateTime; any
 * other value, null included, makes the cast throw. Neither converter keeps state between calls,
 * and both ConvertBack methods throw NotImplementedException, so they work only in one-way
 * bindings.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Interop;
using System.Windows;
using System.Workflow.ComponentModel;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Globalization;

namespace WFSDesignerLibrary
{
    /// <summary>
    /// Gives every declared Status member its own case. The three user tracking data levels and the
    /// three closed activity variants each get their own image, separate from plain
    /// UserTrackingData and plain Closed.
    /// </summary>
    public class LogEntryStatusToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing cast, so the bound value must be a LogEntry.Status; null throws here.
            LogEntry.Status status = (LogEntry.Status)value;
            ImageSource ImageSource = null;
            // A new BitmapImage is built on every call, so two rows with the same status get
            // separate image objects.
            switch (status)
            {
                case LogEntry.Status.Error:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/CriticalError_12x12.png"));
                    break;
                case LogEntry.Status.Warning:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Warning_12x12.png"));
                    break;
                case LogEntry.Status.Information:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Information_12x12.png"));
                    break;
                case LogEntry.Status.UserTrackingData:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/User_12x12.png"));
                    break;
                case LogEntry.Status.UserTrackingDataError:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/UserTrackingDataError.png"));
                    break;
                case LogEntry.Status.UserTrackingDataInformation:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/UserTrackingDataInfo.png"));
                    break;
                case LogEntry.Status.UserTrackingDataWarning:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/UserTrackingDataWarning.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Canceling:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityCancelingGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Closed:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityCompletedGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Closed_Cancelled:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityCompletedCancelledGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Closed_Compensated:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityCompletedCompensatedGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Closed_Faulted:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityCompletedFaultedGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Compensating:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityCompensatingGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Executing:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityExecutingGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Faulting:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityFaultingGlyph.png"));
                    break;
                case LogEntry.Status.ActivityExecutionStatus_Initialized:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/ActivityInitializedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Aborted:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowAbortedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Changed:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowChangedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Completed:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowCompleted.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Created:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowCreatedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Exception:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowExceptionGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Idle:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowIdleGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Loaded:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowLoadedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Persisted:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowPersistedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Resumed:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowResumedGlyph.png"));
                    break;
                // Started reuses the workflow executing glyph.
                case LogEntry.Status.TrackingWorkflowEvent_Started:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowExecutingGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Suspended:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowSuspendedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Terminated:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowTerminatedGlyph.png"));
                    break;
                case LogEntry.Status.TrackingWorkflowEvent_Unloaded:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/WorkflowUnloadedGlyph.png"));
                    break;
                // Each declared member has its own case above, so only an integer cast into the
                // enum outside its members reaches this fallback to the Information icon.
                default:
                    ImageSource = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Information_12x12.png"));
                    break;

            }
            return ImageSource;
        }

        /// <summary>
        /// A binding that pushes a value back to the source would throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Formats a DateTime as the current culture's short date, a space, and the culture's short
    /// time pattern widened to show seconds and milliseconds.
    /// </summary>
    public class LogEntryDateTimeToFormattedString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing cast, so the bound value must be a DateTime; null throws.
            DateTime logDateTime = (DateTime)value;
            string logDateTimeDisplayString = logDateTime.ToShortDateString() + " ";

            // Reads CultureInfo.CurrentCulture rather than the culture argument, so the output
            // follows the thread's culture even if the binding supplies a different
            // ConverterCulture.
            string timeTemplate = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.ToString();
            // If the pattern already shows seconds, only milliseconds are appended to them.
            // Replace rewrites every occurrence of the token it matches.
            if (timeTemplate.Contains("s"))
            {
                if (timeTemplate.Contains("ss"))
                {
                    // Example: "HH:mm:ss" becomes "HH:mm:ss.fff", which prints as 14:07:05.123.
                    timeTemplate = timeTemplate.Replace("ss", "ss.fff");
                }
                else
                {
                    timeTemplate = timeTemplate.Replace("s", "s.fff");
                }
            }
            else
            {
                // With no seconds in the pattern, seconds and milliseconds are inserted right
                // after the minutes token. A pattern with neither seconds nor minutes is used
                // unchanged.
                if (timeTemplate.Contains("m"))
                {
                    if (timeTemplate.Contains("mm"))
                    {
                        // Example: "h:mm tt" becomes "h:mm:ss.fff tt", which prints as 2:07:05.123
                        // PM.
                        timeTemplate = timeTemplate.Replace("mm", "mm:ss.fff");
                    }
                    else
                    {
                        // Example with single-digit minutes: "H:m" becomes "H:m:ss.fff", which
                        // prints as 14:7:05.123.
                        timeTemplate = timeTemplate.Replace("m", "m:ss.fff");
                    }
                }
            }

            // The rewritten pattern is applied as a custom format string, again under the current
            // culture.
            logDateTimeDisplayString += logDateTime.ToString(timeTemplate);

            return logDateTimeDisplayString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
