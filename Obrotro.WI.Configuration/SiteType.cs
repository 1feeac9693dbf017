namespace Obrotro.WI.Configuration
{
    /// <summary>
    /// The kind of site a configuration belongs to. Unknown is 0 (SiteTypeStrings.FromInt treats 0 as
    /// Unknown without a lookup). WebInterface and PNAgent are the names the configurations report
    /// for themselves and stand for the same values as WI and PNA, which ConfigurationFactory
    /// switches on when it clones them.
    /// </summary>
    public enum SiteType
    {
        Unknown = 0,
        WI,
        PNA,
        MCM,
        Bad,
        WebInterface = WI,
        PNAgent = PNA,
    }
}
