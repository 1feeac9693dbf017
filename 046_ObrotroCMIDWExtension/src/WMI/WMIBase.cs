/*
 * Holds a WMI connection scope for a namespace on a server, plus static helpers that turn failures
 * into a State and user-facing text. The constructors build the ManagementScope with PacketPrivacy
 * authentication and a 30-second connect timeout. Callers such as
 * ActiveContentDataProvider.HandleException first call DecodeException to classify an exception,
 * then pass the resulting state, code and message to StateMessage for a localised message and
 * details line.
 */
using System;
using System.Management;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.WMI
{
	/// <summary>
	/// Base class for the the WMI interaction used by all the custom WMI
	/// components.
	/// </summary>
	internal class WMIBase
	{
		#region State
		/// <summary>
		/// StateMessage produces no text for Unconnected, ConnectedWaiting or MetricsValid; every
		/// other state gets a localised message.
		/// </summary>
		public enum State
		{
			Unconnected,		// Has only just been created
			ConnectedWaiting,	// Got a good connection, but 
								// haven't seen valid data yet.
			MetricsValid,		// Server in valid state.
			UnknownError,		// This really shouldn't happen.
			InvalidNamespace,
			AccessDenied,
			WmiDataError,		// Assorted errors caused by WMI instrumentation itself
			ComError,			// Assorted WMI/COM errors, including failed connect attempts
			ServerDown,			// The server has been shutting down.
            ImaError
		}

		#endregion

		#region Constants
		protected const string c_NameSpace = @"\root\Obrotro\Management";

		protected const string c_EventQuery = "SELECT * FROM MgmtEvent";

		protected const string c_ServerMetricsPath = "ServerMetricsApi";
		#endregion

		#region Member Variables
		protected uint m_LastError;
		protected string m_ExceptionMessage;

		protected ManagementScope m_WmiScope;

		/// <summary>
		/// Timeouts are in seconds. m_ConnectTimeOut feeds the connection timeout in the
		/// parameterless constructor.
		/// </summary>
		protected int m_ConnectTimeOut	= 30;
		protected int m_ObjectGetTimeOut	= 30;
		protected int m_MethodInvokeTimeOut = 30;
		protected int m_EventWatcherTimeOut = 30;

		protected ManagementPath m_Path = new ManagementPath(c_ServerMetricsPath);

		#endregion

		#region Constructors
		public WMIBase()
		{
			ManagementPath path = new ManagementPath();
			path.NamespacePath	= c_NameSpace;
			// The overload that takes serverName chains to this constructor and then replaces this
			// server value.
			path.Server			= string.Empty;

			ConnectionOptions connection = new ConnectionOptions();
			// A null username makes the connection use the current user's credentials.
			connection.Username		= null;
			connection.Timeout		= new TimeSpan(0, 0, m_ConnectTimeOut);
			connection.Authentication	= AuthenticationLevel.PacketPrivacy;

			m_WmiScope = new ManagementScope(path, connection);
		}

		public WMIBase(string serverName)
			: this()
		{
			m_WmiScope.Path.Server = serverName;
		}

		#endregion

		#region Public Methods
		// Error Stuff

		// Decodes a .Net WMI Exception into useable info.
		internal static void DecodeException(Exception exception,
												ref State state,
												ref uint errorCode,
												ref string errorString)
		{
			// These defaults cover any exception type not matched below. errorString keeps the
			// exception's own message in every branch.
			state = State.UnknownError;
			errorCode = 0;
			errorString = exception.Message;

			// Checked first with an early return, so this exception type reports AccessDenied with
			// error code 0.
			if (exception is UnauthorizedAccessException)
			{
				state = State.AccessDenied;
				return;
			}

			if (exception is ManagementException)
			{
				ManagementException e = exception as ManagementException;
				if (e.ErrorCode == ManagementStatus.InvalidNamespace)
				{
					state = State.InvalidNamespace;
				}
				else if (e.ErrorCode == ManagementStatus.AccessDenied)
				{
					state = State.AccessDenied;
				}
				else
				{
					state = State.WmiDataError;
				}

				errorCode = (uint) e.ErrorCode;
			}
			else if (exception is System.Runtime.InteropServices.COMException)
			{
				System.Runtime.InteropServices.COMException e = exception as System.Runtime.InteropServices.COMException;

				// One specific HRESULT counts as the server being down. Every other COM error
				// becomes ComError, which ActiveContentDataProvider.HandleException shows as a
				// waiting state rather than an error message.
				if (e.ErrorCode == unchecked((int) 0x800706BA))
				{
					state = State.ServerDown;
				}
				else
				{
					state = State.ComError;
				}

				// The signed HRESULT is reinterpreted as uint, so callers can compare it with hex
				// literals such as 0x80010108.
				errorCode = (uint) e.ErrorCode;
			}
		}

		// Creates localizable strings for the error state.
		// e.g for display.
		public static void StateMessage(State state,
										uint errorCode,
										string exceptionMessage,
										string serverName,
										out string message,
										out string details)
		{
			// Both outputs start empty, so the states that return early leave blank text.
			message = "";
			details = "";

			switch (state)
			{
				case State.AccessDenied:
				{
					message = LocalisedString.Load("$StateAccessDenied", serverName);
					break;
				}
				case State.ComError:
				{
					message = LocalisedString.Load("$StateComError", serverName);
					break;
				}
				case State.ConnectedWaiting:
				{
					return;
				}
				case State.InvalidNamespace:
				{
					message = LocalisedString.Load("$StateInvalidNamespace", serverName);
					break;
				}
				case State.MetricsValid:
				{
					return;
				}
				case State.ServerDown:
				{
					message = LocalisedString.Load("$StateServerDown", serverName);
					break;
				}
				case State.Unconnected:
				{
					return;
				}
				case State.UnknownError:
				{
					message = LocalisedString.Load("$StateUnknownError", serverName);
					break;
				}
				case State.WmiDataError:
				{
					message = LocalisedString.Load("$StateWmiDataError", serverName);
					break;
				}

				case State.ImaError:
				{
					// These two codes get an access-denied message instead of the generic one.
					if (errorCode == 0x80041003 || errorCode == 0x80000016)
					{
						message = LocalisedString.Load("$ImaAccessDeniedError", serverName);
					}
					else
					{
						message = LocalisedString.Load("$StateImaError", serverName);
					}

					break;
				}
			}

			// ImaError details show only the hex code and ignore exceptionMessage. "X" adds no
			// prefix, so 0x80000024 is shown as "80000024".
			if (state == State.ImaError)
			{
				details = LocalisedString.Load("$ErrorDetailCode", errorCode.ToString("X"));
				return;
			}

			// For other states, the trimmed message and the hex code are joined by a newline only
			// when both are present. With neither, details stays empty.
			if ((exceptionMessage != null) && (exceptionMessage.Trim().Length > 0))
			{
				details = LocalisedString.Load("$ErrorDetailMessage",
												exceptionMessage.Trim());

				// if there is an error code, start a new line.
				if (errorCode != 0)
				{
					details = details + Environment.NewLine;
				}
			}

			if (errorCode != 0)
			{
				details = details + LocalisedString.Load("$ErrorDetailCode",
															errorCode.ToString("X"));
			}
		}

		#endregion
	}
}
