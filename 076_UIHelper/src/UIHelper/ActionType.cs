/*
 * Three action kinds with explicit integer values from 0 to 2.
 */
namespace UIHelper
{
    public enum ActionType
    {
        Deployed = 0,
        Scheduled = 1,
        Revoked = 2,
    }
}
