/*
 * Holds an AsyncStatus and an optional result object, both set only by a constructor.
 */
namespace Obrotro.CMI.DWExtension.Forms.Common
{    
	internal class BackgroundWorkerResult
    {
        AsyncStatus m_status;
        object m_result;
        
        /// <summary>
        /// The status-only constructor leaves Result null.
        /// </summary>
        internal BackgroundWorkerResult(AsyncStatus status)
        {
            m_status = status;
        }

        internal BackgroundWorkerResult(AsyncStatus status, object result)
        {
            m_status = status;
            m_result = result;
        }
        
        internal AsyncStatus Status
        {
            get { return m_status; }
        }

        public object Result
        {
            get { return m_result; }
        }
    
    }
}
