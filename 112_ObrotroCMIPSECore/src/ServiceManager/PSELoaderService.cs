/*
 * Loads an extension assembly by its display name and builds the extension object from it through
 * reflection, handing it the framework. ExtensionFileName picks one of two assemblies from
 * CMIExtension.ExtensionMode, and Create loads that assembly, looks up a fixed type name and
 * invokes its constructor that takes an ICmiFramework3.
 */
using System;
using System.Reflection;
using System.Security.Permissions;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    class PSELoaderService : ServiceBase
    {
        private const string CPS_FILE_NAME = "PSE, PublicKeyToken=eb00f40954ff89e8";
        private const string CSS_FILE_NAME = "CSS, PublicKeyToken=eb00f40954ff89e8";
        private const string TYPE_NAME = "Obrotro.CMI.PSE.Assembly.Extension";

        protected override bool InitializeServiceImp()
        {
            return true;
        }

        protected override void UnloadServiceImp()
        {
        }

        /// <summary>
        /// Any failure in loading, lookup or construction is dumped through the exception service
        /// and rethrown unchanged, so callers still see the original exception.
        /// </summary>
        internal CMIExtension Create(ICmiFramework3 framework)
        {
            try
            {
                // Get the assembly file
                System.Reflection.Assembly asm = System.Reflection.Assembly.Load(ExtensionFileName);

                // Get the extension type
                Type type = asm.GetType(TYPE_NAME);

                // Only a public constructor taking exactly one ICmiFramework3 matches.
                ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(ICmiFramework3) });

                // Create an instance
                CMIExtension ext = (CMIExtension)ci.Invoke(new object[] { framework });

                return ext;
            }
            catch (Exception e)
            {
                Services.Exception.DumpException(e);

                throw;
            }
        }

        static string ExtensionFileName
        {
            get
            {
                ExtensionMode mode = CMIExtension.ExtensionMode;

                // Tarpon mode loads the CSS assembly; every other mode uses PSE.
                if (mode == ExtensionMode.Tarpon)
                {
                    return CSS_FILE_NAME;
                }

                return CPS_FILE_NAME;
            }
        }
    }

}
