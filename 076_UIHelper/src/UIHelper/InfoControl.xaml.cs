/*
 * A user control whose Message property reads and writes the Text of its InfoMessage element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace UIHelper
{
    public partial class InfoControl : UserControl
    {
        public InfoControl()
        {
            InitializeComponent();
        }

        public string Message
        {
            get
            {
                return this.InfoMessage.Text;
            }
            set
            {
                this.InfoMessage.Text = value;
            }
        }
    }
}
