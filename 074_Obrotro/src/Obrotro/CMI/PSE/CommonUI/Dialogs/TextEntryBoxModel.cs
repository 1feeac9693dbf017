/*
 * Holds the settings of a text entry dialog: title, prompt, initial text, whether text is
 * required, trimming and a length limit. Each setter raises PropertyChanged with the property's
 * name, but only when the value actually changes.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs
{
    public class TextEntryBoxModel : INotifyPropertyChanged
    {
        #region Data Members
        private string title;
        private string prompt;
        /// <summary>
        /// Stays null unless the constructor supplies text. RequireText and Trim are only stored
        /// here, and the model itself never checks or trims Text.
        /// </summary>
        private string text = null;
        private bool requireText;
        private bool trim = true;
        private int maxLength = -1;
        #endregion

        #region Cons/Destructors
        /// <summary>
        /// The fields are assigned directly, so the initial values raise no PropertyChanged, and
        /// Trim and MaxLength keep their defaults of true and -1.
        /// </summary>
        public TextEntryBoxModel(string title, string prompt, string text, bool requireText)
        {
            this.title = title;
            this.prompt = prompt;
            this.text = text;
            this.requireText = requireText;
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;


        protected virtual void OnPropertyChanged(string changedProperty)
        {
            // With no subscribers nothing happens; otherwise the handlers run at once on the
            // caller's thread, before the setter returns.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(changedProperty));
            }
        }

        #region Properties
        public string Title
        {
            get 
            { 
                return title; 
            }
            set
            {
                if (title != value)
                {
                    title = value;
                    // Title and Prompt changes are reported under their own names.
                    OnPropertyChanged("Title");
                }
            }
        }
        public string Prompt
        {
            get 
            { 
                return prompt; 
            }
            set
            {
                if (prompt != value)
                {
                    prompt = value;
                    OnPropertyChanged("Prompt");
                }
            }
        }
        public string Text
        {
            get 
            { 
                return text; 
            }
            set
            {
                // Strings compare by value, so assigning the same text again raises nothing, while
                // going from null to an empty string still raises "Text".
                if (text != value)
                {
                    text = value;
                    OnPropertyChanged("Text");
                }
            }
        }
        public bool RequireText
        {
            get
            {
                return requireText;
            }
            set
            {
                // Setting the same flag again raises no event.
                if (requireText != value)
                {
                    requireText = value;
                    OnPropertyChanged("RequireText");
                }
            }
        }

        /// <summary>
        /// Trim whitespace off of the ends when OK is pressed
        /// </summary>
        public bool Trim
        {
            get
            {
                return trim;
            }
            set
            {
                if (trim != value)
                {
                    trim = value;
                    OnPropertyChanged("Trim");
                }
            }
        }

        /// <summary>
        /// Maximum number of characters to accept. Setting this to -1 disables the limit.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                if (maxLength != value)
                {
                    maxLength = value;
                    // Reported as "MaxLength", so listeners must match that name.
                    OnPropertyChanged("MaxLength");
                }
            }
        }
        #endregion
    }
}
