/*
 * A cmdlet that asks one authorization store application whether one account may perform one
 * operation in one scope, and writes the resulting code to the pipeline. ProcessRecord identifies
 * the account in a fixed order of preference: a Windows identity first, then a SID, then an
 * account name. It builds a client context for that account inside the using block of an
 * Impersonator created from hToken, runs a single access check and writes the first result as an
 * int.
 */
using System;
using System.Globalization;
using System.Management.Automation;
using System.Security.Principal;
using Microsoft.Interop.Security.AzRoles;
using Obrotro.WorkflowStudio.Helpers;

namespace AzmanCmdlets
{
    /// <summary>
    /// <para>Get-AzmanAccessCheck cmdlet checks whether an account may perform an operation</para>
    /// <para type="description">Writes 0 when the account (given by Windows identity, SID or
    /// "domain\user" name) holds the operation in the scope, or the Windows error code that denies it.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "AzmanAccessCheck")]
    public class GetAzmanAccessCheck : AzmanCmdletBase
    {
        private string account;
        private WindowsIdentity winIdentity;
        private string sid;
        private int operation;
        /// <summary>
        /// Scope starts empty. AccessCheck also receives an empty string when Scope has been set to
        /// null.
        /// </summary>
        private string scope = "";

        [Parameter]
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        [Parameter]
        public WindowsIdentity WinIdentity
        {
            get { return winIdentity; }
            set { winIdentity = value; }
        }

        [Parameter]
        public string Sid
        {
            get { return sid; }
            set { sid = value; }
        }

        [Parameter]
        public int Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        [Parameter]
        public string Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        protected override void ProcessRecord()
        {
            // The using block disposes the Impersonator when the check finishes or throws, so the
            // context is built and checked only while it exists.
            using (Impersonator impUser = new Impersonator(hToken))
            {
                IAzClientContext clientContext;
                if (winIdentity != null)
                {
                    // The identity's token handle is passed as a number. When WinIdentity is
                    // given, Sid and Account are ignored even if they are set.
                    clientContext = AzmanApp.InitializeClientContextFromToken((ulong)winIdentity.Token.ToInt64(), null);
                }
                else if (sid != null && sid.Length > 0)
                {
                    clientContext = AzmanApp.InitializeClientContextFromStringSid(sid, 0, null);
                }
                else
                {
                    string[] domainUser = (account ?? string.Empty).Split('\\');
                    clientContext = domainUser.Length == 2
                        ? AzmanApp.InitializeClientContextFromName(domainUser[1], domainUser[0], null)
                        : AzmanApp.InitializeClientContextFromName(account, null, null);
                }

                // The object name passed to the check combines the operation number with the same
                // account text that chose the context above.
                string objectName = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.AUDIT_ACCESSCHECK_GETAZACCESSCHECK_FORMAT,
                    winIdentity != null ? winIdentity.Name : (sid != null && sid.Length > 0 ? sid : account), operation);
                // Scope and operation are each passed as one-element arrays, so the returned array
                // holds one entry, the result for that single operation.
                object[] results = (object[])clientContext.AccessCheck(objectName, new object[] { scope ?? string.Empty }, new object[] { operation },
                    null, null, null, null, null);
                WriteObject((int)results[0]);
            }
        }
    }
}
