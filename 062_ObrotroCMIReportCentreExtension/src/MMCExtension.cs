/*
 * A COM-visible MMC extension whose attributes declare it and import it into the namespace of the
 * snap-in with the given GUID. When the base class passes a context that is an ICmiFramework, it
 * creates one RCExtension, and Dispose unregisters that object from the framework.
 */
using System;
using System.Runtime.InteropServices;
using Ironring.Management.MMC;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.CEO;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.ReportCentreExtension.CMOTypes;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using System.Runtime.Serialization.Formatters.Binary;

namespace Obrotro.CMI.ReportCentreExtension
{
	[SnapinIn("Report Center Extension", "Obrotro Systems", false, "1.0.0.0", "RCResources.dll", 1000)]
	[SnapinImport("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace")]
	[ComVisible(true)]
	[ProgId("Obrotro.ctx_cmi.ReportCentreExtension")]
	[Guid("5783C6A8-5BD8-471A-BCD7-B9ACED21961A")]
	public class MMCExtension : ExtensionBase, IDisposable
	{
		static MMCExtension()
		{
			try
			{
				// Exceptions are swallowed so that a failed registration cannot break type
				// initialisation.
				LocalisedString.Register();
			}
			catch (Exception)
			{
			}
		}


		public MMCExtension() : base()
		{
			// Empty string when no help file exists under the install path.
			HelpFileName = RCExtension.GetLocalizedHelpFile();
			LinkedHelpFileNames = RCExtension.GetLinkedHelpFileNames();
		}


		protected override void InitialiseExtension(object context)
		{
			// Repeated initialisation keeps the first RCExtension.
			if (m_CMIExtension != null)
			{
				return;
			}
			ICmiFramework framework = context as ICmiFramework;

			// Any other context leaves m_CMIExtension null, so Dispose then does nothing.
			if (framework != null)
			{
				m_CMIExtension = new RCExtension(framework);
			}
		}

		
		private RCExtension m_CMIExtension;
		#region IDisposable Members

		public void Dispose()
		{
			if (m_CMIExtension != null)
				m_CMIExtension.Unload();
		}

		#endregion
	}
}
