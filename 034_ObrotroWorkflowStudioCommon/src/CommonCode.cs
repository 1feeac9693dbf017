using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Management.Automation;
using System.Globalization;
using Microsoft.Win32;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;

using System.Reflection;
using System.Resources;

using System.Diagnostics;

using Obrotro.WorkflowStudio.Helpers;

using System.Windows.Forms;
using System.Windows;
using System.Workflow.Activities;

namespace Obrotro.WorkflowStudio.Common
{
    // This is a collection of common code like password encryption & decryption, simple collection objects between Designer UI and Runtime execution engine used by all other projects. 
    // Putting it here in a single project helps to avoid duplication of multiple common code in each project.
    
    /// <summary>
    /// Stores the encrypted representation of password and related metadata for password encryption
    /// This class provides simple API that provides a common interface and encapsulates specifics of password encryption.
    /// These instances of these class should be persisted in workflow XOML and used at runtime.
    /// </summary>
    [Serializable]
    public class EncryptedPasswordInfo : ISerializable
    {
        /// <summary>
        /// Serialised format version. The deserialising constructor accepts only "1" and throws
        /// SerializationException for anything else.
        /// </summary>
        const string _version = "1";

        /// <summary>
        /// Represents the encrypted password, or the reference to the password
        /// </summary>
        public byte[] encryptedInfo;
        /// <summary>
        /// Reference the certificate in the certificate store (thumbprint) or the computer,user identifier
        /// </summary>
        public string keyIdentifier;
        /// <summary>
        /// Type of encryption - current options are DPAPI and Certificate
        /// </summary>
        public CTXPasswordEncryptionType encryptionType;

        /// <summary>
        /// Creates an empty instance with no password set
        /// </summary>
        public EncryptedPasswordInfo()
        {
            // NotSet with an empty identifier, so ToString shows an empty string.
            encryptedInfo = null;
            keyIdentifier = "";
            encryptionType = CTXPasswordEncryptionType.NotSet;
        }

        /// <summary>
        /// Sets and persists the password by encrypting it
        /// </summary>
        public void SetPassword(string password)
        {
            EncryptPassword(password);
        }

        /// <summary>
        /// Sets and persists certificate based encryption
        /// </summary>
        public void SetPassword(string password, string certThumbprint, string xmlPublicKey)
        {
            EncryptPassword(password, certThumbprint, xmlPublicKey);
        }

        /// <summary>
        /// This is the only method that can be used by scripts - since we needed an interface with PSCredential type
        /// </summary>
        /// <param name="credWithPassword"></param>
        public void SetPassword(PSCredential credWithPassword)
        {
            // The SecureString is copied to an unmanaged BSTR, read into a managed string, and the
            // BSTR is freed. The password is then stored with DPAPI for the current user.
            IntPtr SecPasswordIntPtr = Marshal.SecureStringToBSTR(credWithPassword.Password);
            string PasswordToSet = Marshal.PtrToStringBSTR(SecPasswordIntPtr);
            Marshal.FreeBSTR(SecPasswordIntPtr);
            SetPassword(PasswordToSet);
            PasswordToSet = "";
        }

