/*
 * Builds the identity string for a session object. The base receives a user-session or
 * server-session type name, chosen by the object's runtime type, and the farm name. UniqueSuffix
 * joins the server, the client or session id, the browser or application name and the session
 * decorator with colons.
 */
using System;
using System.Text;
using MetaFrameCOM;
using Obrotro.Diagnostics;

using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Sessions;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;

using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.User;
using Obrotro.CMI.PSE.Cmo.Session.Dialogs;
using Obrotro.CMI.PSE.Cmo.Session.Task;
using Obrotro.CMI.PSE.Cmo.Session.View;



namespace Obrotro.CMI.PSE.Cmo.Session
{
    public class SessionCmoIdentifier : CmoIdentifier
    {
        /// <summary>
        /// The farm name is read behind a null check so the base call survives a null cmo, and the
        /// caller gets the ArgumentNullException below instead of a NullReferenceException.
        /// </summary>
        public SessionCmoIdentifier(SessionCmo cmo) : base((cmo is UserSessionCmo) ? CmoTypeName.USERSESSION : CmoTypeName.SERVERSESSION, (cmo != null? cmo.Farm.Name: null))
        {
            if (cmo == null)
            {
                throw new ArgumentNullException("cmo");
            }

            sessionCmo = cmo;
        }

        public override string UniqueSuffix 
        {
            get 
            {
                StringBuilder str = new StringBuilder();
                str.Append(sessionCmo.CpsSession.ServerName);
                str.Append(":");
        
                // Css sessions are told apart by client id and launched browser name, and others
                // by session id and application name; e.g. server SRV1, session 5, app Notepad and
                // decorator D give "SRV1:5:Notepad:D".
                if (sessionCmo.CpsSession.Product == ProductTypes.Css)
                    str.Append(sessionCmo.CpsSession.Css.ClientId);
                else
                    str.Append(sessionCmo.CpsSession.SessionId);
        
                str.Append(":");
        
                if (sessionCmo.CpsSession.Product == ProductTypes.Css)
                    str.Append(sessionCmo.CpsSession.Css.LaunchedBrowserName);
                else
                    str.Append(sessionCmo.CpsSession.AppName);
                
                str.Append(":");
                str.Append(sessionCmo.SessionDecorator);
                
                return (str.ToString());
            }
        }

        private SessionCmo sessionCmo;
    } // class SessionCmoIdentifier
} // namespace Obrotro.CMI.PSE.Cmo.Session
