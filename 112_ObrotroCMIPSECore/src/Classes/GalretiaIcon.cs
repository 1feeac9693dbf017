using System.Drawing;

using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Holds an Icon.
    /// </summary>
    public class GalretiaIcon
    {
        // The icon stream is stored in serialized form here
        byte[] iconStream;

        public GalretiaIcon(byte[] iconStream)
        {
            // The array is stored by reference, so later changes to the caller's array show up
            // here.
            this.iconStream = iconStream;
        }

        public GalretiaIcon(System.Drawing.Icon icon)
        {
            iconStream = Services.ResIcon.GetIconData(icon);
        }

        private GalretiaIcon() {} // For XmlSerialization

        public byte[] IconStream
        {
            get { return iconStream; }
            set { iconStream = value; }
        }
    }
}