        /// <summary>
        /// Returns the decrypted value of the password
        /// </summary>
        public string DecryptPassword()
        {
            // Returns null for NotSet or an unknown type. DPAPI values decrypt only for the same
            // machine, domain and user that encrypted them. Certificate values need the
            // certificate, with its private key, in the CurrentUser or LocalMachine store.
            string password = null;
            try
            {
                switch (encryptionType)
                {
                    case CTXPasswordEncryptionType.DPAPI:
                        // The identifier is a plain concatenation without separators. For example,
                        // machine "WS1", domain "CORP" and user "ann" give "WS1CORPann". Any other
                        // account fails here, before DPAPI is called.
                        string encrytionEntropyGenerated = Environment.MachineName + Environment.UserDomainName + Environment.UserName;
                        if (encrytionEntropyGenerated.Equals(keyIdentifier))
                        {
                            // No entropy and CurrentUser scope, matching EncryptPassword(string).
                            byte[] decrypted =
                                ProtectedData.Unprotect(this.encryptedInfo, null, DataProtectionScope.CurrentUser);
                            password = Encoding.Unicode.GetString(decrypted);
                        }
                        else
                        {
                            password = "";
                            throw new System.Exception(Obrotro.WorkflowStudio.Common.Resources.ERR_PasswordDPAPIDecryptionFailed);
                        }
                        break;
                    case CTXPasswordEncryptionType.Certificate:
                        try
                        {
                            X509Certificate2 cert = GetCertificate();
                            if (cert == null)
                            {
                                throw new CryptographicException(Obrotro.WorkflowStudio.Common.Resources.ERR_PAsswordCertNotFound);
                            }
                            // Decrypt
                            RSACryptoServiceProvider key = new RSACryptoServiceProvider();
                            // The private key is copied through its XML form, which requires a key
                            // that can be exported with its private parameters.
                            key.FromXmlString(cert.PrivateKey.ToXmlString(true));
                            // false selects PKCS#1 v1.5 padding, the same padding used when
                            // encrypting.
                            byte[] decrypted = key.Decrypt(this.encryptedInfo, false);
                            password = Encoding.Unicode.GetString(decrypted);
                        }
                        catch (Exception ex)
                        {
                            // Every failure in the certificate branch becomes a
                            // CryptographicException. The outer handler then rebuilds it with the
                            // type and key identifier added to the message.
                            throw new CryptographicException(string.Format(System.Globalization.CultureInfo.CurrentUICulture, Obrotro.WorkflowStudio.Common.Resources.ERR_PasswordCertDecyprtionFailedMessage, ex.Message), ex);
                        }
                        break;
                    case CTXPasswordEncryptionType.NotSet:
                    default:
                        break;
                }
            }
            catch (CryptographicException ex)
            {
                // The message carries the encryption type and keyIdentifier, which is the
                // thumbprint or the machine+domain+user string.
                string errMessage = string.Format(System.Globalization.CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.Common.Resources.ERR_Format_PasswordDecryptionError, encryptionType, keyIdentifier, ex.Message);
                throw new CryptographicException(errMessage);
            }
            catch (Exception ex)
            {
                if (ex is CryptographicException)
                {
                    throw ex;
                }
                else
                {
                    // Non-cryptographic failures, such as the DPAPI account mismatch, are wrapped
                    // with the original as the inner exception.
                    throw new System.Exception(string.Format(System.Globalization.CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.Common.Resources.ERR_PasswordDecryptionFailedMessage, ex.Message), ex);
                }
            }
            return password;
        }

