/*
 * Supplies icons read from a file the user picks. FileIconProviderUI shows a read-only path box
 * and a browse button, and raises FileChanged after a file is confirmed in the open-file dialog.
 * FileIconProvider handles that event: it disposes its old IconList, loads the file's icon images
 * through NetRadePackage.GetFileIcons into a new IconList, and then raises IconSourceIconsChanged
 * so a listener such as the icon browser can reread IconSourceIcons. The provider owns both the UI
 * control and the current IconList, and releases them in Dispose.
 */
using System;
using System.Windows.Forms;
using NetRadePkg;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Extension;
using System.Diagnostics.CodeAnalysis;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{

    /// <summary>
    /// Provides the user with a file selection option by which icons can be added to the IconList.
    /// </summary>
    public class FileIconProvider : IIconProvider, IDisposable
    {
        /// <summary>
        /// Created in the constructor and handed out through IconSourceUI; its FileChanged event
        /// drives every reload of the icon list.
        /// </summary>
        private FileIconProviderUI ui;
        /// <summary>
        /// Starts empty, so IconSourceIcons is never null; it is disposed and replaced each time a
        /// file is chosen.
        /// </summary>
        private IconList iconList;
        /// <summary>
        /// Used only as the owner of the error message when the UI has no parent control.
        /// </summary>
        private CMIExtension extension;

        /// <summary>
        /// Constructor
        /// </summary>
        public FileIconProvider(CMIExtension theExtension)
        {
            if (theExtension == null)
            {
                throw new ArgumentNullException("theExtension");
            }
            extension = theExtension;
            iconList = new IconList();
            ui = new FileIconProviderUI();
            ui.FileChanged += new EventHandler(ui_FileChanged);
        }

        #region IIconProvider Members
        /// <summary>
        /// The name to be used when displaying the file icon provider.
        /// </summary>
        public string IconSourceNameToken
        {
            get
            {
                // A lookup key, not display text: the icon browser looks it up in its string table
                // to get the radio button caption.
                return "FileIconProviderName";
            }
        }

        /// <summary>
        /// Gets export file icon provider UI
        /// </summary>
        public UserControl IconSourceUI
        {
            get
            {
                return ui;
            }
        }

        /// <summary>
        /// The IconList from the file selected in the UI.
        /// </summary>
        public IconList IconSourceIcons
        {
            get
            {
                return iconList;
            }
        }

        /// <summary>
        /// Occurs when the file icon provider has valid Icons to send to the icon browser
        /// </summary>
        public event EventHandler IconSourceIconsChanged;
        /// <summary>
        /// Called from the finally block of ui_FileChanged, so listeners hear about every file
        /// choice, including ones that failed and left the list empty.
        /// </summary>
        private void OnIconSourceIconsChanged()
        {
            if (IconSourceIconsChanged != null)
            {
                IconSourceIconsChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Update the IconList with the icons from the new file.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ui_FileChanged(object source, EventArgs args)
        {
            try
            {
                // The old list is disposed before it is replaced, so a listener must reread
                // IconSourceIcons after the change event rather than keep the previous list.
                iconList.Dispose();
                iconList = new IconList();

                // Each byte array becomes one CtxIcon, in the order returned. A null result gets
                // an error message, while an empty collection just leaves the list empty with no
                // message.
                System.Collections.ObjectModel.ReadOnlyCollection<byte[]> icons = NetRadePackage.GetFileIcons(ui.File);
                if (icons != null)
                {
                    foreach (byte[] data in icons)
                    {
                        iconList.Add(new CtxIcon(data));
                    }
                }
                else
                {
                    // The message text is formatted with the chosen path. It is shown over the
                    // UI's parent when the control sits in a form, otherwise over the extension.
                    string failedReadIconsText = Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.CONN, "$FailedReadIconsText", ui.File);
                    string failedReadIconsTitle = Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.CONN, "$FailedReadIconsTitle");
                    if (ui.Parent != null)
                    {
                        Core.ServiceManager.Services.Message.ShowError(ui.Parent, failedReadIconsText, failedReadIconsTitle);
                    }
                    else
                    {
                        Core.ServiceManager.Services.Message.ShowError(extension, failedReadIconsText, failedReadIconsTitle);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed; icons added before the failure stay in
                // the list.
                Core.ServiceManager.Services.Exception.DumpException(e);
            }
            finally
            {
                // Runs whether loading succeeded, found nothing or threw.
                OnIconSourceIconsChanged();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Cleanup.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases the list and the control; the finalizer passes
            // false and touches neither.
            if (disposing)
            {
                iconList.Dispose();

                if (ui != null)
                {
                    ui.Dispose();
                }
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose has already cleaned up, so the finalizer is not needed afterwards.
            GC.SuppressFinalize(this);
        }

        ~FileIconProvider()
        {
            Dispose(false);
        }

        #endregion
    }


    /// <summary>
    /// The user selects a file containing icons, or parses the icons from a file.
    /// </summary>
    public class FileIconProviderUI : UserControl
    {
        /// <summary>
        /// Holds the open-file dialog's filter and caption, which InitializeComponent fills from
        /// resources.
        /// </summary>
        private StringDictionary strings;

        [SuppressMessage("Microsoft.Reliability", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public FileIconProviderUI()
        {
            InitializeComponent();
        }


        #region event handler
        /// <summary>
        /// Backing delegate for the explicit add and remove accessors; OnFileChanged reads it into
        /// a local before invoking it.
        /// </summary>
        private EventHandler fileChangedHandler;

        /// <summary>
        /// Occurs when a new file has been selected.
        /// </summary>
        public event EventHandler FileChanged
        {
            add
            {
                fileChangedHandler = (EventHandler)Delegate.Combine(fileChangedHandler, value);
            }
            remove
            {
                fileChangedHandler = (EventHandler)Delegate.Remove(fileChangedHandler, value);
            }
        }
        #endregion

        /// <summary>
        /// Gets the selected file.
        /// </summary>
        public string File
        {
            get
            {
                // The text box is read-only, so this changes only through browseButton_Click; it
                // is empty until a file has been chosen.
                return fileNameTextBox.Text;
            }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // CheckFileExists and CheckPathExists make the dialog reject paths that do not exist,
            // so FileChanged is raised only for an existing file confirmed with OK.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.Filter = strings["IconFilesofType"];
            ofd.FilterIndex = 0;
            ofd.Multiselect = false;
            ofd.RestoreDirectory = false;
            ofd.Title = strings["IconSelectDialogCaption"];
            ofd.ValidateNames = true;
            if (DialogResult.OK == ofd.ShowDialog(this))
            {
                fileNameTextBox.Text = ofd.FileName;
                // Cancelling the dialog leaves both the path and the provider's icon list
                // unchanged.
                OnFileChanged();
            }

        }

        private void OnFileChanged()
        {
            // Copying to a local means the null check and the call use the same delegate, even if
            // a handler is removed in between.
            EventHandler temp = fileChangedHandler;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label fileNameLbl;
        private TextBox fileNameTextBox;
        private Button browseButton;
        private GroupBox fileBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Only designer components are disposed above; the base UserControl disposes the child
            // controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileIconProviderUI));
            this.fileNameLbl = new System.Windows.Forms.Label();
            this.fileNameTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.fileBox = new System.Windows.Forms.GroupBox();
            this.strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.fileBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileNameLbl
            // 
            resources.ApplyResources(this.fileNameLbl, "fileNameLbl");
            this.fileNameLbl.Name = "fileNameLbl";
            // 
            // fileNameTextBox
            // 
            resources.ApplyResources(this.fileNameTextBox, "fileNameTextBox");
            this.fileNameTextBox.Name = "fileNameTextBox";
            this.fileNameTextBox.ReadOnly = true;
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // fileBox
            // 
            resources.ApplyResources(this.fileBox, "fileBox");
            this.fileBox.Controls.Add(this.fileNameTextBox);
            this.fileBox.Controls.Add(this.browseButton);
            this.fileBox.Controls.Add(this.fileNameLbl);
            this.fileBox.Name = "fileBox";
            this.fileBox.TabStop = false;
            // 
            // strings
            // 
            this.strings["IconFilesofType"] = resources.GetString("IconFilesofType");
            this.strings["IconSelectDialogCaption"] = resources.GetString("IconSelectDialogCaption");
            // 
            // FileIconProviderUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.fileBox);
            this.Name = "FileIconProviderUI";
            resources.ApplyResources(this, "$this");
            this.fileBox.ResumeLayout(false);
            this.fileBox.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
