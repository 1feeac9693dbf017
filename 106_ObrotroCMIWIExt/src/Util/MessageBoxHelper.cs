using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Util
{
	/// <summary>
	/// All boxes share one localized caption and the MESSAGEBOX prefix, and locKey is passed
	/// without the "_Message" suffix. The caption is loaded once, when the class is first used.
	/// </summary>
	public class MessageBoxHelper
	{
		// Base for message box captions.
		private static readonly string CAPTION = Localizer.Load(Localizer.MESSAGEBOX, "$GenericCaption");

		public MessageBoxHelper() {}

		/// <summary>
		/// Pop-up a modal warning message box with the Yes and No buttons.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		public static CtxButton YesNoBox(string locKey)
		{
			// A literal null becomes the args array, so the message is not formatted and braces
			// stay literal.
			return YesNoBox(locKey, null);
		}

		/// <summary>
		/// Pop-up a modal warning message box with the Yes and No buttons.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		/// <param name="args">Objects to be replaced in the message text</param>
		public static CtxButton YesNoBox(string locKey, params object[] args)
		{
			// locKey "$Foo" shows the text stored under "$Foo_Message".
			string message = Localizer.LoadMessageBoxMessage(Localizer.MESSAGEBOX, locKey, args);
			return CtxMessageBox.Show(message, CAPTION, CtxButton.YesNo, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Pop-up a modal warning message box with the Yes and No buttons.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		/// <param name="defaultButton">Default button (YES or NO).</param>
		/// <param name="args">Objects to be replaced in the message text</param>
		public static CtxButton YesNoBox(string locKey, CtxButton defaultButton, params object[] args)
		{
			string message = Localizer.LoadMessageBoxMessage(Localizer.MESSAGEBOX, locKey, args);
			// defaultButton chooses whether Yes or No starts focused.
			return CtxMessageBox.Show(message, CAPTION, CtxButton.YesNo, defaultButton, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Pop-up a modal error message box with the OK button.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		public static CtxButton ErrorBox(string locKey)
		{
			return ErrorBox(locKey, null);
		}

		/// <summary>
		/// Pop-up a modal error message box with the OK button.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		/// <param name="args">Objects to be replaced in the message text</param>
		public static CtxButton ErrorBox(string locKey, params object[] args)
		{
			string message = Localizer.LoadMessageBoxMessage(Localizer.MESSAGEBOX, locKey, args);
			return CtxMessageBox.Show(message, CAPTION, CtxButton.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Pops-up an error box with a details button
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		/// <param name="args">Objects to be replaced in the message and details text</param>
		/// <returns>The button pressed</returns>
		public static CtxButton DetailedErrorBox(string locKey, params object[] args)
		{
			string message = Localizer.LoadMessageBoxMessage(Localizer.MESSAGEBOX, locKey, args);
			// The details text uses the same key with "_Details" and the same args, so both texts
			// share one placeholder numbering.
			string details = Localizer.LoadMessageBoxDetails(Localizer.MESSAGEBOX, locKey, args);

  			// The cast on null selects the overload taking a LinkLabelLinkClickedEventHandler, and
  			// no link handler is attached.
  			return CtxMessageBox.Show(message, CAPTION, CtxButton.OK, CtxButton.OK, 
				MessageBoxIcon.Hand, details, true, (LinkLabelLinkClickedEventHandler)null);
		}

		/// <summary>
		/// Pop-up a modal warning message box with the OK button.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		public static CtxButton WarningBox(string locKey)
		{
			return WarningBox(locKey, null);
		}

		/// <summary>
		/// Pop-up a modal warning message box with the OK button.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		/// <param name="args">Objects to be replaced in the message text</param>
		public static CtxButton WarningBox(string locKey, params object[] args)
		{
			string message = Localizer.LoadMessageBoxMessage(Localizer.MESSAGEBOX, locKey, args);
			// A warning uses the Exclamation icon, an error uses Hand, and information uses
			// Asterisk.
			return CtxMessageBox.Show(message, CAPTION, CtxButton.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Pop-up a modal information message box with the OK button.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		public static CtxButton InfoBox(string locKey)
		{
			return InfoBox(locKey, null);
		}

		/// <summary>
		/// Pop-up a modal information message box with the OK button.
		/// </summary>
		/// <param name="locKey">Resource key for localized text.</param>
		/// <param name="args">Objects to be replaced in the message text</param>
		public static CtxButton InfoBox(string locKey, params object[] args)
		{
			string message = Localizer.LoadMessageBoxMessage(Localizer.MESSAGEBOX, locKey, args);
			return CtxMessageBox.Show(message, CAPTION, CtxButton.OK, MessageBoxIcon.Asterisk);
		}
	}
}
