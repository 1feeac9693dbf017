using System.Windows.Forms;
using System.ComponentModel;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Services = Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.CommonUI.Controls
{
	/// <summary>
	/// A link label that shows HelpTopic when clicked or when F1 is pressed anywhere on its form.
	/// </summary>
	public class HelpLinkLabel : LinkLabel
    {
		/// <summary>
		/// Initializes a new instance of the HelpLinkLabel class. 
		/// </summary>
		///
		/// <remarks> 2/13/2007. </remarks>
		///
		/// <param name="container"> The container. </param>
		public HelpLinkLabel(IContainer container)
		{
			if (container == null) {
				throw new System.ArgumentNullException("container");
			}

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			// The F1 handler is created once and kept, so the same delegate can later be removed
			// from the form.
			InitializeComponent();

			// Initialize Code
			m_f1Handler = new KeyEventHandler(f1_KeyDown);
		}

		/// <summary> Gets or sets the help topic. </summary>
		///
		/// <value> The help topic. </value>
		[Category("Behavior"), Browsable(true), Localizable(true)]
		public string HelpTopic
		{
			get { return m_topic; }
			set { m_topic = value; }
		}

		/// <summary> Manually shows help for the user. </summary>
		///
		/// <remarks> 4/10/2007. </remarks>
		public void ShowHelp()
		{
			Services.Help.ShowHelp(this, this.HelpTopic); 
		}

		/// <summary> Executes the 'link clicked'. event. </summary>
		///
		/// <remarks> 2/13/2007. </remarks>
		///
		/// <param name="e"> Event information. </param>
		protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			ShowHelp();
		}

		/// <summary> Executes the 'visible changed'. event. </summary>
		///
		/// <remarks> 2/13/2007. </remarks>
		///
		/// <param name="e"> Event information. </param>
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			// Additional Code
			Form form = this.TopLevelControl as Form;
			// Only a change of top-level form moves the F1 hook; the same form keeps its existing
			// subscription.
			if (form == m_oldTopLevelControl)
				return;

			if (m_oldTopLevelControl != null)
			{
				// Unhooks from the previous form so that form no longer shows this label's help.
				m_oldTopLevelControl.KeyDown -= m_f1Handler;
			}

			if (form != null)
			{
				// KeyPreview lets the form see F1 before the focused child control does.
				form.KeyPreview = true;
				form.KeyDown += m_f1Handler;
			}

			m_oldTopLevelControl = form;

			base.OnVisibleChanged(e);
		}

		/// <summary> f 1 key down. </summary>
		///
		/// <remarks> 2/13/2007. </remarks>
		///
		/// <param name="sender"> Source of the event. </param>
		/// <param name="e">	  Event information. </param>
		private void f1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				ShowHelp();
				// Handled stops the form passing F1 on to further processing.
				e.Handled = true;
			}
		}

		/// <summary> Helps fix the HelpTopic. <para/>
		/// Prevents user from specification of errant Link Area. </summary>
		///
		/// <remarks> 2/15/2007. </remarks>
		///
		/// <param name="sender"> Source of the event. </param>
		/// <param name="e">	  Event information. </param>
		private void HelpLinkLabel_TextChanged(object sender, System.EventArgs e)
		{
			// A nonzero Length not greater than Start is widened to Start + Length, e.g. Start 5,
			// Length 3 becomes Start 5, Length 8.
			if (LinkArea.Length != 0 && LinkArea.Length <= LinkArea.Start)
				LinkArea = new LinkArea(LinkArea.Start, LinkArea.Start + LinkArea.Length);

			// With a single link, its Description follows the label text.
			if (this.Links.Count == 1)
			{
				Links[0].Description = this.Text;
			}
		}

		/// <summary> Releases unmanaged and - optionally - managed resources. </summary>
		///
		/// <remarks> 2/13/2007. </remarks>
		///
		/// <param name="disposing"> true to release both managed and unmanaged resources; false to release
		/// only unmanaged resources. </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> Required method for Designer support - do not modify the contents of this method with
		/// the code editor. </summary>
		///
		/// <remarks> 2/13/2007. </remarks>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// HelpLinkLabel
			// 
			this.TextChanged += new System.EventHandler(this.HelpLinkLabel_TextChanged);
			this.ResumeLayout(false);
		}

		/// <summary> The topic. </summary>
		private string m_topic;
		/// <summary> The old top level control. </summary>
		private Control m_oldTopLevelControl;
		/// <summary> The f1 handler. </summary>
		private KeyEventHandler m_f1Handler;

		/// <summary> The components. </summary>
		private IContainer components;
	}
}
