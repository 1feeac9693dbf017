using System;

namespace Obrotro.CMI.ReportCentre.Interface.ReportGenerator
{
    /// <summary>
    /// Raised through IJob.StateChanged. args.Action tells whether the run was cancelled or has a
    /// new status, and args.Status is null for the shared Cancelled instance.
    /// </summary>
    public delegate void StateChangedHandler(object sender, StateChangedEventArgs args);

    /// <summary>
    /// Represents the state of a specific execution of a report.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// One instance serves every cancellation. Its fields are assigned only in the constructor
        /// and have no setters, so sharing it between jobs and handlers lets no one change what
        /// another sees. Its Status is null, so the sender argument is what identifies the
        /// cancelled job.
        /// </summary>
        static private StateChangedEventArgs c_Cancelled = new StateChangedEventArgs(StateChangeAction.Cancelled, null);

        private StateChangeAction m_Action;
        /// <summary>
        /// May be null. The shared Cancelled instance carries no status.
        /// </summary>
        private IStatus m_Status;

        /// <summary>
        /// Indicates change in state
        /// </summary>
        public enum StateChangeAction
        {
            /// <summary>
            /// Report execution was cancelled
            /// </summary>
            Cancelled,             

            /// <summary>
            /// Report has a new status message
            /// </summary>
            StatusChanged,         
        };

        /// <summary>
        /// Create a new state changed event
        /// </summary>
        /// <param name="action">Action for this event</param>
        /// <param name="status">Status for this event</param>
        public StateChangedEventArgs(StateChangeAction action, IStatus status)
        {
            m_Action = action;
            // The status is stored as given, null included, so handlers should check Action before
            // relying on Status.
            m_Status = status;
        }

        /// <summary>
        /// Action for this event
        /// </summary>
        public StateChangeAction Action
        {
            get { return m_Action; }
        }

        /// <summary>
        /// Status for this event
        /// </summary>
        public IStatus Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// Cancel event. Can be use as event argument for StateChanged event
        /// </summary>
        public static StateChangedEventArgs Cancelled
        {
            // Returns the same object on every call, so a handler can compare its args against
            // this property by reference.
            get { return c_Cancelled; }
        }
    }

    /// <summary>
    /// Specific execution of a report job
    /// </summary>
    public interface IJob
    {
        /// <summary>
        /// Cancel the execution of the report.
        /// </summary>
        /// <seealso cref="StateChangedEventArgs.Cancelled"/>
        void Cancel();

        /// <summary>
        /// Get the current status of the report execution
        /// </summary>
        IStatus Status { get; }

        /// <summary>
        /// Force the status to be refreshed.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Called when the state of the report execution changes.
        /// </summary>
        event StateChangedHandler StateChanged;


        /// <summary>
        /// Display the report to the user
        /// </summary>
        void Display();
    };

    /// <summary>
    /// Base class for all report generators
    /// </summary>
    public interface IReportGenerator
    {
        /// <summary>
        /// Indexer property to read/write report parameters
        /// </summary>
        /// <param name="argName">Name of argument to read/write</param>
        object this[string argName] { get; set; }

        /// <summary>
        /// Name of report
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Run the report
        /// </summary>
        /// <returns>IJob, representing the specific execution of the report</returns>
        IJob Run();
    }

    /// <summary>
    /// Represents the status of a job at a moment in time
    /// </summary>
    public interface IStatus
    {
        /// <summary>
        /// Indicates that the job has completed execution.
        /// </summary>
        bool IsComplete { get; }

        /// <summary>
        /// Indicates that the job failed to execute
        /// </summary>
        bool Failed { get; }

        /// <summary>
        /// Indicates that one or more warnings were reported during the execution
        /// </summary>
        bool HasWarnings { get; }

        /// <summary>
        /// Status messages from the execution.
        /// </summary>
        string[] Messages { get; }

        /// <summary>
        /// Timestamp for the status
        /// </summary>
        DateTime TimeStamp { get; }
    };
}
