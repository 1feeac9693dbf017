/*
 * Service contract for showing an exception with text and title over a control, an extension or a
 * window handle, for dumping an exception, and for turning it into a string.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Extension;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface IExceptionService: IService
    {
        void DisplayExceptionError(Control parent, Exception e, String errorText, String errorTitle);

        void DisplayExceptionError(CMIExtension extension, Exception e, String errorText, String errorTitle);

        void DisplayExceptionError(IWin32Window handle, Exception e, String errorText, String errorTitle);

        void DumpException(Exception e);

        string GetExceptionString(Exception e);

        string GetExceptionString(Exception e, Boolean plural);
    }
}
