using System;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// Summary description for ObjectSingleSelection.
	/// </summary>
	[Serializable]
	public class ObjectSingleSelection : ObjectSelection
	{
		/// <summary>
		/// Adds no members; only its type tells it apart from ObjectSelection.
		/// </summary>
		public ObjectSingleSelection()
		{
		}
	}
}
