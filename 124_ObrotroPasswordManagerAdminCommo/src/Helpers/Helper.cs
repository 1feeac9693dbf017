using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonControls;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;

namespace Obrotro.PasswordManager.Admin.CommonUI.Helpers
{
	public static class Helper
	{
		/// <summary>
		/// What ProcessGeneralException did: NONE when the exception was not one of the tools' own
		/// and was only reported as a general failure.
		/// </summary>
		public enum DisplayAction
		{
			NONE,
			ERROR,
			WARNING,
			EXIT
		}

		/// <summary>
		/// Logs the exception and tells the user. A data version mismatch ends the program after
		/// its message, since nothing can be read; a partly failed enumeration is a warning; the
		/// tools' own exceptions show their message; anything else shows a general error.
		/// </summary>
		public static DisplayAction ProcessGeneralException(Exception ex)
		{
			if (ex is DataVersionException)
			{
				Log.Error(ex);
				Display.Error(((DataVersionException)ex).ExceptionId);
				System.Windows.Forms.Application.Exit();
				return DisplayAction.EXIT;
			}
			if (ex is EntityEnumerationException)
			{
				Log.Warning(ex);
				Display.Warning(((EntityEnumerationException)ex).ExceptionId);
				return DisplayAction.WARNING;
			}
			if (ex is ValidationException)
			{
				Log.Warning(ex);
				ValidationException vex = (ValidationException)ex;
				Display.Error(vex.FirstValidationIssue != null ? vex.FirstValidationIssue.Target + vex.FirstValidationIssue.Code : vex.ExceptionId);
				return DisplayAction.ERROR;
			}
			if (ex is PasswordManagerException)
			{
				Log.Error(ex);
				Display.Error(((PasswordManagerException)ex).ExceptionId);
				return DisplayAction.ERROR;
			}
			Log.Error(ex);
			Display.ErrorText(Globals.LocalizedStrings.Load("PasswordManager_Error_", "General", ex.Message));
			return DisplayAction.NONE;
		}

		/// <summary>
		/// True when sRef names a data store of this tool's data version. Otherwise, unless silent,
		/// the user is told why.
		/// </summary>
		public static bool CheckDataStore(IStorageReference sRef, bool silent)
		{
			string problem = null;
			if (sRef == null || !sRef.Exists())
			{
				problem = "DataStoreNotFound";
			}
			else
			{
				try
				{
					new TemplateManager().ReadAllTemplateNames(sRef);
				}
				catch (DataVersionException ex)
				{
					problem = ex.ExceptionId;
				}
			}
			if (problem != null && !silent)
				Display.Error(problem);
			return problem == null;
		}
	}

	/// <summary>
	/// Messages to the user, by message id, and the tools' icons.
	/// </summary>
	public static class Display
	{
		public static void Error(string messageId)
		{
			ErrorText(Globals.LocalizedStrings.Load("PasswordManager_Error_", messageId));
		}

		public static void Warning(string messageId)
		{
			MessageBox.Show(Globals.LocalizedStrings.Load("PasswordManager_Error_", messageId), Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		internal static void ErrorText(string text)
		{
			MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static Icon GetLargeIcon(IconLibrary.IconId iconId)
		{
			return IconLibrary.GetLargeIcon(iconId, Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);
		}

		private static string Caption
		{
			get { return Globals.LocalizedStrings.Load("PasswordManager_", "Caption"); }
		}
	}
}
