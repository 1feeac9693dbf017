namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// Fixed, not translated strings of the editors: separators, property and type names, and the
    /// binding text "[Activity=name, Path=member]" that the text editor inserts.
    /// </summary>
    internal static class EnglishOnly
    {
        public const string ACTIVITY = "ACTIVITY";
        public const string PATH = "PATH";
        public const string ADPROP_DISTNAME = "distinguishedName";
        public const string Activity_ExcludedProp_Name = "Name";
        public const string Activity_ExcludedProp_Description = "Description";
        public const string Activity_ExcludedProp_QualName = "QualifiedName";
        public const string COUNT_PROP = "Count";
        public const string OBJECT_TYPENAME = "System.Object";
        public const string PSOBJECT_TYPENAME = "System.Management.Automation.PSObject";
        public const string PSVARIABLE_TYPENAME = "System.Management.Automation.PSVariable";
        public const string COMMA_CHAR = ",";
        public const string PERIOD_CHAR = ".";
        public const string EQUAL_CHAR = "=";
        public const string OPENBRACKET_CHAR = "[";
        public const string CLOSEBRACKET_CHAR = "]";
        public const string SUBFOLDER_CHAR = "\\";
        public const string TEXTEDITOR_ACTIVTY_FORMAT = "[Activity={0}, Path={1}]";
        public const string TEXTEDITOR_MEMBER_FORMAT = "{0}.{1}";
        public const string TEXTEDITOR_LANGUAGE = "WorkflowStudioBinding";
    }
}
