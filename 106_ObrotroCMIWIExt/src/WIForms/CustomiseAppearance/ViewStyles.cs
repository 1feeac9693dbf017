/*
 * Combo box item for the five list view styles: Icons, Details, List, Tree and Groups. The private
 * constructor limits instances to the five static fields, so FromViewStyleType hands back one of
 * them and a control can match items by reference. ToString loads the display text from resources
 * using a key derived from the style. It uses the same "CustomiseAppearance_" prefix as the layout
 * and screen items.
 */
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    /// <summary>Combo box item and enumeration of possible view styles.</summary>
    
    public class ViewStyles
    {
        /// <summary>
        /// Maps each known style to its static entry. Any value outside the five falls back to
        /// Icons rather than failing.
        /// </summary>
        public static ViewStyles FromViewStyleType(Obrotro.WI.Configuration.UI.ViewStyleType viewStyle)
        {
            ViewStyles result;     
            switch (viewStyle)
            {
                case Obrotro.WI.Configuration.UI.ViewStyleType.Icons:
                    result = Icons;
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.Details:
                    result = Details;
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.List:
                    result = List;
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.Tree:
                    result = Tree;
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.Groups:
                    result = Groups;
                    break;
                default:
                    result = Icons;
                    break;
            }

            return result;
        }

        #region Fields
        #region Public fields
        /// <summary>Icons list view</summary>
        public static readonly ViewStyles Icons = new ViewStyles(Obrotro.WI.Configuration.UI.ViewStyleType.Icons);

        /// <summary>Details list view</summary>
        public static readonly ViewStyles Details = new ViewStyles(Obrotro.WI.Configuration.UI.ViewStyleType.Details);

        /// <summary>List list view</summary>
        public static readonly ViewStyles List = new ViewStyles(Obrotro.WI.Configuration.UI.ViewStyleType.List);

        /// <summary>Tree list view</summary>
        public static readonly ViewStyles Tree = new ViewStyles(Obrotro.WI.Configuration.UI.ViewStyleType.Tree);

        /// <summary>Groups view</summary>
        public static readonly ViewStyles Groups = new ViewStyles(Obrotro.WI.Configuration.UI.ViewStyleType.Groups);
        #endregion
        #endregion

        #region ListViewItem overloads
        /// <summary>
        /// Tree, for example, loads the resource under the prefix "CustomiseAppearance_" and the
        /// key "$Tree".
        /// </summary>
        public override string ToString()
        {
            string key = getKey();
            return Localizer.Load("CustomiseAppearance_", key);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Lets a caller turn the chosen entry back into the configuration enum value it was built
        /// from.
        /// </summary>
        public Obrotro.WI.Configuration.UI.ViewStyleType ViewStyle
        {
            get
            {
                return m_viewStyle;
            }
        }
        #endregion

        #region Members
        #region Private fields
        private Obrotro.WI.Configuration.UI.ViewStyleType m_viewStyle;
        #endregion
        #region Constructor

        /// <summary>
        /// Private, so no entries exist beyond the five static ones.
        /// </summary>
        private ViewStyles(Obrotro.WI.Configuration.UI.ViewStyleType viewStyle)
        {
            m_viewStyle = viewStyle;
        }
        #endregion

        /// <summary>
        /// Each key is the style name with a leading $. Only a value outside the five could leave
        /// the empty string, and the static fields never pass one.
        /// </summary>
        private string getKey()
        {
            string key = "";

            switch (m_viewStyle)
            {
                case Obrotro.WI.Configuration.UI.ViewStyleType.Icons:
                    key = "$Icons";
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.Details:
                    key = "$Details";
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.List:
                    key = "$List";
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.Tree:
                    key = "$Tree";
                    break;
                case Obrotro.WI.Configuration.UI.ViewStyleType.Groups:
                    key = "$Groups";
                    break;
            }

            return key;
        }
        #endregion
    }
}
