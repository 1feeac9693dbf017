namespace WFSManagementUI
{
    /// <summary>
    /// The groups of the outlook bar by position (GroupID and OutlookControl.SelectGroup take
    /// the position), in the order the main window adds them.
    /// </summary>
    public static class EnumGroup
    {
        public const int Community = 0;
        public const int Design = 1;
        public const int Manage = 2;
        public const int Settings = 3;
    }
}
