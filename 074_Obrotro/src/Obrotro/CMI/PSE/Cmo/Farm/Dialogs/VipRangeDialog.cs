/*
 * Edits one VirtualIPRange. The IPRange setter fills the start, end and mask boxes and keeps a
 * clone, and the getter parses the boxes back into that clone. The key and text handlers limit
 * typing and enable OK only when all three boxes hold text. Clicking OK checks address format,
 * mask, ordering, subnet, overlap with UsedRanges and capacity for the range's servers, and only
 * then sets DialogResult to OK. UsedRanges must be set before OK is clicked, because the overlap
 * check enumerates it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Net;
using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Core.ServiceManager;
using SM = Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using System.Resources;

namespace Obrotro.CMI.PSE.Cmo.Farm.Dialogs
{
    /// <summary>
    /// Allows configuration of a VIP Range
    /// </summary>
    internal partial class VipRangeDialog : Form
    {
        /// <summary>
        /// The range being edited
        /// </summary>
        VirtualIPRange m_range = new VirtualIPRange();
        /// <summary>
        /// Ranges already configured, used only by the overlap check in u_ok_Click.
        /// </summary>
        ReadOnlyCollection<VirtualIPRange> m_usedRanges;

        public VipRangeDialog()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(u_ok, u_cancel);
        }

        /// <summary>
        /// Gets or sets the IP range
        /// </summary>
        public VirtualIPRange IPRange
        {
            get
            {
                // IPAddress.Parse throws on text that is not an address, so this getter is meant
                // to be read only after u_ok_Click has validated the boxes.
                m_range.Start = IPAddress.Parse(u_start.Text);
                m_range.End = IPAddress.Parse(u_end.Text);
                m_range.SubnetMask = IPAddress.Parse(u_mask.Text);
                return m_range;
            }
            set
            {
                u_start.Text = value.Start.ToString();
                u_end.Text = value.End.ToString();
                u_mask.Text = value.SubnetMask.ToString();
                // The parsed addresses are later written into this clone, not into the instance
                // the caller passed in.
                m_range = (VirtualIPRange)value.Clone();
            }
        }

        /// <summary>
        /// Sets the ranges that have been already configured
        /// </summary>
        public ReadOnlyCollection<VirtualIPRange> UsedRanges
        {
            set { m_usedRanges = value; }
        }

        private void IPField_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled swallows any key other than a digit, '.', ':' or a control key such
            // as Backspace. Text pasted from the context menu raises no KeyPress, so OK still
            // validates the boxes.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != ':' && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void IPField_TextChanged(object sender, EventArgs e)
        {
            // Only checks that the boxes are non-empty. Their content is judged when OK is
            // clicked.
            u_ok.Enabled = (!String.IsNullOrEmpty(u_start.Text) && !String.IsNullOrEmpty(u_end.Text) && !String.IsNullOrEmpty(u_mask.Text));
        }

        /// <summary>
        /// Each failed check shows an error, focuses the box at fault and returns without setting
        /// DialogResult, so the dialog stays open.
        /// </summary>
        private void u_ok_Click(object sender, EventArgs e)
        {
            // Validate the input
            if (!ValidateIPField(u_start) || !ValidateIPField(u_end)) return;
            if (!SM.Validation.IsValidSubnetMask(u_mask.Text))
            {
                SM.Message.ShowError(this, u_strings["ErrorVIPRangeSubnetBad"]);
                u_mask.Focus();
                return;
            }

            IPAddress start = IPAddress.Parse(u_start.Text);
            IPAddress end = IPAddress.Parse(u_end.Text);
            IPAddress mask = IPAddress.Parse(u_mask.Text);
            ulong startAsInt = VirtualIPRange.AddressToInt(start);
            ulong endAsInt = VirtualIPRange.AddressToInt(end);
            ulong maskAsInt = VirtualIPRange.AddressToInt(mask); 
            // A positive result means the start address comes after the end.
            int compare = SM.Validation.CompareIPAddresses(start, end);

            // IP address cannot start with 0
            if (start.GetAddressBytes()[0] == 0)
            {
                SM.Message.ShowError(this, "$ErrorIPRangeStartsWithZero");
                u_start.Focus();
                return;
            }

            // The end must be after the beginning
            if (compare > 0)
            {
                SM.Message.ShowError(this, "$ErrorIPRangeEndBeforeStartText", "$ErrorIPRangeEndBeforeStartTitle");
                u_end.Focus();
                return;
            }

            // A single address ending in .0 leaves no usable addresses
            if (compare == 0 && start.GetAddressBytes()[3] == 0)
            {
                SM.Message.ShowError(this, "$ErrorIPRangeHasNoAddresses");
                u_end.Focus();
                return;
            }

            // The IP addresses must be in the same subnet
            if ((startAsInt & maskAsInt) != (endAsInt & maskAsInt))
            {
                SM.Message.ShowError(this, u_strings["ErrorVIPRangeDiffSubnet"]);
                u_end.Focus();
                return;
            }

            VirtualIPRange candidateRange = new VirtualIPRange(start, end, mask);
            
            // IP address ranges cannot overlap
            foreach (VirtualIPRange range in m_usedRanges)
            {
                if (range.Contains(start))
                {
                    SM.Message.ShowError(this, u_strings["ErrorVIPRangeOverlap"]);
                    u_start.Focus();
                    return;
                }
                if (range.Contains(end))
                {
                    SM.Message.ShowError(this, u_strings["ErrorVIPRangeOverlap"]);
                    u_end.Focus();
                    return;
                }
                if (candidateRange.Contains(range.Start) || candidateRange.Contains(range.End))
                {
                    SM.Message.ShowError(this, u_strings["ErrorVIPRangeOverlap"]);
                    u_end.Focus();
                    return;
                }
            }

            // Must make sure that the number of available VIPs is large enough

            ulong availableVips = candidateRange.AddressCount;
            // Each server's wanted count is taken in turn from what remains. With 10 addresses and
            // servers wanting 4 and then 7, the second check sees 7 > 6 and fails. The check
            // before the subtraction keeps the unsigned count from going below zero.
            foreach (string name in IPRange.ServerNames)
            {
                ulong wanted = IPRange.GetAddressCountFor(name);

                if (wanted > availableVips)
                {
                    SM.Message.ShowError(this, u_strings["ErrorVIPRangeTooSmall"]);
                    u_end.Focus();
                    return;
                }

                availableVips -= wanted;
            }

            // Input is validated
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Validates an IP address
        /// </summary>
        /// <returns>True if valid</returns>
        private bool ValidateIPField(TextBox field)
        {
            if (!SM.Validation.IsValidIP(field.Text))
            {
                // The rejected text is passed in to be formatted into the message.
                string message = SM.ResString.GetGlobal("$ErrorInvalidIPAddressText", field.Text);
                SM.Message.ShowError(this, message, "$ErrorInvalidIPAddressTitle");
                field.Focus();
                return false;
            }

            return true;
        }
    }
}
