using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes
{
	/// <summary>
	/// Interval is a base class for interval types
	///
	/// It should provide:
	///
	/// A function which given a relative date, calculates starting time
	///
	/// A function which given a relative date, calculates ending time
	///
	/// A function which calculates a timespan based upon a relative date
	///
	/// </summary>
	[Serializable]
	[Editor("Obrotro.CALTANOR.ReportCentreExtension.UI.ValueEditing.IntervalEditor, ReportCentreExtension", typeof(UITypeEditor))]
	public abstract class Interval
	{
		/// <summary>
		/// Each period is worked out from a reference time. The editor is named by string, so this
		/// assembly needs no reference to it.
		/// </summary>
		public abstract DateTime GetStart(DateTime relative);
		public abstract DateTime GetEnd(DateTime relative);
		public abstract TimeSpan GetDuration(DateTime relative);
	}
}
