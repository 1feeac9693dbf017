/*
 * Registers as a COM-visible MMC extension snap-in and bridges to the Web Interface extension. The
 * constructor sets the help files. InitialiseExtension creates one WIExtension once the host
 * passes a CMI framework, and Dispose unloads it again.
 */
using System;

using Ironring.Management.MMC;
using Obrotro;
using System.Runtime.InteropServices;
using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.WIForms.Controls;

namespace Obrotro.CMI.WIExt
{
	/// <summary>
	/// MMC extension snap-in that hosts the Web Interface extension.
	/// </summary>
	[ComVisible(true)]
	[ProgId("Obrotro.CMI.WIExt.MMCExtension")]
	[SnapinInAttribute("Web Interface Extension", "Obrotro Systems, Inc.", false, "3.0", "WIExtResource.dll", 1000)]
	[SnapinImport("{4F5F7E64-778B-4A73-8805-4C52B7801BC7}", "Namespace")]
	[Guid("FD6F48C5-86B7-4199-9EB6-0075EFC00167")]
	public class MMCExtension : ExtensionBase
	{
        private WIExtension m_WIExtension;

		public MMCExtension()
		{
            HelpFileName = WIHelpExtender.GetHelpFileName();
            LinkedHelpFileNames = WIHelpExtender.GetLinkedHelpFileNames();
		}

        protected override void InitialiseExtension(object context)
        {
            // Later calls do nothing once the extension exists; a context that is not an
            // ICmiFramework3 leaves the field null, so a later call can still create it.
            if (m_WIExtension != null)
            {
                // Don't proceed if we've already instantiated the
                // real extension
	    	return;
            }

            CmiInterface.ICmiFramework3 framework = context as CmiInterface.ICmiFramework3;

            if (framework != null)
            {
                this.m_WIExtension = new WIExtension(framework);
                return;
            }
        }

        public void Dispose()
        {
            if (m_WIExtension != null)
            {
                m_WIExtension.Unload();
            }
        }
    }
}
