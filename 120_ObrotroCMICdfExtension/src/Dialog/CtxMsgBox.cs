/*
 * Shows localized message boxes through CtxMessageBox: warnings and errors with a single OK
 * button, and Continue/No questions. Every text comes from Localizer.Load by subsystem id and
 * string id.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CdfExtension.Dialog
{
    internal static class CtxMsgBox
    {
        internal static void ShowError(IWin32Window parent, string subSysId, string stringId, params string[] formatStrs)
        {
            ShowInternal(parent, MessageBoxIcon.Error, subSysId, stringId, formatStrs);
        }

        internal static void ShowWarning(IWin32Window parent, string subSysId, string stringId, params string[] formatStrs)
        {
            ShowInternal(parent, MessageBoxIcon.Warning, subSysId, stringId, formatStrs);
        }

        /// <summary>
        /// The loaded text is a format string filled from formatStrs, so a string containing {0}
        /// needs at least one argument. The title is always the product error title, even for
        /// warnings.
        /// </summary>
        private static void ShowInternal(IWin32Window parent, MessageBoxIcon icon, string subSysId, string stringId, params string[] formatStrs)
        {
            string fmtStr = Localizer.Load(subSysId, stringId);
            CtxMessageBoxOptions msgOptions = new CtxMessageBoxOptions(String.Format(fmtStr, formatStrs), Localizer.Load("CDF_PRODUCT_", "$ERROR_TITLE"));
            msgOptions.Buttons = CtxButton.OK;
            msgOptions.Icon = icon;
            msgOptions.Parent = parent;
            CtxMessageBox.Show(msgOptions);
        }

        /// <summary>
        /// Returns true when the user picks No, which is also the default button.
        /// </summary>
        internal static bool AskQuestion(IWin32Window parent, string subSysId, string stringId)
        {
            CtxMessageBoxOptions msgOptions = new CtxMessageBoxOptions(Localizer.Load(subSysId, stringId), Localizer.Load("CDF_PRODUCT_", "$ERROR_TITLE"));
            msgOptions.Buttons = CtxButton.Continue | CtxButton.No;
            msgOptions.DefaultButton = CtxButton.No;
            msgOptions.Icon = MessageBoxIcon.Question;
            msgOptions.Parent = parent;
            return (CtxMessageBox.Show(msgOptions) == CtxButton.No);
        }

        /// <summary>
        /// Same as the overload above, but the title is loaded from the caller's subsystem instead
        /// of the product error title.
        /// </summary>
        internal static bool AskQuestion(IWin32Window parent, string subSysId, string stringId, string titleId)
        {
            CtxMessageBoxOptions msgOptions = new CtxMessageBoxOptions(Localizer.Load(subSysId, stringId), Localizer.Load(subSysId, titleId));
            msgOptions.Buttons = CtxButton.Continue | CtxButton.No;
            msgOptions.DefaultButton = CtxButton.No;
            msgOptions.Icon = MessageBoxIcon.Question;
            msgOptions.Parent = parent;
            return (CtxMessageBox.Show(msgOptions) == CtxButton.No);
        }
    }
}
