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
    }
}
