/*
 * Models the client logon settings as one Logon object that owns five logon-method objects, each
 * holding its own enabled flag and asking the parent which method is the default. Whenever a
 * method's Enabled state actually changes, its UpdateWI override passes the matching section of
 * PNAConfig.AuthenticationConfiguration to PNAConfig.UpdateFromClients. The default method is
 * pinned on, and clearing the default role hands it back to the prompt method. Some settings are
 * not stored per method but forwarded through Logon to the shared authentication configuration:
 * NDS support, the NDS tree and the Kerberos flag. Methods that expose these therefore read and
 * write the same values.
 */
using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication
{
    /// <summary>
    /// Base for every logon method; it holds the enabled flag and the back-reference to the owning
    /// Logon.
    /// </summary>
    public abstract class LogonMethod : ILogonMethod
    {
        bool enabled;
        Logon parent;

        /// <summary>
        /// Called from the Enabled setter only when the flag really flips, never on a set that
        /// leaves it unchanged.
        /// </summary>
        protected abstract void UpdateWI();

        protected LogonMethod(Logon parent)
        {
            this.parent = parent;
            // Starts disabled; Logon's constructor then switches the prompt method on by making it
            // the default.
            this.enabled = false;
        }

        protected Logon Parent
        {
            get
            {
                return parent;
            }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                // The old value is kept so the change check below can compare against it.
                bool origVal = enabled;
                // The default method cannot be turned off, because setting false on it leaves it
                // true. DefaultMethod is only evaluated when value is false, since ||
                // short-circuits. That matters because its getter dereferences
                // parent.DefaultMethod and would throw NullReferenceException while no default has
                // been assigned yet.
                enabled = value || this.DefaultMethod;
                if(enabled != origVal) // if not, avoid recursion
                    UpdateWI();
            }
        }

        public bool DefaultMethod
        {
            get
            {
                // This is a reference comparison, since no class here overrides Equals. It needs
                // the parent to already have a default, which Logon's constructor sets before any
                // other method is touched.
                return parent.DefaultMethod.Equals(this);
            }

            set
            {
                // Making a method the default also enables it. The previous default keeps its
                // enabled flag but is no longer protected from being disabled.
                if(value)
                {
                    parent.DefaultMethod = this;
                    this.Enabled = true;
                }
                else if (this.Equals(parent.DefaultMethod) && ! this.Equals(parent.Prompt))
                {
                    // Clearing the flag only acts on the current default, and it hands the role
                    // back to the prompt method. Clearing it on the prompt method itself, or on a
                    // method that is not the default, does nothing, so this path never leaves the
                    // parent without a default.
                    parent.Prompt.DefaultMethod = true;
                }
            }
        }
    }


    public class AnonymousLogon : LogonMethod, IAnonymousLogon
    {
        public AnonymousLogon(Logon parent) : base(parent) { }

        protected override void UpdateWI()
        {
            // Hands the anonymous section to the configuration's update routine.
            Parent.PNAConfig.UpdateFromClients(Parent.PNAConfig.AuthenticationConfiguration.Anonymous);
        }
    }


    /// <summary>
    /// Adds the NDS options used by the prompt and single-sign-on methods. Both properties forward
    /// to Logon, so a change made through either method is seen by both.
    /// </summary>
    public abstract class BasicLogon : LogonMethod, IBasicLogon
    {
        public BasicLogon(Logon parent) : base(parent) { }

        public bool SupportNDS
        {
            get
            {
                return Parent.SupportNDS;
            }

            set
            {
                Parent.SupportNDS = value;
            }
        }

        public string NDSDefaultTree
        {
            get
            {
                return Parent.NDSDefaultTree;
            }

            set
            {
                Parent.NDSDefaultTree = value;
            }
        }
    }


    /// <summary>
    /// Presents one password-change policy over two stored ones, in the explicit UDP and explicit
    /// NDS sections of the authentication configuration.
    /// </summary>
    public class ChangePassword : IChangePassword
    {
        IPNAConfiguration46 parent;

        public ChangePassword(IPNAConfiguration46 parent)
        {
            this.parent = parent;
        }

        public AllowChangePassword AllowChangePassword
        {
            get
            {
                // UDP takes priority when both sections are enabled. For example, with UDP
                // disabled and NDS enabled, the NDS policy is returned; with both disabled the
                // result is No, whatever is stored.
                if(parent.AuthenticationConfiguration.ExplicitUDP.Enabled)
                {
                    return parent.AuthenticationConfiguration.ExplicitUDP.PasswordChangePolicy;
                }
                else if (parent.AuthenticationConfiguration.ExplicitNDS.Enabled)
                {
                    return parent.AuthenticationConfiguration.ExplicitNDS.PasswordChangePolicy;
                }
                else
                {
                    return AllowChangePassword.No;
                }
            }

            set
            {
                // Writes both sections regardless of which is enabled, so the getter returns the
                // new value once either section is enabled.
                parent.AuthenticationConfiguration.ExplicitUDP.PasswordChangePolicy = value;
                parent.AuthenticationConfiguration.ExplicitNDS.PasswordChangePolicy = value;
            }
        }

        public ChangePasswordMethod ChangePasswordMethod
        {
            get
            {
                return parent.ChangePasswordMethod;
            }

            set
            {
                parent.ChangePasswordMethod = value;
            }
        }
    }


    /// <summary>
    /// Owns the five logon methods and the PNA configuration they update, and records which method
    /// is the default.
    /// </summary>
    public class Logon : ILogon
    {
        PNAConfiguration pnaConfiguration;
        bool modifiable;

        /// <summary>
        /// Null until the constructor makes the prompt method the default; the methods'
        /// DefaultMethod getters dereference it.
        /// </summary>
        LogonMethod defaultMethod;

        // Authentication methods
        AnonymousLogon anonymous;
        PromptLogon prompt;
        SingleSignOnLogon singleSignOn;
        SmartcardPromptLogon smartcardPrompt;
        SmartcardSingleSignOnLogon smartcardSingleSignOn;


        public Logon(PNAConfiguration parentAuthentication)
        {
            pnaConfiguration = parentAuthentication;
            modifiable = true;

            // Every method must exist before any Enabled setter runs, because those setters
            // compare against DefaultMethod and the prompt method's UpdateWI reads PNAConfig.
            anonymous = new AnonymousLogon(this);
            prompt = new PromptLogon(this);
            singleSignOn = new SingleSignOnLogon(this);
            smartcardPrompt = new SmartcardPromptLogon(this);
            smartcardSingleSignOn = new SmartcardSingleSignOnLogon(this);

            // Default values:
            prompt.DefaultMethod = true; // also sets Enabled = true;
            // Each flag already starts false, so these sets call no UpdateWI. They still require
            // the default to be set first, because the Enabled setter reads parent.DefaultMethod
            // when given false.
            anonymous.Enabled = false;
            singleSignOn.Enabled = false;
            smartcardPrompt.Enabled = false;
            smartcardSingleSignOn.Enabled = false;
        }

        internal PNAConfiguration PNAConfig
        {
            get
            {
                return pnaConfiguration;
            }
        }

        public bool Modifiable
        {
            get
            {
                return modifiable;
            }

            set
            {
                modifiable = value;
            }
        }

        public IAnonymousLogon Anonymous
        {
            get
            {
                return anonymous;
            }
        }

        public IPromptLogon Prompt
        {
            get
            {
                return prompt;
            }
        }

        public ISingleSignOnLogon SingleSignOn
        {
            get
            {
                return singleSignOn;
            }
        }

        public ISmartcardPromptLogon SmartcardPrompt
        {
            get
            {
                return smartcardPrompt;
            }
        }

        public ISmartcardSingleSignOn SmartcardSingleSignOn
        {
            get
            {
                return smartcardSingleSignOn;
            }
        }

        /// <summary>
        /// Assigning here does not enable the new method or release the old one; the
        /// LogonMethod.DefaultMethod setter does the enabling.
        /// </summary>
        public LogonMethod DefaultMethod
        {
            get
            {
                return defaultMethod;
            }

            set
            {
                defaultMethod = value;
            }
        }

        /// <summary>
        /// Shared by SingleSignOnLogon and SmartcardSingleSignOnLogon, which both expose it as
        /// EnforceKerberos.
        /// </summary>
        internal bool EnableKerberos
        {
            get
            {
                return PNAConfig.AuthenticationConfiguration.SingleSignOn.UseKerberos;
            }

            set
            {
                // Turning Kerberos on also forces MPS address resolution to DomainName; turning it
                // off leaves the resolution type as it is.
                PNAConfig.AuthenticationConfiguration.SingleSignOn.UseKerberos = value;

                if(value) // in case it was in another setting (legacy)
                    PNAConfig.GlobalConfig.MPSAddressResolutionType = MPSAddressingType.DomainName;
            }
        }

        /// <summary>
        /// Backs BasicLogon.SupportNDS and is read by PromptLogon.UpdateWI. ChangePassword reads
        /// the same ExplicitNDS.Enabled value.
        /// </summary>
        internal bool SupportNDS
        {
            get
            {
                return PNAConfig.AuthenticationConfiguration.ExplicitNDS.Enabled;
            }

            set
            {
                PNAConfig.AuthenticationConfiguration.ExplicitNDS.Enabled = value;
            }
        }

        internal string NDSDefaultTree
        {
            get
            {
                return PNAConfig.AuthenticationConfiguration.ExplicitNDS.TreeName;
            }

            set
            {
                PNAConfig.AuthenticationConfiguration.ExplicitNDS.TreeName = value;
            }
        }
    }


    public class PromptLogon : BasicLogon, IPromptLogon
    {
        /// <summary>
        /// Stored here only and not forwarded to the authentication configuration.
        /// </summary>
        bool enableSavePassword;

        public PromptLogon(Logon parent) : base(parent)
        {
            enableSavePassword = false;
        }

        protected override void UpdateWI()
        {
            // Picks the NDS or the UDP explicit section by the current NDS flag. The choice is
            // made at the moment Enabled flips, so changing SupportNDS afterwards does not by
            // itself call this.
            if(SupportNDS)
            {
                Parent.PNAConfig.UpdateFromClients(Parent.PNAConfig.AuthenticationConfiguration.ExplicitNDS);
            }
            else
            {
                Parent.PNAConfig.UpdateFromClients(Parent.PNAConfig.AuthenticationConfiguration.ExplicitUDP);
            }
        }

        public bool EnableSavePassword
        {
            get
            {
                return enableSavePassword;
            }

            set
            {
                enableSavePassword = value;
            }
        }
    }


    public class SingleSignOnLogon : BasicLogon, ISingleSignOnLogon
    {
        /// <summary>
        /// Defaults to Prompt and is held locally, unlike EnforceKerberos, which lives in the
        /// shared configuration.
        /// </summary>
        SSOnCredentialType credentialType;

        public SingleSignOnLogon(Logon parent) : base(parent)
        {
            this.credentialType = SSOnCredentialType.Prompt;
        }

        /// <summary>
        /// This is the same flag as SmartcardSingleSignOnLogon.EnforceKerberos, stored through
        /// Logon.EnableKerberos.
        /// </summary>
        public bool EnforceKerberos
        {
            get
            {
                return Parent.EnableKerberos;
            }

            set
            {
                Parent.EnableKerberos = value;
            }
        }

        public SSOnCredentialType CredentialType
        {
            get
            {
                return credentialType;
            }

            set
            {
                credentialType = value;
            }
        }

        protected override void UpdateWI()
        {
            Parent.PNAConfig.UpdateFromClients(Parent.PNAConfig.AuthenticationConfiguration.SingleSignOn);
        }
    }


    /// <summary>
    /// PIN capture, auto logon and the removal action are held locally rather than in the
    /// authentication configuration.
    /// </summary>
    public class SmartcardPromptLogon : LogonMethod, ISmartcardPromptLogon
    {
        bool captureSmartcardPin;
        bool enableAutoLogon;
        SmartcardRemovalOptions onRemove;

        public SmartcardPromptLogon(Logon parent) : base(parent)
        {
            captureSmartcardPin = false;
            enableAutoLogon = false;

            onRemove = SmartcardRemovalOptions.DisconnectAll;
        }

        protected override void UpdateWI()
        {
            Parent.PNAConfig.UpdateFromClients(Parent.PNAConfig.AuthenticationConfiguration.SmartCard);

            // When the method has just been disabled, auto logon is cleared too. Re-enabling the
            // method does not restore it.
            if(this.Enabled == false)
                this.EnableAutoLogon = false;
        }

        public bool CaptureSmartcardPin
        {
            get
            {
                return captureSmartcardPin;
            }

            set
            {
                captureSmartcardPin = value;
            }
        }

        public bool EnableAutoLogon
        {
            get
            {
                return enableAutoLogon;
            }

            set
            {
                enableAutoLogon = value;
            }
        }

        public SmartcardRemovalOptions OnRemove
        {
            get
            {
                return onRemove;
            }

            set
            {
                onRemove = value;
            }
        }
    }


    /// <summary>
    /// Its only option is the Kerberos flag it shares with SingleSignOnLogon.
    /// </summary>
    public class SmartcardSingleSignOnLogon : LogonMethod, ISmartcardSingleSignOn
    {
        public SmartcardSingleSignOnLogon(Logon parent) : base(parent) { }

        public bool EnforceKerberos
        {
            get
            {
                return Parent.EnableKerberos;
            }

            set
            {
                Parent.EnableKerberos = value;
            }
        }

        protected override void UpdateWI()
        {
            Parent.PNAConfig.UpdateFromClients(Parent.PNAConfig.AuthenticationConfiguration.SmartCardSingleSignOn);
        }
    }
}
