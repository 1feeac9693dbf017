using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Obrotro.ObtaNo.Utility;

namespace Obrotro.ObtaNo.Web.UI
{
    #region DPMenu Class

    /// <summary>
    /// Class for handling menu items.
    /// </summary>
    /// <preliminary/>
    public class DPMenu
    {
        #region Public Constants

        /// <summary>
        /// Constant for inserting new menu item at the front of the menu.
        /// </summary>
        public const int kInsertAtFront    = -1;

        /// <summary>
        /// Constant for inserting new menu item at the end of the menu.
        /// </summary>
        public const int kInsertAtEnd      = -2;

        /// <summary>
        /// Constant for indicating a menu seperator.
        /// </summary>
        public const string kMenuSep       = "SEPERATOR";

        #endregion

        #region Error Constants

        /// <summary>
        /// Exception number raised when the position provided is invalid.
        /// </summary>
        public const int    DPMENU_ERR_BADPOS       = 20000;
        /// <summary>
        /// Exception text used when the position provided is invalid.
        /// </summary>
        public const string DPMENU_ERR_BADPOS_TEXT  = "The position supplied is invalid.";
       
        /// <summary>
        /// Exception number raised when the menu name provided is invalid.
        /// </summary>
        public const int    DPMENU_ERR_BADNAME      = 20001;
        /// <summary>
        /// Exception text used when the menu name is invalid.
        /// </summary>
        public const string DPMENU_ERR_BADNAME_TEXT = "An invalid name was supplied.";

        #endregion

        #region Private Const

        /// <summary>
        /// These give field positions within a stored item string,
        /// "text|title|image|handler|child". For example, "Open|Open file|/i.gif|go();|" splits
        /// into five fields, with an empty child.
        /// </summary>
        private const int kGrowBy      = 3;
        private const int kIdxItemText = 0;
        private const int kIdxItemTitle= 1;
        private const int kIdxItemImage= 2;
        private const int kIdxItemHandler = 3;
        private const int kIdxItemChild = 4;

        #endregion

        #region Private Data

        private ArrayList arItems_    = new ArrayList();
        private int       lItemCnt_   = 0;
        private string    sMenuName_;
        private string    sSubVisible_;

        #endregion

        #region Public Properties

        /// <summary>
        /// The name of the menu control.
        /// </summary>
        public string Name
        {
            get
            {
                return sMenuName_;
            }
            set
            {
                sMenuName_ = value;
            }
        }

