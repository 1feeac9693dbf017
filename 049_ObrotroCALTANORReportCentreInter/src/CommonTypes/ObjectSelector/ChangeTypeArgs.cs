using System;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// Summary description for ChangeTypeArgs.
	/// </summary>
	public class ChangeTypeArgs : EventArgs
	{
		ChangeType m_ChangeType;

		/// <summary>
		/// Carries the ChangeType of the ObjectSelection property that was set.
		/// </summary>
		public ChangeTypeArgs(ChangeType changeType)
		{
			m_ChangeType = changeType;
		}
	}
}
