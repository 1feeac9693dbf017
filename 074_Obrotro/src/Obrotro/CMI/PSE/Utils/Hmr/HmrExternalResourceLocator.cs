/*
 * Loads an optional resource assembly by its strong name and, when it is present, registers its
 * string table with the resource string service. The assembly is loaded on first access and
 * cached.
 */
using System;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

using System.Reflection;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Utils.Hmr
{
    static public class HmrExternalResourceLocator
    {
        // Assembly name pulled from post-installed GAC.
        const string s_asmPath = "HmrResource, PublicKeyToken=eb00f40954ff89e8";

        private static System.Reflection.Assembly m_hmrResAssembly;

        public static void RegisterResources()
        {
            if (ExecutingAssembly != null)
            {
                Services.ResString.Register(ExecutingAssembly, "Obrotro.CMI.PSE.HmrResource.HmrStrings");
            }
        }
    
        /// <summary>
        /// A missing assembly only logs a warning; any other load error is dumped. In both cases
        /// the field stays null, the property returns null, RegisterResources registers nothing,
        /// and the next access tries the load again.
        /// </summary>
        private static System.Reflection.Assembly ExecutingAssembly
        {
            get
            {
                if (m_hmrResAssembly == null)
                {
                    try
                    {
                        m_hmrResAssembly = System.Reflection.Assembly.Load(s_asmPath);
                        Services.Tracer.Main.Info("Loaded Hmr External Resource assembly");
                    }
                    catch (System.IO.FileNotFoundException) 
                    { 
                        m_hmrResAssembly = null;
                        Services.Tracer.Main.Warning("Failed to load Hmr External Resource Assembly");
                    }
                    catch (Exception ex)
                    {
                        Services.Exception.DumpException(ex);
                    }
                }
                return m_hmrResAssembly;
            }
        }

    }
}
