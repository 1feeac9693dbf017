/*
 * Chooses the single ITrace implementation for the process, once, in the static constructor. It
 * first tries to load a separate diagnostics assembly whose strong name matches this assembly's
 * public key, version and culture, then creates its CDF tracer type. If any step throws, it uses
 * SystemTrace instead and logs why. Instance then returns that same object on every access.
 */
using System;
using System.Reflection;

namespace Obrotro.CpsSdk.Diagnostics
{
    /// <summary>
    /// Only one instance of this class may be created in an executable.
    /// </summary>
    class Tracer
    {
        #region Fields

        private const string c_diagnosticsAsmName = "CpsSdkClient.Diagnostics";
        private const string c_cdfModuleName      = "Obrotro.CpsSdk.Diagnostics.CdfTrace";

        private static ITrace c_instance;

        #endregion
        #region Constructors

        static Tracer()
        {
            try
            {
                // Construct a strong name to ensure that malware doesn't masquerade as this assembly.
                AssemblyName ourAssembly = Assembly.GetExecutingAssembly().GetName();
                // Only the simple name comes from the constant; key, version and culture are
                // copied, so an assembly that differs in any of these fails to load.
                AssemblyName asmName = new AssemblyName(c_diagnosticsAsmName);
                asmName.SetPublicKey(ourAssembly.GetPublicKey());
                asmName.Version                       = ourAssembly.Version;
                asmName.CultureInfo                   = ourAssembly.CultureInfo;

                Assembly        cpsDiagAssembly = Assembly.Load(asmName);
                // GetType returns null if the type is missing. CreateInstance then throws, and a
                // type that does not implement ITrace fails the cast; both cases reach the catch.
                Type            cdfTraceType    = cpsDiagAssembly.GetType(c_cdfModuleName);
                ITrace          cdfTraceInstance =
                    (ITrace) Activator.CreateInstance(cdfTraceType,
                                                      new object[] { });
                c_instance = cdfTraceInstance;
            }
            catch (Exception e)
            {
                // Catching Exception here means any load, lookup, construction or cast failure
                // leaves Instance non-null instead of failing type initialization.
                c_instance = new SystemTrace();
                c_instance.TraceMsg("Unable to create CDF tracer, error msg '{0}'; defaulting to system tracing.", e.Message);
            }
        }
        #endregion

        #region Properties

        public static ITrace Instance
        {
            get { return c_instance; }
        }

        #endregion

        #region Constructors

        private Tracer()
        {
            // Private to protect agains instantiation
        }
        #endregion
    }
}
