using System;
using System.Reflection;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// The lookups below match only an EditorDescriptionAttribute on the type. A plain
	/// DescriptionAttribute is ignored, and the fallbacks are type.Name and an empty string.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false)]
	public class EditorDescriptionAttribute : DescriptionAttribute
	{
		public EditorDescriptionAttribute(string localisedNameID, string localisedDescriptionID) : base(localisedNameID, localisedDescriptionID)
		{
		}

		/// <summary>
		/// Gets the localised name of a member info
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static new public string GetLocalisedName(Type type)
		{
			string returnValue = GetLocalisedName(typeof (EditorDescriptionAttribute), type, Assembly.GetAssembly(type));
			if (returnValue == null)
			{
				returnValue = type.Name;
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the localised dscription of a member info
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static new public string GetLocalisedDescription(Type type)
		{
			string returnValue = GetLocalisedDescription(typeof (EditorDescriptionAttribute), type, Assembly.GetAssembly(type));
			if (returnValue == null)
			{
				returnValue = "";
			}
			return returnValue;
		}

	}
}
