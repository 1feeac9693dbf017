using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// The dialog behind AddDomainForm, AddContextForm and AddLookupServerForm, laid out and checked as
    /// AddUPNSuffixForm: one labelled text box whose trimmed entry must be valid and, unless it is the
    /// value being edited, not already in the list. The value is kept only on a valid OK.
    /// </summary>
    public abstract class AddTextEntryForm : BasicForm
    {
        private StringCollection m_allValues;
        private string m_value;
        private Panel u_bodyPanel;
        protected TextBox u_valueBox;
        protected Label u_valueLabel;

        protected AddTextEntryForm()
        {
            this.u_bodyPanel = new Panel();
            this.u_valueBox = new TextBox();
            this.u_valueLabel = new Label();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            this.u_valueLabel.Name = "u_valueLabel";
            this.u_valueBox.Name = "u_valueBox";
            this.u_bodyPanel.Controls.Add(this.u_valueBox);
            this.u_bodyPanel.Controls.Add(this.u_valueLabel);
            this.u_bodyPanel.Name = "u_bodyPanel";
            this.Controls.Add(this.u_bodyPanel);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        protected AddTextEntryForm(StringCollection allValues, string value)
            : this()
        {
            m_allValues = allValues;
            m_value = value;
            u_valueBox.Text = value;
        }

        /// <summary>
        /// Words and lays out the form from the resources of the form's own type (its title, the label
        /// beside the box, where it opens), as AddUPNSuffixForm's designer code does; the box is named by its label.
        /// </summary>
        protected void ApplyResources(Type formType)
        {
            ComponentResourceManager resources = new ComponentResourceManager(formType);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            resources.ApplyResources(this.u_valueBox, "u_valueBox");
            resources.ApplyResources(this.u_valueLabel, "u_valueLabel");
            resources.ApplyResources(this, "$this");
            u_valueBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_valueLabel.Text);
        }

        protected string Value
        {
            get { return m_value; }
        }

        /// <summary>Whether the trimmed entry is well formed.</summary>
        protected abstract bool IsValid(string value);

        /// <summary>The message key shown for a malformed entry.</summary>
        protected abstract string InvalidMessage { get; }

        /// <summary>The message key shown for an entry already in the list.</summary>
        protected abstract string DuplicateMessage { get; }

        private bool ValidateInput()
        {
            string value = u_valueBox.Text.Trim();
            if (!IsValid(value))
            {
                MessageBoxHelper.WarningBox(InvalidMessage);
                return false;
            }
            if (m_allValues != null && m_allValues.Contains(value) && !value.Equals(m_value))
            {
                MessageBoxHelper.WarningBox(DuplicateMessage);
                return false;
            }
            return true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (base.DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();
                e.Cancel = !isValid;
                if (isValid)
                {
                    m_value = u_valueBox.Text.Trim();
                }
            }
        }
    }
}
