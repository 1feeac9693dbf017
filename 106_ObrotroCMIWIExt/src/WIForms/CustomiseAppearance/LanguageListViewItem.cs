/*
 * Represents one language row in a list view. It resolves a language name into a locale object and
 * shows three columns: the locale text, a plain welcome message and a plain footer. The
 * constructor chooses between StandardLocale and CustomLocale, and PopulateFromData then writes
 * the columns. The two text setters rewrite the columns on every change. The nested EmbeddedHTML
 * helpers convert between plain text and the stored HTML form: they escape entities, turn newlines
 * into <br> and wrap detected links in anchors.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    public class LanguageListViewItem : ListViewItem
    {
        /// <summary>
        /// Both constructors set this before PopulateFromData runs, and PopulateFromData reads it
        /// through ToString for column 0.
        /// </summary>
        LocaleBase m_localeBase;
        protected string m_plainWelcomeMessage;
        protected string m_plainFooter;

        public LanguageListViewItem(string name, string plainWelcomeMessage, string plainFooter)
        {
            // Two- and three-letter names are tried as culture names first. If CultureInfo rejects
            // one, the catch falls back to CustomLocale, so an unknown short code still yields an
            // item instead of an exception.
            if ((2 == name.Length) || (3 == name.Length))
            {
                try
                {
                    System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(name);
                    m_localeBase = new StandardLocale(ci);
                }
                catch (Exception)
                {
                    m_localeBase = new CustomLocale(name);
                }
            }
            else if (StandardLocale.IsChinese(name))
            {
                // Reached for zh_CHS or zh_CHT in any letter case. The name is passed to
                // CultureInfo exactly as given, with no catch around it.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(name);
                m_localeBase = new StandardLocale(ci);
            }
            else
            {
                // Any other name is kept as a custom locale, including a five-letter region form
                // such as en_US, which skips the CultureInfo attempt entirely.
                m_localeBase = new CustomLocale(name);
            }

            m_plainWelcomeMessage = plainWelcomeMessage;
            m_plainFooter = plainFooter;

            PopulateFromData();
        }

        /// <summary>
        /// Creates a blank entry with an empty-named custom locale and null texts, so both text
        /// columns show the localized placeholder.
        /// </summary>
        public LanguageListViewItem()
        {
            m_plainWelcomeMessage = null;
            m_plainFooter = null;
            m_localeBase = new CustomLocale(String.Empty);

            PopulateFromData();
        }

        /// <summary>
        /// Unlike the two text setters, setting the locale does not rerun PopulateFromData. Column
        /// 0 keeps the earlier locale text until a text setter next runs.
        /// </summary>
        internal LocaleBase Locale
        {
            get
            {
                return m_localeBase;
            }

            set
            {
                m_localeBase = value;
            }
        }

        internal string PlainWelcomeMessage
        {
            get
            {
                return m_plainWelcomeMessage;
            }

            set
            {
                m_plainWelcomeMessage = value;
                // Null is stored as is and later shown as the placeholder text rather than as an
                // empty cell.
                PopulateFromData();
            }
        }

        /// <summary>
        /// Virtual, so a derived item can change how the footer is stored. The base setter
        /// refreshes all columns after storing.
        /// </summary>
        internal virtual string PlainFooter
        {
            get
            {
                return m_plainFooter;
            }

            set
            {
                m_plainFooter = value;
                PopulateFromData();
            }
        }

        /// <summary>
        /// Supplies the column 0 text that PopulateFromData writes.
        /// </summary>
        public override string ToString()
        {
            return m_localeBase.ToString();
        }

        /// <summary>
        /// Holds only static helpers; being abstract, it is never instantiated.
        /// </summary>
        abstract internal class EmbeddedHTML
        {
            /// <summary>
            /// Turns stored HTML back into plain text. &lt;br&gt; in any case becomes a newline,
            /// other tags are removed, and then entities are decoded with &amp;amp; last. Because
            /// &amp;amp; comes last, a stored "&amp;amp;lt;" ends up as the literal text "&amp;lt;"
            /// rather than "&lt;". Null is returned unchanged.
            /// </summary>
            static public string FromStoredString(string from)
            {
                if (from != null)
                {
                    from = System.Text.RegularExpressions.Regex.Replace(from, "<br>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    from = System.Text.RegularExpressions.Regex.Replace(from, @"\<[^>]*\>", "");	// remove any HTML tags
                    from = System.Text.RegularExpressions.Regex.Replace(from, "&lt;", "<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    from = System.Text.RegularExpressions.Regex.Replace(from, "&gt;", ">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    from = System.Text.RegularExpressions.Regex.Replace(from, "&amp;", "&", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    from = System.Text.RegularExpressions.Regex.Replace(from, "&nbsp;", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                }
                return from;
            }

            /// <summary>
            /// Escapes &amp;, &lt; and &gt;, with &amp; first so the ampersands added for &amp;lt;
            /// and &amp;gt; are not escaped again; "a&lt;b" becomes "a&amp;lt;b". Link detection
            /// then runs on the escaped text, and newlines become &lt;br&gt; last. Null is returned
            /// unchanged.
            /// </summary>
            static public string ToStoredString(string from)
            {
                if (from != null)
                {
                    from = System.Text.RegularExpressions.Regex.Replace(from, "&", "&amp;");
                    from = System.Text.RegularExpressions.Regex.Replace(from, "<", "&lt;");
                    from = System.Text.RegularExpressions.Regex.Replace(from, ">", "&gt;");
                    // if there is a URL, add HTML anchor tags to it
                    string precedingLetters = "(?:\\A|\\s)[!\"()-+\\[\\]{}';:,.?]*";
                    string fileProtocol = "(?:file:)";
                    string urlProtocol = "(?:" + fileProtocol + " | (?:ftp)| (?:gopher)| (?:http) | (?:https)| (?:mailto)| (?:news)| (?:telnet))";
                    from = System.Text.RegularExpressions.Regex.Replace(from, "(?<prefix>" + precedingLetters + ") (?<body>(?:(?:" + @"\\\\" + ")| (?:www\\.)| " + urlProtocol + "\\:)" + "\\S*[\\w+%/\\\\@^&*=#~] " + ")", new System.Text.RegularExpressions.MatchEvaluator(linkFormatter), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);

                    from = System.Text.RegularExpressions.Regex.Replace(from, "\n", "<br>");
                }
                return from;
            }

            static private string linkFormatter(System.Text.RegularExpressions.Match match)
            {
                string prefix = match.Groups["prefix"].Value;
                string body = match.Groups["body"].Value;
                string html = System.Text.RegularExpressions.Regex.Replace(body, "^www\\.", "http://www.");
                if (html.StartsWith(@"\\"))
                {
                    html = System.Text.RegularExpressions.Regex.Replace(html, "\"", "");
                    html = System.Text.RegularExpressions.Regex.Replace(html, "&lt;", "");
                    html = System.Text.RegularExpressions.Regex.Replace(html, "&gt;", "");
                    html = System.Text.RegularExpressions.Regex.Replace(html, "&amp;", "&");
                }
                else
                {
                    html = System.Text.RegularExpressions.Regex.Replace(html, "\"", "%22");
                    html = System.Text.RegularExpressions.Regex.Replace(html, "&lt;", "%3C");
                    html = System.Text.RegularExpressions.Regex.Replace(html, "&gt;", "%3E");
                    html = System.Text.RegularExpressions.Regex.Replace(html, "&amp;", "%26");
                }
                return prefix + "<a href=\"" + html + "\">" + body + "</a>";
            }
        }

        /// <summary>
        /// Keeps exactly three sub-items. When the count differs, the collection is cleared and
        /// blank entries are added for indices 1 and 2; every call then rewrites all three texts.
        /// </summary>
        private void PopulateFromData()
        {
            const int MAX_SUBITEM_COUNT = 3;

            if (MAX_SUBITEM_COUNT != SubItems.Count)
            {
                SubItems.Clear();
                for (int sub = 1; sub < MAX_SUBITEM_COUNT; sub++)
                    SubItems.Add("");
            }

            string unspecified = Localizer.Load("CustomiseAppearance_", "$WebInterfaceText");
            SubItems[0].Text = ToString();
            // Only null shows the localized placeholder; an empty string is shown as an empty
            // cell.
            SubItems[1].Text = (null == m_plainWelcomeMessage) ? unspecified : m_plainWelcomeMessage;
            SubItems[2].Text = (null == m_plainFooter) ? unspecified : m_plainFooter;
        }
    }
}
