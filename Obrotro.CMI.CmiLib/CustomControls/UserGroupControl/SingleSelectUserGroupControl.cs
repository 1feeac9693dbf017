/*
 * Holds one chosen user or group account, shown by name in a read-only box, and replaces it when
 * Browse opens the first object picker in ObjectPickerCollection. Browse stays disabled until a
 * non-empty picker collection is assigned. Only a choice made through Browse raises
 * ObjectSelectedEvent; assigning SelectedObject in code only updates the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.SingleSelectUserGroupControl
{
    /// <summary>
    /// One user or group account, chosen with the control's object picker: the box shows it, Browse
    /// picks another. The first account the picker returns is taken.
    /// </summary>
    public class SingleSelectUserGroupControl : UserControl
    {
        private readonly TextBox m_box;
        private readonly Button m_browseButton;
        private CollectionOfIObjectPicker m_pickers = new CollectionOfIObjectPicker();
        private IIdentity m_selectedObject;

        /// <summary>Tells which account was chosen.</summary>
        public class SingleObjectSelectedEventArgs : EventArgs
        {
            private readonly IIdentity m_selectedObject;

            public SingleObjectSelectedEventArgs(IIdentity selectedObject)
            {
                m_selectedObject = selectedObject;
            }

            public IIdentity SelectedObject
            {
                get { return m_selectedObject; }
            }
        }

        /// <summary>Raised when an account is chosen.</summary>
        public event EventHandler<SingleObjectSelectedEventArgs> ObjectSelectedEvent;

        public SingleSelectUserGroupControl()
        {
            m_box = new TextBox();
            m_box.ReadOnly = true;
            m_box.Location = new Point(0, 2);
            m_box.Width = 220;
            m_box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            m_browseButton = new Button();
            m_browseButton.Text = "&Browse...";
            m_browseButton.Location = new Point(228, 0);
            m_browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Stays disabled until ObjectPickerCollection gets at least one picker.
            m_browseButton.Enabled = false;
            m_browseButton.Click += new EventHandler(OnBrowseClick);

            Size = new Size(306, 26);
            Controls.Add(m_box);
            Controls.Add(m_browseButton);
        }

        /// <summary>The pickers that Browse uses; the first one is shown.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CollectionOfIObjectPicker ObjectPickerCollection
        {
            get { return m_pickers; }
            set
            {
                // Null is taken as an empty collection, which disables Browse again.
                m_pickers = value ?? new CollectionOfIObjectPicker();
                m_browseButton.Enabled = m_pickers.Count > 0;
            }
        }

        /// <summary>The chosen account, or null.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IIdentity SelectedObject
        {
            get { return m_selectedObject; }
            set
            {
                m_selectedObject = value;
                // A null account clears the box.
                m_box.Text = value == null ? string.Empty : value.Name;
            }
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            if (m_pickers.Count == 0) return;
            // The picker is given the control's window handle; only the first picker is used, even
            // when several are set.
            CollectionOfIIdentity picked = m_pickers[0].InvokeDialog(Handle);
            // A null or empty result leaves the current account unchanged and raises no event.
            if (picked == null || picked.Count == 0) return;
            // When several accounts come back, only the first is kept; the setter updates the box
            // before the event is raised.
            SelectedObject = picked[0];
            if (ObjectSelectedEvent != null)
            {
                ObjectSelectedEvent(this, new SingleObjectSelectedEventArgs(m_selectedObject));
            }
        }
    }
}
