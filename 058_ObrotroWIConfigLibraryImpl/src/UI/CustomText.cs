/*
 * Holds text tables for branding, each a SortedList from string key to text, together with
 * default-locale strings for some groups. CustomText creates its two tables empty, and
 * CustomText45 adds one more default-locale string. CustomText50 adds ten tables that start null,
 * because its constructor assigns nothing. Every property stores and returns references directly,
 * so a change made through a returned list changes the configuration itself.
 */
using System.Collections.Generic;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.ConfigLibraryImpl.UI
{
    public class CustomText : ICustomText
    {
        /// <summary>
        /// Both constants are null, so the two default-locale strings start null and stay null
        /// until set.
        /// </summary>
        private const string defaultWelcomeMsgDefaultLocale = null;
        private const string defaultFooterTextDefaultLocale = null;

        private string welcomeMsgDefaultLocale;
        private string footerTextDefaultLocale;
        /// <summary>
        /// SortedList keeps entries ordered by key using the default string comparer. Add throws
        /// ArgumentException for a key already present and ArgumentNullException for a null key,
        /// while the indexer replaces an existing entry.
        /// </summary>
        private SortedList<string, string> welcomeMsgList;
        private SortedList<string, string> footerTextList;

        public CustomText()
        {
            welcomeMsgDefaultLocale = defaultWelcomeMsgDefaultLocale;
            footerTextDefaultLocale = defaultFooterTextDefaultLocale;
            welcomeMsgList = new SortedList<string, string>();
            footerTextList = new SortedList<string, string>();
        }

        public string WelcomeMsgDefaultLocale
        {
            get
            {
                return welcomeMsgDefaultLocale;
            }
            set
            {
                welcomeMsgDefaultLocale = value;
            }
        }

        public string FooterTextDefaultLocale
        {
            get
            {
                return footerTextDefaultLocale;
            }
            set
            {
                footerTextDefaultLocale = value;
            }
        }


        /// <summary>
        /// The setter accepts null and stores it as given, after which this property returns null;
        /// only the constructor guarantees an empty list.
        /// </summary>
        public SortedList<string, string> WelcomeMsgList
        {
            get
            {
                return welcomeMsgList;
            }
            set
            {
                welcomeMsgList = value;
            }
        }

        public SortedList<string, string> FooterTextList
        {
            get
            {
                return footerTextList;
            }
            set
            {
                footerTextList = value;
            }
        }
    }

    //Implements ICustomText45 
    internal class CustomText45 : CustomText,ICustomText45
    {
        /// <summary>
        /// Null like the base defaults, so CustomTextDefaultLocale starts unset.
        /// </summary>
        private const string defaultCustomTextDefaultLocale = null;
        private string customTextDefaultLocale;

        /// <summary>
        /// base() creates the two inherited empty tables before this body runs.
        /// </summary>
        public CustomText45(): base()
        {
            customTextDefaultLocale = defaultCustomTextDefaultLocale;
        }

        public string CustomTextDefaultLocale
        {
            get { return customTextDefaultLocale; }
            set { customTextDefaultLocale = value; }
        }
    }

    //Implements ICustomText50 
    internal class CustomText50 : CustomText45, ICustomText50
    {
        /// <summary>
        /// None of these ten tables has an initializer, and the constructor below assigns none of
        /// them. Each stays null until its setter runs, so readers must check before use, unlike
        /// WelcomeMsgList and FooterTextList, which start empty.
        /// </summary>
        private SortedList<string, string> preLoginTitleList;
        private SortedList<string, string> preLoginMessageList;
        private SortedList<string, string> preLoginButtonList;
        private SortedList<string, string> loginTitleList;
        private SortedList<string, string> loginSysMsgList;
        private SortedList<string, string> accessPointTitleList;
        private SortedList<string, string> accessPointSysMsgList;
        private SortedList<string, string> accessPointWelcomeMsgList;
        private SortedList<string, string> messagesTitleList;
        private SortedList<string, string> messagesWelcomeMsgList;

        /// <summary>
        /// The base constructors still run first, so the inherited tables start empty and the
        /// default-locale strings start null.
        /// </summary>
        public CustomText50()
        {            
        }

        /// <summary>
        /// Like every table setter in this class, it stores any reference given, null included.
        /// </summary>
        public SortedList<string, string> PreLoginTitleList
        {
            get
            {
                return preLoginTitleList;
            }
            set
            {
                preLoginTitleList = value;
            }
        }

        public SortedList<string, string> PreLoginMessageList
        {
            get
            {
                return preLoginMessageList;
            }
            set
            {
                preLoginMessageList = value;
            }
        }

        public SortedList<string, string> PreLoginButtonList
        {
            get
            {
                return preLoginButtonList;
            }
            set
            {
                preLoginButtonList = value;
            }
        }

        public SortedList<string, string> LoginTitleList
        {
            get
            {
                return loginTitleList;
            }
            set
            {
                loginTitleList = value;
            }
        }

        public SortedList<string, string> LoginSysMsgList
        {
            get
            {
                return loginSysMsgList;
            }
            set
            {
                loginSysMsgList = value;
            }
        }

        public SortedList<string, string> AccessPointTitleList
        {
            get
            {
                return accessPointTitleList;
            }
            set
            {
                accessPointTitleList = value;
            }
        }

        public SortedList<string, string> AccessPointSysMsgList
        {
            get
            {
                return accessPointSysMsgList;
            }
            set
            {
                accessPointSysMsgList = value;
            }
        }

        public SortedList<string, string> AccessPointWelcomeMsgList
        {
            get
            {
                return accessPointWelcomeMsgList;
            }
            set
            {
                accessPointWelcomeMsgList = value;
            }
        }

        public SortedList<string, string> MessagesTitleList
        {
            get
            {
                return messagesTitleList;
            }
            set
            {
                messagesTitleList = value;
            }
        }

        public SortedList<string, string> MessagesWelcomeMsgList
        {
            get
            {
                return messagesWelcomeMsgList;
            }
            set
            {
                messagesWelcomeMsgList = value;
            }
        }
    }

}
