/*
 * Abstract base for login user controls. Subclasses supply the Credentials they collect, and
 * GetFormClientID finds the client ID of the enclosing server form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web.UI
{
    public abstract class LoginControlBase : CoreUserControl
    {
        public abstract Credentials Credentials
        {
            get;
        }

        /// <summary>
        /// Walks up from the parent, not from this control, and returns the first HtmlForm found.
        /// It throws if no HtmlForm ancestor exists.
        /// </summary>
        protected string GetFormClientID()
        {
            Control c = Parent;

            while (c != null)
            {
                if (c is HtmlForm)
                    return c.ClientID;

                c = c.Parent;
            }
            throw new Exception("Control must be placed inside a form tag with runat=server");
        }
    }
}
