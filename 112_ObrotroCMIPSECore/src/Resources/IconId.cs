/*
 * Defines a fixed set of named icon identifiers, each wrapping a base-name string that ToString
 * returns. The extension's icon properties pass these instances to the resource icon service.
 * Because the constructor is protected, new identifiers can only come from this class or a
 * subclass. Several entries share a base name, so they give the same text while remaining distinct
 * objects.
 */
using System;

namespace Obrotro.CMI.PSE.Core.Resources
{
    /// <summary>
    /// Neither Equals nor GetHashCode is overridden, so equality is by reference: Cps and Extension
    /// compare unequal even though both hold the same base name.
    /// </summary>
    public class IconId
    {
        private readonly string m_iconBaseName;

        public static readonly IconId Cps = new IconId("000_ICA");

        public static readonly IconId Rade = new IconId("000_RADE");

        /// <summary>
        /// Same base name as Cps and None, but a separate field, so changing one string leaves the
        /// others unchanged.
        /// </summary>
        public static readonly IconId Extension = new IconId("000_ICA");

        public static readonly IconId Application = new IconId("000_APPLICATION");

        public static readonly IconId AppFolder = new IconId("000_APPFOLDER");

        public static readonly IconId ClientModule = new IconId("000_CLIENTMODULE");

        public static readonly IconId Group = new IconId("015_USERSANDGROUPS");

        public static readonly IconId Process = new IconId("000_PROCESS");

        public static readonly IconId PubApp = new IconId("005_PUBLISHEDAPP");

        public static readonly IconId PubContent = new IconId("005_PUBLISHEDCONTENT");

        public static readonly IconId PubDesktop = new IconId("005_PUBLISHEDDESKTOP");

        public static readonly IconId PubIMApp = new IconId("005_IMPUBLISHEDAPP");

        public static readonly IconId Session = new IconId("005_SESSION");

        public static readonly IconId User = new IconId("015_USER");

        public static readonly IconId CurrentSession = new IconId("005_SESSIONCURRENT");

        public static readonly IconId CurrentUser = new IconId("005_USERCURRENT");

        public static readonly IconId SessionConsole = new IconId("005_SESSIONCONSOLECURRENT");

        public static readonly IconId DisabledAdmin = new IconId("005_DISABLEUSER");

        /// <summary>
        /// Shares its base name with Group.
        /// </summary>
        public static readonly IconId Administrators = new IconId("015_USERSANDGROUPS");

        public static readonly IconId Ok = new IconId("000_OK");

        public static readonly IconId Warning = new IconId("000_WARNING");

        public static readonly IconId Error = new IconId("000_ERROR");

        public static readonly IconId Info = new IconId("000_INFO");

        public static readonly IconId Folder = new IconId("000_FOLDER_CLOSED");

        public static readonly IconId UpOneFolder = new IconId("000_UP");

        public static readonly IconId Server = new IconId("000_SERVER");

        public static readonly IconId ServerError = new IconId("000_SERVERERROR");

        public static readonly IconId IPRange = new IconId("005_IPRANGE");

        public static readonly IconId None = new IconId("000_ICA");

        /// <summary>
        /// Initializes a new instance of the <see cref="IconId"/> class.
        /// </summary>
        /// <param name="iconBaseName">Name of the icon base.</param>
        protected IconId(string iconBaseName)
        {
            // The name is stored without checks, so a null argument would make ToString return
            // null.
            m_iconBaseName = iconBaseName;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Returns the base name given at construction, the only way to read it from outside
            // the class.
            return m_iconBaseName;
        }

    }

}
