/*
 * Creates three buttons stacked vertically in a fixed-size panel and exposes them so other code
 * can handle their clicks. Edit and Remove start disabled, and nothing in this class enables them
 * again. Two sets of alternative captions are stored through designer properties. Setting
 * UseShortcutKeySet copies one set onto the buttons, replacing the built-in captions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls.ManagedList
{
    /// <summary>
    /// Add, Edit and Remove buttons for a managed list, stacked like UpDownButtonPanel's. The buttons
    /// are handed to ManagedListViewBase, which handles their clicks.
    /// </summary>
    public class AERButtonPanel : System.Windows.Forms.UserControl
    {
        #region Member data
        private Button u_AddButton;
        private Button u_EditButton;
        private Button u_RemoveButton;
        /// <summary>
        /// The "0" and "1" caption sets are only stored here; they reach the buttons only when
        /// UseShortcutKeySet is set.
        /// </summary>
        private string m_AddButtonAlternativeText0;
        private string m_EditButtonAlternativeText0;
        private string m_RemoveButtonAlternativeText0;
        private string m_AddButtonAlternativeText1;
        private string m_EditButtonAlternativeText1;
        private string m_RemoveButtonAlternativeText1;
        #endregion

        public AERButtonPanel()
        {
            u_AddButton = NewButton("u_AddButton", "&Add...", 0);
            u_EditButton = NewButton("u_EditButton", "&Edit...", 1);
            u_RemoveButton = NewButton("u_RemoveButton", "&Remove", 2);
            u_EditButton.Enabled = false;
            u_RemoveButton.Enabled = false;
            // The height fits three rows of 29 pixels: 3 × 29 = 87, with each 23-pixel button
            // leaving a 6-pixel gap below it. A width of 80 leaves 5 pixels beside the 75-pixel
            // buttons.
            this.Size = new Size(80, 3 * 29);
        }

        /// <summary>
        /// Places the button row × 29 pixels from the top, so row 2 sits at y = 58. The row doubles
        /// as the tab index, so Tab moves from top to bottom. The button is added to the panel
        /// before it is returned.
        /// </summary>
        private Button NewButton(string name, string text, int row)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new Point(0, row * 29);
            button.Size = new Size(75, 23);
            button.TabIndex = row;
            this.Controls.Add(button);
            return button;
        }

        #region Designer Properties
        /// <summary>
        /// Localizable lets the designer store these strings per culture in the form's resources.
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        public string AddButtonAlternativeText0
        {
            get { return m_AddButtonAlternativeText0; }
            set { m_AddButtonAlternativeText0 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        public string EditButtonAlternativeText0
        {
            get { return m_EditButtonAlternativeText0; }
            set { m_EditButtonAlternativeText0 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        public string RemoveButtonAlternativeText0
        {
            get { return m_RemoveButtonAlternativeText0; }
            set { m_RemoveButtonAlternativeText0 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        public string AddButtonAlternativeText1
        {
            get { return m_AddButtonAlternativeText1; }
            set { m_AddButtonAlternativeText1 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        public string EditButtonAlternativeText1
        {
            get { return m_EditButtonAlternativeText1; }
            set { m_EditButtonAlternativeText1 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        public string RemoveButtonAlternativeText1
        {
            get { return m_RemoveButtonAlternativeText1; }
            set { m_RemoveButtonAlternativeText1 = value; }
        }

        /// <summary>
        /// As UpDownButtonPanel: 0 selects the "0" alternative texts, any other value the "1" texts.
        /// </summary>
        internal int UseShortcutKeySet
        {
            set
            {
                // Captions are copied at the moment this is set, so an alternative text changed
                // later reaches the buttons only when this is set again.
                if (value == 0)
                {
                    u_AddButton.Text = m_AddButtonAlternativeText0;
                    u_EditButton.Text = m_EditButtonAlternativeText0;
                    u_RemoveButton.Text = m_RemoveButtonAlternativeText0;
                }
                else
                {
                    u_AddButton.Text = m_AddButtonAlternativeText1;
                    u_EditButton.Text = m_EditButtonAlternativeText1;
                    u_RemoveButton.Text = m_RemoveButtonAlternativeText1;
                }
            }
        }
        #endregion

        /// <summary>
        /// These return the buttons themselves, so callers can change their state and subscribe to
        /// their Click events.
        /// </summary>
        public Button AddButton
        {
            get { return u_AddButton; }
        }

        public Button EditButton
        {
            get { return u_EditButton; }
        }

        public Button RemoveButton
        {
            get { return u_RemoveButton; }
        }
    }
}
