/*
 * Four job states with explicit integer values from 0 to 3.
 */
namespace UIHelper
{
    public enum JobStatus
    {
        Deployed = 0,
        Scheduled = 1,
        Disabled = 2,
        Deleted = 3,
    }
}
