/*
 * Holds a client URL either as a full absolute string or as a bare file name relative to the
 * server. For the relative form, FullUrl's getter builds the address from a protocol, a
 * placeholder and the file name. Setting FullUrl stores the string and takes the file name from
 * after its last slash. Setting FileName switches back to relative mode and drops the stored URL.
 * The protocol follows the parent's UseHTTPS flag unless SSL was forced at construction.
 */
using System;
using Obrotro.WI.Configuration.PNAClient;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient
{
    public class URL : IURL
    {
        bool forceSSL;
        /// <summary>
        /// Starts false with url null, so FullUrl returns null until one of the setters runs.
        /// </summary>
        bool isRelative;
        string url;
        string fileName;
        PNAClientConfiguration parent;

        public URL(PNAClientConfiguration configurationRoot, bool alwaysUseSSL)
        {
            parent = configurationRoot;
            forceSSL = alwaysUseSSL;
        }

        /// <summary>
        /// Has no effect when SSL is forced. Otherwise it writes the parent's flag, which other URL
        /// objects built on the same root also read.
        /// </summary>
        internal void SetRelativeProtocol(bool useHTTPS)
        {
            if(!forceSSL)
            {
                parent.UseHTTPS = useHTTPS;
            }
        }

        public bool IsRelative
        {
            get
            {
                return isRelative;
            }
        }

        public string FullUrl
        {
            get
            {
                if(isRelative)
                {
                    string protocol = ((forceSSL || parent.UseHTTPS)?
                        "https://" :
                        "http://");

                    // FullUrl is for the client side fragment files and niether PnAgent
                    // or NFuse can put the machine or import/export URL into them (hence the hack)
                    string address = "[SERVER_AND_PATH]";

                    return protocol + address + "/" + fileName;
                }
                else
                {
                    return url;
                }
            }

            set
            {
                if(value == null)
                {
                    throw new System.ArgumentNullException("value", "Should be a URL string");
                }

                url = value;

                // An empty string is accepted and clears the file name.
                if(value.Length == 0)
                {
                    fileName = "";
                }
                else
                {
                    int lastSlash = value.LastIndexOf('/');

                    if(lastSlash > 0)
                    {
                        fileName = value.Substring(lastSlash+1);
                    }
                    else
                    {
                        throw new System.ArgumentException("URL contains no \"/\" character", "value");
                    }
                }

                isRelative = false;
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }

            set
            {
                if(value == null)
                {
                    throw new System.ArgumentNullException("value", "Should be a file name");
                }

                fileName = value;
                // With url cleared, FullUrl builds the address from fileName instead.
                url = null;
                isRelative = true;
            }
        }
    }
}
