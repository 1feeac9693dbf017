/*
 * Carries one metric update to event handlers: the metric list, whether it is a full set, the
 * WMIBase state, and any error code and message. All values are fixed at construction and only
 * exposed for reading.
 */
using System;
using System.Collections;
using Obrotro.CMI.DWExtension.WMI;

namespace Obrotro.CMI.DWExtension.Types
{
	/// <summary>
	/// Summary description for MetricsChangedEventArgs.
	/// </summary>
	internal class MetricsChangedEventArgs : EventArgs
	{
		ArrayList m_Metrics;
		bool m_FullSet;
		WMIBase.State m_State;
		uint m_ErrorCode;
		string m_ExceptionMessage;

		public MetricsChangedEventArgs(ArrayList metrics, bool fullSet, 
										WMIBase.State state, uint errorCode, string errorMessage)
		{
			m_Metrics          = metrics;
			m_FullSet          = fullSet;
			m_State            = state;
			m_ErrorCode        = errorCode;
			m_ExceptionMessage = errorMessage;
		}

		public ArrayList Metrics
		{
			get {return m_Metrics;}
		}

		public bool FullSet
		{
			get {return m_FullSet;}
		}

		public WMIBase.State State
		{
			get { return m_State;}
		}

		public uint ErrorCode
		{
			get { return m_ErrorCode;}
		}

		public string ExceptionMessage
		{
			get
			{
				// A null message is returned as an empty string, so handlers can use it without a
				// null check.
				if (m_ExceptionMessage == null) 
				{
					return "";
				}
				return m_ExceptionMessage;
			}
		}
	}
}
