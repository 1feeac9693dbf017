/*
 * Service contract for showing a help topic over a control, exposing the help file, and
 * registering or unregistering frameworks.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface IHelpService: IService
    {
        void ShowHelp(Control parent, String topic);

        String HelpFile { get; }
        void RegisterFramework(ICmiFramework framework);
        void UnregisterFramework(ICmiFramework framework);
    }

}
