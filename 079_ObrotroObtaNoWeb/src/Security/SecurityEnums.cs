namespace Obrotro.ObtaNo.Web.Security
{
    /// <summary>
    /// How a user logged in: on a private computer, on a public one (the session cookie is
    /// temporary), or automatically from the permanent cookie.
    /// </summary>
    public enum LoginSecurity
    {
        Private,
        Public,
        AutoLogin
    }

    /// <summary>
    /// The directory entries a search returns.
    /// </summary>
    public enum ADEntryType
    {
        Users,
        Groups,
        UsersAndGroups
    }

    /// <summary>
    /// Whether a permissions expression is evaluated against person or role permissions.
    /// </summary>
    public enum PermissionType
    {
        Person,
        Role
    }

    /// <summary>
    /// The kinds of node of a parsed permissions expression.
    /// </summary>
    internal enum ExpressionType
    {
        Boolean,
        Literal
    }

    /// <summary>
    /// The operators of a permissions expression: '+' (and) and '|' (or).
    /// </summary>
    internal enum BooleanOperator
    {
        And,
        Or
    }
}
