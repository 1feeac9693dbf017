using System;
using System.Reflection;
using System.ComponentModel;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// This is an extenstion to the description attribute to enable you
	/// to supply a short step description for a wizard page
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false)]
	public class WizardDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		/// No constructor takes this, so it can only be set as a named argument where the attribute
		/// is applied.
		/// </summary>
		protected string m_StepDescriptionID;
		public WizardDescriptionAttribute(string localisedNameID, string localisedDescriptionID) : base(localisedNameID, localisedDescriptionID)
		{
		}

		/// <summary>
		/// Gets the localised name of a type
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static new public string GetLocalisedName(Type type)
		{
			//Try and use the wizard description
			string returnValue = GetLocalisedName(typeof (WizardDescriptionAttribute), type, Assembly.GetAssembly(type));
			// Only a WizardDescriptionAttribute on the type is looked at. A plain
			// DescriptionAttribute is ignored here.
			if (returnValue == null)
			{
				//If it's not present fall back to the type name
				returnValue = type.Name;
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the localised dscription of a type
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static new public string GetLocalisedDescription(Type type)
		{
			string returnValue = GetLocalisedDescription(typeof (WizardDescriptionAttribute), type, Assembly.GetAssembly(type));
			if (returnValue == null)
			{
				returnValue = "";
			}
			return returnValue;
		}

		/// <summary>
		/// Gets or sets the step description identifier.
		/// </summary>
		/// <value>The step description identifier.</value>
		public string StepDescriptionID
		{
			get
			{
				return m_StepDescriptionID;
			}
			set
			{
				m_StepDescriptionID = value;
			}
		}

		/// <summary>
		/// Gets the localised description of a type
		/// </summary>
		/// <param name="member">Member Info</param>
		/// <returns>out member insert</returns>
		static public string GetLocalisedStepDescription(Type type)
		{
			//The following should always be one, but just in case.
			WizardDescriptionAttribute[] descAtt = (type.GetCustomAttributes(typeof (WizardDescriptionAttribute), false)) as WizardDescriptionAttribute[];
			string returnValue = null;
			if (descAtt.Length != 0)
			{
				// A null or empty step id, or a missing resource, gives null here.
				returnValue = DescriptionAttribute.GetResourceString(descAtt[0].StepDescriptionID, Assembly.GetAssembly(type));
			}
			//Fall back to the last stand method of getting the return description
			if (returnValue == null)
			{
				// Binds to this class's GetLocalisedName, so the chain is step description, then
				// wizard name, then type name. The result is never null.
				returnValue = GetLocalisedName(type);
			}
			return returnValue;
		}


	}
}