        /// <summary>
        /// This function gets the certificate identified by the encryption info object
        /// </summary>
        /// <returns></returns>
        protected X509Certificate2 GetCertificate()
        {
            // The thumbprint stays empty unless the type is Certificate.
            string thumbprint = "";
            if (encryptionType == CTXPasswordEncryptionType.Certificate && keyIdentifier != null)
                thumbprint = keyIdentifier;

            // The personal store of the current user is searched first, then that of the local
            // machine. With OpenExistingOnly, Open throws if the store does not exist.
            X509Store store = new X509Store(StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection certs = store.Certificates;
            // validOnly is false, so expired or untrusted certificates are still returned.
            X509Certificate2Collection fcollection = certs.Find(X509FindType.FindByThumbprint, thumbprint, false);

            // Exactly one match is required. No match, or several, falls through to the next
            // store.
            if (fcollection != null &&
                fcollection.Count == 1)
            {
                //Certificate available in store
                return fcollection[0];
            }

            X509Store localMachineStore = new X509Store(StoreLocation.LocalMachine);
            localMachineStore.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection localMachineCertificates = localMachineStore.Certificates;
            X509Certificate2Collection localMachineFCollection = localMachineCertificates.Find(X509FindType.FindByThumbprint, thumbprint, false);

            if (localMachineFCollection != null &&
                localMachineFCollection.Count == 1)
            {
                //Certificate available in store
                return localMachineFCollection[0];
            }

            return null;
        }

        /// <summary>
        /// The encrypted value of the password is stored in the object - the object is ready to serialize by the CLR
        /// </summary>
        /// <param name="passwordValue"></param>
        protected void EncryptPassword(string passwordValue, string thumbprint, string publicKeyXml)
        {
            // A non-null publicKeyXml is used as given, and thumbprint is only recorded. Otherwise
            // the certificate is looked up by thumbprint, first in CurrentUser and then in
            // LocalMachine.
            try
            {
                encryptionType = CTXPasswordEncryptionType.Certificate;

                RSACryptoServiceProvider key = null;
                if (publicKeyXml != null)
                {
                    // Encrypt         
                    key = new RSACryptoServiceProvider();
                    key.FromXmlString(publicKeyXml);
                }
                else
                {
                    X509Certificate2 encCert = CertificateHelper.GetCertificate(thumbprint, StoreLocation.CurrentUser);

                    if (encCert == null)
                    {
                        encCert = CertificateHelper.GetCertificate(thumbprint, StoreLocation.LocalMachine);
                    }

                    if (encCert == null)
                    {
                        throw new Exception(Obrotro.WorkflowStudio.Common.Resources.ERR_PasswordEncryption_NoKey);
                    }

                    // A certificate whose key is not RSA makes this cast throw
                    // InvalidCastException, which leaves the method unchanged.
                    key = (RSACryptoServiceProvider)encCert.PublicKey.Key;
                }

                if (key == null)
                {
                    throw new Exception(Obrotro.WorkflowStudio.Common.Resources.ERR_PasswordEncryption_NoKey);
                }

                // keyIdentifier is the thumbprint exactly as passed. ProcessPasswordsInActivity
                // compares it with cert.Thumbprint to decide whether to re-encrypt. The plaintext
                // is UTF-16 at two bytes per character. With PKCS#1 v1.5 and a 2048-bit key, at
                // most 245 bytes (122 characters) can be encrypted.
                this.keyIdentifier = thumbprint;

                //No ciphertext input, output raw data
                this.encryptedInfo = key.Encrypt(Encoding.Unicode.GetBytes(passwordValue), false);
            }
            catch (CryptographicException cryptoException)
            {
                string errMsg = string.Format(System.Globalization.CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.Common.Resources.ERR_Format_PasswordEncryption_CertificateEncryptionFailed, cryptoException.Message);
                // Callers of this overload receive the CryptographicException itself. The
                // one-argument overload wraps it in ApplicationException instead.
                throw cryptoException;
            }
        }

        /// <summary>
        /// The encrypted value of the password is stored in the object - the object is ready to serialize by the CLR
        /// </summary>
        /// <param name="passwordValue">An exception if thrown if the encryption fails</param>
        protected void EncryptPassword(string passwordValue)
        {
            try
            {
                // This overload always uses DPAPI. The recorded machine, domain and user let
                // DecryptPassword reject another account before calling DPAPI.
                encryptionType = CTXPasswordEncryptionType.DPAPI;
                switch (encryptionType)
                {
                    case CTXPasswordEncryptionType.DPAPI:
                        keyIdentifier = Environment.MachineName + Environment.UserDomainName + Environment.UserName;
                        // CurrentUser scope with no extra entropy, so only the same Windows user
                        // can unprotect the value.
                        this.encryptedInfo = ProtectedData.Protect(Encoding.Unicode.GetBytes(passwordValue), null, DataProtectionScope.CurrentUser);
                        break;
                    case CTXPasswordEncryptionType.Certificate:
                        try
                        {
                            X509Certificate2 cert = GetCertificate();
                            if (cert == null)
                            {
                                throw new Exception(Obrotro.WorkflowStudio.Common.Resources.ERR_PasswordEncryption_NoKey);
                            }
                            //Encrypt         
                            RSACryptoServiceProvider key = cert.PublicKey.Key as RSACryptoServiceProvider;
                            this.keyIdentifier = cert.Thumbprint;
                            //No ciphertext input, output raw data
                            this.encryptedInfo = key.Encrypt(Encoding.Unicode.GetBytes(passwordValue), false);
                        }
                        catch (CryptographicException cryptoException)
                        {
                            string errMsg = string.Format(System.Globalization.CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.Common.Resources.ERR_Format_PasswordEncryption_CertificateEncryptionFailed, cryptoException.Message);
                            throw cryptoException;
                        }
                        break;
                    case CTXPasswordEncryptionType.NotSet:
                    default:
                        break;
                }
            }
            catch (CryptographicException e)
            {
                // DPAPI failures reach callers as ApplicationException, with the
                // CryptographicException as the inner exception.
                throw new ApplicationException(Obrotro.WorkflowStudio.Common.Resources.ERR_PasswordEncryption_Failed, e);
            }
        }

        /// <summary>
        /// Method Required for serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EncryptedPasswordInfo(SerializationInfo info, StreamingContext context)
        {
            // The field keys must match those written in GetObjectData exactly.
            string versionToDeserialize = info.GetString(EnglishOnly.EncryptedPwdInfo_VersionString);

            switch (versionToDeserialize)
            {
                case "1":
                    {
                        // Stored as an int and cast back without a range check. An unknown number
                        // takes the default branch in DecryptPassword, which returns null.
                        encryptionType = (CTXPasswordEncryptionType)info.GetInt32(EnglishOnly.EncryptedPwdInfo_EncryptionType);
                        keyIdentifier = info.GetString(EnglishOnly.EncryptedPwdInfo_KeyIdentifier);
                        encryptedInfo = (byte[])info.GetValue(EnglishOnly.EncryptedPwdInfo_EncryptedInfo, typeof(byte[]));
                    }
                    break;
                default:
                    throw new SerializationException();
            }
        }

        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A change of layout needs a new version string here and a matching case in the
            // deserialising constructor.
            info.AddValue(EnglishOnly.EncryptedPwdInfo_VersionString, "1");
            info.AddValue(EnglishOnly.EncryptedPwdInfo_EncryptionType, (int)encryptionType);
            info.AddValue(EnglishOnly.EncryptedPwdInfo_KeyIdentifier, keyIdentifier);
            info.AddValue(EnglishOnly.EncryptedPwdInfo_EncryptedInfo, encryptedInfo);
        }

