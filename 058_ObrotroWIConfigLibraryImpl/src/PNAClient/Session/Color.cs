/*
 * Holds the colour depths offered for a session as independent flags plus a server-default switch:
 * 16 colours, 256 colours, high colour and true colour. A new instance allows every depth and has
 * UseServerDefault off. The setters store values without cross-checks, so every depth can be
 * cleared at the same time.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class Color : IColor
    {
        /// <summary>
        /// defaultSetting backs UseServerDefault; each of the other four fields maps to the
        /// property of the matching name.
        /// </summary>
        bool defaultSetting, colors16, colors256, highColor, trueColor;

        public Color()
        {
            defaultSetting = false;
            colors16 = colors256 = highColor = trueColor = true;
        }

        public bool UseServerDefault
        {
            get
            {
                return defaultSetting;
            }

            set
            {
                defaultSetting = value;
            }
        }

        public bool Colors16
        {
            get
            {
                return colors16;
            }

            set
            {
                colors16 = value;
            }
        }

        public bool Colors256
        {
            get
            {
                return colors256;
            }

            set
            {
                colors256 = value;
            }
        }

        public bool HighColor
        {
            get
            {
                return highColor;
            }

            set
            {
                highColor = value;
            }
        }

        public bool TrueColor
        {
            get
            {
                return trueColor;
            }

            set
            {
                trueColor = value;
            }
        }
    }
}
