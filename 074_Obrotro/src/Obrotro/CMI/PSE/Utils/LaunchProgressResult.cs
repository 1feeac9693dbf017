/*
 * Holds the completion status and result object of a progress run as fixed values, set once in the
 * constructor and only read afterwards.
 */
namespace Obrotro.CMI.PSE.Utils
{
    public class LaunchProgressResult
    {
        private LaunchCompletionStatus m_status;
        private object m_result;

        public LaunchProgressResult(LaunchCompletionStatus status, object result)
        {
            m_status = status;
            m_result = result;
        }

        public LaunchCompletionStatus Status
        {
            get { return m_status; }
        }

        public object Result
        {
            get { return m_result; }
        }
    }
}
