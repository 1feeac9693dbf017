/*
 * Fixed set of screen entries whose display text is loaded from resources by key. The private
 * constructor means only the five static instances exist.
 */
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    class Screen
    {
        #region Fields
        #region Public fields

        /// <summary>"PreLogin" screen</summary>
        public static readonly Screen PreLogin = new Screen("$PreLogin");

        /// <summary>"Login" screen with two edit boxes</summary>
        public static readonly Screen Login = new Screen("$Login");

        /// <summary>"Simple login" screen with one edit box; only applicable when
        /// NFuse-Classic authentication is selected</summary>
        public static readonly Screen SimpleLogin = new Screen("$Login");

        public static readonly Screen App = new Screen("$App");

        public static readonly Screen Messages = new Screen("$Messages");
        #endregion
        #endregion

        #region ListViewItem overloads
        private readonly string key;

        /// <summary>
        /// SimpleLogin uses the same key as Login, so both show the same text while remaining
        /// distinct objects.
        /// </summary>
        public override string ToString()
        {
            return Localizer.Load("CustomiseAppearance_", key);
        }
        #endregion

        #region Members
        #region Constructor

        private Screen(string name)
        {
            key = name;
        }
        #endregion
        #endregion 
    }
}
