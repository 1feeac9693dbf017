/*
 * Combo box item for the three user interface layouts. Only the static Normal, Compact and Auto
 * instances exist, so FromLayoutType always returns one of them and items compare by reference.
 * ToString and getDescription load their display texts by a resource key built from the layout.
 */
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    /// <summary>Enumeration of possible user interface layouts.</summary>
    public class UILayout
    {
        /// <summary>
        /// Compact and Normal map to their own entries; every other value, Auto included, falls
        /// through to Auto.
        /// </summary>
        public static UILayout FromLayoutType(LayoutType layout)
        {
            UILayout result;
            switch (layout)
            {
                case LayoutType.Compact:
                    result = Compact;
                    break;
                case LayoutType.Normal:
                    result = Normal;
                    break;
                default:
                    result = Auto;
                    break;
            }
            return result;
        }

        #region Fields
        #region Public fields
        /// <summary>Normal layout</summary>
        public static readonly UILayout Normal = new UILayout(LayoutType.Normal);

        /// <summary>Minimal or compact layout</summary>
        public static readonly UILayout Compact = new UILayout(LayoutType.Compact);

        /// <summary>Automatically choose layout based on client type or capabilities</summary>
        public static readonly UILayout Auto = new UILayout(LayoutType.Auto);
        #endregion
        #endregion

        #region ListViewItem overloads
        public override string ToString()
        {
            string key = getKey();
            return Localizer.Load("CustomiseAppearance_", key);
        }

        /// <summary>
        /// Uses the name key with "_Desc" appended, so Compact loads "$Compact_Desc".
        /// </summary>
        internal string getDescription()
        {
            string key = getKey();
            key += "_Desc";
            return Localizer.Load("CustomiseAppearance_", key);
        }
        #endregion

        #region Public properties
        public LayoutType Layout
        {
            get
            {
                return m_layout;
            }
        }
        #endregion

        #region Members
        #region Private fields
        private LayoutType m_layout;
        #endregion
        #region Constructor

        /// <summary>
        /// Private, so the three static fields are the only instances.
        /// </summary>
        private UILayout(LayoutType layout)
        {
            m_layout = layout;
        }
        #endregion

        /// <summary>
        /// Every instance holds one of the three handled values, so the empty default key is not
        /// reached through the members shown here.
        /// </summary>
        private string getKey()
        {
            string key = "";
            switch (m_layout)
            {
                case LayoutType.Normal:
                    key = "$Normal";
                    break;
                case LayoutType.Compact:
                    key = "$Compact";
                    break;
                case LayoutType.Auto:
                    key = "$Auto";
                    break;
            }
            return key;
        }
        #endregion 
    }
}
