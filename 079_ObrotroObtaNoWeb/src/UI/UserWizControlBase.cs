using System.Web.UI;
using BLPerson = Obrotro.ObtaNo.BusinessLogic.Person;

namespace Obrotro.ObtaNo.Web.UI
{
	/// <summary>
	///     This WIZ control loosely defines the semantics of the Initialize and Validate methods
	/// </summary>
	public abstract class UserWizControlBase : CoreUserControl
	{
		#region Public Methods

		/// <summary>
		///     Initializes the control for editing the given person.
		///     Returns true by default.
		/// </summary>
		public virtual bool InitEdit(BLPerson person)
		{
			// A step with nothing to load can keep this default of true.
			return true;
		}

		/// <summary>
		///     Defines the parameters for new records.
		/// </summary>
		public virtual void InitNew()
		{}

		/// <summary>
		///     Defines the parameters for updated records.
		/// </summary>
		public virtual void InitUpdated()
		{}

		/// <summary>
		///     This method defines the semantics of Validate for any associated WIZ control.
		///     If overridden, the supporting control should return error messages and/or HTML
		///     appropriately formatted for inclusion within an HTML table.
		/// </summary>
		public virtual string Validate(int editPid)
		{
			// An empty string is what a step with nothing to report returns. Non-empty output is
			// placed inside an HTML table.
			return string.Empty;
		}


		#endregion Public Methods
	}
}
