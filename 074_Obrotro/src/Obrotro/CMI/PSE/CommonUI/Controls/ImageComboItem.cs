using System;

namespace Obrotro.CMI.PSE.CommonUI.Controls
{
    //============================================//
    /// <summary>
    /// Wrapper class to hold an item inside of an
    /// ImageCombo.Will hold the image index and the
    /// text to display.
    /// </summary>
    //============================================//
    public class ImageComboItem
    {
        #region members
        /// <summary>
        /// -1 means no image. Any other value indexes the owning combo's ImageList and is not
        /// range-checked here.
        /// </summary>
        private int imageIndex;
        private string text;
        private bool isSeparator;

        #endregion

        #region constructors
        //--------------------------------------------//
        /// <summary>
        /// ctor()
        /// </summary>
        //--------------------------------------------//
        public ImageComboItem()
        {
            // An empty item has no text, no image and is not a separator.
            this.text = null;
            this.imageIndex = -1;
            this.isSeparator = false;
        }

        //--------------------------------------------//
        /// <summary>
        /// ctor()
        /// </summary>
        /// <param name="text">
        /// Text to be displayed in the ComboBox
        /// </param>
        //--------------------------------------------//
        public ImageComboItem(string text)
        {
            this.text = text;
            this.imageIndex = -1;
            this.isSeparator = false;
        }

        //--------------------------------------------//
        /// <summary>
        /// ctor()
        /// </summary>
        /// <param name="text">
        /// Text to be displayed in the ComboBox
        /// </param>
        /// <param name="imageIndex">
        /// Index into the Image Collection
        /// </param>
        //--------------------------------------------//
        public ImageComboItem(string text, int imageIndex)
        {
            // For example, ("Reports", 2) shows image 2 of the combo's ImageList beside the text.
            this.text = text;
            this.imageIndex = imageIndex;
            this.isSeparator = false;
        }

        //--------------------------------------------//
        /// <summary>
        /// ctor()
        /// </summary>
        /// <param name="text">
        /// Text to be displayed in the ComboBox
        /// </param>
        /// <param name="isSeparator">
        /// Indicates wether the image should 
        /// be displayed as a seperator.Will
        /// allways set the image index to -1
        /// </param>
        //--------------------------------------------//
        public ImageComboItem(string text, bool isSeparator)
        {
            // A separator made here never carries an image, so the index is fixed at -1.
            this.text = text;
            this.imageIndex = -1;
            this.isSeparator = isSeparator;
        }

        //--------------------------------------------//
        /// <summary>
        /// ctor()
        /// </summary>
        /// <param name="text">
        /// Text to be displayed in the ComboBox
        /// </param>
        /// <param name="imageIndex">
        /// Index into the Image Collection
        /// </param>
        /// <param name="isSeparator">
        /// Indicates wether the image should 
        /// be displayed as a seperator.
        /// </param>
        //--------------------------------------------//
        public ImageComboItem(string text, int imageIndex, bool isSeparator)
        {
            // This is the only constructor that can pair an image index with the separator flag.
            this.text = text;
            this.imageIndex = imageIndex;
            this.isSeparator = isSeparator;
        }
        #endregion

        #region properties

        //--------------------------------------------//
        /// <summary>
        /// Image index to be refering to in the Combo's
        /// Image Collection.Setting the index to -1,
        /// will disable any images for this item.
        /// </summary>
        //--------------------------------------------//
        public int ImageIndex
        {
            get
            {
                return this.imageIndex;
            }

            set
            {
                // There is no range check, so a value past the end of the ImageList is stored as
                // given.
                this.imageIndex = value;
            }
        }

        //--------------------------------------------//
        /// <summary>
        /// Text to be displayed in the Image Combo Item
        /// </summary>
        //--------------------------------------------//
        public String Text
        {
            get
            {
                return this.text;
            }

            set
            {
                // Null is accepted, and ToString then returns null.
                this.text = value;
            }
        }

        //--------------------------------------------//
        /// <summary>
        /// Indicates wether to display the item as a 
        /// seperator.That is only draw a line.
        /// </summary>
        //--------------------------------------------//
        public bool IsSeparator
        {
            get
            {
                return this.isSeparator;
            }
            set
            {
                this.isSeparator = value;
            }
        }

        #endregion

        #region OverRide
        //--------------------------------------------//
        /// <summary>
        /// Override for ToString().
        /// Used by Drawing Code to Display Text.
        /// </summary>
        //--------------------------------------------//
        public override string ToString()
        {
            // The drawing code reads this, so Text is exactly what shows. A null Text gives a null
            // string.
            return this.Text;
        }
        #endregion
    }
}
