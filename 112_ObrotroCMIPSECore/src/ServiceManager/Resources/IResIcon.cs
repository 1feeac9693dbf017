/*
 * Icon resource contract. It fetches images or icons by id, size and color depth, cached or
 * uncached, and builds images from raw bytes. It also resizes images between small and large and
 * turns an image or icon back into bytes.
 */
using System.Drawing;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Resources
{
    public interface IResIcon
    {
        Image GetCachedImage(IconId id, IconType imageSize, IconColorDepth requestedColorDepth);
        Image GetCachedImage(IconId id);
        Image GetCachedImage(IconId id, IconType imageSize);
        Image GetCustomLargeImage(byte[] imageData);
        Icon GetCachedIcon(IconId id);
        CustomImagesEntry GetCachedCustomImages(byte[] imageData);
        Icon GetUncachedIcon(IconId id, IconType imageSize, IconColorDepth requestedColorDepth);
        Image GetUncachedImage(CtxIcon ctxIcon);
        Image ResizeToSmallImage(Image fullSizeImage);
        Image ResizeToLargeImage(Image smallImage);
        byte[] GetIconData(Image srcImage);
        byte[] GetIconData(Icon srcIcon);
    }
}
