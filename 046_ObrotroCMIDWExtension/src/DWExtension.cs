using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Ironring.Management.MMC;

namespace Obrotro.CMI.DWExtension
{
  [Guid("E32017F9-720E-4523-8016-73479022BFFC")]
  [ProgId("Obrotro.ctx_cmi.DWExtension")]
  [SnapinInAttribute("Dashboard Extension", "Obrotro Systems", false, "1.0.0.0", "DWEResource.dll", 1000)]
  [SnapinImport("{4F5F7E64-778B-4a73-8805-4C52B7801BC7}", "Namespace")]
  [System.Runtime.InteropServices.ComVisible(true)]
  public class DWExtension : Ironring.Management.MMC.ExtensionBase,
    IDisposable
  {
    /// <summary>
    /// Runs once per type, before the first instance exists.
    /// </summary>
    static DWExtension()
    {
      try
      {
        LocalisedString.Register();
      }
      catch (Exception)
      // Do not let any exception through as we are being loaded as very early stage and this can
      // be quite hard to debug/catch reasons for the problem.
      {
      }
    }

    public DWExtension()
    {
      HelpFileName = DWCmiExtension.GetHelpFileName();
      LinkedHelpFileNames = DWCmiExtension.GetLinkedHelpFileNames();
    }

    protected override void InitialiseExtension(object cmiObject)
    {
      // Without this guard a second root node would create another DWCmiExtension and overwrite
      // the field, so the first one would never be unloaded.
      if (m_cmiExtension != null)
      {
        // This extension has been initialised via another root node.
        return;
      }

      // Any other object leaves the field null, so a later root node can still initialise the
      // extension, and Dispose has nothing to unload.
      var fw = cmiObject as ICmiFramework3;
      if (fw != null)
      {
        m_cmiExtension = new DWCmiExtension(fw);
      }
    }

    #region IDisposable Members

    public void Dispose()
    {
      if (m_cmiExtension != null)
      {
        m_cmiExtension.Unload();
      }
    }

    #endregion

    private DWCmiExtension m_cmiExtension;
  }

}
