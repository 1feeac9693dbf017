/*
 * Renders a small markup string as a stack of top-docked labels inside one panel, and reports
 * help-link clicks to subscribers. Setting XmlText loads the string as XML, wrapping it in an
 * <xml> root if it does not load on its own, then rebuilds the child controls through Parse and
 * ParseNode. While the nodes are walked, text collects in a shared StringBuilder. That buffer is
 * flushed into a label whenever a heading, a help link or the end of the node list is reached.
 * With a screen reader active, text becomes plain labels and help links become separate link
 * labels; otherwise text and links stay as XML and go to one link label. After each layout the
 * control's height is set to that of its content.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Obrotro.WinFormsControls.Localisation;

namespace Obrotro.WinFormsControls.Forms
{
	public class AssistiveText : UserControl
	{
        private Container components = null;
        /// <summary>
        /// The document most recently loaded from XmlText; Parse reads it.
        /// </summary>
        private XmlDocument m_document = null;
        private Panel m_mainPanel = null;
        private Panel m_summaryPanel = null;
        private string m_xmlText = null;
        /// <summary>
        /// Text read since the last flush and not yet turned into a label. ParseNode replaces it at
        /// the start of each pass, and the Add methods replace it after flushing.
        /// </summary>
        private StringBuilder m_parsedText = null;
        /// <summary>
        /// Set by ParseNode when a HELPLINK element is found, and exposed through HelpLinkPresent.
        /// </summary>
        private bool m_helpLink = false;

        public AssistiveText()
        {
            InitializeComponent();
        }

        #region Implementation

        /// <summary>
        /// Fires when the user clicks the helpLink.
        /// </summary>
        public event AssistiveTextLinkClickedHandler HelpLinkClicked;
        protected virtual void OnHelpLinkClicked(AssistiveTextLinkClickedEventArgs args)
        {
            // Raises only when at least one handler is attached, since invoking a null delegate
            // would throw.
            if (HelpLinkClicked != null)
            {
                HelpLinkClicked(this, args);
            }
        }

        /// <summary>
        /// Gets whether the parsed text contained a help link.
        /// </summary>
        public bool HelpLinkPresent
        {
            get
            {
                return m_helpLink;
            }
        }

        /// <summary>
        /// Sets, or gets, the XmlText
        /// </summary>
        [
            Localizable(true),
            Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string XmlText
        {
            get
            {
                return m_xmlText;
            }
            set
            {
                // The raw string is stored even when null, but a null value leaves the loaded
                // document and the displayed controls as they were.
                m_xmlText = value;

                if (value != null)
                {
                    try
                    {
                        // Just try to set the Document with the text.
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, loading does not fetch external DTDs or entities.
                        doc.XmlResolver = null;
                        // Text with no single root element, e.g. "Intro<H1>Title</H1>" with text
                        // outside any element, fails to load here and falls through to the catch
                        // below.
                        doc.LoadXml(value);
                        m_document = doc;

                        // Parse it.
                        Parse(m_document);
                    }
                    catch (XmlException)
                    {
                        // Add a root node, so it's now a valid xml document.
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        // The example becomes "<xml>Intro<H1>Title</H1></xml>", whose first child
                        // is the <xml> element that ParseNode walks. If the wrapped text is still
                        // not well-formed, this LoadXml throws out of the setter.
                        string xml = string.Format("<xml>{0}</xml>", value);
                        doc.LoadXml(xml);
                        m_document = doc;

                        // Parse it.
                        Parse(m_document);
                    }
                }
            }
        }

        /// <summary>
        /// Flushes the pending text into the given container. With a screen reader it becomes a
        /// plain label. Otherwise the pending string is markup (escaped text plus HELPLINK
        /// elements) and is reparsed under an &lt;xml&gt; root, so a TxLinkLabel can render it and
        /// raise HelpLink. Nothing is added while no text is pending.
        /// </summary>
        private void AddLinkLabel(Control control)
        {
            if (ScreenReaderActive)
            {
                AddTLabel(control);
            }
            else
            {
                // Test if we actually need to add a TLinkLabel.
                if (m_parsedText.Length > 0)
                {
                    TxLinkLabel label = new TxLinkLabel();
                    label.Dock = DockStyle.Top;
                    // We handle the focus drawing ourselves.
                    label.CustomDrawFocus = false;

                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml("<xml>" + m_parsedText.ToString() + "</xml>");
                    label.Document = doc;

                    control.Controls.Add(label);
                    // Top-docked controls are docked in reverse z-order, so bringing each new
                    // control to the front places it below those added earlier. RecalculateHeight
                    // relies on index 0 being the lowest control.
                    label.BringToFront();

                    // Link clicks inside this label reach subscribers as HelpLinkClicked through
                    // linkLabel_HelpLink.
                    label.HelpLink += new TxLinkLabel.TxLinkClickedEventHandler(linkLabel_HelpLink);

                    // Clear the m_parsedText for comming stuff.
                    m_parsedText = new StringBuilder();
                }
            }
        }

        /// <summary> 
        /// This adds a label to the assistive text panel. This label will have automatic resizing height. 
        /// This is to take in account that a label's text can go over multiple lines due to the word wrapping property. 
        /// </summary> 
        ///<param name="control">The control to add it to, can be a panel or a collapsible panel.</param>
        private void AddTLabel(Control control)
        {
            // Flushes pending text as plain text. An empty buffer adds nothing and leaves the
            // buffer as it is.
            if (m_parsedText.Length > 0)
            {
                HeightAdjustingLabel label = new HeightAdjustingLabel();
                label.Dock = DockStyle.Top;
                label.DisplayText = m_parsedText.ToString();

                label.BackColor = this.BackColor;
                control.Controls.Add(label);
                label.BringToFront();

                // Clear the m_parsedText for comming stuff.
                m_parsedText = new StringBuilder();
            }
        }

        /// <summary>
        /// Adds a standalone link label, used on the screen-reader path. The help file and link are
        /// stored in the label's Tag as ready-made event arguments, which label_LinkClicked casts
        /// back and raises.
        /// </summary>
        private void AddLink(Control control, string linkText, string helpFile, string helpLink)
        {
            AssistiveTextLinkClickedEventArgs args = new AssistiveTextLinkClickedEventArgs(helpFile, helpLink);

            LinkLabel label = new TLinkLabel();
            label.Text = linkText;
            label.Dock = DockStyle.Top;
            label.AutoSize = true;
            control.Controls.Add(label);
            label.BringToFront();

            label.Tag = args;

            label.LinkClicked += new LinkLabelLinkClickedEventHandler(label_LinkClicked);
        }

        /// <summary>
        /// Adds the heading label, then an 8-pixel spacer panel. Each is brought to the front in
        /// turn, so the spacer sits directly beneath the heading.
        /// </summary>
        private void AddHeading1(Control control, string text)
        {
            // This is a Heading1, displayed in bold.

            HeightAdjustingLabel label = new HeightAdjustingLabel();
            label.Dock = DockStyle.Top;
            label.DisplayText = text;
            label.Font = new System.Drawing.Font(Obrotro.WinFormsControls.SystemFonts.IconFont, System.Drawing.FontStyle.Bold);

            label.BackColor = this.BackColor;
            control.Controls.Add(label);
            label.BringToFront();

            Panel headingSep = new Panel();
            headingSep.Dock = DockStyle.Top;
            headingSep.Height = 8;
            control.Controls.Add(headingSep);
            headingSep.BringToFront();
        }

        /// <summary>
        /// Works like AddHeading1 but underlines the text: a heading label followed by an 8-pixel
        /// spacer below it.
        /// </summary>
        private void AddHeading2(Control control, string text)
        {
            // This is a Heading2, displayed underlined.

            HeightAdjustingLabel label = new HeightAdjustingLabel();
            label.Dock = DockStyle.Top;
            label.DisplayText = text;
            label.Font = new System.Drawing.Font(Obrotro.WinFormsControls.SystemFonts.IconFont, System.Drawing.FontStyle.Underline);

            label.BackColor = this.BackColor;            
            control.Controls.Add(label);
            label.BringToFront();

            Panel headingSep = new Panel();
            headingSep.Dock = DockStyle.Top;
            headingSep.Height = 8;
            control.Controls.Add(headingSep);
            headingSep.BringToFront();
        }

        private static bool ScreenReaderActive
        {
            get
            {
                return Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn;
            }
        }

        /// <summary>
        /// Rebuilds the content from scratch. The old children are removed, a new panel is built
        /// from the document's first child, and ResumeLayout(true) runs a layout pass, which sizes
        /// this control to the new content through OnLayout.
        /// </summary>
        private void Parse(XmlDocument doc)
        {
            SuspendLayout();
            Controls.Clear();
            m_mainPanel = ParseNode(doc.FirstChild);
            Controls.Add(m_mainPanel);
            ResumeLayout(true);
        }

        /// <summary>
        /// Walks only the direct children of rootNode. Elements other than H1, H2 and HELPLINK, and
        /// nodes such as comments, are skipped, so their text is not shown. Pending text is flushed
        /// before each heading so it appears above it, and once more after the loop so trailing
        /// text is kept.
        /// </summary>
        private Panel ParseNode(XmlNode rootNode)
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Top;

            m_parsedText = new StringBuilder();

            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Text)
                {
                    // Without a screen reader the pending text is reparsed as XML, so it stays escaped.
                    m_parsedText.Append(ScreenReaderActive ? node.InnerText : node.OuterXml);
                }
                else if (node.NodeType == XmlNodeType.Element)
                {
                    // Names are upper-cased before comparison, so <h1> and <H1> both match.
                    string nodeName = node.Name.ToUpper();
                    if (nodeName == "H1")
                    {
                        AddLinkLabel(panel);
                        // Only the first child's text becomes the heading, so the element must
                        // have content; any further children are ignored.
                        AddHeading1(panel, node.ChildNodes[0].InnerText);
                    }
                    else if (nodeName == "H2")
                    {
                        AddLinkLabel(panel);
                        AddHeading2(panel, node.ChildNodes[0].InnerText);
                    }
                    else if (nodeName == "HELPLINK")
                    {
                        m_helpLink = true;

                        // Screen-reader path: flush the pending text as its own label, then add a
                        // separate link label from the element's text and its helpFile and link
                        // attributes, which must both be present.
                        if (ScreenReaderActive)
                        {
                            AddTLabel(panel);
                            AddLink(panel, node.ChildNodes[0].InnerText, node.Attributes["helpFile"].Value, node.Attributes["link"].Value);
                        }
                        else
                        {
                            // Otherwise the whole HELPLINK element is kept as markup after the
                            // preceding text and flushed with it, so the text and the link share
                            // one TxLinkLabel.
                            m_parsedText.Append(node.OuterXml);
                            AddLinkLabel(panel);
                        }
                    }
                }
            }
            AddLinkLabel(panel);

            return panel;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Runs after the base layout, so docked children already have their final positions
            // when heights are measured.
            RecalculateHeight();
        }

        /// <summary>
        /// Fits each panel to its content, then sizes this control to a visible panel. If both are
        /// visible, the main panel is checked last and wins.
        /// </summary>
        private void RecalculateHeight()
        {
            if (m_summaryPanel != null)
            {
                RecalculateHeight(m_summaryPanel);
            }
            if (m_mainPanel != null)
            {
                RecalculateHeight(m_mainPanel);
            }

            if ((m_summaryPanel != null) && (m_summaryPanel.Visible))
            {
                Height = m_summaryPanel.Height;
            }
            if ((m_mainPanel != null) && (m_mainPanel.Visible))
            {
                Height = m_mainPanel.Height;
            }
        }

        private void RecalculateHeight(Control panel)
        {
            if (panel.Controls.Count > 0)
            {
                // Index 0 is the frontmost child and, with top docking, the lowest one, so its
                // bottom edge is the content height. For example, a child at Y 40 with height 18
                // gives 58. An empty panel collapses to 0.
                panel.Height = panel.Controls[0].Location.Y + panel.Controls[0].Height;
            }
            else
            {
                panel.Height = 0;
            }
        }

        #endregion

        #region Boilerplate code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "AssistiveText";
            this.Size = new System.Drawing.Size(424, 376);

        }
        #endregion

        #endregion

        /// <summary>
        /// Converts the inner label's click data into this control's event arguments.
        /// </summary>
        private void linkLabel_HelpLink(object sender, TxLinkClickedEventArgs e)
        {
            OnHelpLinkClicked(new AssistiveTextLinkClickedEventArgs(e.HelpFile, e.Link));
        }

        private void label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The Tag was set in AddLink, and only labels created there are wired to this handler.
            OnHelpLinkClicked((AssistiveTextLinkClickedEventArgs)((LinkLabel)sender).Tag);
        }
    }

    #region AssistiveText EventHandler

    public delegate void AssistiveTextLinkClickedHandler(object sender, AssistiveTextLinkClickedEventArgs e);

    #endregion

    #region AssistiveText EventArgs

    /// <summary>
    /// Carries the help file and link of a clicked help link. The constructor takes the file first
    /// and the link second.
    /// </summary>
    public class AssistiveTextLinkClickedEventArgs : EventArgs
    {
        private string m_helpLink;
        private string m_helpFile;

        public AssistiveTextLinkClickedEventArgs(string helpFile, string helpLink)
        {
            m_helpLink = helpLink;
            m_helpFile = helpFile;
        }

        public string HelpFile
        {
            get
            {
                return m_helpFile;
            }
        }

        public string HelpLink
        {
            get
            {
                return m_helpLink;
            }
        }
    }

    #endregion
}
