using System;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  <see cref="RSConfigurationResult"/> describes a single step taken during report upload
	/// to the report server.
	/// </summary>
	public class RSConfigurationResult
	{
		private bool _isError;
		private string _resultText;
		private DateTime _timeStamp;
		
		/// <summary>
		///  Initializes an instance of <see cref="RSConfigurationResult"/>.
		/// </summary>
		/// <param name="resultText">A description of the result.</param>
		/// <param name="isError">True if the result is an error state; otherwise false.</param>
		public RSConfigurationResult(string resultText, bool isError)
		{
			_isError = isError;
			_resultText = resultText;
			// Stamped in UTC when the result is created; the setter below can replace it.
			_timeStamp = DateTime.UtcNow;
		}

		/// <summary>
		///  Retrieves or sets whether the result is an error state.
		/// </summary>
		/// <value>True if an error occured; otherwise false.</value>
		public bool IsError
		{
			get{ return _isError; }
			set { _isError = value; }
		}

		/// <summary>
		///  Retrieves or sets a description of the result.
		/// </summary>
		/// <value>Any text or null, but not empty.</value>
		public string ResultText
		{
			get { return _resultText; }
			set { _resultText = value; }
		}

		/// <summary>
		///  Retrieves or sets the time the result was added.
		/// </summary>
		/// <value>A <see cref="DateTime"/> value.</value>
		public DateTime TimeStamp
		{
			get { return _timeStamp; }
			set { _timeStamp = value; }
		}
	}
}
