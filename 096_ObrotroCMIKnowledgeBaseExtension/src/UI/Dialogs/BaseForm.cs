namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	using System.Drawing;
	using System.Windows.Forms;

    /// <summary>
    /// Base form class for CMI extensions.<br/>
    /// Provides the base functionality for extension dialogs.<br/>
    /// Classes that derive should override the virtual function GetHelpTopic to provide their own help topic 
    /// (do not override OnHelpRequested).<br/>
    /// </summary>
    public class BaseForm : System.Windows.Forms.Form
    {
        private CMIExtension m_extension;

		/// <summary>
		/// Gets or sets the <see cref="CMIExtension">Extension</see>.
		/// </summary>
		public CMIExtension Extension
		{
			get
			{
				return m_extension;
			}
			set
			{
				m_extension = value;
			}
		}

        /// <summary>
        /// Default constructor, required for designer support.
        /// </summary>
        public BaseForm()
        {
        }

        /// <summary>
        /// This is the preferred constructor for forms deriving from this class.
        /// </summary>
        /// <param name="extension">Extension being launched.</param>
        public BaseForm( CMIExtension extension )
        {
            // set base member variables
            m_extension = extension;
        }

        /// <summary>
        /// The base class calls this method before calling ShowHelp.
        /// This method should never return null.
        /// If this method returns either null or empty string then the base class' version of ShowHelp will be called.
        /// This method can be overriden in child classes to provide custom help for dialogs.
        /// </summary>
        /// <returns>A custom help page.</returns>
        protected virtual string GetHelpTopic()
        {
            // An empty topic makes OnHelpRequested show the extension's general help.
            return "";
        }

        /// <summary>
		/// Raises the HelpRequested event.
		/// </summary>
		/// <param name="helpEvent">A <see cref="System.Windows.Forms.HelpEventArgs">HelpEventArgs</see> that contains the event data.</param>
		protected override void OnHelpRequested(HelpEventArgs helpEvent)
		{
			// With no extension set, this class shows no help and leaves the event unhandled.
			if (m_extension!=null)
			{
				string helpTopic=GetHelpTopic();
				// A null or empty topic falls back to the general help page.
				if (helpTopic!=null && helpTopic!="")
					m_extension.ShowHelp(helpTopic);
				else
					m_extension.ShowHelp();
				// Setting Handled before the base call keeps the request from passing on to a
				// parent control, while HelpRequested subscribers are still called.
				helpEvent.Handled = true;
			}
			base.OnHelpRequested (helpEvent);
		}

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size( 292, 266 );
            this.Name = "BaseForm";
            this.ShowIcon = false;
            this.ResumeLayout( false );
        }
    }
} 
