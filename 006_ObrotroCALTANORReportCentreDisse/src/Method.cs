using System;
using System.Windows.Forms;

using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
	/// <summary>
	/// The base class for creation of a <see cref="Disseminator"/>. The concrete sub-classes that are offered
	/// are listed by <see cref="AvailableMethods.List"/>.
	/// </summary>
	/// <remarks>
	/// If you want your <see cref="Method"/> sub-class to be serialisable then apply <see cref="Serializable"/> attribute on it.
	/// </remarks>
	[Serializable]
	public abstract class Method
	{
        /// <summary>
        /// Constructor.
        /// </summary>
		protected Method()
        {
        }

		/// <summary>
		/// Creates a <see cref="Disseminator"/>. This should be overridden.
		/// </summary>
		/// <param name="args">The required arguments.</param>
		/// <param name="format">The <see cref="IReportFormat"/> of the report to be disseminated.</param>		
		/// <returns>The newly created disseminator.</returns>
		public abstract Disseminator CreateDisseminator(Arguments args, IReportFormat format);

		/// <summary>
		/// Creates a disseminator from arguments serialised as a hashtable to preserve all the dynamic properties.
		/// </summary>
		/// <param name="format">The report format</param>
		/// <param name="otherArguments">The serialised <see cref="Arguments"/> object</param>
		/// <returns>The newly created disseminator.</returns>
		public abstract Disseminator CreateDisseminator(IReportFormat format, System.Collections.Hashtable otherArguments);

		/// <summary>
		/// Creates a dissementator control to capture and edit the dissemination arguments. This should be overridden.
		/// </summary>
		/// <param name="parent">Parent control.</param>
		/// <returns>The newly created control, or null if there is none.</returns>
		public virtual Control CreateControl(Control parent)
		{
			// Null means the method has no settings control, and callers must handle that.
			return null;
		}

		/// <summary>
		/// Convenience method to display the localised name.
		/// </summary>
		/// <returns>The localised name of this sub-class.</returns>
		public override string ToString()
		{
			// Lets list boxes and combo boxes show the localised name directly.
			return LocalisedName;
        }

        /// <summary>
        /// Get localised name of this method.
        /// </summary>
        public abstract string LocalisedName
        {
            // Read every time a method is shown; CopyToDirectory loads the text on each get.
            get;
        }

		/// <summary>
		/// <c>true</c> if this method is always available, <c>false</c> if it depends on some
		/// 3rd party component or something else. Methods that are not available will not be included
		/// in the list returned by <see cref="AvailableMethods.List"/>.
		/// </summary>
		public virtual bool Available
		{
			// Read by AvailableMethods only when that type is first used, so a method that becomes
			// available later is not added to the list.
			get { return true; }
		}
	}
}
