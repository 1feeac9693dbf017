/*
 * Wraps KeyboardPassthroughOption in three shared instances that carry a localized ToString.
 * Because the constructor is private, only Local, Remote and Fullscreen ever exist.
 * FromKeyPassthroughOption maps an option to its instance, and KeyPassthroughOption maps back, so
 * instances can be compared by reference.
 */
using System;
using Obrotro.WI.Configuration.Client;

using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.ClientConnection
{
    public class KeyPassthroughLocation
    {
	    public static readonly KeyPassthroughLocation Local = new KeyPassthroughLocation (KeyboardPassthroughOption.Local);
	    public static readonly KeyPassthroughLocation Remote = new KeyPassthroughLocation(KeyboardPassthroughOption.Remote);
        public static readonly KeyPassthroughLocation Fullscreen = new KeyPassthroughLocation(KeyboardPassthroughOption.Fullscreen);

        private KeyboardPassthroughOption m_Option;
        /// <summary>
        /// Private, so no instances beyond the three static fields can be created.
        /// </summary>
        private KeyPassthroughLocation(KeyboardPassthroughOption option)
        {
            m_Option = option;
        }

        /// <summary>
        /// Returns the KeyboardPassthorughOption associated with 
        /// this class. 
        /// </summary>
        public KeyboardPassthroughOption KeyPassthroughOption
        {
            get { return m_Option; }
        }

        /// <summary>
        /// Given a KeyboardPassThroughOption, this method returns 
        /// the corresponding KeyPassThroughLocation
        /// </summary>
        public static KeyPassthroughLocation FromKeyPassthroughOption(KeyboardPassthroughOption option)
        {
            // Any option other than Local or Remote, including undefined enum values, maps to
            // Fullscreen.
            switch (option)
            {
                case KeyboardPassthroughOption.Local:
                    return Local;
                case KeyboardPassthroughOption.Remote:
                    return Remote;
                default:
                    return Fullscreen;
            }

        }

        /// <summary>
        /// Returns a localized String for the keyboardpassthroughlocation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string resource = "";

            // Example: Remote selects "$Remote", which is loaded with the "ClientConnect_" prefix.
            switch (m_Option)
            {
                case KeyboardPassthroughOption.Local:
                    resource = "$Local";
                    break;
                case KeyboardPassthroughOption.Remote:
                    resource = "$Remote";
                    break;
                case KeyboardPassthroughOption.Fullscreen:
                    resource = "$Fullscreen";
                    break;
            }
            
            return Localizer.Load("ClientConnect_", resource);
        }
    }

}
