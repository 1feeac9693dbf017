/*
 * Adapts a wrapped MsObjectPicker to the IPseObjectPicker and IObjectPicker interfaces, forwarding
 * MultiSelect, DisplayName, ImageList and Name to it. InvokeDialog first shows a hidable warning
 * unless the extension says to skip it. It then runs the wrapped dialog and drops every returned
 * identity whose name already appears among Parent.AllObjects. With no Parent, or a Parent whose
 * AllObjects is null, the result comes back unfiltered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.CmiLib.CustomControls.MsObjectPicker;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    internal class LocalObjectPicker : IPseObjectPicker, IObjectPicker
    {
        private MsObjectPicker m_msPicker;
        private UserGroupControl m_parent;
        private Extension m_ext;

        public LocalObjectPicker(Extension ext)
            : this(ext, null)
        { }

        public LocalObjectPicker(Extension ext, UserGroupControl parent)
        {
            Parent = parent;
            m_ext = ext;

            m_msPicker = new MsObjectPicker();
            // The filter values are set once here, and nothing else in this class changes them.
            m_msPicker.DSOP_FILTER_FLAGS = 0x2a2;
            m_msPicker.DSOP_DOWNLEVEL_FILTER_FLAGS = 0x80008007;
        }

        public bool MultiSelect
        {
            get { return m_msPicker.MultiSelect; }
            set { m_msPicker.MultiSelect = value; }
        }

        public string DisplayName
        {
            get { return m_msPicker.DisplayName; }
            set { m_msPicker.DisplayName = value; }
        }

        public ImageList ImageList
        {
            get { return m_msPicker.ImageList; }
        }

        public CollectionOfIIdentity InvokeDialog(IntPtr handle)
        {
            // The skip flag lives on the Extension, so hiding the warning lasts as long as that
            // object does. It is written only when the warning returns OK, so dismissing it any
            // other way leaves the flag as it was.
            if (!m_ext.SkipLocalObjectPickerWarningDialog)
            {
                Core.CommonUI.Dialogs.HidableWarningDialog dlg = new Obrotro.CMI.PSE.Core.CommonUI.Dialogs.HidableWarningDialog();
                dlg.Title = Services.ResString.Get(PSESubsystem.CommonUserInterface, "$MsUserPickerTitle");
                dlg.Warning = Services.ResString.Get(PSESubsystem.CommonUserInterface, "$MsUserPickerWarning");
                if (dlg.ShowDialog(new IMAUserPicker.MyWindow(handle)) == DialogResult.OK)
                {
                    m_ext.SkipLocalObjectPickerWarningDialog = dlg.Checked;
                }
            }

            CollectionOfIIdentity rv = m_msPicker.InvokeDialog(handle);

            // A null or empty result, or having nothing to compare against, means the result is
            // returned as is.
            if ((rv == null) || (rv.Count == 0) || (Parent == null) || (Parent.AllObjects == null))
            {
                return rv;
            }

            // Existing accounts are compared by Text and other identities by Name, and
            // List.Contains uses the default exact, case-sensitive string equality.
            List<string> usersAlreadyPresent = new List<string>();
            foreach (IIdentity id in Parent.AllObjects)
            {
                UserAccount user = id as UserAccount;
                usersAlreadyPresent.Add((user == null) ? id.Name : user.Text);
            }

            // Walks backwards so that RemoveAt only shifts entries already checked: with three
            // results, removing index 2 and then index 0 never skips one.
            for (int i = rv.Count - 1; i >= 0; --i)
            {
                if (usersAlreadyPresent.Contains(rv[i].Name))
                {
                    rv.RemoveAt(i);
                }
            }

            return rv;
        }

        public string Name
        {
            get { return m_msPicker.Name; }
        }

        public UserGroupControl Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }
    }
}
