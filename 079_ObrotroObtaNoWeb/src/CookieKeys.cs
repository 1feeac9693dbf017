namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// The names of the values kept in the session and permanent cookie dictionaries.
    /// </summary>
    public static class CookieKeys
    {
        public const string CompID = "CompID";
        public const string DNode = "DNode";
        public const string EmailAddress = "EmailAddress";
        public const string LoginName = "LoginName";
        public const string Name = "Name";
        public const string PID = "PID";
        public const string Password = "Password";
        public const string ProviderID = "ProviderID";
        public const string Public = "Public";
        public const string SessionID = "SessionID";
        public const string Version = "Version";
    }
}
