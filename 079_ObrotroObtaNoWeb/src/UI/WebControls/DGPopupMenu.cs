/*
 * Builds the popup menus for the data grids and defines a grid column that renders cells from
 * templates. GetPopMenuArray picks a menu by type and returns its items as pipe-delimited strings;
 * each holds a label, a description, an icon URL under the application path and a client-side
 * script call. AddCellMenu then wraps such a list in a named DPMenu. GetPopMenuArrayWithArgs
 * builds the crash menu with a caller-supplied argument in place of a fixed one. RefTemplateColumn
 * keeps a header, footer, item, edit and text-box template; each setter calls OnColumnChanged, and
 * InitializeCell picks which of them to instantiate for the kind of row being rendered.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security;
using System.Web.Security;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Web.Caching;

using System.Reflection;

using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    #region Popup Menu
    /// <summary>
    /// Menu Classes
    /// </summary>
    public class DGPopupMenu
    {
        /// <summary>
        /// Each list ends with ';', so Split(';') also yields a trailing empty element. For
        /// example, k_APPPAGES splits into "sumapps.asp?", "apps/appusage.asp?" and "". The menus
        /// below read only element 0.
        /// </summary>
        public const string k_APPPAGES = "sumapps.asp?;apps/appusage.asp?;";
        public const string k_DEVPAGES = "remote/default.asp?;sumdevice.asp?;system/assetshardware.asp?;";
        public const string k_MODPAGES = "summods2.asp?;";

        /// <summary>
        /// Get menu items for the collection of menus
        /// </summary>
        /// <param name="sType"></param>
        /// <returns></returns>
        public static ArrayList GetPopMenuArray(GridUtility.eMenuType sType)
        {
            // Nothing in this method changes oniID, so the crash menu built here always embeds
            // "0". That menu's scripts read onNavigateGoogleCrash("0");. GetPopMenuArrayWithArgs
            // builds the same items with a real argument.
            int oniID = 0;
            ArrayList ArrMenuItems = new ArrayList();

            string[] arrTemp = null;

            // The prefix is whatever UrlUtility.RequestTop returns, followed by "smgr/". The app,
            // device and module summary items put it in front of a page path to make the URL they
            // pass to their script.
            string securePrefix = UrlUtility.RequestTop() + "smgr/";
            string appPath = UrlUtility.AppPath();

            // A menu type with no case here leaves the list empty. The caller then gets an empty
            // ArrayList, not null.
            switch (sType)
            {
                #region App Reports Grid Popup Menu
                // Pop-up menu for App Reports Grids
                case GridUtility.eMenuType.k_APPPOP:
                    arrTemp = k_APPPAGES.Split(';');
                    ArrMenuItems.Clear();
                    // The item layout is label|description|icon|script. If AppPath returned
                    // "/app", the icon field would be "/app/_common/images/google.gif" and the
                    // script field "onNavigateGoogleSearch();".
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SearchGoogle + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleDescription + "|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleSearch();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroups + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroupsDescription + "|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleGroups();");
                    // Element 0 of the split gives a script such as
                    // onNavigateApp("<prefix>sumapps.asp?");. The URL stays inside double quotes,
                    // so the page path must not contain a double quote.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_AppSummary + "|" + Web_UI_WebControls.DataGridPopupMenu_AppSummaryDescription + "|" + appPath + "/_common/images/popmenu_new.gif|" + "onNavigateApp(\"" + securePrefix + arrTemp[0] + "\");");
                    break;
                #endregion

                #region Device Reports Grid Popup Menu
                // Pop-up menu for Device Reports Grids
                case GridUtility.eMenuType.k_DEVPOP:
                    // Only element 0, remote/default.asp?, is used by the single device item.
                    arrTemp = k_DEVPAGES.Split(';');
                    ArrMenuItems.Clear();
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_RemoteSummary + "|" + Web_UI_WebControls.DataGridPopupMenu_ViewRemoteData + "|" + appPath + "/_common/images/act_rcontrol.gif|" + "onNavigateDev(\"" + securePrefix + arrTemp[0] + "\");");
                    break;
                #endregion

                #region Crash Reports Grid Popup Menu
                // Pop-up menu for Crash Reports Grids
                case GridUtility.eMenuType.k_CRASH:
                    ArrMenuItems.Clear();
                    // The argument is quoted as a string, so the script receives "0", not a
                    // number.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SearchGoogle + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleDescription + "|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleCrash(\"" + oniID + "\");");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroups + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroupsDescription + "|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleGroupsCrash(\"" + oniID + "\");");
                    break;
                #endregion

                #region Recent Crash Alerts Grid Popup Menu
                // Pop-up menu for Recent Alerts Crash Reports
                case GridUtility.eMenuType.k_ALERT_CRASH:
                    ArrMenuItems.Clear();
                    // These four items run parameterless download scripts. They share icons by
                    // file kind: cr_xml for both XML entries, then cr_dump and cr_cab.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_CrashDetails + "|" + Web_UI_WebControls.DataGridPopupMenu_CrashDetailReport + "|" + appPath + "/_common/images/cr_xml.gif|" + "onXMLDmpDL();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_XMLReport + "|" + Web_UI_WebControls.DataGridPopupMenu_XMLReportDownload + "|" + appPath + "/_common/images/cr_xml.gif|" + "onXMLFileDL();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_MiniDump + "|" + Web_UI_WebControls.DataGridPopupMenu_MiniDumpDownload + "|" + appPath + "/_common/images/cr_dump.gif|" + "onDmpDL();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_CrashCab + "|" + Web_UI_WebControls.DataGridPopupMenu_CrashCabDownload + "|" + appPath + "/_common/images/cr_cab.gif|" + "onCabDL();");
                    break;
                #endregion

                #region Recent Suppressed Alerts Grid Popup Menu
                // Pop-up menu for Recent Alerts Suppressable
                case GridUtility.eMenuType.k_ALERT_SUPPRESSED:
                    ArrMenuItems.Clear();
                    // This menu's items carry extra fields past the script: here a fifth field of
                    // -1 and an empty sixth. Whatever reads these strings must split on every '|'
                    // rather than assume four fields.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Remote + "|" + Web_UI_WebControls.DataGridPopupMenu_RemoteViewData + "|" + appPath + "/_common/images/act_rcontrol.gif|" + "onRemote();|-1|");
                    // The script field is empty, so choosing this item runs no script of its own.
                    // Its fifth field is -2 and its sixth is "alertSubMenu". The label is reused
                    // as the description.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SuppressAlert + "|" + Web_UI_WebControls.DataGridPopupMenu_SuppressAlert + "|" + appPath + "/_common/images/msg_warn.gif||-2|alertSubMenu");
                    break;
                #endregion

                #region Recent Suppressed Alerts Grid Sub-Popup Menu
                // Pop-up child menu for Recent Alerts Suppressable
                case GridUtility.eMenuType.k_ALERT_SUPPRESSED_SUB:
                    ArrMenuItems.Clear();
                    // Each item ends with '|', giving an empty fifth field. The onSuppress
                    // arguments 1, 2, 4 and 8 are distinct single bits, and the Advanced item
                    // passes 0.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SuppressAlertType + "|" + Web_UI_WebControls.DataGridPopupMenu_SuppressAlertThisType + "|" + appPath + "/_common/images/msg_warn.gif|" + "onSuppress(1);|");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SuppressAlertSource + "|" + Web_UI_WebControls.DataGridPopupMenu_SuppressAlertThisSource + "|" + appPath + "/_common/images/msg_warn.gif|" + "onSuppress(2);|");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SuppressAlertDevice + "|" + Web_UI_WebControls.DataGridPopupMenu_SuppressAlertThisDevice + "|" + appPath + "/_common/images/msg_warn.gif|" + "onSuppress(4);|");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SuppressAlertUser + "|" + Web_UI_WebControls.DataGridPopupMenu_SuppressAlertThisUser + "|" + appPath + "/_common/images/msg_warn.gif|" + "onSuppress(8);|");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Advanced + "|" + Web_UI_WebControls.DataGridPopupMenu_AdvancedOptions + "|" + appPath + "/_common/images/msg_warn.gif|" + "onSuppress(0);|");
                    break;
                #endregion

                #region Module Reports Grid Popup Menu
                // Pop-up menu for Module Reports Grids
                case GridUtility.eMenuType.k_MODPOP:
                    // Same layout as the app menu, but the third item navigates with the first
                    // module page through onNavigateMod.
                    arrTemp = k_MODPAGES.Split(';');
                    ArrMenuItems.Clear();
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SearchGoogle + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleDescription + "|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleSearch();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroups + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroupsDescription +"|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleGroups();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_ModuleSummary + "|" + Web_UI_WebControls.DataGridPopupMenu_ModuleSummaryDescription + "|" + appPath + "/_common/images/popmenu_new.gif|" + "onNavigateMod(\"" + securePrefix + arrTemp[0] + "\");");
                    break;
                #endregion

                #region Vendor Grid Popup Menu
                //	Vendor menu
                case GridUtility.eMenuType.k_VENDMENU:
                    ArrMenuItems.Clear();
                    // Vendor and package items place the script directly after the icon path in
                    // one literal, without separate concatenation. The resulting string has the
                    // same four-field layout.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Delete + "|" + Web_UI_WebControls.DataGridPopupMenu_DeleteThisVendor + "|" + appPath + "/_common/images/smdelete.gif|onVendDel();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Reset + "|" + Web_UI_WebControls.DataGridPopupMenu_ResetSysDefault + "|" + appPath + "/_common/images/smreset.gif|onVendReset();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Edit + "|" + Web_UI_WebControls.DataGridPopupMenu_EditVendorAlias + "|" + appPath + "/_common/images/smedit.gif|onEdit();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_View + "|" + Web_UI_WebControls.DataGridPopupMenu_ViewVendorAlias + "|" + appPath + "/_common/images/info.gif|onView();");
                    break;
                #endregion

                #region Packaged Content -> Categories Grid Popup Menu
                //	Package menu
                case GridUtility.eMenuType.k_PKGMENU:
                    ArrMenuItems.Clear();
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Detail + "|" + Web_UI_WebControls.DataGridPopupMenu_ViewAppsForCategory + "|" + appPath + "/_common/images/info.gif|onPkgInfo();");
                    // The category menu reuses onEdit(), the same script name as the vendor menu's
                    // edit item. Which action runs depends on the page that defines it.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Delete + "|" + Web_UI_WebControls.DataGridPopupMenu_DeleteThisCategory + "|" + appPath + "/_common/images/smdelete.gif|onDelPkg();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Edit + "|" + Web_UI_WebControls.DataGridPopupMenu_EditEntriesForCategory + "|" + appPath + "/_common/images/smedit.gif|onEdit();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Copy + "|" + Web_UI_WebControls.DataGridPopupMenu_CopyEntriesForCategory + "|" + appPath + "/_common/images/smcopy.gif|onCopy();");
                    break;
                #endregion


                #region Settings Configurations Grid Popup Menu
                //	Configuration menu
                case GridUtility.eMenuType.k_CFGMENU:
                    ArrMenuItems.Clear();
                    // The configuration menu uses its own script names (onInfo, onDel, onCfgEdit,
                    // onCfgCopy), apart from the shared Detail/Delete/Edit/Copy labels.
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Detail + "|" + Web_UI_WebControls.DataGridPopupMenu_ViewSettingsConfiguration +"|" + appPath + "/_common/images/info.gif|onInfo();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Delete + "|" + Web_UI_WebControls.DataGridPopupMenu_DeleteConfiguration + "|" + appPath + "/_common/images/smdelete.gif|onDel();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Edit + "|" + Web_UI_WebControls.DataGridPopupMenu_EditSettingsConfiguration + "|" + appPath + "/_common/images/smedit.gif|onCfgEdit();");
                    ArrMenuItems.Add(Web_UI_WebControls.DataGridPopupMenu_Copy + "|" + Web_UI_WebControls.DataGridPopupMenu_CopySettingsConfiguration + "|" + appPath + "/_common/images/smcopy.gif|onCfgCopy();");
                    break;
                #endregion
            }

            return ArrMenuItems;
        }
        
        /// <summary>
        /// Uses args to replace argument placeholders
        /// </summary>
        /// <param name="sType">Menu type</param>
        /// <param name="sAdd">Argument passed to the menu actions</param>
        /// <returns>array of menu</returns>
        public string[] GetPopMenuArrayWithArgs(GridUtility.eMenuType sType, string sAdd)
        {
            string[] arrTemp = null;
            string appPath = UrlUtility.AppPath();
            switch (sType)
            {
                #region Crash Reports Grid Popup Menu
                // Pop-up menu for Crash Reports Grids
                case GridUtility.eMenuType.k_CRASH:
                    // The array has exactly two items, matching the first two entries of the
                    // k_CRASH case in GetPopMenuArray. The only difference is that sAdd replaces
                    // the fixed "0".
                    arrTemp = new string[]
                        {
                            Web_UI_WebControls.DataGridPopupMenu_SearchGoogle + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleDescription + "|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleCrash(\"" + sAdd + "\");",
                            Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroups + "|" + Web_UI_WebControls.DataGridPopupMenu_SearchGoogleGroupsDescription + "|" + appPath + "/_common/images/google.gif|" + "onNavigateGoogleGroupsCrash(\"" + sAdd + "\");"
                        };
                    return arrTemp;
                #endregion
            }

            return null;
        }
        
        /// <summary>
        /// Add cell menu
        /// </summary>
        /// <param name="sName">Name of menu</param>
        /// <param name="arMenuItems">Array of menu items</param>
        /// <returns>Array of cell menus</returns>
        public static ArrayList AddCellMenu(string sName, ArrayList arMenuItems)
        {
            DPMenu objMenu = new DPMenu();
            ArrayList ArrCellMenu = new ArrayList();

            objMenu.Name = sName;
            objMenu.AddMenuItems(arMenuItems);

            // The list was just created and is empty, so the count check passes. The result holds
            // exactly one menu.
            if (ArrCellMenu.Count < 5)
            {
                ArrCellMenu.Add(objMenu);
                return ArrCellMenu;
            }

            return null;
        }
    }

    #endregion

    /// <summary>
    /// A DataGrid column whose cells are filled from templates set as inner properties. Unlike a
    /// stock template column, it can also host a CreateItemTemplateTextBox in body rows.
    /// </summary>
    public class RefTemplateColumn : DataGridColumn
    {
        private ITemplate editItemTemplate;

        private ITemplate footerTemplate;

        private ITemplate headerTemplate;

        private ITemplate itemTemplate;

        /// <summary>
        /// When set, body rows (Item, AlternatingItem, SelectedItem) instantiate this before the
        /// item template, in the same cell.
        /// </summary>
        private CreateItemTemplateTextBox textBoxTemplate;

        private string _templateName;

        /// <summary>
        /// Calls the base first, so header text and similar defaults are in place. It then picks at
        /// most one template for the row kind. The text-box path instantiates directly and leaves
        /// tempItemTemplate null, so the final block does not run again for it.
        /// </summary>
        public override void InitializeCell(System.Web.UI.WebControls.TableCell cell, int columnIndex, System.Web.UI.WebControls.ListItemType itemType)
        {
            base.InitializeCell(cell, columnIndex, itemType);
            ITemplate tempItemTemplate = null;
            ListItemType currentType = itemType;
            switch (currentType)
            {
                case ListItemType.Header:
                    tempItemTemplate = this.headerTemplate;
                    break;

                case ListItemType.Footer:
                    tempItemTemplate = this.footerTemplate;
                    break;

                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                case ListItemType.SelectedItem:
                    if (this.textBoxTemplate != null)
                    {
                        // Clears any text the base put in the cell before controls are added, so
                        // the text does not show alongside them.
                        cell.Text = string.Empty;
                        this.textBoxTemplate.InstantiateIn(cell);
                        if (itemTemplate != null)
                        {
                            // The item template is appended after the text box rather than
                            // replacing it. Both end up in the cell, text box first.
                            itemTemplate.InstantiateIn(cell);
                        }
                    }
                    else
                    {
                        tempItemTemplate = itemTemplate;
                    }
                    break;

                case ListItemType.EditItem:
                    // Edit rows fall back to the item template when no edit template is set. They
                    // keep the base content only if both are null.
                    if (this.editItemTemplate != null)
                    {
                        tempItemTemplate = editItemTemplate;
                    }
                    else
                    {
                        tempItemTemplate = itemTemplate;
                    }
                    break;
                // Pager, separator and any other row kinds get no template and keep only what the
                // base set.
                default:
                    break;
            }

            // A null template, for example a header with no HeaderTemplate, leaves the cell as the
            // base rendered it. This keeps plain header text working.
            if (tempItemTemplate != null)
            {
                cell.Text = System.String.Empty;
                tempItemTemplate.InstantiateIn(cell);
            }

        }

        /// <summary>
        /// The template properties share one pattern: DataGridItem is the container for binding
        /// expressions, and content persists as inner markup. Each setter calls OnColumnChanged so
        /// the owning grid learns the column changed.
        /// </summary>
        [DefaultValue(null)]
        [TemplateContainer(typeof(DataGridItem))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public virtual ITemplate EditItemTemplate
        {
            get
            {
                return this.editItemTemplate;
            }
            set
            {
                this.editItemTemplate = value;
                this.OnColumnChanged();
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        [Browsable(false)]
        [TemplateContainer(typeof(DataGridItem))]
        public virtual ITemplate FooterTemplate
        {
            get
            {
                return this.footerTemplate;
            }
            set
            {
                this.footerTemplate = value;
                this.OnColumnChanged();
            }
        }

        [TemplateContainer(typeof(DataGridItem))]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public virtual ITemplate HeaderTemplate
        {
            get
            {
                return this.headerTemplate;
            }
            set
            {
                this.headerTemplate = value;
                this.OnColumnChanged();
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        [Browsable(false)]
        [TemplateContainer(typeof(DataGridItem))]
        public virtual ITemplate ItemTemplate
        {
            get
            {
                return this.itemTemplate;
            }
            set
            {
                this.itemTemplate = value;
                this.OnColumnChanged();
            }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(DataGridItem))]
        public virtual CreateItemTemplateTextBox TextBoxItemTemplate
        {
            get
            {
                return this.textBoxTemplate;
            }
            set
            {
                this.textBoxTemplate = value;
                this.OnColumnChanged();
            }
        }

        [TemplateContainer(typeof(DataGridItem))]
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        public virtual String TemplateName
        {
            get
            {
                return this._templateName;
            }
            set
            {
                this._templateName = value;
                this.OnColumnChanged();
            }

        }

        /// <summary>
        /// Integer values for the two button kinds, ImageButton 0 and LinkButton 1.
        /// </summary>
        public enum eTemplateType : int
        {
            ImageButton = 0,
            LinkButton = 1
        }
    }
}
