/*
 * Application exception for configuration failures that can carry a numeric error code alongside
 * its message and an optional inner exception.
 */
using System;

using Obrotro.WI;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Parsing;

namespace Obrotro.WI.ConfigLibraryImpl
{
	public class ConfigurationException : ApplicationException
	{
        private int m_ErrorCode;
        
		/// <summary>
		/// With this constructor ErrorCode stays at 0.
		/// </summary>
		public ConfigurationException(string message) : base(message)
		{
		} 
        public ConfigurationException(string message, int errorCode) : base(message)
		{
            m_ErrorCode = errorCode;
		} 

        public ConfigurationException(string message, Exception inner, int errorCode) : base(message, inner)
        {
            m_ErrorCode = errorCode;
        }

        public int ErrorCode
        {
            get
            {
                return m_ErrorCode;
            }
        }
	}
}
