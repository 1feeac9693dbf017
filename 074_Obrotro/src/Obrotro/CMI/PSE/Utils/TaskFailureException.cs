using System;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// This exception thrown by a PSEDetailPropertyTask classes indicates that the
    /// task should halt all task processing and mark the failureCmos as CMOs that felt
    /// the brunt of the failure.
    /// 
    /// Since PSEDetailPropertyTask supports processing of multiple objects of different
    /// types, this exception allows the code to just throw this exception without worrying
    /// about which UI components are affected by this exception.
    /// 
    /// PSEDetailPropertyTask base class should capture this exception and handle the call
    /// to CmiTask.AbortAllCmos which causes the UI to become disabled (irrelevant to this Task).
    /// </summary>
    public class TaskFailureException : System.Exception
    {
        /// <summary>
        /// This is null when the single-CMO constructor gets null, or when a null collection is
        /// passed in.
        /// </summary>
        private CollectionOfICmo cmos;

        public TaskFailureException(PSESubsystem subsystem, String messageID, CollectionOfICmo failureCmos)
            : this(subsystem, messageID, failureCmos, null) {}

        /// <summary>
        /// The message text is looked up from the subsystem's resources by messageID.
        /// </summary>
        public TaskFailureException(PSESubsystem subsystem, String messageID, CollectionOfICmo failureCmos, System.Exception innerException)
            : this(ResString.Get(subsystem, messageID), failureCmos, innerException) {}

        public TaskFailureException(String message, CollectionOfICmo failureCmos, System.Exception innerException) : base (message, innerException)
        {
            cmos = failureCmos;
        }

        public TaskFailureException(PSESubsystem subsystem, String messageID, ICmo failureCmo)
            : this(subsystem, messageID, failureCmo, null) {}

        public TaskFailureException(PSESubsystem subsystem, String messageID, ICmo failureCmo, System.Exception innerException)
            : this(ResString.Get(subsystem, messageID), failureCmo, innerException) {}

        /// <summary>
        /// A null CMO leaves FailureCmos null rather than empty, so readers must check for null.
        /// </summary>
        public TaskFailureException(String message, ICmo failureCmo, System.Exception innerException) : base (message, innerException)
        {
            if (failureCmo == null)
            {
                this.cmos = null;
            }
            else
            {
                this.cmos = new CollectionOfICmo();
                this.cmos.Add(failureCmo);
            }
        }

        public CollectionOfICmo FailureCmos
        {
            get { return cmos; }
        }

        /// <summary>
        /// This is the first failure CMO, or null when there are none.
        /// </summary>
        public ICmo FailureCmo
        {
            get
            {
                if ((cmos != null) && (cmos.Count > 0))
                {
                    // Return the first failure CMO.
                    return cmos[0];
                }
                return null;
            }
        }
    }
}
