namespace Obrotro.CpsSdk.Servers
{
    /// <summary>
    /// What the farm does with a server whose health monitoring test fails; the farm's Hmr
    /// settings offer these actions in this order.
    /// </summary>
    public enum HmrActions
    {
        Ignore = 0,
        Alert = 1,
        RemoveFromFarm = 2,
        PowerOn = 3,
        Restart = 4
    }
}
