/*
 * Declares the outcomes a rename operation can report: Success, a general Error, and seven
 * specific errors. Success is first, so it has the value 0, which is also the enum's default
 * value.
 */
namespace Dazzle.AppMonitor.Control
{
    #region Using Directives
    using Dazzle.AppMonitor.WpfUi;
    using Dazzle.AppMonitor.WpfUi.WpfAppPickerRes;
    using System.Windows.Forms;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    # endregion Using Directives
 
    public enum RenameResultCode
    {
        Success,
        Error,
        Error_NullOrEmpty,
        Error_Duplicate,
        Error_InvalidCharacter,
        Error_Reserved,
        Error_DotsAndSpaces,
        Error_TooLong,
        Error_MissingSource,
    }
}
