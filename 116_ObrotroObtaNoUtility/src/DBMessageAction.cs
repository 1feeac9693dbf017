using System;

namespace Obrotro.ObtaNo.Utility
{
	/// <summary>
	/// Action to take for a database message.
	/// </summary>
	public enum DbMessageAction
	{
		/// <summary>
		/// None is zero, so an unset field of this type means None.
		/// </summary>
		None,
		Add
	}
}
