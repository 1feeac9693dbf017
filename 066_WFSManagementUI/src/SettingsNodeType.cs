namespace WFSManagementUI
{
    /// <summary>The kinds of node of the settings tree: a security category (server) and its roles.</summary>
    public enum SettingsNodeType
    {
        SecurityCategory,
        SecurityRoles
    }
}
