using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
    #region Definition

    /// <summary>
    /// This control is a specialized combo box that 
    /// has values Yes or No.
    /// </summary>
    internal class YesNoComboBox : ComboBox
    {
        public YesNoComboBox()
        {
        }

        /// <summary>
        /// Yes/No value that this control keeps.
        /// </summary>
        public bool YesNo
        {
            get
            {
                // Item 0 means Yes and item 1 means No. No selection (-1) reads as No. The setter
                // needs at least two items.
                return (SelectedIndex == 0);
            }
            set
            {
                SelectedIndex = value ? 0 : 1;
            }
        }
    }
    #endregion
}
