/*
 * Supplies a template that puts one TextBox, identified by Name, into each container it is
 * instantiated in. InstantiateIn only creates the box, sets its ID and hooks its DataBinding
 * event. The handler then applies the mode, length limit, read-only flag and text from this
 * instance's fields. Those fields are therefore read at bind time, so property changes made after
 * instantiation but before data binding still take effect.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
 
 
namespace Obrotro.ObtaNo.Web.UI.WebControls {
    public class CreateItemTemplateTextBox : ITemplate
    {
        private string strColumnText;
        /// <summary>
        /// Stays false unless the five-argument constructor sets it.
        /// </summary>
        private bool ReadOnly;

        public string ColumnText
        {
            get
            {
                return strColumnText;

            }
            set { strColumnText = value; }
        }
        /// <summary>
        /// Stays 0 with the default and three-argument constructors, and TextBox treats a MaxLength
        /// of 0 as no limit.
        /// </summary>
        private int MaxLength;




        /// <summary>
        /// False yields a single-line box, true a multi-line one.
        /// </summary>
        private bool TextMode;

        public bool Mode
        {
            get
            {
                return TextMode;

            }
            set { TextMode = value; }
        }
        private string strTextBoxName;

        public string Name
        {
            get
            {
                return strTextBoxName;

            }
            set { strTextBoxName = value; }
        }


        public CreateItemTemplateTextBox()
        {
            //constructor
        }

        public CreateItemTemplateTextBox(string ColText, string TextBoxName, bool TextArea)
        {
            strColumnText = ColText;
            strTextBoxName = TextBoxName;
            TextMode = TextArea;
            //constructor 1
        }

        public CreateItemTemplateTextBox(string ColText, string TextBoxName, bool TextArea, int MaxLength)
        {
            strColumnText = ColText;
            strTextBoxName = TextBoxName;
            TextMode = TextArea;
            this.MaxLength = MaxLength;

            //constructor 2
        }
        public CreateItemTemplateTextBox(string ColText, string TextBoxName, bool TextArea, int MaxLength, bool ReadOnlyProperty)
        {
            strColumnText = ColText;
            strTextBoxName = TextBoxName;
            TextMode = TextArea;
            this.MaxLength = MaxLength;
            ReadOnly = ReadOnlyProperty;
        }


        /// <summary>
        /// If the container is never data-bound, the box keeps its default single-line mode and
        /// gets no text.
        /// </summary>
        public void InstantiateIn(System.Web.UI.Control objContainer)
        {
            //Create a TextBox control.
            TextBox txt = new TextBox();

            txt.ID = strTextBoxName;

            txt.DataBinding += new EventHandler(txt_DataBinding);

            //Add the TextBox control to the control's collection. Before you can add the control to the control's 
            //collection you must create it as we do in this example.
            objContainer.Controls.Add(txt);
        }

        private void txt_DataBinding(Object sender, EventArgs e)
        {
         
            TextBox txt = (TextBox)sender;

            if (TextMode == false)
            {
                txt.TextMode = TextBoxMode.SingleLine;
            }
            else
            {
                txt.TextMode = TextBoxMode.MultiLine;
            }
            txt.ID = strTextBoxName;

            txt.MaxLength = MaxLength;
            txt.ReadOnly = ReadOnly;

            // The box gets the fixed ColumnText string, not a value from the bound data item, so
            // every row shows the same text.
            txt.Text = strColumnText;

        }
    

    }
}
