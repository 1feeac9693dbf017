/*
 * Keeps custom web interface text for each locale in memory and moves it to and from the
 * configuration's per-message lists. A SortedList keyed by LocaleBase maps each locale to a
 * CustomTextStore, which maps each screen area to the texts of its messages. LoadCustomisedText
 * empties that shared list and rebuilds it from all twelve configuration lists, turning each
 * stored key back into a locale through LocaleFromString. StoreCustomisedText writes one locale's
 * texts back, keyed by GetLocaleName. Locales are ordered and matched through CompareTo, so the
 * comparison rules of LocaleBase and CustomLocale decide which entries count as the same locale.
 */
using System;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using System.Globalization;
using System.Collections.Generic;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    /// <summary>
    /// Base of the locale keys used in the customisation list: Name is the key written to
    /// configuration through GetLocaleName, and DisplayName, set by subclasses, is what sorting
    /// compares.
    /// </summary>
    public class LocaleBase : IComparable
    {
        internal String Name { get; set; }
        private String m_displayName;
        protected String DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }
        public LocaleBase()
        {
        }

        /// <summary>
        /// Builds the label shown for a locale: the display name, then the name in brackets with
        /// only its first underscore-separated part lower-cased, so Name "EN_GB" with display name
        /// "English" gives "English [en_GB]". Throws NullReferenceException when Name is null.
        /// </summary>
        public override String ToString()
        {
            String name = Name;
            //Convert first portion of culture name to lower case to match browser header format
            String[] nameSplit = Name.Split('_');
            if (nameSplit.Length > 0)
            {
                String first = nameSplit[0].ToLower();
                name = first + name.Substring(nameSplit[0].Length);
            }
            return DisplayName + " [" + name + "]";
        }

        /// <summary>
        /// Orders locales by display name, ignoring case through ToLower. The argument must be a
        /// LocaleBase or the cast throws. A null DisplayName on the argument sorts it before this
        /// one, since String.CompareTo(null) is positive, while a null DisplayName on this instance
        /// throws. Two locales that return 0 here are treated as one key by the SortedList in
        /// CustomTextHelper.
        /// </summary>
        virtual public Int32 CompareTo(Object obj)
        {
            String objString = null;
            if (((LocaleBase)obj).DisplayName != null)
                objString = ((LocaleBase)obj).DisplayName.ToLower();

            return DisplayName.ToLower().CompareTo(objString);
        }
    }

    /// <summary>
    /// Locale not built from a CultureInfo; every instance gets the same localized display name
    /// from the resources, so only Name tells instances apart.
    /// </summary>
    public class CustomLocale : LocaleBase
    {
        public CustomLocale()
            : base()
        {
            DisplayName = Localizer.Load("CustomiseAppearance_", "$UserDefined");
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the display name is set before Name.
        /// </summary>
        public CustomLocale(String locale) : this()
        {
            Name = locale;
        }

        /// <summary>
        /// Between two custom locales the full ToString text is compared without regard to case,
        /// because their display names are always equal and would otherwise merge every custom
        /// locale into one SortedList key; names "ab_c" and "de" give different labels and so stay
        /// separate. Against any other locale the display-name comparison of the base class
        /// applies.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj as CustomLocale != null)
            {
                return ToString().ToLower().CompareTo(obj.ToString().ToLower());
            }
            return base.CompareTo(obj);
        }
    }

    /// <summary>
    /// Moves custom text between the shared per-locale list and the ICustomText50 configuration
    /// lists.
    /// </summary>
    public class CustomTextHelper
    {
        /// <summary>
        /// Same instance as the one passed to the constructor, so LoadCustomisedText clears and
        /// refills the caller's list.
        /// </summary>
        private SortedList<LocaleBase, CustomTextStore> m_Customisations;
        public CustomTextHelper(SortedList<LocaleBase, CustomTextStore> customisations)
        {
            m_Customisations = customisations;
        }
        virtual public SortedList<LocaleBase, CustomTextStore> Customisations
        {
            get { return m_Customisations; }
        }

        /// <summary>
        /// Copies one message of one locale into a configuration list. Customisations[locale]
        /// throws KeyNotFoundException when the locale has no store, and list.Add throws
        /// ArgumentException if the list already holds that locale's key, so a locale is written
        /// only once between calls to ClearCustomisations. Null text writes nothing.
        /// </summary>
        private void StoreCustomisations(SortedList<String, String> list, LocaleBase locale, CustomTextStore.CustomisableAreas area, CustomTextStore.CustomisableMessages customizableMessage)
        {
            //Write customisations to web.config
            String customText = Customisations[locale].GetCustomisation(area, customizableMessage);

            //Derive key from locale by converting Chinese locale name and encode the value not the key of the locale to avoid whitespace issues with valuekit.
            if (customText != null)
            {
                String storedValue = LanguageListViewItem.EmbeddedHTML.ToStoredString(customText);
                list.Add(GetLocaleName(locale), storedValue);
            }
        }

        /// <summary>
        /// Reads one configuration list into the stores. Each key is parsed by LocaleFromString
        /// into a new LocaleBase, but TryGetValue and the indexer find an existing entry through
        /// CompareTo, so text for one locale from different lists lands in one CustomTextStore.
        /// FromStoredString reverses the encoding done in StoreCustomisations, and AddOrUpdate
        /// overwrites any earlier text for the message.
        /// </summary>
        private void LoadCustomisations(SortedList<String, String> customisations, CustomTextStore.CustomisableAreas customisedArea, CustomTextStore.CustomisableMessages customisedMessage)
        {
            //Load customisations from web.config
            foreach (String locale in customisations.Keys)
            {
                //Find/create locale in dialog's customisations
                LocaleBase localeValue = LocaleFromString(locale);

                CustomTextStore customTextList;
                // A store is created only when no equal locale is present; an existing one keeps
                // its other messages.
                if (!m_Customisations.TryGetValue(localeValue, out customTextList))
                    m_Customisations[localeValue] = new CustomTextStore();

                String storedValue = LanguageListViewItem.EmbeddedHTML.FromStoredString(customisations[locale]);
                m_Customisations[localeValue].AddOrUpdate(customisedArea, customisedMessage, storedValue);
            }
        }

        /// <summary>
        /// Writes the title, message and button texts of the pre-login screen for one locale.
        /// </summary>
        private void StorePreLoginCustomText(ICustomText50 customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.PreLogin_Screen;
            StoreCustomisations(customText.PreLoginTitleList, locale, area, CustomTextStore.CustomisableMessages.PreLogin_Title);
            StoreCustomisations(customText.PreLoginMessageList, locale, area, CustomTextStore.CustomisableMessages.PreLogin_Message);
            StoreCustomisations(customText.PreLoginButtonList, locale, area, CustomTextStore.CustomisableMessages.PreLogin_Button);
        }

        /// <summary>
        /// Each Load method reads the same lists its Store counterpart writes; their order does not
        /// matter, since every list fills a different message.
        /// </summary>
        private void LoadPreLoginCustomText(ICustomText50 customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.PreLogin_Screen;
            LoadCustomisations(customText.PreLoginButtonList, area, CustomTextStore.CustomisableMessages.PreLogin_Button);
            LoadCustomisations(customText.PreLoginMessageList, area, CustomTextStore.CustomisableMessages.PreLogin_Message);
            LoadCustomisations(customText.PreLoginTitleList, area, CustomTextStore.CustomisableMessages.PreLogin_Title);
        }

        private void StoreLoginCustomText(ICustomText50 customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Login_Screen;
            StoreCustomisations(customText.LoginTitleList, locale, area, CustomTextStore.CustomisableMessages.Login_Title);
            StoreCustomisations(customText.WelcomeMsgList, locale, area, CustomTextStore.CustomisableMessages.Login_Welcome);
            StoreCustomisations(customText.LoginSysMsgList, locale, area, CustomTextStore.CustomisableMessages.Login_System);
        }

        private void LoadLoginCustomText(ICustomText50 customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Login_Screen;
            LoadCustomisations(customText.LoginTitleList, area, CustomTextStore.CustomisableMessages.Login_Title);
            LoadCustomisations(customText.LoginSysMsgList, area, CustomTextStore.CustomisableMessages.Login_System);
            LoadCustomisations(customText.WelcomeMsgList, area, CustomTextStore.CustomisableMessages.Login_Welcome);
        }

        private void StoreAccessPointCustomText(ICustomText50 customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.AccessPoint;
            StoreCustomisations(customText.AccessPointTitleList, locale, area, CustomTextStore.CustomisableMessages.AccessPoint_Title);
            StoreCustomisations(customText.AccessPointWelcomeMsgList, locale, area, CustomTextStore.CustomisableMessages.AccessPoint_Welcome);
            StoreCustomisations(customText.AccessPointSysMsgList, locale, area, CustomTextStore.CustomisableMessages.AccessPoint_System);
        }

        private void LoadAccessPointCustomText(ICustomText50 customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.AccessPoint;
            LoadCustomisations(customText.AccessPointSysMsgList, area, CustomTextStore.CustomisableMessages.AccessPoint_System);
            LoadCustomisations(customText.AccessPointTitleList, area, CustomTextStore.CustomisableMessages.AccessPoint_Title);
            LoadCustomisations(customText.AccessPointWelcomeMsgList, area, CustomTextStore.CustomisableMessages.AccessPoint_Welcome);
        }

        /// <summary>
        /// The messages area has only a title and a welcome text.
        /// </summary>
        private void StoreMessagesCustomText(ICustomText50 customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Messages;
            StoreCustomisations(customText.MessagesTitleList, locale, area, CustomTextStore.CustomisableMessages.Messages_Title);
            StoreCustomisations(customText.MessagesWelcomeMsgList, locale, area, CustomTextStore.CustomisableMessages.Messages_Welcome);
        }

        private void LoadMessagesCustomText(ICustomText50 customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Messages;
            LoadCustomisations(customText.MessagesTitleList, area, CustomTextStore.CustomisableMessages.Messages_Title);
            LoadCustomisations(customText.MessagesWelcomeMsgList, area, CustomTextStore.CustomisableMessages.Messages_Welcome);
        }

        /// <summary>
        /// Takes the narrower ICustomText, which is enough for the footer list; StoreCustomisedText
        /// passes its ICustomText50 argument here.
        /// </summary>
        private void StoreFooterCustomText(ICustomText customText, LocaleBase locale)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Footer;
            StoreCustomisations(customText.FooterTextList, locale, area, CustomTextStore.CustomisableMessages.Footer);
        }

        private void LoadFooterCustomText(ICustomText customText)
        {
            CustomTextStore.CustomisableAreas area = CustomTextStore.CustomisableAreas.Footer;
            LoadCustomisations(customText.FooterTextList, area, CustomTextStore.CustomisableMessages.Footer);
        }

        /// <summary>
        /// Empties all twelve configuration lists, one per CustomisableMessages value; call it
        /// before storing locales again, since StoreCustomisations adds entries and fails on keys
        /// already present.
        /// </summary>
        virtual public void ClearCustomisations(ICustomText50 config)
        {
            config.PreLoginTitleList.Clear();
            config.PreLoginMessageList.Clear();
            config.PreLoginButtonList.Clear();
            config.LoginTitleList.Clear();
            config.WelcomeMsgList.Clear();
            config.LoginSysMsgList.Clear();
            config.AccessPointTitleList.Clear();
            config.AccessPointWelcomeMsgList.Clear();
            config.AccessPointSysMsgList.Clear();
            config.MessagesWelcomeMsgList.Clear();
            config.MessagesTitleList.Clear();
            config.FooterTextList.Clear();
        }
        /// <summary>
        /// Writes every area for a single locale, so several locales need one call each after
        /// ClearCustomisations. The in-memory stores are not changed.
        /// </summary>
        virtual public void StoreCustomisedText(ICustomText50 customText, LocaleBase locale)
        {
            StorePreLoginCustomText(customText, locale);
            StoreLoginCustomText(customText, locale);
            StoreAccessPointCustomText(customText, locale);
            StoreMessagesCustomText(customText, locale);
            StoreFooterCustomText(customText, locale);
        }

        /// <summary>
        /// Replaces the in-memory state with what the configuration holds; because Customisations
        /// is cleared first, edits not yet stored are lost.
        /// </summary>
        virtual public void LoadCustomisedText(ICustomText50 customText)
        {
            //clear existing customisations
            Customisations.Clear();
            LoadPreLoginCustomText(customText);
            LoadLoginCustomText(customText);
            LoadAccessPointCustomText(customText);
            LoadMessagesCustomText(customText);
            LoadFooterCustomText(customText);
        }
        /// <summary>
        /// Turns a configuration key into a locale. Names of two or three characters are tried as a
        /// culture, so "en" becomes a StandardLocale, and any exception from CultureInfo yields a
        /// CustomLocale instead. Longer names become a StandardLocale only when
        /// StandardLocale.IsChinese accepts them, after FromStoredLocale converts them; an
        /// exception from CultureInfo is not caught on that path. Everything else becomes a
        /// CustomLocale, and a null argument throws on Length.
        /// </summary>
        public static LocaleBase LocaleFromString(String locale)
        {
            LocaleBase currentLocale;
            if (locale.Length == 2 || locale.Length == 3)
            {
                try
                {
                    System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(locale);
                    currentLocale = new StandardLocale(ci);
                }
                catch (Exception)
                {
                    currentLocale = new CustomLocale(locale);
                }
            }
            else
            {
                if (StandardLocale.IsChinese(locale))
                {
                    String formattedName = StandardLocale.FromStoredLocale(locale);

                    System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(formattedName);

                    return new StandardLocale(ci);
                }
                return new CustomLocale(locale);
            }
            return currentLocale;
        }
        /// <summary>
        /// Gives the configuration key for a locale: Name as it is, except that names
        /// StandardLocale.IsChinese accepts go through ToStoredLocale, the reverse of the
        /// FromStoredLocale step in LocaleFromString.
        /// </summary>
        public static String GetLocaleName(LocaleBase locale)
        {
            String result = locale.Name;
            if (StandardLocale.IsChinese(locale.Name))
                result = StandardLocale.ToStoredLocale(locale.Name);
            return result;
        }
    }

    /// <summary>
    /// Text of one locale: a dictionary from screen area to a sorted list of message texts, with
    /// the inner lists created on demand by AddOrUpdate.
    /// </summary>
    public class CustomTextStore : Dictionary<CustomTextStore.CustomisableAreas, SortedList<CustomTextStore.CustomisableMessages, String>>
    {
        /// <summary>
        /// These defaults are instance fields, so each new store loads all six strings from the
        /// resources again.
        /// </summary>
        public readonly String DEFAULT_TEXT = Localizer.Load("CustomiseAppearance_", "$WebInterfaceText");
        public readonly String DEFAULT_PRELOGIN_TEXT = Localizer.Load("CustomiseAppearance_", "$PreLoginScreenText");
        public readonly String DEFAULT_LOGIN_TEXT = Localizer.Load("CustomiseAppearance_", "$LoginScreenText");
        public readonly String DEFAULT_ACCESSPOINT_TEXT = Localizer.Load("CustomiseAppearance_", "$AccessPointScreenText");
        public readonly String DEFAULT_MESSAGES_TEXT = Localizer.Load("CustomiseAppearance_", "$MessagesScreenText");
        public readonly String DEFAULT_FOOTER_TEXT = Localizer.Load("CustomiseAppearance_", "$FooterAreaText");

        public enum CustomisableAreas
        {
            PreLogin_Screen,
            Login_Screen,
            AccessPoint,
            Messages,
            Footer
        }

        /// <summary>
        /// Twelve messages, each belonging to one area; CustomTextHelper pairs each with its area
        /// and configuration list.
        /// </summary>
        public enum CustomisableMessages
        {
            PreLogin_Title,
            PreLogin_Message,
            PreLogin_Button,
            Login_Title,
            Login_Welcome,
            Login_System,
            AccessPoint_Title,
            AccessPoint_Welcome,
            AccessPoint_System,
            Messages_Title,
            Messages_Welcome,
            Footer
        }
        /// <summary>
        /// Creates the area's list the first time one of its messages is added, then sets the text,
        /// replacing any earlier one.
        /// </summary>
        public void AddOrUpdate(CustomisableAreas area, CustomisableMessages textName, String message)
        {
            SortedList<CustomisableMessages, String> storeList;
            if (!TryGetValue(area, out storeList))
                this[area] = new SortedList<CustomisableMessages, String>();

            this[area][textName] = message;
        }

        /// <summary>
        /// Returns null when either the area or the message is absent, which StoreCustomisations
        /// treats as nothing to write.
        /// </summary>
        public String GetCustomisation(CustomisableAreas area, CustomisableMessages message)
        {
            SortedList<CustomisableMessages, String> customText;
            String text;
            if (TryGetValue(area, out customText) && this[area].TryGetValue(message, out text))
                return text;

            return null;
        }
        /// <summary>
        /// True only when the message existed and was removed. The area's list stays even when it
        /// becomes empty, so IsCustomisedArea still reports the area afterwards.
        /// </summary>
        public bool RemoveCustomisation(CustomisableAreas area, CustomisableMessages message)
        {
            SortedList<CustomisableMessages, String> customText;
            String text;
            return (TryGetValue(area, out customText) && this[area] != null && this[area].TryGetValue(message, out text) && this[area].Remove(message));
        }
        /// <summary>
        /// True as soon as the area has a list, even an empty one.
        /// </summary>
        public bool IsCustomisedArea(CustomisableAreas area)
        {
            SortedList<CustomisableMessages, String> customText;
            return TryGetValue(area, out customText);
        }

        /// <summary>
        /// Returns the stored list itself, so changes to it change this store; null when the area
        /// has none.
        /// </summary>
        internal SortedList<CustomisableMessages, String> GetCustomisations(CustomisableAreas area)
        {
            SortedList<CustomisableMessages, String> customText;
            if (TryGetValue(area, out customText))
                return customText;
            return null;
        }
    }
}
