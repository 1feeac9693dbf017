/*
 * Hosts a CMI extension inside an MMC snap-in extension. The static constructor registers
 * localised strings, the constructor sets help file names, InitialiseExtension builds one
 * Extension from the framework object, and Dispose unloads it.
 */
using System;
using System.Runtime.InteropServices;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CMCLaunchExtension.Localisation;
using Ironring.Management.MMC;
using Ironring.Management.MMC.Localisation;

namespace Obrotro.CMI.CMCLaunchExtension
{
	[SnapinIn("XenApp Console", "Obrotro Systems, Inc.", false, "4.7", "LegacyToolsResource.dll", 1000)]
	[SnapinImport("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace")]
	[ComVisible(true)]
    [ProgId("Obrotro.ctx_cmi.CMCLaunchExtension")]
    [Guid("47147579-8808-4dee-93D9-97F589DD2BDF")]
	public class CMCLaunchExtension : ExtensionBase, IDisposable
	{
		static CMCLaunchExtension()
		{
			// Any registration exception is discarded, so the type still initialises.
			try
			{
				LocalisedString.Register();
			}
			catch (Exception)
			{
			}
		}

		public CMCLaunchExtension()
		{
			HelpFileName = Extension.GetHelpFileName();
			LinkedHelpFileNames = Extension.GetLinkedHelpFileNames();
		}

		protected override void InitialiseExtension(object cmiObject)
		{
			// Once an Extension exists, later calls keep it.
			if (m_cmiExtension != null)
			{
				return;
			}

			var cmiFramework = cmiObject as ICmiFramework;
			// Other objects leave the field null, so a later call can still create one.
			if (cmiFramework != null)
			{
				m_cmiExtension = new Extension(cmiFramework, cmiFramework.DiscoveryLock);
			}
		}

		public void Dispose()
		{
			if (m_cmiExtension != null)
			{
				m_cmiExtension.Unload();
			}
		}

		private Extension m_cmiExtension;
	}
}
