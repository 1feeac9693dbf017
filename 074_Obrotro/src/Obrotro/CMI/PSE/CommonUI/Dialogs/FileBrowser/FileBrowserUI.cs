/*
 * A Form implementing IBrowserUI that shows a folder path in the look-in combo, that folder's
 * entries in the contents list, a name box and a file-type filter. It only displays state: user
 * actions are passed to the FileChooser in m_browser, which is expected to call back SetFolder and
 * SetContents with new data. The m_updating flag stops the look-in combo's selection event from
 * calling back into the chooser while SetFolder rebuilds that combo. Build it through the public
 * constructor, because most event handlers dereference m_browser.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Drawing;

using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.WinFormsControls.Forms;
using Core = Obrotro.CMI.PSE.Core;


namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
    partial class FileBrowserUI : Form, IBrowserUI
    {
    /// <summary>
    /// Sets whether or not the control displays Files (instead of just folders).
    /// </summary>
    public bool ShowFiles {
        get {
            return m_showFiles;
        }
        // Switches the dialog between file and folder mode by showing or hiding the type controls
        // and choosing the title and name label texts from u_strings.
        set {
            m_showFiles = value;
            u_fileTypeLabel.Visible = value;
            u_fileTypeField.Visible = value;

            if (value) {
                this.Text = u_strings["BrowseForFiles"];
                u_fileNameLabel.Text = u_strings["$FileName"];
            }
            else {
                this.Text = u_strings["BrowseForFolder"];
                u_fileNameLabel.Text = u_strings["FolderName"];
            }
        }
    }

    /// <summary>
    /// Gets/sets the currently selected file.  May be a path
    /// or just a file name.
    /// </summary>
    public string SelectedFile {
        get {
            return u_fileNameField.Text;
        }
        set {
            u_fileNameField.Text = value;

            // Selects the first listed entry whose last path element matches the value, ignoring
            // case; if nothing matches, the list selection stays as it was. Selecting raises
            // SelectedIndexChanged, which may set the name box again from that entry.
            foreach (FBFile f in u_contentsBox.Items) {
                if (f.LastElement.Text.Equals(value,
                                             StringComparison.CurrentCultureIgnoreCase)) {
                    u_contentsBox.SelectedItem = f;
                    break;
                }
            }
        }
    }

    public int FileTypeIndex {
        get {
            return u_fileTypeField.SelectedIndex;
        }
        // Changing the index raises u_fileTypeField_SelectedIndexChanged, so setting this property
        // also refilters the contents through the chooser.
        set {
            u_fileTypeField.SelectedIndex = value;
        }
    }

    FileChooser m_browser;

    /// <summary>
    /// True only while SetFolder refills u_lookInBox, so that u_lookInBox_SelectedIndexChanged
    /// ignores the selection changes it causes.
    /// </summary>
    bool m_updating;

    bool m_showFiles = true;


    /// <summary>
    /// Initializes all components.
    /// </summary>
    private FileBrowserUI() {
        InitializeComponent();

        // Form must be initialized before accepting dependency properties.
        Core.Classes.ButtonHandler.CreateButtonGroup(u_okButton, u_cancelButton);

        // The order of these additions fixes each icon's position in u_imageList, which the
        // look-in combo and u_ContentsBox_DrawItem reach through ImageIndex; reordering them
        // changes which icon an item shows.
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(IconId.UpOneFolder, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(IconId.Folder, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(FileIcons.Default, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(IconId.Application, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(FileIcons.Dll, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(FileIcons.Msi, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(FileIcons.Adf, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(IconId.Server, IconType.Small, IconColorDepth.Depth32Bit));
        u_imageList.Images.Add(Core.ServiceManager.Services.ResIcon.GetCachedImage(FileIcons.Root, IconType.Small, IconColorDepth.Depth32Bit));
    }

    /// <summary>
    /// Sets the current folder being displayed.
    /// </summary>
    /// <param name="folder"></param>
    public void SetFolder(FBFile folder) {
        // If the path built from the current selection already equals the folder's FullPath,
        // nothing is rebuilt and the name box keeps its text.
        if (BuildFolder() == folder.FullPath) {
            return;
        }

        m_updating = true;
        u_lookInBox.BeginUpdate();

        IList buffer = folder.AsList();
        u_lookInBox.Items.Clear();
        foreach (ImageComboBoxItem i in buffer) {
            u_lookInBox.Items.Add(i);
        }

        // Change the selection to the new root.
        u_lookInBox.SelectedIndex = buffer.Count - 1;
        u_lookInBox.EndUpdate();
        m_updating = false;


        // Going up needs a parent, so the up button is enabled only when the path has more than
        // one element.
        u_navigationBar.Enabled = u_upButton.Enabled = buffer.Count > 1;

        EnableOkButton();

        // Clear the selected filename.
        u_fileNameField.Text = string.Empty;
    }


    /// <summary>
    /// Constructs a string based on the currently selected folders.
    /// </summary>
    /// <returns></returns>
    public string BuildFolder() {
        StringBuilder buffer = new StringBuilder(@"\");

        // Joins the items from the root down to the selected one, each followed by a backslash.
        // For items "A", "B", "C" with index 1 selected, the result is "\A\B\"; with nothing
        // selected it is just "\".
        for (int i = 0; i <= u_lookInBox.SelectedIndex; i++) {
            buffer.Append(u_lookInBox.Items[i]);
            buffer.Append(@"\");
        }

        return buffer.ToString();
    }

    public string GetCurrentFileType() {
        return u_fileTypeField.Text;
    }

    /// <summary>
    /// Puts a file type, written like "Programs (*.exe)", first in the list and selects it,
    /// which filters the contents by it.
    /// </summary>
    public void AddFileType(string fileType) {
        u_fileTypeField.Items.Insert(0, fileType);
        u_fileTypeField.SelectedIndex = 0;
    }

    ///
    /// Event handling
    ///

    private void EnableOkButton()
    {
        // OK is usable with a typed or selected name, or at any time when the chooser accepts a
        // folder as the result.
        u_okButton.Enabled = (!string.IsNullOrEmpty(u_fileNameField.Text) ||
                              m_browser.AllowFolderSelection);
    }

    private void u_FileNameField_TextChanged(object sender, EventArgs e)
    {
        EnableOkButton();
    }

    private void u_fileTypeField_SelectedIndexChanged(object sender, EventArgs e)
    {
        m_browser.DoFilter(u_fileTypeField.Text);
    }

    private void u_ContentsBox_DrawItem(object sender, DrawItemEventArgs e)
    {
        e.DrawBackground();
        e.DrawFocusRectangle();

        IList contentsBoxItems = u_contentsBox.Items;
        if (contentsBoxItems == null) return;

        if (e.Index > -1 && e.Index < contentsBoxItems.Count && contentsBoxItems[e.Index] != null) {

            FBFile file = (FBFile)contentsBoxItems[e.Index];
            ImageComboBoxItem folder = file.LastElement;

            Rectangle bounds = e.Bounds;
            Size imageSize = u_imageList.ImageSize;

            // The contentsBox has an indent.  This indent is only correct if there
            // is an image for every item.  If files are being displayed, and no
            // folders exist, there will Index oobe exceptions, and additional images
            // will appear on the left.
            try {
                // The icon goes at the item's left edge and the text starts one image width to the
                // right, for example at Left + 16 with 16-pixel images.
                u_imageList.Draw(e.Graphics, bounds.Left, bounds.Top, folder.ImageIndex);

                using (Brush brush = new SolidBrush(e.ForeColor)) {
                    e.Graphics.DrawString(folder.Text, e.Font, brush, bounds.Left + imageSize.Width, bounds.Top);
                }
            }
            catch (ArgumentException ex) {
                // When drawing the icon throws an ArgumentException, the exception is logged and
                // the text is drawn at the left edge with no icon offset.
                Core.ServiceManager.Services.Exception.DumpException(ex);

                using (Brush brush = new SolidBrush(e.ForeColor)) {
                    e.Graphics.DrawString(folder.Text, e.Font, brush, bounds.Left, bounds.Top);
                }
            }
        }
    }

    private void u_ContentsBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (u_contentsBox.SelectedItem == null) {
            return;
        }

        FBFile file = (FBFile)u_contentsBox.SelectedItem;
        // A file always copies its name into the name box; a folder does so only when folder
        // selection is allowed.
        if (!file.IsFolder || m_browser.AllowFolderSelection) {
            u_fileNameField.Text = file.LastElement.ToString();
        }
    }

    private void u_navigationBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        // The toolbar holds only the up button, so any click moves up from the current path.
        m_browser.UpFromFolder(BuildFolder());
    }

    private void u_lookInBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Skips the selection changes that SetFolder makes, which would otherwise call back into
        // the chooser during its own update.
        if (m_updating) return;
        m_browser.SetCurrentFolder(BuildFolder());
    }

    private void u_contentsBox_DoubleClick(object sender, EventArgs e)
    {
        u_contentsBox_Action();
    }

    private void u_contentsBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Handle key pressed case.
        if (e.KeyChar == ' ') {
            FBFile file = (FBFile)u_contentsBox.SelectedItem;
            if (file != null && file.IsFolder) {
                m_browser.SetCurrentFolder(file.FullPath);
                return;
            }
            return;
        }

        // Check and see if an action keys were pressed.
        else if (e.KeyChar == '\r') {
            FBFile file = (FBFile)u_contentsBox.SelectedItem;
            if (file != null && file.IsFolder && m_browser.AllowFolderSelection) {
                u_okButton.PerformClick();
                return;
            }
            u_contentsBox_Action();
            return;
        }

        // A search char was hit.  Advance to that index.
        string keyDown = e.KeyChar.ToString();
        // Type-ahead looks for the next entry starting with the typed character after the current
        // selection, then wraps around from the top. With entries "a1", "b", "a2" and index 0
        // selected, pressing "a" selects index 2; with nothing selected the search starts at 0 and
        // the wrap loop is skipped.
        for (int i = u_contentsBox.SelectedIndex + 1; i < u_contentsBox.Items.Count; i++) {
            string fileName = ((FBFile)u_contentsBox.Items[i]).LastElement.Text;
            if (fileName.StartsWith(keyDown, StringComparison.CurrentCultureIgnoreCase)) {
                u_contentsBox.SelectedIndex = i;
                return;
            }
        }

        for (int i = 0; i < u_contentsBox.SelectedIndex; i++) {
            string fileName = ((FBFile)u_contentsBox.Items[i]).LastElement.Text;
            if (fileName.StartsWith(keyDown, StringComparison.CurrentCultureIgnoreCase)) {
                u_contentsBox.SelectedIndex = i;
                return;
            }
        }
    }

    /// <summary>
    /// Shared by double-click and Enter: a folder is opened through the chooser and a file confirms
    /// the dialog by clicking OK.
    /// </summary>
    private void u_contentsBox_Action()
    {
        FBFile file = (FBFile)u_contentsBox.SelectedItem;
        if (file == null) {
            return;
        }

        if (file.IsFolder) {
            m_browser.SetCurrentFolder(file.FullPath);
        }
        else {
            u_okButton.PerformClick();
        }
    }

    private void FileBrowserUI_KeyPress(object sender, KeyPressEventArgs e)
    {
        // KeyPreview lets the form see keys first; Enter outside the contents list confirms the
        // dialog, while the list's own handler deals with Enter inside it.
        if (e.KeyChar == '\r' && !u_contentsBox.Focused) {
            u_okButton.PerformClick();
            e.Handled = true;
        }
    }


    /// <summary>
    /// Sets the contents of the contents box.
    /// </summary>
    /// <param name="list"></param>
    public void SetContents(IEnumerable list) {
        // The list is cleared and refilled between BeginUpdate and EndUpdate so it redraws once.
        // The handlers cast items to FBFile, so the list passed in must contain FBFile objects.
        u_contentsBox.BeginUpdate();
        u_contentsBox.Items.Clear();
        foreach (Object item in list) {
            u_contentsBox.Items.Add(item);
        }
        u_contentsBox.EndUpdate();
    }


    public FileBrowserUI(FileChooser browser) : this() {
        // m_browser has to be set before the next line, because changing the type selection calls
        // m_browser.DoFilter.
        m_browser = browser;
        u_fileTypeField.SelectedIndex = 1;
    }

    #region IBrowserUI Members

    DialogResult IBrowserUI.ShowDialog(IWin32Window owner)
    {
        // Forwards to the Form's own modal ShowDialog.
        return ShowDialog(owner);
    }

    #endregion
    }

    /// <summary>
    /// IconId subclass naming the image resources for the file icons that the constructor adds to
    /// u_imageList.
    /// </summary>
    public class FileIcons : IconId
    {
    protected FileIcons(string imageBaseName) : base(imageBaseName) {}

    public static readonly FileIcons Default   = new FileIcons("015_CTXSFILE");
    public static readonly FileIcons Dll       = new FileIcons("005_DLLFILE");
    public static readonly FileIcons Msi       = new FileIcons("005_MSIFILE");
    public static readonly FileIcons Adf       = new FileIcons("005_ADFFILE");
    public static readonly FileIcons Root      = new FileIcons("015_SERVERS");
    }
}
