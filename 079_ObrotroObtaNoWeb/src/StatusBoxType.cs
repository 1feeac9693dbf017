/*
 * Four status box kinds, implicitly 0 to 3, default Information.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

    public enum StatusBoxType
    {
        Information,
        Success,
        Warning,
        Error
    }