        /// <summary>
        /// Overridden for returning certificate otherwise the PropertyGrid will be blank
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            //If the encryption type is not set - we return the reference, otherwise, the show a string in the property grid.
            if (this.encryptionType != CTXPasswordEncryptionType.NotSet)
                return Resources.Password_DisplayString;
            else
                return this.keyIdentifier;
        }

        public string GetString()
        {
            // XmlSerializer writes the public fields, with encryptedInfo as base64, and ignores
            // ISerializable. SetData reads this format back.
            XmlSerializer xmlDataSerializer = new XmlSerializer(GetType());
            StringWriter xmlDataWriter = new StringWriter(CultureInfo.InvariantCulture);

            //Serialize object to in memory Xml before inserting
            xmlDataSerializer.Serialize(xmlDataWriter, this);

            return xmlDataWriter.ToString();
        }

        /// <summary>
        /// Returns true only for XML produced by GetString. Any other text, or null, is kept as a
        /// plain reference in keyIdentifier with type NotSet. For example, "abc" is stored as
        /// keyIdentifier "abc", and ToString shows it.
        /// </summary>
        public bool SetData(string xmlData)
        {
            bool successOrFailure = false;

            XmlSerializer xmlDataSerializer = new XmlSerializer(GetType());

            EncryptedPasswordInfo newEncPassInfoObject = null;

            try
            {
                //We are expecting XML Input
                StringReader xmlDataWriter = new StringReader(xmlData);
                // Input that is not valid XML makes Deserialize throw. The exception is swallowed,
                // and newEncPassInfoObject stays null.
                newEncPassInfoObject = (EncryptedPasswordInfo)(xmlDataSerializer.Deserialize(xmlDataWriter));

                //Set the values in the new format
                this.encryptedInfo = newEncPassInfoObject.encryptedInfo;
                this.encryptionType = newEncPassInfoObject.encryptionType;
                this.keyIdentifier = newEncPassInfoObject.keyIdentifier;

                successOrFailure = true;
            }
            catch (Exception)
            {
                //The input password is not in xml format - this is fine.
                //If the input was not XML - we need to set in old format
            }

            //The object is not initialized in the catch, then it is not in XML format
            if (newEncPassInfoObject == null)
            {
                // Fallback: the text is kept as a reference, not as a password, and no encrypted
                // data remains.
                this.encryptedInfo = null;
                this.encryptionType = CTXPasswordEncryptionType.NotSet;
                this.keyIdentifier = xmlData;
                successOrFailure = false;
            }

            return successOrFailure;
        }
    }

    /// <summary>
    /// Offers an attribute that will allow the Activity to be displayed at a location other that default in the PropertyGrid
    /// </summary>
    public class ActivityTreePathAttribute : Attribute
    {
        private string desiredRes;
        private string treePath;
        private Type callerType;
        private ResourceManager rm;
        private string resourceSet;

        /// <summary>
        /// For named arguments: ResourceName and ResourceType are set afterwards.
        /// </summary>
        public ActivityTreePathAttribute()
        {
        }

        /// <summary>
        /// A null path falls back to the localized TreePath_Other resource.
        /// </summary>
        public ActivityTreePathAttribute(string treePath)
        {
            if (treePath == null)
            {
                this.treePath = Resources.TreePath_Other;
                return;
            }
            this.treePath = treePath;
        }

        /// <summary>
        /// pathResStr names a resource in callerType's assembly. With a null callerType no lookup
        /// runs and TreePath stays null.
        /// </summary>
        public ActivityTreePathAttribute(string pathResStr, Type callerType)
        {
            desiredRes = pathResStr;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
            GetLocalizedString();
        }

        public ActivityTreePathAttribute(string pathResStr, Type callerType, string resSet)
        {
            desiredRes = pathResStr;
            resourceSet = resSet;
            if (callerType != null)
            {
                this.callerType = callerType;
            }
            GetLocalizedString();
        }

        public string TreePath
        {
            get
            {
                return this.treePath;
            }
            set
            {
                this.treePath = value;
            }
        }

        public string ResourceName
        {
            get { return desiredRes; }
            set
            {
                desiredRes = value;
                this.GetLocalizedString();
            }
        }

        public Type ResourceType
        {
            get { return callerType; }
            set
            {
                callerType = value;
                this.GetLocalizedString();
            }
        }

        /// <summary>
        /// The type that called this constructor - used for finding resource manager
        /// </summary>
        public Type CallerType
        {
            get { return callerType; }
            set
            {
                callerType = value;
                this.GetLocalizedString();
            }
        }

        /// <summary>
        /// ResourceManager to use for current process
        /// </summary>
        public ResourceManager RM
        {
            get { return rm; }
            // When caller type and resource name are both set, the lookup replaces the assigned
            // value with a new ResourceManager.
            set
            {
                rm = value;
                this.GetLocalizedString();
            }
        }

        public string ResourceSet
        {
            get { return resourceSet; }
            set
            {
                resourceSet = value;
                this.GetLocalizedString();
            }
        }

        /// <summary>
        /// Sets treePath to GetString's result, which is null when the set exists but the name does
        /// not. If the set itself is missing, GetString throws and treePath falls back to the
        /// resource name.
        /// </summary>
        private void GetLocalizedString()
        {
            if (callerType == null || desiredRes == null || desiredRes.Trim().Length == 0)
            {
                return;
            }

            // The derived name is written back into resourceSet. A later CallerType change
            // therefore keeps the old namespace unless ResourceSet is cleared first.
            if ((resourceSet == null) || (resourceSet.Trim().Length == 0))
            {
                // Select the ResourceManager (Name) -- used when the Resource manager to be used is not the one for the current assembly.
                resourceSet = callerType.Namespace + EnglishOnly.Default_Resources_Suffix;
            }

            try
            {
                rm = new ResourceManager(resourceSet, callerType.Assembly);

                if (rm != null)
                {
                    treePath = rm.GetString(desiredRes);
                    return;
                }
            }
            catch
            {
                //Do nothing - we couldn't find a valid Resource Manager - use the desiredString for the TreePath
            }

            this.treePath = this.desiredRes;
        }
    }

    /// <summary>
    /// Better wrapper for the IWind32Window. This class provides better exposure of the Handle and callers can enable custom functionality.
    /// This is the single Instance that is exposed across all places in the code base
    /// </summary>
    public class Win32Window : IWin32Window
    {
        private IntPtr handle;

        public Win32Window()
        {
            handle = new IntPtr();
        }

        /// <summary>
        /// Wraps a raw handle so it can be passed where an IWin32Window owner is expected. The
        /// parameterless constructor gives IntPtr.Zero.
        /// </summary>
        public Win32Window(IntPtr handle)
        {
            this.handle = new IntPtr();
            this.handle = handle;
        }

        IntPtr IWin32Window.Handle
        {
            get
            {
                return handle;
            }
        }
    }

    /// <summary>
    /// PasswordHelper Class
    /// Essentially implemets functions that will be used by the WFS at multiple points to find-decrpt-resncrpyt .
    /// </summary>
    public static class PasswordHelper
    {
        /// <summary>
        /// This code goes through the activity tree and decrypts the passwords using the old certificate and reencrypts with the new one.
        /// This function should only be called after a CERTIFICATE password based workflow is loaded and the certificate selection
        /// dialog has been shown.
        /// </summary>
        ///<returns>Returns true or false based on whether or not the password has been deducted to be loaded</returns>
        public static bool ProcessPasswordsInActivity(Activity act, X509Certificate2 cert)
        {
            // Returns true if any activity in the tree holds a password of type DPAPI or
            // Certificate. DPAPI values, and certificate values with a different thumbprint, are
            // re-encrypted with cert. Values already bound to cert are left untouched.
            bool bPasswordFound = false;
            if (act == null)
            {
                return bPasswordFound;
            }

            //Process these Properties of the Activity
            Type type = act.GetType();
            System.Reflection.PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo prop in properties)
            {
                // Matching is by simple type name, not by Type identity, so a subclass with
                // another name is not matched.
                if (prop.PropertyType.Name.Equals("EncryptedPasswordInfo"))
                {
                    EncryptedPasswordInfo passwordInfo = (EncryptedPasswordInfo)prop.GetValue(act, null);
                    if (passwordInfo != null && passwordInfo.encryptionType != CTXPasswordEncryptionType.NotSet)
                    {
                        bPasswordFound = true;

                        bool bRecryptWithCurrentCert = false;

                        //Retain the previous value of the password, and recrypt with the new certificate
                        if (passwordInfo.encryptionType == CTXPasswordEncryptionType.DPAPI)
                        {
                            bRecryptWithCurrentCert = true;
                        }

                        // cert may be null only when no certificate-encrypted value exists. In
                        // that case, DPAPI values are decrypted and stored again with DPAPI.
                        if (passwordInfo.encryptionType == CTXPasswordEncryptionType.Certificate && passwordInfo.keyIdentifier != cert.Thumbprint)
                        {
                            bRecryptWithCurrentCert = true;
                        }

                        if (bRecryptWithCurrentCert)
                        {
                            // Decryption runs under the current account and stores. A failure here
                            // stops the walk, leaving properties already processed in re-encrypted
                            // form.
                            string password = passwordInfo.DecryptPassword();
                            if (cert == null)
                            {
                                passwordInfo.SetPassword(password);
                            }
                            else
                            {
                                // Only the public key is needed to encrypt, and keyIdentifier
                                // becomes cert.Thumbprint.
                                passwordInfo.SetPassword(password, cert.Thumbprint, cert.PublicKey.Key.ToXmlString(false));
                            }
                            // The same instance is written back so that the property setter runs.
                            prop.SetValue(act, passwordInfo, null);
                            password = null; //Immediately make the plaintext unavailable
                        }
                    }
                }

            }

            //Recurse through child Activities
            CompositeActivity cmpAct = act as CompositeActivity;
            // Depth-first walk. Every child is visited even after a password has been found,
            // because all of them need re-encrypting.
            if (cmpAct != null && cmpAct.Activities != null)
            {
                foreach (Activity curAct in cmpAct.Activities)
                {
                    bool bRecurseVal = ProcessPasswordsInActivity(curAct, cert);
                    if (bRecurseVal)
                    {
                        bPasswordFound = true;
                    }
                }
            }
            return bPasswordFound;
        }

        /// <summary>
        /// Returns the keyIdentifier of the first certificate-encrypted password found, checking
        /// the activity's own properties before its children, depth-first. Returns null when none
        /// is found. DPAPI values are skipped.
        /// </summary>
        public static string GetCurrentCertificateThumbprint(Activity act)
        {
            if (act == null)
            {
                return null;
            }

            //Find these Properties in the root activity
            System.Type type = act.GetType();
            System.Reflection.PropertyInfo[] properties = type.GetProperties();
            EncryptedPasswordInfo passwordInfo = null;
            foreach (PropertyInfo prop in properties)
            {
                if (prop.PropertyType.Name.Equals("EncryptedPasswordInfo"))
                {
                    passwordInfo = (EncryptedPasswordInfo)prop.GetValue(act, null);
                    if (passwordInfo != null && passwordInfo.encryptionType != CTXPasswordEncryptionType.NotSet)
                    {
                        if (passwordInfo.encryptionType == CTXPasswordEncryptionType.Certificate)
                        {
                            return passwordInfo.keyIdentifier;
                        }
                    }
                }

            }

            //If the property was found in the root, return, otherwise recurse through child Activities
            CompositeActivity cmpAct = act as CompositeActivity;
            if (cmpAct != null && cmpAct.Activities != null)
            {
                foreach (Activity curAct in cmpAct.Activities)
                {
                    string certFound = GetCurrentCertificateThumbprint(curAct);
                    if (certFound != null)
                    {
                        return certFound;
                    }
                }
            }

            //No certificate based encyrpted property was found
            return null;
        }
    }
    
    /// <summary>
    /// This proxy is needed to get around the limitations imposed by PropertyGrid when showing Interface type properties.
    /// </summary>
    public class ContextProxy : ITypeDescriptorContext, IServiceProvider
    {
        #region Protected & Private members

        private ITypeDescriptorContext realContext;

        #endregion Protected & Private members

        public ContextProxy(ITypeDescriptorContext realContext)
        {
            this.realContext = realContext;
        }

        public ITypeDescriptorContext RealContext
        {
            get
            {
                return realContext;
            }
        }

        #region ITypeDescriptorContext Members

        public IContainer Container
        {
            get
            {
                // The ClassName property editor uses the container to locate the IDesignerHost so that it can determine
                // what the root namespace of the project is. But because we are checking for the interface type, the designer
                // host can not be determined, and therefore the namespace can not be determined. To get around that, we will send the root
                // component of the designer to the property editor
                if (this.realContext.Instance is PropertyGridObjectWrapper)
                {
                    IDesignerHost designerHost = (IDesignerHost)realContext.GetService(typeof(IDesignerHost));

                    return (IContainer)designerHost;
                }
                else
                {
                    return realContext.Container;
                }
            }
        }

        public object Instance
        {
            get
            {
                // The type property editor uses the IReferenceService to determine locate the type.
                // To do that it needs the root component of the designer host the instance whose type it is determining
                // is a property of. But because we are checking for the interface type, the designer host can not be determined.
                // To get around that, we will send the root component of the designer to the property editor
                if (realContext.Instance is PropertyGridObjectWrapper)
                {
                    // Editors receive the object behind the wrapper, not the wrapper itself.
                    PropertyGridObjectWrapper wrapper = (PropertyGridObjectWrapper)realContext.Instance;
                    return wrapper.SelectedObject;
                }
                else
                {
                    return realContext.Instance;
                }
            }
        }

        public void OnComponentChanged()
        {
            this.realContext.OnComponentChanged();
        }

        public bool OnComponentChanging()
        {
            return this.realContext.OnComponentChanging();
        }

        public System.ComponentModel.PropertyDescriptor PropertyDescriptor
        {
            get
            {
                if (this.realContext != null)
                {
                    if (this.realContext.Instance is PropertyGridObjectWrapper)
                    {
                        // The descriptor is unwrapped only when both the instance and the
                        // descriptor are wrapper types. Otherwise both are passed through.
                        if (this.realContext.PropertyDescriptor is PropertyGridObjectPropertyDescriptor)
                        {
                            PropertyGridObjectPropertyDescriptor wrappedDescriptor =
                                (PropertyGridObjectPropertyDescriptor)this.realContext.PropertyDescriptor;

                            return wrappedDescriptor.Wrapped;
                        }
                        else
                        {
                            return this.realContext.PropertyDescriptor;
                        }

                    }
                    else
                    {
                        return this.realContext.PropertyDescriptor;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region IServiceProvider Members

        public object GetService(Type serviceType)
        {
            object obj = realContext.GetService(serviceType);

            return obj;
        }

        #endregion
    }

    //If you set the ToolboxItemAttribute to none, then you won't have a problem even without this class - I'll keep it as part

    // of the project in case we ever need to customize it.
    [Serializable]
    public class SequenceActivityToolboxItem : ActivityToolboxItem
    {
        public SequenceActivityToolboxItem()
        {
        }

        public SequenceActivityToolboxItem(Type type) :
            base(type)
        {
        }

        /// <summary>
        /// Deserialising a toolbox item calls this constructor, so it has to be kept.
        /// </summary>
        public SequenceActivityToolboxItem(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            IComponent[] components = base.CreateComponentsCore(designerHost);

            return components;
        }
    }

    /// <summary>
    /// Wrapper that can be used my callers for the reference service - it translates source references automatically.
    /// </summary>
    public class ReferenceServiceProxy : IReferenceService
    {
        #region Private members

        private IReferenceService wrappedReferenceService;

        #endregion Private members

        #region Public methods

        public ReferenceServiceProxy(IReferenceService wrappedReferenceService)
        {
            this.wrappedReferenceService = wrappedReferenceService;
        }

        #endregion Public methods

        #region IReferenceService Members

        /// <summary>
        /// Wrappers are resolved to their selected object. Lookups by name or by type go straight
        /// to the wrapped service and return the real objects, never wrappers.
        /// </summary>
        public IComponent GetComponent(object reference)
        {
            if (reference is PropertyGridObjectWrapper)
            {
                PropertyGridObjectWrapper wrapper = reference as PropertyGridObjectWrapper;

                return this.wrappedReferenceService.GetComponent(wrapper.SelectedObject);
            }
            else
            {
                return this.wrappedReferenceService.GetComponent(reference);
            }
        }

        public string GetName(object reference)
        {
            if (reference is PropertyGridObjectWrapper)
            {
                PropertyGridObjectWrapper wrapper = reference as PropertyGridObjectWrapper;

                return this.wrappedReferenceService.GetName(wrapper.SelectedObject);
            }
            else
            {
                return this.wrappedReferenceService.GetName(reference);
            }
        }

        public object GetReference(string name)
        {
            return this.wrappedReferenceService.GetReference(name);
        }

        public object[] GetReferences(Type baseType)
        {
            return this.wrappedReferenceService.GetReferences(baseType);
        }

        public object[] GetReferences()
        {
            return this.wrappedReferenceService.GetReferences();
        }

        #endregion
    }

    /// <summary>
    /// Strongly typed for adding the true/false sequences
    /// </summary>
    [Serializable]
    public class IfElseActivityToolboxItem : BaseActivityToolboxItem
    {
        public IfElseActivityToolboxItem()
        {
        }

        public IfElseActivityToolboxItem(Type type) :
            base(type)
        {
        }

        public IfElseActivityToolboxItem(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }

        /// <summary>
        /// Adds a true and a false SequenceActivity to a newly created composite activity. A first
        /// component that is not composite is returned unchanged.
        /// </summary>
        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            IComponent[] components = base.CreateComponentsCore(designerHost);

            CompositeActivity activity = (components[0] as CompositeActivity);

            if (activity != null)
            {
                //True sequence.
                SequenceActivity tseq = new SequenceActivity();

                bool uniqueNameGenerated = false;
                int i = 1;
                string name = Resources.ActivityNamePrefix_TrueSequence;

                // Uses the lowest numeric suffix not already taken anywhere under the root. For
                // example, if prefix+"1" exists and prefix+"2" does not, the name is prefix+"2".
                while (!uniqueNameGenerated)
                {
                    // The designer's root component must be an Activity, or this cast throws.
                    Activity currentActivity = ((Activity)designerHost.RootComponent).GetActivityByName(name + i.ToString(CultureInfo.InvariantCulture), false);
                    if (currentActivity == null)
                    {
                        // We found a unique name, so set the name of the activity and break out of the loop
                        tseq.Name = name + i.ToString(CultureInfo.InvariantCulture);
                        uniqueNameGenerated = true;
                    }
                    i += 1;
                }

                //False sequence
                SequenceActivity fseq = new SequenceActivity();
                uniqueNameGenerated = false;
                i = 1;
                name = Resources.ActivityNamePrefix_FalseSequence;
                while (!uniqueNameGenerated)
                {
                    Activity currentActivity = ((Activity)designerHost.RootComponent).GetActivityByName(name + i.ToString(CultureInfo.InvariantCulture), false);
                    if (currentActivity == null)
                    {
                        // We found a unique name, so set the name of the activity and break out of the loop
                        fseq.Name = name + i.ToString(CultureInfo.InvariantCulture);
                        uniqueNameGenerated = true;
                    }
                    i += 1;
                }

                // The true branch is added first and the false branch second.
                activity.Activities.Add(tseq);
                activity.Activities.Add(fseq);
            }

            return components;
        }
    }

    /// <summary>
    /// Wrapper (proxy) for the ISite interface, allows providing custom processing for the core GetService functionality. 
    /// </summary>
    public class SiteProxy : ISite, IServiceProvider
    {
        #region Private members

        private ISite site;
        private IDesignerLoaderHost designerLoaderHost;

        #endregion Private members

        /// <summary>
        /// Creates an instance of the SiteProxy and registers the Designer LoaderHost to be used for event handling
        /// </summary>
        public SiteProxy(ISite site, IDesignerLoaderHost designerLoaderHost)
        {
            this.site = site;
            this.designerLoaderHost = designerLoaderHost;
        }

        #region ISite Members
        
        /// <summary>
        /// Delegates all the calls expect for the GETSERVICE to the original underlying site
        /// </summary>
        public IComponent Component
        {
            get
            {
                return this.site.Component;
            }
        }

        /// <summary>
        /// Delegates all the calls expect for the GETSERVICE to the original underlying site
        /// </summary>
        public IContainer Container
        {
            get
            {
                return this.site.Container;
            }
        }

        /// <summary>
        /// Delegates all the calls expect for the GETSERVICE to the original underlying site
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return this.site.DesignMode;
            }
        }

        /// <summary>
        /// Delegates all the calls expect for the GETSERVICE to the original underlying site
        /// </summary>
        public string Name
        {
            get
            {
                return this.site.Name;
            }
            set
            {
                this.site.Name = value;
            }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// This function is overriden based on what is the actual code that needs to be provided.
        /// It returns a designer host proxy an not the actual designer host, because we need to make sure that we can
        /// inject out own logic at all times.
        /// </summary>
        public object GetService(Type serviceType)
        {
            object result = null;

            // Only IDesignerHost is intercepted. Each request builds a new DesignerHostProxy, and
            // the result is null when the site has no designer host.
            if (serviceType == typeof(IDesignerHost))
            {
                IDesignerHost designerHost = this.site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                if (designerHost != null)
                {
                    DesignerHostProxy designerHostProxy = new DesignerHostProxy(designerHost, this.designerLoaderHost, this);
                    result = designerHostProxy;
                }
            }
            else
            {
                result = this.site.GetService(serviceType);
            }

            return result;
        }

        #endregion
    }

    /// <summary>
    /// Custom property attributes can be provided (replace existing and also add additional) for any workflow activity at run time
    /// This attribute can be used by a designer host (RDH - In this case) to determine what property attributes can be overridden.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class PropertyAttributeOverrideAttribute : System.Attribute
    {
        private String name;
        private Type attributeType;
        private object[] parameters;

        /// <summary>
        /// Several may be applied to one class. Inherited is false, so derived activity classes do
        /// not pick them up.
        /// </summary>
        public PropertyAttributeOverrideAttribute(string name, Type attributeType, params object[] parameters)
        {
            this.name = name;
            this.attributeType = attributeType;
            this.parameters = parameters;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public Type AttributeType
        {
            get
            {
                return attributeType;
            }
        }

        public object[] Parameters
        {
            get
            {
                return parameters;
            }
        }
    }
}
