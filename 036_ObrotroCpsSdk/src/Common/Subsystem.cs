namespace Obrotro.CpsSdk.Constants
{
    /// <summary>
    /// Ids of the farm subsystems whose events the SDK subscribes to; an event is matched on its
    /// subsystem id and event id together.
    /// </summary>
    internal static class Subsystem
    {
        internal const ushort MFCOMMON = 1;
        internal const ushort BROWSERCOMMON = 2;
        internal const ushort COMMONCOMMON = 3;
        internal const ushort SRV = 4;
        internal const ushort MFINI = 5;
        internal const ushort BROWSERINI = 6;
        internal const ushort FARMBROWSER = 7;
        internal const ushort COMMONAPP = 8;
        internal const ushort SMACOMMON = 9;
        internal const ushort COMAPP = 10;
        internal const ushort COMSRV = 11;
        internal const ushort CRMSCONFIG = 12;
        internal const ushort ADMINTOOL = 13;
    }
}
