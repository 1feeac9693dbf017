/*
 * Retrieves a server log over WMI on a background thread and passes the chunks, a state and error
 * details to a delegate supplied by the caller. GetRMServerLog keeps that delegate in a shared
 * field, and the worker thread reads it when it reports.
 */
using System;
using System.Management;
using System.Threading;

namespace Obrotro.CMI.DWExtension.WMI
{
	internal class ServerLogManager : WMIBase
	{
		public delegate void RMServerLogReplyDelegate(Array chunks, State state, uint errorCode, string errorMessage);

		private const string c_RMServerLogFunction  = "GetServerLog";

		private RMServerLogReplyDelegate m_ReplyDelegate;

		public ServerLogManager(string serverName) : base(serverName)
		{
		}

		public void GetRMServerLog(RMServerLogReplyDelegate replyDelegate)
		{
			m_ReplyDelegate = replyDelegate;

			Thread thread = new Thread(new ThreadStart(RMServerLogThreadWorker));
			thread.IsBackground = true;
			thread.Start();
		}

		public void RMServerLogThreadWorker()
		{
			Array  chunksArray = null;
			// UnknownError is what gets reported if no later step sets a state.
			State state        = State.UnknownError;
			uint errorCode     = 0;
			string message     = "";

			try
			{
				ManagementClass metricClass = new ManagementClass(m_WmiScope,m_Path,null);
				ManagementBaseObject result = metricClass.InvokeMethod(c_RMServerLogFunction, null, null);

				errorCode = (uint) result["ReturnValue"];
				if (errorCode != 0) {
					state = State.ImaError;
				} else {
					uint numChunks = (uint) result["NumberChunks"];
					// When NumberChunks is zero, chunksArray stays null even though the state is
					// MetricsValid.
					if (numChunks > 0) {
						chunksArray		  = result["LogChunks"] as Array;
					}
					state = State.MetricsValid;
				}
			}
			catch (Exception e)
			{
				DecodeException(e,ref state, ref errorCode, ref message);
			}
			finally {
				// Calling the delegate in finally means it runs once on success, on an IMA error,
				// and after an exception.
				m_ReplyDelegate(chunksArray, state, errorCode, message);
			}
		}
	}
}
