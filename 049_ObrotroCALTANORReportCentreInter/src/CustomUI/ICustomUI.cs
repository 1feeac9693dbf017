/*
 * A category page that receives the report object and the property to edit. It raises
 * AllowNavigation to allow or block moving on, and exposes OnActivate.
 */
using System.Reflection;

namespace Obrotro.CMI.ReportCentre.Interface.CustomUI
{
	/// <summary>
	/// Summary description for ICustomUI.
	/// </summary>
	public interface ICustomUI : ICategoryDescriptor
	{
		IReportType EditableObject
		{
			set;
		}

		PropertyInfo EditableProperty
		{
			set;
		}

		event NavigationHandler AllowNavigation;

		void OnActivate();

		ICategoryDescriptor Category
		{
			get;
		}

	}
}
