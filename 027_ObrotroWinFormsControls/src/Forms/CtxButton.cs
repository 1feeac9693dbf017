using System;

namespace Obrotro.WinFormsControls.Forms
{
	/// <summary>
	/// The buttons of a CtxMessageBox, one flag each; a set of flags picks the buttons shown, and
	/// Show returns the single flag of the button clicked.
	/// </summary>
	[Flags]
	public enum CtxButton
	{
		None = 0,
		OK = 0x0001,
		Cancel = 0x0002,
		Yes = 0x0004,
		No = 0x0008,
		Abort = 0x0010,
		Retry = 0x0020,
		Ignore = 0x0040,
		Quit = 0x0080,
		Continue = 0x0100,

		OKCancel = OK | Cancel,
		YesNo = Yes | No,
		YesNoCancel = Yes | No | Cancel,
		RetryCancel = Retry | Cancel,
		AbortRetryIgnore = Abort | Retry | Ignore,
		ContinueCancel = Continue | Cancel,

		// The same buttons under the names that callers of other versions use.
		Ok = OK,
		BT_OK = OK,
		Button_OK = OK,
		CTX_OK = OK,
		YES = Yes,
		YESNO = YesNo,
		OkCancel = OKCancel,
		cdsbOKCancel = OKCancel,
		/// <summary>The second button of a Yes/No box: No.</summary>
		Button2 = No
	}
}
