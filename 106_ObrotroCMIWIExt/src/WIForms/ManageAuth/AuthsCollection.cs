using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    /// <summary>
    /// This will manage all the auths.
    /// </summary>
    public class AuthsCollection
    {
        /// <summary>
        /// Explicit Login
        /// </summary>
        private AuthMethod m_Explicit;

        /// <summary>
        /// Prompt
        /// </summary>
        private AuthMethod m_Prompt;

        /// <summary>
        /// Passthru
        /// </summary>
        private AuthMethod m_Passthru;

        /// <summary>
        /// Passthru with Smart Card
        /// </summary>
        private AuthMethod m_PassthruSmartcard;

        /// <summary>
        /// Smart Card
        /// </summary>
        private AuthMethod m_Smartcard;

        /// <summary>
        /// Anonymous login
        /// </summary>
        private AuthMethod m_Anonymous;

        /// <summary>
        /// Every method starts disabled and not default until PopulateFromData fills it. The key
        /// passed in only picks its UI text.
        /// </summary>
        public AuthsCollection()
        {
            // every element knows about its data
            m_Explicit = new AuthMethod("$Explicit");
            m_Prompt = new AuthMethod("$Prompt");
            m_Passthru = new AuthMethod("$Passthru");
            m_PassthruSmartcard = new AuthMethod("$PassthruSmartcard");
            m_Smartcard = new AuthMethod("$Smartcard");
            m_Anonymous = new AuthMethod("$Anonymous");
        }


        #region Accessing Items

        /// <summary>
        /// Returns the Explicit login object
        /// </summary>
        internal AuthMethod Explicit
        {
            get { return m_Explicit; }
        }

        internal AuthMethod Prompt
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_Prompt; }
        }

        /// <summary>
        /// Returns the Passthru object
        /// </summary>
        internal AuthMethod Passthru
        {
            get { return m_Passthru; }
        }

        /// <summary>
        /// Returns Passthru with Smart Card
        /// </summary>
        internal AuthMethod PassthruSmartcard
        {
            get { return m_PassthruSmartcard; }
        }

        /// <summary>
        /// Returns the Smartcard object
        /// </summary>
        internal AuthMethod Smartcard
        {
            get { return m_Smartcard; }
        }

        /// <summary>
        /// Returns the Anonymous object
        /// </summary>
        internal AuthMethod Anonymous
        {
            get { return m_Anonymous; }
        }

        #endregion

        /// <summary>
        /// Returns how many are enabled
        /// </summary>
        /// <remarks>
        /// For PNA it's possible that at least 1 method is enabled (depends on admin policies)
        /// </remarks>
        internal int EnabledMethods
        {
            // Counts the six methods, so the result is 0 to 6. For example, Explicit and Passthru
            // enabled gives 2, and an unpopulated collection gives 0.
            get
            {
                int iCount = 0;
                if (m_Explicit.Enabled)
                {
                    iCount++;
                }
                if (m_Prompt.Enabled)
                {
                    iCount++;
                }
                if (m_Passthru.Enabled)
                {
                    iCount++;
                }
                if (m_PassthruSmartcard.Enabled)
                {
                    iCount++;
                }
                if (m_Smartcard.Enabled)
                {
                    iCount++;
                }
                if (m_Anonymous.Enabled)
                {
                    iCount++;
                }
                return iCount;
            }
        }
    }
}
