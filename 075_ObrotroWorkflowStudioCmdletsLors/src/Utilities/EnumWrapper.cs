/*
 * Turns display text into enum values: features, IP types, cache types, enabled state, service
 * types and virtual service types. Each method casts its object argument to string and switches on
 * it, returning the matching member. Text that matches no case gives a fixed fallback. The feature
 * method compares the exact text, while the others lower-case it first, so only those ignore case.
 * A non-string argument makes the cast throw InvalidCastException.
 */
using System;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities
{
    public class EnumWrapper
    {
        /// <summary>
        /// Matching is exact and case-sensitive: "Load Balancing" gives LOADBALANCING, but "load
        /// balancing" falls to VALNOTSET. A null argument also reaches the default, because a
        /// switch on a null string takes the default branch.
        /// </summary>
        public static featureEnum getFeatureEnum(Object value)
        {
            switch ((string)value)
            {
                case "Web Logging":
                    return featureEnum.WEBLOGGING;
                case "Surge Protection":
                    return featureEnum.SURGEPROTECTION;
                case "Load Balancing":
                    return featureEnum.LOADBALANCING;
                case "Content Switching":
                    return featureEnum.CONTENTSWITCHING;
                case "Cache Redirection":
                    return featureEnum.CACHEREDIRECTION;
                case "Sure Connect":
                    return featureEnum.SURECONNECT;
                case "Compression Control":
                    return featureEnum.COMPRESSIONCONTROL;
                case "Priority Queuing":
                    return featureEnum.PRIORITYQUEUING;
                case "Http DoS Protection":
                    return featureEnum.HTTPDOSPROTECTION;
                case "SSL VPN":
                    return featureEnum.SSLVPN;
                case "AAA":
                    return featureEnum.AAA;
                case "Global Server Load Balancing":
                    return featureEnum.GLOBALSERVERLOADBALANCING;
                case "SSL Offloading":
                    return featureEnum.SSLOFFLOADING;
                case "Content Filtering":
                    return featureEnum.CONTENTFILTERING;
                case "Integrated Caching":
                    return featureEnum.INTEGRATEDCACHING;
                case "OSPF Routing":
                    return featureEnum.OSPFROUTING;
                case "RIP Routing":
                    return featureEnum.RIPROUTING;
                case "BGP Routing":
                    return featureEnum.BGPROUTING;
                case "Rewrite":
                    return featureEnum.REWRITE;
                case "IPv6 protocol translation":
                    return featureEnum.IPV6PROTOCOLTRANSLATION;
                case "Application Firewall":
                    return featureEnum.APPLICATIONFIREWALL;
                case "Responder":
                    return featureEnum.RESPONDER;
                case "HTML Injection":
                    return featureEnum.HTMLINJECTION;
                // The display text here differs from the member name: "LorsaLin Push" maps to
                // NSPUSH.
                case "LorsaLin Push":
                    return featureEnum.NSPUSH;
                default:
                    // Any other text, including extra spaces or different capitals, gives
                    // VALNOTSET.
                    return featureEnum.VALNOTSET;
            }
        }

        /// <summary>
        /// The text is lower-cased first, so "Virtual IP" becomes "virtual ip" and gives VIP. A
        /// null argument throws NullReferenceException from ToLower instead of reaching the
        /// default.
        /// </summary>
        public static iptypeEnum getIPTypeEnum(Object value)
        {
            switch (((string)value).ToLower())
            {
                case "subnet ip":
                    return iptypeEnum.SNIP;
                case "virtual ip":
                    return iptypeEnum.VIP;
                case "mapped ip":
                    return iptypeEnum.MIP;
                case "gslb site ip":
                    return iptypeEnum.GSLBSITEIP;
                case "value not set":
                    // The explicit "value not set" case and the default both return VALNOTSET.
                    return iptypeEnum.VALNOTSET;
                default:
                    return iptypeEnum.VALNOTSET;
            }
        }

        /// <summary>
        /// Lower-cased like the IP types. "regular server" maps to VALNOTSET, the same result as
        /// unknown text, so the two cannot be told apart afterwards.
        /// </summary>
        public static cachtypeEnum getCachTypeEnum(Object value)
        {
            switch (((string)value).ToLower())
            {
                case "regular server":
                    return cachtypeEnum.VALNOTSET;
                case "forward cache":
                    return cachtypeEnum.FORWARD;
                case "reverse cache":
                    return cachtypeEnum.REVERSE;
                case "transparent cache":
                    return cachtypeEnum.TRANSPARENT;
                default:
                    return cachtypeEnum.VALNOTSET;
            }
        }

        /// <summary>
        /// Only "disabled" gives DISABLED and only "value not set" gives VALNOTSET, in any
        /// capitalisation. Every other string, including typos, gives ENABLED.
        /// </summary>
        public static enabledisabledEnum getStateTypeEnum(Object value)
        {
            switch (((string)value).ToLower())
            {
                case "enabled":
                    return enabledisabledEnum.ENABLED;
                case "disabled":
                    return enabledisabledEnum.DISABLED;
                case "value not set":
                    return enabledisabledEnum.VALNOTSET;
                default:
                    // The fallback is ENABLED, unlike the other methods here, which fall back to
                    // VALNOTSET.
                    return enabledisabledEnum.ENABLED;
            }
        }

        /// <summary>
        /// The text is lower-cased, so "HTTP" and "http" both give HTTP. Unrecognised types give
        /// VALNOTSET, and null throws from ToLower.
        /// </summary>
        public static servicetypeEnum getServiceTypeEnum(Object value)
        {
            switch (((string)value).ToLower())
            {
                case "http":
                    return servicetypeEnum.HTTP;
                case "ftp":
                    return servicetypeEnum.FTP;
                case "tcp":
                    return servicetypeEnum.TCP;
                case "udp":
                    return servicetypeEnum.UDP;
                case "ssl":
                    return servicetypeEnum.SSL;
                case "sslbridge":
                    return servicetypeEnum.SSLBRIDGE;
                case "ssltcp":
                    return servicetypeEnum.SSLTCP;
                case "nntp":
                    return servicetypeEnum.NNTP;
                case "rpcsvr":
                    return servicetypeEnum.RPCSVR;
                case "dns":
                    return servicetypeEnum.DNS;
                case "adns":
                    return servicetypeEnum.ADNS;
                case "snmp":
                    return servicetypeEnum.SNMP;
                case "dhcpra":
                    return servicetypeEnum.DHCPRA;
                case "any":
                    return servicetypeEnum.ANY;
                case "sipudp":
                    return servicetypeEnum.SIPUDP;
                case "Value Not Set":
                    return servicetypeEnum.VALNOTSET;
                default:
                    return servicetypeEnum.VALNOTSET;
            }
        }

        /// <summary>
        /// This set differs from the service types: it adds dns_tcp, rtsp, push and ssl_push, and
        /// "DNS_TCP" gives DNSTCP. Text such as "rpcsvr", "adns" or "snmp" has no case here and
        /// returns VALNOTSET.
        /// </summary>
        public static vservicetypeEnum getVServiceTypeEnum(Object value)
        {
            switch (((string)value).ToLower())
            {
                case "http":
                    return vservicetypeEnum.HTTP;
                case "ftp":
                    return vservicetypeEnum.FTP;
                case "tcp":
                    return vservicetypeEnum.TCP;
                case "udp":
                    return vservicetypeEnum.UDP;
                case "ssl":
                    return vservicetypeEnum.SSL;
                case "sslbridge":
                    return vservicetypeEnum.SSLBRIDGE;
                case "ssltcp":
                    return vservicetypeEnum.SSLTCP;
                case "nntp":
                    return vservicetypeEnum.NNTP;
                case "dns":
                    return vservicetypeEnum.DNS;
                case "dhcpra":
                    return vservicetypeEnum.DHCPRA;
                case "any":
                    return vservicetypeEnum.ANY;
                case "sipudp":
                    return vservicetypeEnum.SIPUDP;
                case "dns_tcp":
                    return vservicetypeEnum.DNSTCP;
                case "rtsp":
                    return vservicetypeEnum.RTSP;
                case "push":
                    return vservicetypeEnum.PUSH;
                case "ssl_push":
                    return vservicetypeEnum.SSLPUSH;
                case "Value Not Set":
                    return vservicetypeEnum.VALNOTSET;
                default:
                    // Unknown text gives VALNOTSET; a null argument never gets here, because
                    // ToLower throws first.
                    return vservicetypeEnum.VALNOTSET;
            }
        }

    }
}
