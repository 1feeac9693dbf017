using System;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  Event arguments for <see cref="RSConfigurationManager.StatusUpdated"/>.
	/// </summary>
	public class RSConfigurationStatusUpdatedEventArgs : EventArgs
	{
		private Exception _exception;
		private bool _isError;
		private string _message;
		
		/// <summary>
		///  Creates an instance of <see cref="RSConfigurationStatusUpdatedEventArgs"/>.
		/// </summary>
		/// <param name="statusText">A status message.</param>
		/// <param name="isError">True if the status message is an error condition.</param>
		internal RSConfigurationStatusUpdatedEventArgs(string statusText, bool isError)
		{
			// Exception stays null for status built with this constructor.
			_message = statusText;
			_isError = isError;
		}

		/// <summary>
		///  Creates an instance of <see cref="RSConfigurationStatusUpdatedEventArgs"/>.
		/// </summary>
		/// <param name="message">A status message about <paramref name="exception"/>.</param>
		/// <param name="exception">An error that occurred.</param>
		internal RSConfigurationStatusUpdatedEventArgs(string message, Exception exception)
		{
			_message = message;
			_exception = exception;
			// IsError is forced to true even when exception is null.
			_isError = true;
		}

		/// <summary>
		///  Retrieves an exception that corresponds to this status message.
		/// </summary>
		/// <value>An <see cref="Exception"/> value or null, but not empty.</value>
		public Exception Exception
		{
			get{ return _exception; }
		}

		/// <summary>
		///  Retrieves a value indicating whether the message corresponds to an error state.
		/// </summary>
		/// <value>True if an error occured; otherwise false.</value>
		public bool IsError
		{
			get{ return _isError; }
		}

		/// <summary>
		///  Retrieves a text that describes the event.
		/// </summary>
		/// <value>Any text or null, but not empty.</value>
		public string Message
		{
			get{ return _message; }
		}
	}
}
