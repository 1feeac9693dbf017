/*
 * Acts as the COM-visible MMC snap-in entry point. Its constructor registers localised strings and
 * help file names. InitialiseExtension creates the Extension once when handed an ICmiFramework3,
 * and disposal unregisters that Extension.
 */
using System;
using System.Runtime.InteropServices;
using Ironring.Management.MMC;
using Obrotro.CMI.LicensingExtension.Localisation;

namespace Obrotro.CMI.LicensingExtension
{
	/// <summary>
	/// MMC snap-in extension that hosts the licensing extension.
	/// </summary>
	[Guid("8EBC4355-D61C-4B54-BF90-A163E7A7634D")]
	[ComVisible(true)]
	[SnapinInAttribute("Licensing Extension", "Obrotro Systems, Inc.", false, "3.0", "LicensingExtensionResource.dll", 1000)]
	[SnapinImport("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace")]
	[System.Runtime.InteropServices.ProgId("Obrotro.ctx_cmi.LicensingExtension2")]
	public class LicensingExtension : ExtensionBase, IDisposable
	{
		private Extension m_cmiExtension;

		public LicensingExtension()
		{
			// Registered in the constructor, before InitialiseExtension creates the Extension
			// whose tasks load localised strings.
			LocalisedString.Register();
			HelpFileName = Extension.HelpFileName;
			LinkedHelpFileNames = Extension.LinkedHelpFileNames;
		}

		protected override void InitialiseExtension(object cmiObject)
		{
			// Later calls keep the first Extension. Any other object type is ignored and leaves it
			// null.
			if ( m_cmiExtension != null )
				return;

			if ( cmiObject is Obrotro.CMI.CmiInterface.ICmiFramework3 )
			{
				Obrotro.CMI.CmiInterface.ICmiFramework3 framework = cmiObject as Obrotro.CMI.CmiInterface.ICmiFramework3;
				// We have an ICmiFramework, so create our extension object
				m_cmiExtension = new Extension(framework, framework.DiscoveryLock);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only an explicit Dispose unloads the Extension; the finalizer path passes false and
			// does nothing.
			if (disposing)
			{
				if (m_cmiExtension != null)
                    m_cmiExtension.Unload();
			}
		}
 
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);		
		}

		~LicensingExtension()
		{
			
			Dispose(false);
		}
	}
}
