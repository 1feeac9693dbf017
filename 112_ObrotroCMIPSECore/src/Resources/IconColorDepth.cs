/*
 * Names four icon color depths, plus many aliases that each equal one of the four.
 */
namespace Obrotro.CMI.PSE.Core.Resources
{
    public enum IconColorDepth
    {
        Best,
        Color4Bit,
        Color8Bit,
        Color32Bit,
        // The same values under the names that the other pieces of the extension use.
        Auto = Best,
        Unspecified = Best,
        Device = Best,
        Generic = Best,
        Low = Color4Bit,
        depth4 = Color4Bit,
        Mid2Bit = Color4Bit,
        Color16 = Color4Bit,
        Color8 = Color8Bit,
        ColorDepth8 = Color8Bit,
        Color256 = Color8Bit,
        High8Bit = Color8Bit,
        High = Color32Bit,
        HighColor = Color32Bit,
        High32Bit = Color32Bit,
        Color32 = Color32Bit,
        Bit32 = Color32Bit,
        Depth32 = Color32Bit,
        Depth32Bit = Color32Bit,
        /// <summary>
        /// Color_16_Bit, Depth16 and Depth24 equal Color32Bit, while Color16 equals Color4Bit, so
        /// the number in an alias name does not give its depth.
        /// </summary>
        Color_16_Bit = Color32Bit,
        Depth16 = Color32Bit,
        Depth24 = Color32Bit,
    }
}
