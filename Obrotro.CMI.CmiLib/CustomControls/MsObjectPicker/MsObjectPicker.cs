using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.CustomControls.MsObjectPicker
{
    /// <summary>
    /// Picks user and group accounts of the operating system by name: the user types the accounts
    /// (DOMAIN\name, several separated by ';') and says whether they are groups. The filter flags
    /// say which kinds of account the caller wants; an account of a kind it does not want is dropped.
    /// </summary>
    public class MsObjectPicker : IObjectPicker
    {
        /// <summary>Users of the uplevel filter flags.</summary>
        public const uint DSOP_FILTER_USERS = 0x2;
        /// <summary>Users of the downlevel filter flags.</summary>
        public const uint DSOP_DOWNLEVEL_FILTER_USERS = 0x80000001;

        private const uint UplevelGroups = 0x3f4;
        private const uint DownlevelGroups = 0x80000006;

        private readonly ImageList m_imageList;
        private string m_displayName = "Windows Users and Groups";
        private bool m_multiSelect;
        private string m_targetComputer;
        private uint m_filterFlags = DSOP_FILTER_USERS | UplevelGroups;
        private uint m_downlevelFilterFlags = DSOP_DOWNLEVEL_FILTER_USERS | DownlevelGroups;

        public MsObjectPicker()
        {
            m_imageList = new ImageList();
            m_imageList.ImageSize = new Size(16, 16);
            m_imageList.Images.Add(AccountIcon(1));
            m_imageList.Images.Add(AccountIcon(2));
        }

        public string Name
        {
            get { return "MsObjectPicker"; }
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        public ImageList ImageList
        {
            get { return m_imageList; }
        }

        public bool MultiSelect
        {
            get { return m_multiSelect; }
            set { m_multiSelect = value; }
        }

        /// <summary>The computer whose accounts a name without a domain belongs to; this one when null.</summary>
        public string TargetComputer
        {
            get { return m_targetComputer; }
            set { m_targetComputer = value; }
        }

        public uint DSOP_FILTER_FLAGS
        {
            get { return m_filterFlags; }
            set { m_filterFlags = value; }
        }

        public uint DSOP_DOWNLEVEL_FILTER_FLAGS
        {
            get { return m_downlevelFilterFlags; }
            set { m_downlevelFilterFlags = value; }
        }

        public CollectionOfIIdentity InvokeDialog(IntPtr handle)
        {
            using (Form dialog = new Form())
            {
                dialog.Text = m_displayName;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = dialog.MaximizeBox = false;
                dialog.ClientSize = new Size(360, 110);
                Label label = new Label();
                label.Text = m_multiSelect ? "Enter the account names (DOMAIN\\name; ...):" : "Enter the account name (DOMAIN\\name):";
                label.SetBounds(8, 8, 344, 16);
                TextBox names = new TextBox();
                names.SetBounds(8, 28, 344, 20);
                CheckBox groups = new CheckBox();
                groups.Text = "These are groups";
                groups.SetBounds(8, 52, 200, 20);
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(196, 78, 75, 24);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(277, 78, 75, 24);
                dialog.Controls.AddRange(new Control[] { label, names, groups, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                Control owner = handle == IntPtr.Zero ? null : Control.FromHandle(handle);
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                return result == DialogResult.OK ? Parse(names.Text, groups.Checked) : new CollectionOfIIdentity();
            }
        }

        /// <summary>
        /// The accounts named in the text, each qualified with the target computer when it names no
        /// domain; only the first unless several may be picked, and none of a kind the filters leave out.
        /// </summary>
        public CollectionOfIIdentity Parse(string text, bool areGroups)
        {
            CollectionOfIIdentity identities = new CollectionOfIIdentity();
            bool wanted = areGroups
                ? ((m_filterFlags & UplevelGroups) != 0 || (m_downlevelFilterFlags & DownlevelGroups & 0x7fffffff) != 0)
                : ((m_filterFlags & DSOP_FILTER_USERS) != 0 || (m_downlevelFilterFlags & DSOP_DOWNLEVEL_FILTER_USERS & 0x7fffffff) != 0);
            if (!wanted || text == null) return identities;
            foreach (string part in text.Split(';'))
            {
                string name = part.Trim();
                if (name.Length == 0) continue;
                if (name.IndexOf('\\') < 0 && name.IndexOf('@') < 0)
                {
                    name = (string.IsNullOrEmpty(m_targetComputer) ? Environment.MachineName : m_targetComputer) + "\\" + name;
                }
                identities.Add(new Identity(name, !areGroups, Name));
                if (!m_multiSelect) break;
            }
            return identities;
        }

        private static Image AccountIcon(int heads)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                for (int i = 0; i < heads; i++)
                {
                    graphics.FillEllipse(Brushes.SteelBlue, 2 + 5 * i, 1, 6, 6);
                    graphics.FillRectangle(Brushes.SteelBlue, 1 + 5 * i, 8, 8, 7);
                }
            }
            return bitmap;
        }
    }

    /// <summary>
    /// An account picked by name: the name is its identifier, as no directory is asked for more.
    /// </summary>
    [Serializable]
    public class Identity : IIdentity
    {
        private readonly string m_name;
        private readonly bool m_isUser;
        private readonly string m_pickerName;

        public Identity(string name, bool isUser, string pickerName)
        {
            m_name = name;
            m_isUser = isUser;
            m_pickerName = pickerName;
        }

        public string Name { get { return m_name; } }
        public string ID { get { return m_name; } }
        public int IconIndex { get { return m_isUser ? 0 : 1; } }
        public bool IsUser { get { return m_isUser; } }
        public bool IsGroup { get { return !m_isUser; } }
        public string ObjectPickerName { get { return m_pickerName; } }

        public object Clone()
        {
            return new Identity(m_name, m_isUser, m_pickerName);
        }
    }
}
