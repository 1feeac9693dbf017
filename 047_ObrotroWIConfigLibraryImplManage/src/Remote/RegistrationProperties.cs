/*
 * Keeps a component's registration name/value pairs in a dictionary with lowercased keys, reads
 * typed settings from it, and derives an authentication point from it once at construction. The
 * constructor copies the remote component's RegistrationInfo into the cache and only then builds
 * the auth point, because that step reads the cache. Setters change only the cache. Save writes
 * every cached entry back to the component in one assignment, converting COM failures through
 * ExceptionHelper and wrapping any other failure in a ConfigurationManagerException. The auth
 * point is not rebuilt after later edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Management.Local;
using Obrotro.WI.ConfigMgr;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Management;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Remote
{
    //============================================================================
    public class RegistrationProperties
    {
        /// <summary>
        /// Remote component whose RegistrationInfo is read at construction and overwritten by Save.
        /// </summary>
        IComponent                     m_Component;
        /// <summary>
        /// Registration values keyed by lowercased name. The getters below index it with lowercase
        /// literals.
        /// </summary>
        Dictionary<string, string>     m_RegInfoCache = new Dictionary<string, string>();
        /// <summary>
        /// Built once by ConstructAuthPoint; stays null when no recognised authentication setting
        /// is present.
        /// </summary>
        IAuthPoint                     m_authPoint;

        public RegistrationProperties(ComponentInfo compInfo)
        {
            m_Component = compInfo.Component;
            RegistrationInfo[] regInfos = m_Component.RegistrationInfo;
            PopulateLocalCache(regInfos);
            m_authPoint = ConstructAuthPoint();
        }

        /// <summary>
        /// Entries with a null name or null value are skipped, so they never reach the cache or
        /// what Save writes back. Clearing first makes a repeated call replace the cache rather
        /// than merge into it.
        /// </summary>
        private void PopulateLocalCache(RegistrationInfo[] regInfos)
        {
            m_RegInfoCache.Clear();
            foreach (RegistrationInfo ri in regInfos)
            {
                string key = ri.Name;
                string val = ri.Value;
                if (key != null && val != null && !m_RegInfoCache.ContainsKey(key))
                {
                    key = key.ToLower();
                    m_RegInfoCache[key] = val;
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when the component has no "type" entry; SiteTypeStrings
        /// turns the raw string into the enum.
        /// </summary>
        public SiteType WISiteType
        {
            get
            {
                string s = m_RegInfoCache["type"];
                return SiteTypeStrings.FromString(s);
            }
        }

        public SiteTechnology Technology
        {
            get
            {
                string s = m_RegInfoCache["technology"];
                return SiteTechnologyStrings.FromString(s);
            }
        }

        /// <summary>
        /// The getter returns the raw cached string and throws KeyNotFoundException if it is
        /// absent. The setter adds or replaces the entry, which reaches the component only after
        /// Save.
        /// </summary>
        public string LoginURL
        {
            get
            {
                return m_RegInfoCache["loginurl"];
            }
            set
            {
                m_RegInfoCache["loginurl"] = value;
            }
        }

        public string UpdateURL
        {
            get
            {
                return m_RegInfoCache["updateurl"];
            }
            set
            {
                m_RegInfoCache["updateurl"] = value;
            }
        }

        public string PlatformOS
        {
            get
            {
                return m_RegInfoCache["platformos"];
            }
        }

        /// <summary>
        /// Unlike the other getters, this one tolerates a missing entry: absent gives false, and
        /// only the value "on" in any letter case gives true, so "yes" or "true" also give false.
        /// </summary>
        public bool ADFS
        {
            get
            {
                bool adfs = false;
                if (m_RegInfoCache.ContainsKey("adfs"))
                {
                    adfs = String.Equals(m_RegInfoCache["adfs"], "on", StringComparison.InvariantCultureIgnoreCase);
                }
                return adfs;
            }
        }

        public IAuthPoint AuthPoint
        {
            get
            {
                return m_authPoint;
            }
        }

        /// <summary>
        /// constructs an IAuthPoint object. 
        /// This code exists for backward compatibility.
        /// </summary>
        private IAuthPoint ConstructAuthPoint()
        {
            // An explicit "authenticationpoint" entry takes precedence. Its value is matched
            // against webinterface, accessgateway, adfs, 3rdparty and webserver ignoring case, and
            // any other value leaves the result null. Only when that entry is missing does the
            // ADFS flag decide, giving AuthPointADFS or null.
            IAuthPoint    authPoint = null;
            string authPointRegValue;
            if (m_RegInfoCache.TryGetValue("authenticationpoint", out authPointRegValue))
            {
                if (authPointRegValue.Equals("webinterface", StringComparison.InvariantCultureIgnoreCase))
                {
                    authPoint = new AuthPointWI();
                }
                else if (authPointRegValue.Equals("accessgateway", StringComparison.InvariantCultureIgnoreCase))
                {
                    // For the gateway case, the password prompt is on only when "agpromptpassword"
                    // equals "on" ignoring case.
                    bool askPasswordOnLogin = false;
                    string agAuthServiceUrl = "";
                    string promptPasswordValue;
                    if (m_RegInfoCache.TryGetValue("agpromptpassword", out promptPasswordValue)
                       && promptPasswordValue.Equals("on", StringComparison.InvariantCultureIgnoreCase))
                    {
                        askPasswordOnLogin = true;
                    }
                    // If "agauthserviceurl" is missing, TryGetValue sets the out variable to null,
                    // so AuthPointAG45 receives null rather than the empty string it was
                    // initialised with.
                    m_RegInfoCache.TryGetValue("agauthserviceurl", out agAuthServiceUrl);
					authPoint = new AuthPointAG45(agAuthServiceUrl, askPasswordOnLogin);
                }
                else if (authPointRegValue.Equals("adfs", StringComparison.InvariantCultureIgnoreCase))
                {
                    authPoint = new AuthPointADFS();
                }
                else if (authPointRegValue.Equals("3rdparty", StringComparison.InvariantCultureIgnoreCase))
                {
                    authPoint = new AuthPoint3rdParty();
                }
                else if (authPointRegValue.Equals("webserver", StringComparison.InvariantCultureIgnoreCase))
                {
                    authPoint = new AuthPointWebServer();
                }
            }
            else
            {
                if (ADFS)
                {
                    authPoint = new AuthPointADFS();
                }
            }
            return authPoint;
        }

        /// <summary>
        /// Entries are rebuilt from the cache, so names go back lowercased and setter changes are
        /// included; the component's whole RegistrationInfo is replaced by this array.
        /// </summary>
        public void Save()
        {
            ArrayList arraylist = new ArrayList();
            foreach (string key in m_RegInfoCache.Keys)
            {
                string value = m_RegInfoCache[key];
                arraylist.Add(new RegistrationInfo(key,value));
            }
            RegistrationInfo[] regInfos = (RegistrationInfo[])arraylist.ToArray(typeof(RegistrationInfo));
            try
            {
                m_Component.RegistrationInfo = regInfos;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // COM failures are mapped to a library exception by HRESULT. Any other failure
                // becomes a ConfigurationManagerException carrying the original message.
                throw ExceptionHelper.HRESULT2Exception(e);
            }
            catch (Exception e)
            {
                // Catch any other exception we may have missed
                throw new ConfigurationManagerException("Remote call to Configuration Manager failed: Component.RegistrationInfo: " + e.Message);
            }
        }
        
    }
}
