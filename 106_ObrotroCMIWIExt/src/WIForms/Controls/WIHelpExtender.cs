using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;

using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.Controls
{
    /// <summary>
    /// The extension's help extender: HelpExtender over the HelpTopic pages of its help file, which
    /// is looked for under the extension's folder, localised first.
    /// </summary>
    public class WIHelpExtender : HelpExtender<HelpTopic>
    {
        private const string c_HelpFile = "WIExt.chm";
        private static string s_HelpFilePath;

        public WIHelpExtender()
        {
        }

        public WIHelpExtender(IContainer container)
            : base(container)
        {
        }

        protected override string HelpFileName
        {
            get { return GetHelpFileName(); }
        }

        protected override string LinkedHelpFileNames
        {
            get { return GetLinkedHelpFileNames(); }
        }

        /// <summary>
        /// The localised help file if there is one, else the plain one, else empty.
        /// </summary>
        public static string GetHelpFileName()
        {
            if (s_HelpFilePath == null)
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string localised = Path.Combine(Path.Combine(dir, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName), c_HelpFile);
                string plain = Path.Combine(dir, c_HelpFile);
                s_HelpFilePath = File.Exists(localised) ? localised : (File.Exists(plain) ? plain : string.Empty);
            }
            return s_HelpFilePath;
        }

        /// <summary>
        /// The extension links no other help files.
        /// </summary>
        public static string GetLinkedHelpFileNames()
        {
            return null;
        }
    }
}
