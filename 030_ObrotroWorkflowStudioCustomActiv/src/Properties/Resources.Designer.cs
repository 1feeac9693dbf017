namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string GetText(string name)
        {
            return ResourceManager.GetString(name, resourceCulture);
        }

        private static object GetItem(string name)
        {
            return ResourceManager.GetObject(name, resourceCulture);
        }

        internal static string ActivityDesc_MessageBox { get { return GetText("ActivityDesc_MessageBox"); } }
        internal static string ActivityDesc_SendEmail { get { return GetText("ActivityDesc_SendEmail"); } }
        internal static string ActivityDesc_UserChoice { get { return GetText("ActivityDesc_UserChoice"); } }
        internal static string ActivityDesc_UserDecision { get { return GetText("ActivityDesc_UserDecision"); } }
        internal static string ActivityDesc_UserInput { get { return GetText("ActivityDesc_UserInput"); } }
        internal static string ActivityDesc_UserOption { get { return GetText("ActivityDesc_UserOption"); } }
        internal static string ActivityName_MessageBox { get { return GetText("ActivityName_MessageBox"); } }
        internal static string ActivityName_SendEmail { get { return GetText("ActivityName_SendEmail"); } }
        internal static string ActivityName_UserChoice { get { return GetText("ActivityName_UserChoice"); } }
        internal static string ActivityName_UserDecision { get { return GetText("ActivityName_UserDecision"); } }
        internal static string ActivityName_UserInput { get { return GetText("ActivityName_UserInput"); } }
        internal static string ActivityName_UserOption { get { return GetText("ActivityName_UserOption"); } }
        internal static string ActivityTreePath_WorkflowControl { get { return GetText("ActivityTreePath_WorkflowControl"); } }
        internal static string ActivityTreePath_WorkflowControlDebugging { get { return GetText("ActivityTreePath_WorkflowControlDebugging"); } }
        internal static string BoolDropdown_False { get { return GetText("BoolDropdown_False"); } }
        internal static string BoolDropdown_True { get { return GetText("BoolDropdown_True"); } }
        internal static string GALRETIAMessageBoxIcon_Error { get { return GetText("GALRETIAMessageBoxIcon_Error"); } }
        internal static string GALRETIAMessageBoxIcon_Information { get { return GetText("GALRETIAMessageBoxIcon_Information"); } }
        internal static string GALRETIAMessageBoxIcon_None { get { return GetText("GALRETIAMessageBoxIcon_None"); } }
        internal static string GALRETIAMessageBoxIcon_Question { get { return GetText("GALRETIAMessageBoxIcon_Question"); } }
        internal static string GALRETIAMessageBoxIcon_Warning { get { return GetText("GALRETIAMessageBoxIcon_Warning"); } }
        internal static string ERR__Required_MessageTextInput { get { return GetText("ERR__Required_MessageTextInput"); } }
        internal static string ERR_CannotResolveSMTPServerName { get { return GetText("ERR_CannotResolveSMTPServerName"); } }
        internal static string ERR_SendEmailActivityFailed { get { return GetText("ERR_SendEmailActivityFailed"); } }
        internal static string FADialogResultButtons_Cancel { get { return GetText("FADialogResultButtons_Cancel"); } }
        internal static string FADialogResultButtons_No { get { return GetText("FADialogResultButtons_No"); } }
        internal static string FADialogResultButtons_OK { get { return GetText("FADialogResultButtons_OK"); } }
        internal static string FADialogResultButtons_Yes { get { return GetText("FADialogResultButtons_Yes"); } }
        internal static string FAMessageBoxButtons_OKCancel { get { return GetText("FAMessageBoxButtons_OKCancel"); } }
        internal static string FAMessageBoxButtons_YesNo { get { return GetText("FAMessageBoxButtons_YesNo"); } }
        internal static string FAMessageBoxButtons_YesNoCancel { get { return GetText("FAMessageBoxButtons_YesNoCancel"); } }
        internal static Bitmap InputBox { get { return (Bitmap)GetItem("InputBox"); } }
        internal static Icon InputBox1 { get { return (Icon)GetItem("InputBox1"); } }
        internal static Bitmap MessageBox16 { get { return (Bitmap)GetItem("MessageBox16"); } }
        internal static Bitmap MessageBox32 { get { return (Bitmap)GetItem("MessageBox32"); } }
        internal static string MessagePriority_High { get { return GetText("MessagePriority_High"); } }
        internal static string MessagePriority_Low { get { return GetText("MessagePriority_Low"); } }
        internal static string MessagePriority_Normal { get { return GetText("MessagePriority_Normal"); } }
        internal static string Parameters { get { return GetText("Parameters"); } }
        internal static Bitmap Password { get { return (Bitmap)GetItem("Password"); } }
        internal static string PropDesc_AllowDuplicates { get { return GetText("PropDesc_AllowDuplicates"); } }
        internal static string PropDesc_AttachFiles { get { return GetText("PropDesc_AttachFiles"); } }
        internal static string PropDesc_BCC { get { return GetText("PropDesc_BCC"); } }
        internal static string PropDesc_Body { get { return GetText("PropDesc_Body"); } }
        internal static string PropDesc_CC { get { return GetText("PropDesc_CC"); } }
        internal static string PropDesc_DefaultText { get { return GetText("PropDesc_DefaultText"); } }
        internal static string PropDesc_DialogResult { get { return GetText("PropDesc_DialogResult"); } }
        internal static string PropDesc_From { get { return GetText("PropDesc_From"); } }
        internal static string PropDesc_Host { get { return GetText("PropDesc_Host"); } }
        internal static string PropDesc_InputRequired { get { return GetText("PropDesc_InputRequired"); } }
        internal static string PropDesc_List { get { return GetText("PropDesc_List"); } }
        internal static string PropDesc_ListPropertyName { get { return GetText("PropDesc_ListPropertyName"); } }
        internal static string PropDesc_Message { get { return GetText("PropDesc_Message"); } }
        internal static string PropDesc_MessageBoxCaption { get { return GetText("PropDesc_MessageBoxCaption"); } }
        internal static string PropDesc_MessageBoxIcon { get { return GetText("PropDesc_MessageBoxIcon"); } }
        internal static string PropDesc_MessageBoxText { get { return GetText("PropDesc_MessageBoxText"); } }
        internal static string PropDesc_MessagePriority { get { return GetText("PropDesc_MessagePriority"); } }
        internal static string PropDesc_PasswordCharacter { get { return GetText("PropDesc_PasswordCharacter"); } }
        internal static string PropDesc_Port { get { return GetText("PropDesc_Port"); } }
        internal static string PropDesc_QuestionButtons { get { return GetText("PropDesc_QuestionButtons"); } }
        internal static string PropDesc_QuestionText { get { return GetText("PropDesc_QuestionText"); } }
        internal static string PropDesc_Recipients { get { return GetText("PropDesc_Recipients"); } }
        internal static string PropDesc_RequireSelection { get { return GetText("PropDesc_RequireSelection"); } }
        internal static string PropDesc_SelectedItem { get { return GetText("PropDesc_SelectedItem"); } }
        internal static string PropDesc_SelectedItems { get { return GetText("PropDesc_SelectedItems"); } }
        internal static string PropDesc_Subject { get { return GetText("PropDesc_Subject"); } }
        internal static string PropDesc_UnattendedDecision { get { return GetText("PropDesc_UnattendedDecision"); } }
        internal static string PropDesc_UnattendedSelection { get { return GetText("PropDesc_UnattendedSelection"); } }
        internal static string PropDesc_UserOption_UnattendedSelection { get { return GetText("PropDesc_UserOption_UnattendedSelection"); } }
        internal static string PropDesc_UserSelectedResponse { get { return GetText("PropDesc_UserSelectedResponse"); } }
        internal static string PropDesc_WindowTitle { get { return GetText("PropDesc_WindowTitle"); } }
        internal static string PropName_AllowDuplicates { get { return GetText("PropName_AllowDuplicates"); } }
        internal static string PropName_AttachFiles { get { return GetText("PropName_AttachFiles"); } }
        internal static string PropName_BCC { get { return GetText("PropName_BCC"); } }
        internal static string PropName_Body { get { return GetText("PropName_Body"); } }
        internal static string PropName_CC { get { return GetText("PropName_CC"); } }
        internal static string PropName_DefaultText { get { return GetText("PropName_DefaultText"); } }
        internal static string PropName_DialogResult { get { return GetText("PropName_DialogResult"); } }
        internal static string PropName_From { get { return GetText("PropName_From"); } }
        internal static string PropName_Host { get { return GetText("PropName_Host"); } }
        internal static string PropName_InputRequired { get { return GetText("PropName_InputRequired"); } }
        internal static string PropName_List { get { return GetText("PropName_List"); } }
        internal static string PropName_ListPropertyName { get { return GetText("PropName_ListPropertyName"); } }
        internal static string PropName_Message { get { return GetText("PropName_Message"); } }
        internal static string PropName_MessageBoxCaption { get { return GetText("PropName_MessageBoxCaption"); } }
        internal static string PropName_MessageBoxIcon { get { return GetText("PropName_MessageBoxIcon"); } }
        internal static string PropName_MessageBoxText { get { return GetText("PropName_MessageBoxText"); } }
        internal static string PropName_MessagePriority { get { return GetText("PropName_MessagePriority"); } }
        internal static string PropName_PasswordCharacter { get { return GetText("PropName_PasswordCharacter"); } }
        internal static string PropName_Port { get { return GetText("PropName_Port"); } }
        internal static string PropName_QuestionButtons { get { return GetText("PropName_QuestionButtons"); } }
        internal static string PropName_QuestionText { get { return GetText("PropName_QuestionText"); } }
        internal static string PropName_Recipients { get { return GetText("PropName_Recipients"); } }
        internal static string PropName_RequireSelection { get { return GetText("PropName_RequireSelection"); } }
        internal static string PropName_SelectedItem { get { return GetText("PropName_SelectedItem"); } }
        internal static string PropName_SelectedItems { get { return GetText("PropName_SelectedItems"); } }
        internal static string PropName_Subject { get { return GetText("PropName_Subject"); } }
        internal static string PropName_UnattendedDecision { get { return GetText("PropName_UnattendedDecision"); } }
        internal static string PropName_UnattendedSelection { get { return GetText("PropName_UnattendedSelection"); } }
        internal static string PropName_UserEnteredValue { get { return GetText("PropName_UserEnteredValue"); } }
        internal static string PropName_UserSelectedResponse { get { return GetText("PropName_UserSelectedResponse"); } }
        internal static string PropName_WindowTitle { get { return GetText("PropName_WindowTitle"); } }
        internal static Bitmap SendEmail16 { get { return (Bitmap)GetItem("SendEmail16"); } }
        internal static Bitmap SendEmail32 { get { return (Bitmap)GetItem("SendEmail32"); } }
        internal static Bitmap UserChoice { get { return (Bitmap)GetItem("UserChoice"); } }
        internal static Icon UserChoice1 { get { return (Icon)GetItem("UserChoice1"); } }
        internal static Bitmap UserChoice16 { get { return (Bitmap)GetItem("UserChoice16"); } }
        internal static Bitmap UserChoice32 { get { return (Bitmap)GetItem("UserChoice32"); } }
        internal static Icon UserDecision { get { return (Icon)GetItem("UserDecision"); } }
        internal static Bitmap UserDecision16 { get { return (Bitmap)GetItem("UserDecision16"); } }
        internal static Bitmap UserDecision32 { get { return (Bitmap)GetItem("UserDecision32"); } }
        internal static Bitmap UserInput { get { return (Bitmap)GetItem("UserInput"); } }
        internal static Icon UserOption { get { return (Icon)GetItem("UserOption"); } }
        internal static Bitmap UserOption16 { get { return (Bitmap)GetItem("UserOption16"); } }
        internal static Bitmap UserOption32 { get { return (Bitmap)GetItem("UserOption32"); } }
        internal static string VALERR_AllowDuplicates { get { return GetText("VALERR_AllowDuplicates"); } }
        internal static string VALERR_BadBinding_Mandatory { get { return GetText("VALERR_BadBinding_Mandatory"); } }
        internal static string VALERR_BCC_Invalid { get { return GetText("VALERR_BCC_Invalid"); } }
        internal static string VALERR_Body { get { return GetText("VALERR_Body"); } }
        internal static string VALERR_CC_Invalid { get { return GetText("VALERR_CC_Invalid"); } }
        internal static string VALERR_From { get { return GetText("VALERR_From"); } }
        internal static string VALERR_From_Invalid { get { return GetText("VALERR_From_Invalid"); } }
        internal static string VALERR_Host { get { return GetText("VALERR_Host"); } }
        internal static string VALERR_InputRequired { get { return GetText("VALERR_InputRequired"); } }
        internal static string VALERR_List { get { return GetText("VALERR_List"); } }
        internal static string VALERR_ListPropertyName { get { return GetText("VALERR_ListPropertyName"); } }
        internal static string VALERR_Message { get { return GetText("VALERR_Message"); } }
        internal static string VALERR_MessageBoxCaption { get { return GetText("VALERR_MessageBoxCaption"); } }
        internal static string VALERR_MessageBoxText { get { return GetText("VALERR_MessageBoxText"); } }
        internal static string VALERR_PasswordChar { get { return GetText("VALERR_PasswordChar"); } }
        internal static string VALERR_Port { get { return GetText("VALERR_Port"); } }
        internal static string VALERR_Recipient_Invalid { get { return GetText("VALERR_Recipient_Invalid"); } }
        internal static string VALERR_Recipients { get { return GetText("VALERR_Recipients"); } }
        internal static string VALERR_RequireSelection { get { return GetText("VALERR_RequireSelection"); } }
        internal static string VALERR_StopOnError { get { return GetText("VALERR_StopOnError"); } }
        internal static string VALERR_Subject { get { return GetText("VALERR_Subject"); } }
        internal static string VALERR_WindowTitle { get { return GetText("VALERR_WindowTitle"); } }
    }
}
