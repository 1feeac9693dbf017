using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.Entities;

namespace Obrotro.PasswordManager.Admin.CommonUI
{
	/// <summary>
	/// What a form of an application does, as the user sees it.
	/// </summary>
	public enum WindowAction
	{
		[Description("Logon")]
		Logon,
		[Description("Password change")]
		ChangePassword,
		[Description("Password change confirmation")]
		ConfirmPasswordChange,
		[Description("Password change failure")]
		PasswordChangeFailure
	}

	public class Utilities
	{
		/// <summary>
		/// The Description attribute's text of an enum value, or its name when it has none.
		/// </summary>
		public string GetEnumDescription(Enum value)
		{
			FieldInfo field = value.GetType().GetField(value.ToString());
			if (field != null)
			{
				DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (attributes.Length > 0)
					return attributes[0].Description;
			}
			return value.ToString();
		}

		public WindowAction ConvertFormTypeIntoWindowAction(IPage page)
		{
			switch (page.FormType)
			{
				case FormType.PasswordChange:
					return WindowAction.ChangePassword;
				case FormType.PasswordChangeConfirmation:
					return WindowAction.ConfirmPasswordChange;
				case FormType.PasswordChangeFailure:
					return WindowAction.PasswordChangeFailure;
				default:
					return WindowAction.Logon;
			}
		}

		/// <summary>Opens the help topic that lists the key codes host forms use.</summary>
		public static void ShowVirtualKeyCodeHelp(Control parent)
		{
			Help.ShowHelp(parent, Globals.HelpFile, HelpNavigator.Topic, "Virtual_Key_Codes.html");
		}
	}
}
