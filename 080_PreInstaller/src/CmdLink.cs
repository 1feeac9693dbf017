/*
 * A radio button that also carries a link string and three icon images: normal, hovered and
 * disabled. It makes itself its own DataContext, so its template or content can bind straight to
 * these properties. Because they are plain properties with no change notification, a binding reads
 * them once and does not follow later changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PreInstaller
{
    public class CmdLink : RadioButton
    {
        #region Properties
        private string link;
        public string Link
        {
            get { return link; }
            set { link = value; }
        }

        private string note;

        private ImageSource iconNormal;
        public ImageSource IconNormal
        {
            get { return iconNormal; }
            set { iconNormal = value; }
        }
        private ImageSource iconHovered;
        public ImageSource IconHovered
        {
            get { return iconHovered; }
            set { iconHovered = value; }
        }
        private ImageSource iconDisabled;
        public ImageSource IconDisabled
        {
            get { return iconDisabled; }
            set { iconDisabled = value; }
        }
        #endregion

        public CmdLink()
        {
            this.DataContext = this; // CmdLink's Properties or methods
        }
    }
}
