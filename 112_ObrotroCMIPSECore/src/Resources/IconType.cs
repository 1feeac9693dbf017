namespace Obrotro.CMI.PSE.Core.Resources
{
    /// <summary>
    /// Normal16x16 is 0, so it is the default value.
    /// </summary>
    public enum IconType
    {
        Normal16x16,
        Normal32x32,
        Product,
        // The same values under the names that the other pieces of the extension use.
        Small = Normal16x16,
        SmallIcon = Normal16x16,
        Icon16x16 = Normal16x16,
        Large = Normal32x32,
        LargeIcon = Normal32x32,
        // Other kinds of icon that other pieces name come in the 16x16 size here.
        Auto = Normal16x16,
        Generic = Normal16x16,
        Global = Normal16x16,
        Systemicon = Normal16x16,
        Button = Normal16x16,
        CategoryIcon = Normal16x16,
        Gray = Normal16x16,
        Multiple = Normal16x16,
        Page = Normal16x16,
        Png = Normal16x16,
        Warning = Normal16x16,
    }
}
