namespace WFSManagementUI
{
    /// <summary>What the job wizard does with the job: deploy it only, run it now, or schedule it.</summary>
    public enum ScheduleType
    {
        DeployOnly,
        RunNow,
        Custom
    }
}
