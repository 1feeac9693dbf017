/*
 * Wraps each XMLServiceTransport value in one of three shared instances, so that an instance can
 * be displayed with localized text. FromXMLServiceTransport maps an enum value to its shared
 * instance, and ToString turns the instance's value into a resource key and loads the matching
 * localized label.
 */
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration.Routing.Server;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    public class XMLTransportType 
    {
        private readonly XMLServiceTransport m_TransportType;

        /// <summary>
        /// The constructor is private, so the three static fields below are the only instances.
        /// </summary>
        private XMLTransportType(XMLServiceTransport type) {
            m_TransportType = type;
        }

         /// <summary>
         /// Gets transport of the XML service.
         /// </summary>
        public XMLServiceTransport TransportType {
            get {
                return m_TransportType;
            }
        }

        public static readonly XMLTransportType Http = new XMLTransportType(XMLServiceTransport.HTTP);
        public static readonly XMLTransportType Https = new XMLTransportType(XMLServiceTransport.HTTPS);
        public static readonly XMLTransportType SslRelay = new XMLTransportType(XMLServiceTransport.SSLRELAY);

        public static XMLTransportType FromXMLServiceTransport(XMLServiceTransport type) {
            // Http is the default, so any value without a case below maps to Http.
            XMLTransportType xmlService = Http;
            switch (type) {
                case XMLServiceTransport.HTTP:
                    xmlService = Http;
                    break;

                case XMLServiceTransport.HTTPS:
                    xmlService = Https;
                    break;

                case XMLServiceTransport.SSLRELAY:
                    xmlService = SslRelay;
                    break;
            }
            return xmlService;
        }

        public override string ToString() {
            string transportString = "";
            switch (m_TransportType) {
                case XMLServiceTransport.HTTP:
                    transportString = "$ManageFarms_XMLServiceTransport_HTTP";
                    break;

                case XMLServiceTransport.HTTPS:
                    transportString = "$ManageFarms_XMLServiceTransport_HTTPS";
                    break;

                case XMLServiceTransport.SSLRELAY:
                    transportString = "$ManageFarms_XMLServiceTransport_SSLRELAY";
                    break;
            }

            // Anything that displays this object through ToString gets the localized label, not
            // the enum name.
            return Localizer.Load("WIForms_", transportString); 
        }
    }
}
