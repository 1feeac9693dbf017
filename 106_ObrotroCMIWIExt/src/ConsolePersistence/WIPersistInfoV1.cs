/*
 * Serializable holder for the discovery settings: the list of configuration servers and whether to
 * contact them. The copy constructor gives each copy its own list, so editing one never changes
 * the other.
 */
using System;
using System.Collections.Generic;

namespace Obrotro.CMI.WIExt.ConsolePersistence
{
    [Serializable]
    class WIPersistInfoV1
    {
        public IList<string> ConfigurationServers
        {
            get { return m_ConfigurationServers; }
            set { m_ConfigurationServers = value; }
        }

        public bool ContactConfigurationServers
        {
            get { return m_ContactConfigurationServers; }
            set { m_ContactConfigurationServers = value; }
        }

        private bool m_ContactConfigurationServers = false;
        /// <summary>
        /// Starts empty rather than null, so callers can read Count and add entries right away.
        /// </summary>
        private IList<string> m_ConfigurationServers = new List<string>();

        public WIPersistInfoV1()
        {
        }

        public WIPersistInfoV1(WIPersistInfoV1 src)
        {
            // A new list is built here, so adds to the copy never reach the source's list.
            m_ConfigurationServers = new List<string>(src.m_ConfigurationServers);
            m_ContactConfigurationServers = src.ContactConfigurationServers;
        }
    }
}
