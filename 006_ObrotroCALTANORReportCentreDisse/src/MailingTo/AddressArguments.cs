/*
 * Holds the recipient lists, sender and subject for mail dissemination. Values come from defaults,
 * an argument `Hashtable`, deserialization or the setters. `AreValid` splits each recipient list
 * on semicolons and checks every entry with two regular expressions and length limits. On failure
 * it stores a localised message that `ErrorMessage` then returns, so read `ErrorMessage` after
 * `AreValid` returns false. All user-facing text is loaded through `_loc` under the `MAILTO_ARGS`
 * prefix.
 */
using System;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace Obrotro.CMI.ReportCentre.Dissemination.MailingTo
{
    [Serializable()]
    public class AddressArguments : Arguments, ISerializable
    {
        #region Constructors

        public AddressArguments()
        {
            // The sender defaults to a localised resource value; the other constructors chain
            // here, so their values override it.
            m_fromAddress = this._loc("$FromEmailAddress");
        }

        public AddressArguments(Hashtable arguments): this()
        {
            // A null table leaves every field at its default: empty strings and the localised
            // sender.
            if (arguments != null)
            {
                m_toAddresses = GetStringArgument("toAddresses", arguments, m_toAddresses);
                m_ccAddresses = GetStringArgument("ccAddresses", arguments, m_ccAddresses);
                m_bccAddresses = GetStringArgument("bccAddresses", arguments, m_bccAddresses);
                m_subject = GetStringArgument("subject", arguments, m_subject);
                m_fromAddress = GetStringArgument("fromAddress", arguments, m_fromAddress);
            }
        }

        protected AddressArguments(SerializationInfo info, StreamingContext context)
            : this()
        {
            try
            {
                // Keys must match those written in `GetObjectData`; the To list is stored as
                // "m_addresses" and the sender as "m_fromAddresses".
                m_toAddresses = info.GetString("m_addresses");
                m_subject = info.GetString("m_subject");
                m_ccAddresses = info.GetString("m_ccAddresses");
                m_bccAddresses = info.GetString("m_bccAddresses");
                m_fromAddress = info.GetString("m_fromAddresses");
            }
            catch (SerializationException)
            {
                //Do Nothing
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_addresses", m_toAddresses);
            info.AddValue("m_subject", m_subject);
            info.AddValue("m_ccAddresses", m_ccAddresses);
            info.AddValue("m_bccAddresses", m_bccAddresses);
            info.AddValue("m_fromAddresses", m_fromAddress);
        }

        private string GetStringArgument(string name, Hashtable arguments, string defaultArg)
        {
            // Missing keys and non-string values (for example a boxed int) both fall back to the
            // current field value.
            if ((arguments[name] != null) && (arguments[name] is string))
            {
                return arguments[name] as string;
            }

            return defaultArg;
        }
        #endregion

        #region Public Methods

        public override bool AreValid
        {
            get
            {
                bool hasAddress = false;

                if ((m_toAddresses != null) && (!m_toAddresses.Equals("")))
                {
                    if (AreAddressesValid(m_toAddresses))
                    {
                        hasAddress = true;
                    }
                    else
                    {
                        // `IsAddressValid` has already stored the message naming the failing
                        // address.
                        return false;
                    }
                }

                if ((m_ccAddresses != null) && (!m_ccAddresses.Equals("")))
                {
                    if (AreAddressesValid(m_ccAddresses))
                    {
                        hasAddress = true;
                    }
                    else
                    {
                        return false;
                    }
                }

                if ((m_bccAddresses != null) && (!m_bccAddresses.Equals("")))
                {
                    if (AreAddressesValid(m_bccAddresses))
                    {
                        hasAddress = true;
                    }
                    else
                    {
                        return false;
                    }
                }

                if (!hasAddress)
                {
                    m_errorMessage = this._loc("$NoRecipient");
                    return false;
                }

                if ((m_fromAddress != null) && (!m_fromAddress.Equals("")))
                {
                    if (!IsAddressValid(m_fromAddress))
                    {
                        return false;
                    }
                }
                else
                {
                    m_errorMessage = this._loc("$NoSender");
                    return false;
                }

                return true;
            }
        }

        private bool AreAddressesValid(string addressesToValidate)
        {
            foreach (string m_emailAddress in addressesToValidate.Split(';'))
            {
                if (!IsAddressValid(m_emailAddress.Trim()))
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsAddressValid(string addr)
        {
            //First check for a plain "local@domain" address
            Regex regEx = new Regex(@"^(?<local>[\w-]+(?:\.[\w-]+)*)@(?<domain>[\w-]+(?:\.[\w-]+)*)$");
            Match m = regEx.Match(addr);

            //If the first match fails, then check for a display name followed by "<local@domain>", with or without quotes around the name
            if (!m.Success)
            {
                regEx = new Regex(@"^(?:(?<openquote>"")?[^""]+(?(openquote)""|)[\s]+)?<(?<local>[\w-]+(?:\.[\w-]+)*)@(?<domain>[\w-]+(?:\.[\w-]+)*)>$");
                m = regEx.Match(addr);
            }

            //Check if there's still no match. If yes, then it's not a valid email address and so return false.
            if (!m.Success)
            {
                this.m_errorMessage = this._loc("$InvalidAddressFormat", addr);
                return false;
            }
            
            // Perform length checks on the two parts of the e-mail address and the entire
            // address: at most 255 for the local part, 512 for the domain and 515 overall.
            int localLen = m.Groups["local"].Captures[0].Value.Length;
            // Both patterns define the "local" and "domain" groups exactly once, so a successful
            // match always has one capture to read.
            int domainLen = m.Groups["domain"].Captures[0].Value.Length;
            // The overall limit is measured on the whole entry, so a long display name and angle
            // brackets count towards 515.
            if (localLen > 255 || domainLen > 512 || addr.Length > 515)
            {
                // The three limits are passed as format arguments to the localised message.
                this.m_errorMessage = this._loc("$InvalidAddressLength", 255, 512, 515);
                return false;
            }

            return true;
        }

        #endregion

        #region Properties

        public override string ErrorMessage
        {
            get
            {
                // Holds the most recent message set by `AreValid` or `IsAddressValid`; nothing
                // resets it when validation succeeds.
                return m_errorMessage;
            }
        }

        public string ToAddresses
        {
            get
            {
                return m_toAddresses;
            }
            set
            {
                m_toAddresses = value;
            }
        }

        public string CcAddresses
        {
            get
            {
                return m_ccAddresses;
            }
            set
            {
                m_ccAddresses = value;
            }
        }

        public string BccAddresses
        {
            get
            {
                return m_bccAddresses;
            }
            set
            {
                m_bccAddresses = value;
            }
        }

        public string FromAddress
        {
            get
            {
                return m_fromAddress;
            }
            set
            {
                m_fromAddress = value;
            }
        }

        public string Subject
        {
            get
            {
                return m_subject;
            }
            set
            {
                m_subject = value;
            }
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // Each empty field is shown as the localised no-address text.
            string toAddresses = _loc("$NoAddress");
            string ccAddresses = toAddresses;
            string bccAddresses = toAddresses;
            string fromAddress = toAddresses;

            if (m_toAddresses.Length > 0)
            {
                toAddresses = m_toAddresses;
            }

            if (m_ccAddresses.Length > 0)
            {
                ccAddresses = m_ccAddresses;
            }

            if (m_bccAddresses.Length > 0)
            {
                bccAddresses = m_bccAddresses;
            }

            if (m_fromAddress.Length > 0)
            {
                fromAddress = m_fromAddress;
            }

            // The template receives To, Cc, Bcc and From in that order; the subject is not
            // included.
            return (_loc("$ToStringFormat", toAddresses, ccAddresses, bccAddresses, fromAddress));
        }

        #endregion

        private string _loc(string id, params object[] parameters)
		{
			// Every lookup in this class uses the `MAILTO_ARGS` prefix, so resource ids such as
			// "$NoSender" are resolved under that prefix.
			return Localisation.LocalisedString.Load(Localisation.LocalisedString.MAILTO_ARGS, id, 
				parameters);
		}

        # region Data Members

        /// <summary>
        /// Fields start as empty strings, which `AreValid` treats as absent and `ToString` replaces
        /// with the no-address text.
        /// </summary>
        string m_toAddresses = "";
        string m_ccAddresses = "";
        string m_bccAddresses = "";
        string m_subject = "";
        string m_errorMessage = "";
        string m_fromAddress = "";

        #endregion
    }
}
