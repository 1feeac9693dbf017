namespace Obrotro.CMI.PSE.Core.Resources
{
    /// <summary>
    /// Best is 0, so it is the default value.
    /// </summary>
    public enum IconColorDepth
    {
        Best,
        Color4Bit,
        Color8Bit,
        Color32Bit,
    }
}