        /// <summary>
        /// The visibility variable to set when opening a child menu.
        /// </summary>
        public string SubVisible
        {
            get
            {
                return sSubVisible_;
            }
            set
            {
                sSubVisible_ = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add a new entry to the menu.
        /// </summary>
        /// <param name="sItemText">The text to be displayed for the menu item.</param>
        /// <param name="sItemTitle">The text to be displayed when the item is hovered over.</param>
        /// <param name="sItemImage">The URL of the icon to be used on the menu item.</param>
        /// <param name="sItemHandler">The handler code to be run when the menu option is selected.</param>
        public void AddMenuItem(string sItemText, string sItemTitle, string sItemImage, string sItemHandler)
        {
            // This goes through InsertMenuItem with an empty child, so the stored string ends in a
            // trailing pipe.
            InsertMenuItem(sItemText, sItemTitle, sItemImage, sItemHandler, kInsertAtEnd, "");
        }

        /// <summary>
        /// Insert a new entry into the menu.
        /// </summary>
        /// <param name="sItemText">The text to be displayed for the menu item.</param> 
        /// <param name="sItemTitle">The text to be displayed when the item is hovered over.</param>
        /// <param name="sItemImage">The URL of the icon to be used on the menu item.</param>
        /// <param name="sItemHandler">The handler code to be run when the menu option is selected.</param>
        /// <param name="iPosition">The position to insert the new item.</param>
        /// <param name="sItemChild">The name of the child DPMENU for this menu to reference.</param>
        public void InsertMenuItem(string sItemText, string sItemTitle, string sItemImage, string sItemHandler, int iPosition, string sItemChild)
        {
            ArrayList artmp = new ArrayList();
            // The pipe is the field delimiter, so no part may contain "|", or the later fields
            // shift.
            string stmp = sItemText + "|" + sItemTitle + "|" + sItemImage + "|" + sItemHandler + "|" + sItemChild;
            artmp.Add(stmp);
            InsertMenuItems(artmp, iPosition);
        }

        /// <summary>
        /// Add multiple entries to the menu.
        /// </summary>
        /// <param name="arItems">The delimited string of menu items to add.</param>
        public void AddMenuItems( ArrayList arItems)
        {
            InsertMenuItems(arItems, kInsertAtEnd);
        }

        /// <summary>
        /// Insert multiple entries into the menu.
        /// </summary>
        /// <param name="arItems">The delimited strings of menu items to insert.</param>
        /// <param name="iPosition">The position to insert the new items.</param>
        public void InsertMenuItems(ArrayList arItems, int iPosition)
        {
            int iAddCount = arItems.Count + 1;

            // kInsertAtFront maps to 0. kInsertAtEnd, and any position past lItemCnt_, clamp to
            // lItemCnt_. CopyItems then appends whenever that index is at or past the list's end.
            if (iPosition == kInsertAtFront)
                iPosition = 0;
            else if ((iPosition == kInsertAtEnd) || (iPosition > lItemCnt_))
                iPosition = lItemCnt_;
            else if (iPosition < kInsertAtEnd)
                RaiseError(DPMENU_ERR_BADPOS, DPMENU_ERR_BADPOS_TEXT);

            CopyItems(arItems, iPosition);
            lItemCnt_ += iAddCount;
        }

        /// <summary>
        /// Add a new menu seperator.
        /// </summary>
        public void AddMenuSeperator()
        {
            InsertMenuSeperator(kInsertAtEnd);
        }


        /// <summary>
        /// Insert a new menu seperator.
        /// </summary>
        public void InsertMenuSeperator(int iPosition)
        {
            ArrayList artmp = new ArrayList();
            artmp.Add(kMenuSep);
            InsertMenuItems(artmp, iPosition);
        }

        /// <summary>
        /// Render the selected menu.
        /// </summary>
        /// <param name="sMenuName">The name of the menu.</param>
        public String Draw(string sMenuName)
        {
            StringBuilder sb = new StringBuilder();
            int i;
            ArrayList artmp = new ArrayList();
            
            // Check for a valid name.

            if (sMenuName.Length == 0)
            {
                if (sMenuName_.Length == 0)
                    RaiseError(DPMENU_ERR_BADNAME, DPMENU_ERR_BADNAME_TEXT);

                // An empty argument falls back to Name. Passing null instead of an empty string
                // throws on Length.
                sMenuName = sMenuName_;               
            }
            
            // The name is written as an unquoted id, so it must contain no spaces or quotes.
            sb.Append("<div id=" + sMenuName + " class=mskin onmouseover='dpClearHide();' onkeydown='dpKeyDown();' onblur='dpBlur();' onmouseout='dpDynaHide();'>\n");
            sb.Append("<table tabindex=1 border=0 cellpadding=4 cellspacing=0>\n");

            for (i = 0; i < arItems_.Count; i++)
            {
                artmp.Clear();
                string stmp = (string) arItems_[i];

                // Drawing stops at the first null or empty entry, and nothing after it is
                // rendered.
                if (string.IsNullOrEmpty(stmp)) break;

                if (stmp == kMenuSep)         // If Menu Seperator
                {
                    // should not be the first or last item
                    if ((i>0) && (i<lItemCnt_-1))
                        sb.Append("<tr><td valign=middle><div style='width: 100%;height: 1px;background-color: #A6A6A6;'><img src='/_common/images/ts.gif' height=1></div></td></tr>\n");
                }
                else
                {
                    string sOnClick;
                    bool bHasChild = false;
                    foreach( string s in stmp.Split('|'))
                        artmp.Add(s);

                    // With a missing or empty handler the cell gets no onclick. Otherwise dpHide()
                    // runs before the handler code.
                    if ((artmp.Count < 4) || (string.Compare(artmp[kIdxItemHandler].ToString(),"") ==0))
                        sOnClick = "";
                    else
                        sOnClick = "onclick='dpHide();" + artmp[kIdxItemHandler] + "'";

                    // Check for child items, which get an arrow.
                    if (artmp.Count > kIdxItemChild && ((string)artmp[kIdxItemChild]).Length > 0 )
                        bHasChild = true;

                    if (bHasChild)
                        sb.Append("<tr onmouseover='dpRollOnSub(this, \"" + artmp[kIdxItemChild] + "\",\"" + sSubVisible_ + "\");' onblur='dpBlur();' onmouseout='dpRollOutSub(this);' >");
                    else
                        sb.Append("<tr onmouseover='dpRollOn(this);' onmouseout='dpRollOut(this);'>");

                    // Indexes 1 and 2 are read unconditionally, so every non-separator item needs
                    // at least text, title and image fields.
                    sb.Append("<td "+ sOnClick + " title='" + artmp[1] + "' class=mitem>");

                    if (((string)artmp[2]).Length > 0)
                        sb.Append("<img align=absmiddle border=0 src='" + artmp[2] + "'>&nbsp;&nbsp;");

                    sb.Append(artmp[kIdxItemText]);

                    if (bHasChild)
                        sb.Append("&nbsp;&nbsp;<img align=absmiddle border=0 src='" + UrlUtility.AppPath() + "/_common/images/arrowrt.gif'>&nbsp;&nbsp;");
                    sb.Append("</td></tr>\n");
                }
            }
            sb.Append("</table>\n</div>\n");
            return  sb.ToString();
        }

        /// <summary>
        /// Empty the menu.
        /// </summary>
        public void ClearMenu()
        {
            // The count and the list are reset together, since Draw and insertion both rely on the
            // count.
            lItemCnt_ = 0;
            arItems_.Clear();
        }

        /// <summary>
        /// Render the selected menu specifying a new array of items.
        /// </summary>
        /// <param name="sMenuName">The name of the menu.</param>
        /// <param name="arItems">The array of items to be rendered.</param>
		public string DrawArray( string sMenuName, ArrayList arItems)
        {
            // This replaces any existing items rather than adding to them.
            ClearMenu();
            AddMenuItems(arItems);
			return Draw(sMenuName);
        }

        /// <summary>
        /// Dump out contents of the menu to the client.
        /// </summary>
        public string DumpObj()
        {
            int index = 0;
            string output = "Array Size: " + arItems_.Count.ToString() + ", Item Count: " + lItemCnt_ + "<br>Array Contents:";
            foreach (String s in arItems_)
            {
                index++;
                output += "<br>&nbsp;&nbsp;&nbsp;&nbsp;" + index + ": " + s;
            } 
            return output + "<br>";
        }

        #endregion

        #region Private Methods

        //+-------------------------------------------------------+
        //|   Methods                                             |
        //+-------------------------------------------------------+

        private  void class_Initialize() 
        {
            ClearMenu();
        }

        //+-------------------------------------------------------+
        //|   Private Subs                                        |
        //+-------------------------------------------------------+

        private  void RaiseError(int lErrNum, string sErrText)
        {
        }

        /// <summary>
        /// The position advances after each item so the batch keeps its order. Inserting [A,B] at 1
        /// into [X,Y] gives [X,A,B,Y].
        /// </summary>
        private  void CopyItems(ArrayList arItems, int iPosition)
        {
            for (int c= 0; c< arItems.Count; c++)
            {
                if ( iPosition >= arItems_.Count)
                {
                    arItems_.Add(arItems[c]);
                }
                else
                {
                    arItems_.Insert(iPosition, arItems[c]);
                }
                iPosition++;
            }
        }

        #endregion
    }

    #endregion
}
