/*
 * Fixed set of three protocol choices whose private constructor allows no other instances.
 * ToString returns the text localized from each instance's key, so displaying an instance shows
 * that text.
 */
using System;

using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.PNAApplicationShortcuts
{
    public class URLProtocol
    {
        private string m_LocKey = "";
        internal static readonly URLProtocol Http = new URLProtocol("$PNAAppShortcut_ProtocolHttp");
        internal static readonly URLProtocol Https = new URLProtocol("$PNAAppShortcut_ProtocolHttps");
        internal static readonly URLProtocol Relative = new URLProtocol("$PNAAppShortcut_ProtocolRelative");

        private URLProtocol(string locKey) 
        {
            m_LocKey = locKey;
        }

        public override String ToString()
        {
            // Looks up the key with the "WIForms_" prefix on every call.
            return Localizer.Load("WIForms_", m_LocKey);
        }
    }
}
