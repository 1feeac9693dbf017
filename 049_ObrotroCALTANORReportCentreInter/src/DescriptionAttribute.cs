/*
 * Holds resource IDs for a localised name and description on a class, property or field, and
 * resolves them against a string resource in the assembly of the member or type. The public
 * lookups find the attribute by reflection and fetch the string through GetResourceString. Names
 * fall back to the member or type name, and descriptions fall back to an empty string. Subclasses
 * reuse the protected overloads with their own attribute type.
 */
using System;
using System.Reflection;
using System.Resources;
using System.ComponentModel;


namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for DescriptionAttribute.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false
		)]
	public class DescriptionAttribute : Attribute
	{
		protected string m_NameID;
		protected string m_DescriptionID;

		public DescriptionAttribute(string localisedNameID, string localisedDescriptionID)
		{
			m_NameID = localisedNameID;
			m_DescriptionID = localisedDescriptionID;
		}

		public DescriptionAttribute(string localisedNameID) : this(localisedNameID, null)
		{
		}

		#region "Properties"

		/// <summary>
		/// These are private, yet the static helpers here can read them on any DescriptionAttribute
		/// instance, including instances of derived attribute types.
		/// </summary>
		private string LocalisedNameID
		{
			get
			{
				return m_NameID;
			}
		}

		private string LocalisedDescriptionID
		{
			get
			{
				return m_DescriptionID;
			}
		}

		#endregion

		protected static string GetResourceString(string id, Assembly ass)
		{
			// A null or empty ID yields null, so callers use their fallback.
			if (id == null || id.Equals(""))
			{
				return null;
			}

			string assemblyName = ass.GetName().Name;
			// For an assembly named Reports, this gives the base name
			// Reports.Localisation.LocalisedStrings.
			string resourceFileName = assemblyName + ".Localisation.LocalisedStrings";
			try
			{
				ResourceManager resource = new ResourceManager(resourceFileName, ass);
				// Returns null when the ID is not in the resource set.
				return resource.GetString(id);
			} 
			catch (MissingManifestResourceException)
			{
				return null;
			}
		
		}


		/// <summary>
		/// Gets the localised name of a member info
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static public string GetLocalisedName(MemberInfo member)
		{
			string returnValue = GetLocalisedName(typeof (DescriptionAttribute), member, member.DeclaringType.Assembly);
			if (returnValue == null)
			{
				returnValue = member.Name;
			}
			return returnValue;
		}

		static public string GetLocalisedName(Type type)
		{
			string returnValue = GetLocalisedName(typeof (DescriptionAttribute), type, Assembly.GetAssembly(type));
			if (returnValue == null)
			{
				returnValue = type.Name;
			}
			return returnValue;
		}

		/// <summary>
		/// attributeType selects which attribute class to look for. Inherited attributes are
		/// ignored and only the first match is used. The result is null when the attribute is
		/// missing or its string cannot be found.
		/// </summary>
		protected static string GetLocalisedName(Type attributeType, MemberInfo member, Assembly ass)
		{
			DescriptionAttribute[] nameAtt = (member.GetCustomAttributes(attributeType, false)) as DescriptionAttribute[];
			string returnValue = null;
			if (nameAtt.Length != 0)
			{
				returnValue = GetResourceString(nameAtt[0].LocalisedNameID, ass);
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the localised dscription of a member info
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static public string GetLocalisedDescription(MemberInfo member)
		{
			// Descriptions fall back to an empty string, not to the member name.
			string returnValue = GetLocalisedDescription(typeof (DescriptionAttribute), member, member.DeclaringType.Assembly);
			if (returnValue == null)
			{
				returnValue = "";
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the localised dscription of a type
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static public string GetLocalisedDescription(Type type)
		{
			string returnValue = GetLocalisedDescription(typeof (DescriptionAttribute), type, Assembly.GetAssembly(type));
			if (returnValue == null)
			{
				returnValue = "";
			}
			return returnValue;
		}

		protected static string GetLocalisedDescription(Type attributeType, MemberInfo member, Assembly ass)
		{
			DescriptionAttribute[] descAtt = (member.GetCustomAttributes(attributeType, false)) as DescriptionAttribute[];
			string returnValue = null;
			if (descAtt.Length != 0)
			{
				returnValue = GetResourceString(descAtt[0].LocalisedDescriptionID, ass);
			}
			return returnValue;
		}
	}
}
