using System.Windows.Controls;

namespace UIHelper
{
    /// <summary>
    /// The text box of the search control; SearchText reads and clears its Text and follows its
    /// TextChanged.
    /// </summary>
    public class InfoTextBox : TextBox
    {
    }
}
