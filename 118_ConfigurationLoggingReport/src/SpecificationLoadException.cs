using System;
using System.IO;

namespace ConfigurationLoggingReport
{
	/// <summary>
	/// Raised when a specification file could not be read.
	/// </summary>
	[Serializable()]
	public class SpecificationLoadException : ApplicationException
	{
		private string m_FileName;

		/// <summary>
		/// Creates the exception for the file that failed to load.
		/// </summary>
		/// <param name="file">The file that could not be read</param>
		/// <param name="e">The underlying IO error</param>
		internal SpecificationLoadException(string file, IOException e) : base(e.Message, e)
		{
			// The message and inner exception come from the IO error. Only IOException is wrapped
			// this way, so serialisation errors reach the caller unwrapped.
			m_FileName = file;
		}

		/// <summary>
		/// The file that could not be read.
		/// </summary>
		public string FileName
		{
			get { return m_FileName; }
		}
	}
}
