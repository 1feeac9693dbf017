using System;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Collections;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Dissemination.Localisation;

namespace Obrotro.CMI.ReportCentre.Dissemination.CopyingToDirectory
{
	/// <summary>
	/// Encapsulates a <see cref="Method"/> that copies all files from a report to a specified directory.
	/// </summary>
	[Serializable]
	public class CopyToDirectory:Method,ISerializable
	{
		/// <summary>
		/// Serialising writes only this helper's type. On deserialisation GetRealObject returns the
		/// shared instance, so no copies exist and reference comparisons with AvailableMethods.List
		/// hold.
		/// </summary>
		[Serializable]
		private class SerialisationHelper:IObjectReference
		{
			public object GetRealObject(StreamingContext ctx)
			{
				return CopyToDirectory.Instance;
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info,StreamingContext ctx)
		{
			info.SetType(typeof(SerialisationHelper));
		}

		private static CopyToDirectory c_Instance =new CopyToDirectory();

		/// <summary>
		/// Private, so that Instance stays the only object.
		/// </summary>
		private CopyToDirectory()
		{
		}

        /// <summary>
        /// Localised name.
        /// </summary>
        public override string LocalisedName 
        {
            get { return LocalisedString.Load("MethodName_", "$CopyToDirectory"); }
        }

		/// <summary>
		/// A dissemination control for <see cref="Method"/>.
		/// </summary>
		/// <param name="parent">The parent of this new control.</param>
		/// <returns>The newly created control.</returns>
		public override Control CreateControl(Control parent)
		{
			DestinationDirControl control = new DestinationDirControl();
			// Setting Parent also adds the control to parent.Controls.
			control.Parent = parent;
			return control;
		}

		/// <summary>
		/// Creates a <see cref="Disseminator"/>.
		/// </summary>
		/// <param name="args">The arguments for copying.</param>
		/// <param name="format">The <see cref="IReportFormat"/> of the report to be disseminated.</param>
		/// <returns>The newly created copier.</returns>
		public override Disseminator CreateDisseminator(Arguments args, IReportFormat format)
		{
			// Throws InvalidCastException for any other Arguments type.
			return new Copier((DestinationDirArguments)args, this, format);
		}

		/// <summary>
		/// Creates a disseminator from arguments serialised as a hashtable to preserve all the dynamic properties.
		/// </summary>
		/// <param name="format">The report format</param>
		/// <param name="otherArguments">The serialised <see cref="Arguments"/> object</param>
		/// <returns>The newly created copier.</returns>
		public override Disseminator CreateDisseminator(IReportFormat format, Hashtable otherArguments)
		{
			DestinationDirArguments arg = new DestinationDirArguments(otherArguments);
			return new Copier(arg, this, format);
		}

		/// <summary>
		/// The static default method.
		/// </summary>
		public static CopyToDirectory Instance
		{
			get { return c_Instance; }
		}
    }
}
