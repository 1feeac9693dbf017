namespace AzmanCmdlets
{
    /// <summary>
    /// The delegation roles that Add-, Get- and Remove-AzmanPolicyAdmin manage. A policy submitter
    /// (the workflow studio's writer) is held as a policy administrator.
    /// </summary>
    public enum DelegationRoleType
    {
        PolicyAdmin,
        PolicyReader,
        DelegatedUser,
        PolicySubmitter = PolicyAdmin
    }
}
