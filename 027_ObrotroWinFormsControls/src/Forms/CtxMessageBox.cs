/*
 * Shows a modal message dialog with a caption, message text, an optional icon, a set of buttons,
 * an optional expandable details pane and an optional check box, and returns the button pressed.
 * Each static Show overload packs its arguments into a CtxMessageBoxOptions and forwards to
 * Show(options), which builds the form, wires any link handler, runs ShowDialog and reads back the
 * clicked button and check box state. The constructor sets message and details text before
 * ManualInit, because LayoutForm measures that text to size the form and place buttons. ResizeForm
 * then stacks the controls vertically.
 */
#region using statements

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Localisation;

#endregion

namespace Obrotro.WinFormsControls.Forms {
    /// <summary>
    /// This class implements a basic form with caption, text, colored buttons and details.
    /// </summary>
    public class CtxMessageBox : Form {
        /// <summary>
        /// Layout sizes in pixels; ScaleCore multiplies the margin, the dialog width limits and the
        /// check box width by the horizontal scale factor, but not m_titleBarButtonsWidth.
        /// </summary>
        private int m_margin = 8;
        private int m_minDialogWidth = 406;
        private int m_maxDialogWidth = 700;
        private int m_checkBoxWidth = 20;
        /// <summary>
        /// Width added to the measured caption in LayoutForm to leave room for the title bar's icon
        /// and buttons.
        /// </summary>
        private int m_titleBarButtonsWidth = 120;
        /// <summary>
        /// Toggled by the details button; ResizeForm reads it to decide whether the details box is
        /// shown and counted in the form height.
        /// </summary>
        private bool m_showDetails;
        /// <summary>
        /// Bit flags of the buttons to show, tested with &amp; in AddButton and ManualInit.
        /// </summary>
        private CtxButton m_buttons;
        private bool m_checkBoxSettings;
        /// <summary>
        /// Set by each button's Click handler just before Close and returned by Show(options); if
        /// the form closes without one of those handlers running it keeps its default value.
        /// </summary>
        private CtxButton m_clickedButton;
        /// <summary>
        /// Icon drawn by u_IconPanel_Paint, normalised in ManualInit to one of four values or None.
        /// </summary>
        private MessageBoxIcon m_Icon;
        private Button detailsButton;
        private Button continueButton;
        private PictureBox collapsePictureBox;
        private PictureBox expandPictureBox;
        private TxRichTextBox detailsTxRichTextBox;
        private TxLinkLabel messageTxLinkLabel;
        private TLabel messageTLabel;
        private Button cancelButton;
        private Button retryButton;
        private Button noButton;
        private Button yesButton;
        private Button abortButton;
        private Button quitButton;
        private Button ignoreButton;
        private Button okButton;
        private CheckBox u_configurationCheckBox;
        private Panel u_IconPanel;
        private Container components;
        /// <summary>
        /// Check box state read by Show(options) after the dialog closes; if no check box label was
        /// given it is simply the value passed in.
        /// </summary>
        private bool ConfigCheck {
            get {
                return m_checkBoxSettings;
            }
        }
        /// <summary>
        /// Builds options from the arguments, leaving Details empty so no details button appears,
        /// and defers everything else to Show(options).
        /// </summary>
        public static CtxButton Show(
            string text,
            string caption,
            CtxButton buttons,
            MessageBoxIcon icon) {

            // Calls the lowest call that the base ctx message box would implement if it was 
            // the same as this one. Effectively allows optional parameters to be passed.
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(text, caption);
            options.Buttons = buttons;
            options.Icon = icon;

            return Show(options);
        }

        /// <summary>
        /// Same as the four-argument overload but also shows a check box; its final state is
        /// written back through checkBoxSetting.
        /// </summary>
        public static CtxButton Show(
            string text,
            string caption,
            CtxButton buttons,
            MessageBoxIcon icon,
            string checkBoxLabel,
            ref bool checkBoxSetting) {
            // Calls the lowest call that the base ctx message box would implement if it was 
            // the same as this one. Effectively allows optional parameters to be passed.
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(text, caption);
            options.Buttons = buttons;
            options.Icon = icon;
            options.CheckBoxLabel = checkBoxLabel;
            options.CheckBoxSetting = checkBoxSetting;

            // Show(options) copies the dialog's check box state into options.CheckBoxSetting, so
            // it has to be read back from there afterwards.
            CtxButton result = Show(options);

            // The return does not contain all the return information. Just an overview of results. The checkbox Setting will have been updated and needs to be retrirevd
            checkBoxSetting = options.CheckBoxSetting;
            return result;
        }

        /// <summary>
        /// Adds a default button, which ManualInit makes the form's AcceptButton so Enter presses
        /// it.
        /// </summary>
        public static CtxButton Show(
            string text,
            string caption,
            CtxButton buttons,
            CtxButton defaultButton,
            MessageBoxIcon icon) {
            // Calls the lowest call that the base ctx message box would implement if it was 
            // the same as this one. Effectively allows optional parameters to be passed.
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(text, caption);
            options.Buttons = buttons;
            options.DefaultButton = defaultButton;
            options.Icon = icon;

            return Show(options);
        }

        public static CtxButton Show(
            string text,
            string caption,
            CtxButton buttons,
            CtxButton defaultButton,
            MessageBoxIcon icon,
            string details) {
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(text, caption);
            options.Buttons = buttons;
            options.DefaultButton = defaultButton;
            options.Icon = icon;
            options.Details = details;

            return Show(options);
        }

        /// <summary>
        /// Icon comes before the button arguments in this overload, unlike the others; the link
        /// handler is attached to both the message label and the details box.
        /// </summary>
        public static CtxButton Show(
            string text,
            string caption,
            MessageBoxIcon icon,
            CtxButton buttons,
            CtxButton defaultButton,
            LinkLabelLinkClickedEventHandler LinkClicked) {
            // Calls the lowest call that the base ctx message box would implement if it was 
            // the same as this one. Effectively allows optional parameters to be passed.
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(text, caption);

            options.Icon = icon;
            options.Buttons = buttons;
            options.DefaultButton = defaultButton;
            options.LinkClicked = LinkClicked;

            return Show(options);
        }

        /// <summary>
        /// Passing wordWrapDetails false keeps long detail lines unwrapped in the details box.
        /// </summary>
        public static CtxButton Show(
            string text,
            string caption,
            CtxButton buttons,
            CtxButton defaultButton,
            MessageBoxIcon icon,
            string details,
            bool wordWrapDetails,
            LinkLabelLinkClickedEventHandler LinkClicked) {
            // Calls the lowest call that the base ctx message box would implement if it was 
            // the same as this one. Effectively allows optional parameters to be passed.
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(text, caption);
            options.Buttons = buttons;
            options.DefaultButton = defaultButton;
            options.Icon = icon;
            options.Details = details;
            options.WordWrapDetails = wordWrapDetails;
            options.LinkClicked = LinkClicked;

            return Show(options);
        }

        public static CtxButton Show(
            string text,
            string caption,
            CtxButton buttons,
            CtxButton defaultButton,
            MessageBoxIcon icon,
            string details,
            bool wordWrapDetails,
            LinkLabelLinkClickedEventHandler LinkClicked,
            string checkBoxLabel,
            ref bool checkBoxSetting) {
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(text, caption);

            options.Buttons = buttons;
            options.DefaultButton = defaultButton;
            options.Icon = icon;
            options.Details = details;
            options.WordWrapDetails = wordWrapDetails;
            options.LinkClicked = LinkClicked;
            options.CheckBoxLabel = checkBoxLabel;
            options.CheckBoxSetting = checkBoxSetting;

            CtxButton result = Show(options);
            // Copies the final check box state back to the caller's variable, as in the
            // six-argument overload.
            checkBoxSetting = options.CheckBoxSetting;
            return result;
        }

        /// <summary>
        /// Every overload ends here. Options not set by the caller keep CtxMessageBoxOptions'
        /// defaults: OK button, Error icon, empty details, no check box, CenterScreen.
        /// </summary>
        public static CtxButton Show(CtxMessageBoxOptions options) {

            string title = options.Caption;
            // With a screen reader on, a localised word for the icon is put in front of the
            // caption so it is read aloud. Error, Warning and Information share values with
            // Hand/Stop, Exclamation and Asterisk, so those icons also get a prefix; None adds
            // nothing.
            if (Accessibility.IsScreenReaderOn) {

                switch (options.Icon) {

                    case MessageBoxIcon.Error: {
                        // MessageBoxIcon.Stop: synonym for this constant
                        // MessageBoxIcon.Hand: synonym for this constant
                        title = LocalisedString.Load("CtxWinForms_", "$MessageBox_Error") + title;
                        break;
                    }

                    // MessageBoxIcon.Warning: synonym for this constant
                    // MessageBoxIcon.Exclamation: synonym for this constant
                    case MessageBoxIcon.Warning: {
                        title = LocalisedString.Load("CtxWinForms_", "$MessageBox_Warning") + title;
                        break;
                    }

                    // MessageBoxIcon.Information: synonym for this constant
                    // MessageBoxIcon.Asterisk: synonym for this constant
                    case MessageBoxIcon.Information: {
                        title = LocalisedString.Load("CtxWinForms_", "$MessageBox_Information") + title;
                        break;
                    }

                    case MessageBoxIcon.Question: {
                        title = LocalisedString.Load("CtxWinForms_", "$MessageBox_Question") + title;
                        break;
                    }
                }
                }

            // The link handler argument of the constructor is unused, so null is passed here and
            // the handler is attached below instead.
            CtxMessageBox ctxMessageBox = new CtxMessageBox(options.Text,
                                                            title,
                                                            options.Buttons,
                                                            options.DefaultButton,
                                                            options.Icon,
                                                            options.Details,
                                                            options.WordWrapDetails,
                                                            null,
                                                            options.CheckBoxLabel,
                                                            options.CheckBoxSetting);

            // Overrides the CenterParent position set inside ManualInit, so the options value,
            // CenterScreen by default, is the one used.
            ctxMessageBox.StartPosition = options.StartPosition;

            if (options.LinkClicked != null) {
                // The message label and the details box both get the handler, so links in either
                // reach the caller.
                ctxMessageBox.messageTxLinkLabel.LinkClicked += options.LinkClicked;
                ctxMessageBox.detailsTxRichTextBox.TxLinkClicked += options.LinkClicked;
            }

            // Blocks until the dialog closes; Parent may be null, leaving the owner choice to
            // ShowDialog.
            ctxMessageBox.ShowDialog(options.Parent);

            // Read after the dialog has closed, from the field kept in step by
            // configCheck_Changed.
            options.CheckBoxSetting = ctxMessageBox.ConfigCheck;
            return ctxMessageBox.m_clickedButton;
        }
        /// <summary>
        /// Used by the designer and as the first step of the full constructor.
        /// </summary>
        public CtxMessageBox() {
            InitializeComponent();

            // Remove Links on construction to prevent unwanted events being fired
            messageTxLinkLabel.Links.Clear();
        }

        /// <summary>
        /// Order matters: SetMessage and SetDetails must run first, since ManualInit's LayoutForm
        /// measures the message and checks the details text length to choose between centred and
        /// right-aligned buttons.
        /// </summary>
        public CtxMessageBox(string _message,
                             string _caption,
                             CtxButton _buttons,
                             CtxButton _defaultButton,
                             MessageBoxIcon _icon,
                             string _details,
                             bool wordWrapDetails,
                             LinkLabelLinkClickedEventHandler ignored,
                             string _checkBoxLabel,
                             bool _checkBoxSetting) :

            this()
            {
                this.SetMessage(_message);
                this.SetDetails(_details);
                this.ManualInit(_caption,
                                _buttons,
                                _defaultButton,
                                _icon,
                                wordWrapDetails,
                                _checkBoxLabel,
                                _checkBoxSetting);
            }
        /// <summary>
        /// With a screen reader on, the text goes to the TLabel and that label's height is grown to
        /// fit; otherwise it goes to the link label, whose size LayoutForm and ResizeForm handle.
        /// </summary>
        private void SetMessage(string msg) {
            if (Accessibility.IsScreenReaderOn) {
                messageTLabel.UText = msg;
                MessageTLabelResize();
            }
            else {
                messageTxLinkLabel.Text = msg;
            }
        }

        /// <summary>
        /// Measures the text wrapped to the label's client width, then adds the border (outer
        /// height minus client height). Example: measured height 45.2 with a 4 pixel border gives
        /// Math.Ceiling(45.2) + 4 = 50.
        /// </summary>
        private void MessageTLabelResize() {
            // Must resize
            SizeF maxSize = new SizeF(messageTLabel.ClientSize.Width, 10000F);
            Graphics gfx = CreateGraphics();
            SizeF newSize = gfx.MeasureString(messageTLabel.UText, messageTLabel.Font, maxSize);
            gfx.Dispose();

            int extraHeight = messageTLabel.Size.Height - messageTLabel.ClientSize.Height;
            messageTLabel.Size = new Size(messageTLabel.Size.Width, (int)Math.Ceiling(newSize.Height) + extraHeight);
        }

        private void SetDetails(string msg) {
            detailsTxRichTextBox.Text = msg;
            // The details button is shown only when there is detail text; LayoutForm and
            // AddAllButtons test the same length.
            detailsButton.Visible = detailsTxRichTextBox.Text.Length != 0;
        }

        /// <summary>
        /// Sets caption, icon, check box, default button and tab order, then lays out the form and
        /// decides whether the title bar close box is shown.
        /// </summary>
        private void ManualInit(string _caption,
                                CtxButton _buttons,
                                CtxButton _defaultButton,
                                MessageBoxIcon _icon,
                                bool wordWrapDetails,
                                string _checkBoxLabel,
                                bool _checkBoxSetting) {
            this.Text = _caption;

            m_buttons = _buttons;

            detailsTxRichTextBox.WordWrap = wordWrapDetails;


            int count;
            // Because Information, Error and Warning share values with Asterisk, Hand and
            // Exclamation, all the common icons match one of these cases; only None and values
            // outside the enum fall to the default.
            switch (_icon) {
                case MessageBoxIcon.Asterisk:
                    m_Icon = MessageBoxIcon.Asterisk;
                    break;
                case MessageBoxIcon.Hand:
                    m_Icon = MessageBoxIcon.Hand;
                    break;
                case MessageBoxIcon.Exclamation:
                    m_Icon = MessageBoxIcon.Exclamation;
                    break;
                case MessageBoxIcon.Question:
                    m_Icon = MessageBoxIcon.Question;
                    break;
                default:
                    m_Icon = MessageBoxIcon.None;
                    break;
            }
            // With no icon the panel is hidden and the message starts at the left margin instead
            // of beside the icon.
            if (m_Icon == MessageBoxIcon.None) {
                u_IconPanel.Visible = false;
                messageTxLinkLabel.Left = m_margin;
                if (Accessibility.IsScreenReaderOn) {
                    messageTLabel.Left = m_margin;
                    
                }
            }
            // Stored before Checked is set, so ConfigCheck returns the caller's value even if no
            // check box is shown.
            m_checkBoxSettings = _checkBoxSetting;
            if (_checkBoxLabel != null && _checkBoxLabel.Length != 0) {
                u_configurationCheckBox.Text = _checkBoxLabel;
                u_configurationCheckBox.Visible = true;
                u_configurationCheckBox.Checked = _checkBoxSetting;
                u_configurationCheckBox.Left = messageTxLinkLabel.Left;
                if (Accessibility.IsScreenReaderOn) {
                    u_configurationCheckBox.Left = messageTLabel.Left;
                }
            } else {
                // An empty label is the signal LayoutForm and ResizeForm use to leave out the
                // check box's width and height.
                u_configurationCheckBox.Text = "";
            }

            // GetButton maps unlisted values to abortButton, so AcceptButton is always some
            // button.
            this.AcceptButton = GetButton(_defaultButton);
            // Swaps tab indexes so the default button takes the slot the designer gave
            // continueButton, and continueButton takes the default's old slot.
            int temp = continueButton.TabIndex;

            continueButton.TabIndex = GetButton(_defaultButton).TabIndex;
            GetButton(_defaultButton).TabIndex = temp;

            this.Icon = null;

            // Show(options) replaces this position after construction.
            this.StartPosition = FormStartPosition.CenterParent;

            count = this.LayoutForm();

            // The close box is shown only when Cancel is among the buttons or exactly one button
            // is shown, count being the number of buttons LayoutForm placed.
            this.ControlBox = (((this.m_buttons & CtxButton.Cancel) != 0) || (count == 1));
        }
        /// <summary>
        /// Sets the form width, places the buttons horizontally, widens the message label and check
        /// box to fill the form and sizes the check box height, then calls ResizeForm for the
        /// vertical layout; returns the number of buttons shown.
        /// </summary>
        private int LayoutForm() {
            bool isDetailsVisible = (detailsTxRichTextBox.Text.Length != 0);

            ArrayList buttons = AddAllButtons();

            Graphics gfx = CreateGraphics();
            // Assumes all buttons share the first button's width: each takes its width plus a
            // margin, plus one margin at the end. Example: three 75 pixel buttons with margin 8
            // give 3 * 83 + 8 = 257.
            int buttonsWidth = (buttons.Count * (((Button)buttons[0]).Width + m_margin)) + m_margin;

            SizeF textSize = gfx.MeasureString(messageTxLinkLabel.Text, messageTxLinkLabel.Font);
            if (Accessibility.IsScreenReaderOn) {
                textSize = gfx.MeasureString(messageTLabel.UText, messageTLabel.Font);
            }

            // The message is measured unwrapped on one line, so a long message asks for a wide
            // dialog, limited below to m_maxDialogWidth when there are no details.
            int dialogWidth = (int)Math.Ceiling(textSize.Width) + m_margin * 2;

            if (u_configurationCheckBox.Text.Length != 0) {
                SizeF checkBoxSize = gfx.MeasureString(u_configurationCheckBox.Text, u_configurationCheckBox.Font);
                // The check box needs its text width plus the box glyph width plus both margins.
                dialogWidth = Math.Max(dialogWidth, (int)Math.Ceiling(checkBoxSize.Width + m_margin * 2 + m_checkBoxWidth));
            }

            if (m_Icon != MessageBoxIcon.None) {
                // An icon shifts the text right by the panel's left offset plus its width.
                dialogWidth += u_IconPanel.Location.X + u_IconPanel.Width;
            }
            // The title bar holds the caption beside the window's icon and close box: a box narrower
            // than that has its caption cut by the window manager (e.g. "M..." over a short message).
            int captionWidth = (int)Math.Ceiling(gfx.MeasureString(Text, System.Drawing.SystemFonts.CaptionFont).Width) + m_titleBarButtonsWidth;
            // Width is the largest of the message, check box and caption needs.
            dialogWidth = Math.Max(dialogWidth, captionWidth);
            int realDialogWidth = dialogWidth;

            // Without details the box sizes to its message and centres the buttons; with details
            // it uses a fixed minimum width and right-aligns the buttons next to the details
            // button.
            if (!isDetailsVisible) {
                if (dialogWidth > m_maxDialogWidth)
                    realDialogWidth = m_maxDialogWidth;
                // The border width (outer minus client width) is added because the layout numbers
                // are client-area widths.
                Width = Math.Max(realDialogWidth, buttonsWidth) + (this.Size.Width - ClientSize.Width);

                // buttonsWidth minus two margins is the span from the first button's left edge to
                // the last one's right edge. Example: client width 400 and span 241 put the first
                // button at floor(159 / 2) = 79.
                int x = (int)Math.Floor((ClientSize.Width - (float)(buttonsWidth - (m_margin * 2))) / 2);
                foreach (Button b in buttons) {
                    b.Left = x;
                    x += (b.Width + m_margin);
                }
            } else {
                // The message width is not used here; the form is at least m_minDialogWidth and
                // wide enough for the buttons and caption.
                Width = Math.Max(m_minDialogWidth,
                                 Math.Max(buttonsWidth, captionWidth) + (this.Size.Width - ClientSize.Width));
                // Reversing puts Cancel first, so with i = 1 it is placed rightmost and the rest
                // follow leftwards, keeping the same left-to-right order as the centred layout.
                buttons.Reverse();
                int i = 0;
                foreach (Button b in buttons) {
                    ++i;
                    b.Left = ClientSize.Width - i * (m_margin + b.Width);
                }
            }
            if (Accessibility.IsScreenReaderOn) {
                // Only the label in use is widened; the check box matches its width so both wrap
                // at the same edge.
                messageTLabel.Width = ClientSize.Width - messageTLabel.Left - (m_margin);
                u_configurationCheckBox.Width = messageTLabel.Width;
            } else {
                messageTxLinkLabel.Width = ClientSize.Width - messageTxLinkLabel.Left - (m_margin);
                u_configurationCheckBox.Width = messageTxLinkLabel.Width;
            }
            // Measures the check box text wrapped to its width minus the glyph, to get the height
            // of a multi-line label.
            SizeF checkBoxNewSize = gfx.MeasureString(u_configurationCheckBox.Text, u_configurationCheckBox.Font,
                                                      u_configurationCheckBox.Width - m_checkBoxWidth);
            gfx.Dispose();
            FontFamily family = u_configurationCheckBox.Font.FontFamily;
            // Despite the name, this is the font family's cell descent in design units.
            int lineSpacing = family.GetCellDescent(u_configurationCheckBox.Font.Style);
            // Converts the descent from design units to the font's size by scaling it by size over
            // em height.
            float lineSpacingInPixels = (u_configurationCheckBox.Font.Size * lineSpacing) /
                                        family.GetEmHeight(u_configurationCheckBox.Font.Style);

            // The added descent and 4 pixels leave room below the last line so its lower letters
            // are not clipped.
            u_configurationCheckBox.Height = (int)Math.Ceiling(checkBoxNewSize.Height + lineSpacingInPixels + 4);

            detailsTxRichTextBox.Width = ClientSize.Width - 2 * m_margin;


            ResizeForm();
            return buttons.Count;
        }
        /// <summary>
        /// Maps one button flag to its control; anything that is not a single known flag returns
        /// abortButton.
        /// </summary>
        private Button GetButton(CtxButton b) {
            switch (b) {
                case CtxButton.Abort:
                    return abortButton;
                case CtxButton.Cancel:
                    return cancelButton;
                case CtxButton.Continue:
                    return continueButton;
                case CtxButton.Ignore:
                    return ignoreButton;
                case CtxButton.No:
                    return noButton;
                case CtxButton.OK:
                    return okButton;
                case CtxButton.Quit:
                    return quitButton;
                case CtxButton.Retry:
                    return retryButton;
                case CtxButton.Yes:
                    return yesButton;
                default:
                    return abortButton;
            }
        }
        /// <summary>
        /// Collects the visible buttons by testing each flag in a fixed order, then reverses the
        /// list so it runs Continue, Abort, Retry, OK, Yes, No, Ignore, Quit, Cancel, which is the
        /// left-to-right order LayoutForm places them in.
        /// </summary>
        private ArrayList AddAllButtons() {
            int count = 0;
            ArrayList list = new ArrayList();
            Button b;

            if ((b = AddButton(CtxButton.Cancel, ref count)) != null) {
                list.Add(b);
            }
            if ((b = AddButton(CtxButton.Quit, ref count)) != null)
                list.Add(b);

            if ((b = AddButton(CtxButton.Ignore, ref count)) != null)
                list.Add(b);

            if ((b = AddButton(CtxButton.No, ref count)) != null)
                list.Add(b);

            if ((b = AddButton(CtxButton.Yes, ref count)) != null)
                list.Add(b);

            if ((b = AddButton(CtxButton.OK, ref count)) != null) {
                list.Add(b);
            }
            if ((b = AddButton(CtxButton.Retry, ref count)) != null)
                list.Add(b);

            if ((b = AddButton(CtxButton.Abort, ref count)) != null)
                list.Add(b);

            if ((b = AddButton(CtxButton.Continue, ref count)) != null)
                list.Add(b);

            // The details increment only affects the local count; the list, without the details
            // button, is what is returned.
            if (detailsTxRichTextBox.Text.Length != 0)
                count++;
            list.Reverse();
            return list;
        }
        /// <summary>
        /// Returns the button for flag b and makes it visible when m_buttons contains it, otherwise
        /// null; count is incremented for every button returned.
        /// </summary>
        private Button AddButton(CtxButton b, ref int count) {
            if ((b & m_buttons) != 0) {
                ++count;
                Button rvToReturn = GetButton(b);
                rvToReturn.Visible = true;
                return rvToReturn;
            }
            return null;
        }
        /// <summary>
        /// Stacks the controls from top to bottom: message, optional check box, the button row,
        /// then the details box, and sets the form height to end one margin below the last visible
        /// part.
        /// </summary>
        private void ResizeForm() {
            Size size;
            int messageHeight = messageTxLinkLabel.Height;
            if (Accessibility.IsScreenReaderOn) {
                messageHeight = messageTLabel.Height;
                
            }
            // The check box height and its two margins count as part of the message block, so the
            // buttons sit below it.
            if (u_configurationCheckBox.Text.Length != 0) {
                messageHeight += u_configurationCheckBox.Height + (2 * m_margin);
            }
            // The block is at least as tall as the icon, so a one-line message beside a tall icon
            // still leaves the buttons below the icon.
            int height = Math.Max(messageTxLinkLabel.Top + messageHeight,
                                  u_IconPanel.Top + u_IconPanel.Height);
            u_configurationCheckBox.Top = messageTxLinkLabel.Top + messageTxLinkLabel.Height
                                          + (2 * m_margin);
            if (Accessibility.IsScreenReaderOn) {
                height = Math.Max(messageTLabel.Top + messageHeight,
                                  u_IconPanel.Top + u_IconPanel.Height);
                u_configurationCheckBox.Top = messageTLabel.Top + messageTLabel.Height
                                          + (2 * m_margin);
            }

            
            // Every button, the details button included, shares one row two margins below the
            // message block; buttons not shown are placed too.
            continueButton.Top = height + (2 * m_margin);
            detailsButton.Top = continueButton.Top;
            yesButton.Top = continueButton.Top;
            noButton.Top = continueButton.Top;
            okButton.Top = continueButton.Top;
            abortButton.Top = continueButton.Top;
            cancelButton.Top = continueButton.Top;
            retryButton.Top = continueButton.Top;
            quitButton.Top = continueButton.Top;
            ignoreButton.Top = continueButton.Top;
            detailsTxRichTextBox.Top = continueButton.Top + continueButton.Height + m_margin;
            if (m_showDetails) {
                detailsButton.Image = this.collapsePictureBox.Image;
                // Form height is the border height (outer minus client height) plus the bottom of
                // the details box plus a margin.
                size = new Size(Width,
                                this.Height - ClientSize.Height
                                + detailsTxRichTextBox.Top
                                + detailsTxRichTextBox.Height + m_margin);
                detailsTxRichTextBox.Visible = true;
            } else {
                detailsButton.Image = expandPictureBox.Image;
                // With details hidden the form ends one margin below the button row.
                size = new Size(Width,
                                this.Height - ClientSize.Height
                                + continueButton.Top
                                + continueButton.Height + m_margin);
                detailsTxRichTextBox.Visible = false;
            }
            Size = size;
        }

        /// <summary>
        /// Called during scaling, expand on the margins and minVsMaxDialogWidths if scaling
        /// up the size of the box.
        /// </summary>
        /// <param name="dx">amount to scale the x direction</param>
        /// <param name="dy">amount to scale the y direction</param>
        [Obsolete]
        protected override void ScaleCore(float dx, float dy) {

            // scale up the form as a whole
            base.ScaleCore(dx, dy);

            // scale up this forms height and width fields
            m_margin = (int)Math.Ceiling(this.m_margin * dx);
            m_minDialogWidth = (int)Math.Ceiling(this.m_minDialogWidth * dx);
            m_maxDialogWidth = (int)Math.Ceiling(this.m_maxDialogWidth * dx);
            m_checkBoxWidth = (int)Math.Ceiling(this.m_checkBoxWidth * dx);

            // re-layout the button panel to take the new sizes into account
            this.LayoutForm();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CtxMessageBox));
            this.detailsButton = new Button();
            this.continueButton = new Button();
            this.collapsePictureBox = new PictureBox();
            this.expandPictureBox = new PictureBox();
            this.detailsTxRichTextBox = new TxRichTextBox();
            this.messageTxLinkLabel = new TxLinkLabel();
            this.messageTLabel = new TLabel();
            this.cancelButton = new Button();
            this.quitButton = new Button();
            this.retryButton = new Button();
            this.noButton = new Button();
            this.yesButton = new Button();
            this.abortButton = new Button();
            this.ignoreButton = new Button();
            this.okButton = new Button();
            this.u_configurationCheckBox = new CheckBox();
            this.u_IconPanel = new Panel();

            ((ISupportInitialize)(this.collapsePictureBox)).BeginInit();
            ((ISupportInitialize)(this.expandPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // detailsButton
            // 
            resources.ApplyResources(this.detailsButton, "detailsButton");
            this.detailsButton.Name = "detailsButton";
            this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
            // 
            // continueButton
            // 
            this.continueButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.continueButton, "continueButton");
            this.continueButton.Name = "continueButton";
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            // 
            // collapsePictureBox
            // 
            resources.ApplyResources(this.collapsePictureBox, "collapsePictureBox");
            this.collapsePictureBox.Name = "collapsePictureBox";
            this.collapsePictureBox.TabStop = false;
            // 
            // expandPictureBox
            // 
            resources.ApplyResources(this.expandPictureBox, "expandPictureBox");
            this.expandPictureBox.Name = "expandPictureBox";
            this.expandPictureBox.TabStop = false;
            // 
            // detailsTxRichTextBox
            // 
            this.detailsTxRichTextBox.BackColor = SystemColors.Control;
            resources.ApplyResources(this.detailsTxRichTextBox, "detailsTxRichTextBox");
            this.detailsTxRichTextBox.Name = "detailsTxRichTextBox";
            this.detailsTxRichTextBox.ReadOnly = true;
            // 
            // messageTxLinkLabel
            // 
            resources.ApplyResources(this.messageTxLinkLabel, "messageTxLinkLabel");
            this.messageTxLinkLabel.Name = "messageTxLinkLabel";
            this.messageTxLinkLabel.TabStop = true;
            this.messageTxLinkLabel.UseCompatibleTextRendering = true;
            // 
            // messageTLabel
            // 
            this.messageTLabel.AccessibleName = resources.GetString("messageTLabel.AccessibleName");
            this.messageTLabel.BackColor = SystemColors.Control;
            this.messageTLabel.LinkArea = new LinkArea(0, 0);
            resources.ApplyResources(this.messageTLabel, "messageTLabel");
            this.messageTLabel.MultiLine = true;
            this.messageTLabel.Name = "messageTLabel";
            this.messageTLabel.TruncatedToolTipText = resources.GetString("messageTLabel.TruncatedToolTipText");
            this.messageTLabel.UnTruncatedToolTipText = resources.GetString("messageTLabel.UnTruncatedToolTipText");
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // quitButton
            // 
            resources.ApplyResources(this.quitButton, "quitButton");
            this.quitButton.Name = "quitButton";
            this.quitButton.Click += new System.EventHandler(this.quitButton_Click);
            // 
            // retryButton
            // 
            resources.ApplyResources(this.retryButton, "retryButton");
            this.retryButton.Name = "retryButton";
            this.retryButton.Click += new System.EventHandler(this.retryButton_Click);
            // 
            // noButton
            // 
            resources.ApplyResources(this.noButton, "noButton");
            this.noButton.Name = "noButton";
            this.noButton.Click += new System.EventHandler(this.noButton_Click);
            // 
            // yesButton
            // 
            resources.ApplyResources(this.yesButton, "yesButton");
            this.yesButton.Name = "yesButton";
            this.yesButton.Click += new System.EventHandler(this.yesButton_Click);
            // 
            // abortButton
            // 
            resources.ApplyResources(this.abortButton, "abortButton");
            this.abortButton.Name = "abortButton";
            this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
            // 
            // ignoreButton
            // 
            resources.ApplyResources(this.ignoreButton, "ignoreButton");
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Click += new System.EventHandler(this.ignoreButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // configurationCheckBox
            // 
            resources.ApplyResources(this.u_configurationCheckBox, "u_configurationCheckBox");
            this.u_configurationCheckBox.Name = "u_configurationCheckBox";
            this.u_configurationCheckBox.CheckedChanged += new System.EventHandler(this.configCheck_Changed);
            // 
            // u_IconPanel
            // 
            resources.ApplyResources(this.u_IconPanel, "u_IconPanel");
            this.u_IconPanel.Name = "u_IconPanel";
            this.u_IconPanel.Paint += new PaintEventHandler(this.u_IconPanel_Paint);
            // 
            // CtxMessageBox
            // 
            this.AcceptButton = this.continueButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.detailsTxRichTextBox);
            this.Controls.Add(this.u_IconPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.ignoreButton);
            this.Controls.Add(this.abortButton);
            this.Controls.Add(this.yesButton);
            this.Controls.Add(this.noButton);
            this.Controls.Add(this.retryButton);
            this.Controls.Add(this.quitButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.messageTxLinkLabel);
            this.Controls.Add(this.messageTLabel);
            this.Controls.Add(this.expandPictureBox);
            this.Controls.Add(this.collapsePictureBox);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.detailsButton);
            this.Controls.Add(this.u_configurationCheckBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CtxMessageBox";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;

            this.Load += new System.EventHandler(this.CtxMessageBox_Load);

            ((ISupportInitialize)(this.collapsePictureBox)).EndInit();
            ((ISupportInitialize)(this.expandPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Events

        /// <summary>
        /// Toggling only changes the vertical layout, so ResizeForm is enough; widths are
        /// unchanged.
        /// </summary>
        private void detailsButton_Click(object sender, EventArgs e) {
            m_showDetails = !m_showDetails;

            ResizeForm();
        }

        /// <summary>
        /// Each button handler records which button was pressed before closing, so Show(options)
        /// can return it.
        /// </summary>
        private void continueButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.Continue;
            Close();
        }

        private void retryButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.Retry;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.Cancel;
            Close();
        }

        private void abortButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.Abort;
            Close();
        }

        private void quitButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.Quit;
            Close();
        }

        private void ignoreButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.Ignore;
            Close();
        }

        private void yesButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.Yes;
            Close();
        }

        private void okButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.OK;
            Close();
        }

        private void noButton_Click(object sender, EventArgs e) {
            m_clickedButton = CtxButton.No;
            Close();
        }

        /// <summary>
        /// Keeps m_checkBoxSettings in step with the check box so ConfigCheck is still correct
        /// after the form closes.
        /// </summary>
        private void configCheck_Changed(object sender, EventArgs e) {
            m_checkBoxSettings = this.u_configurationCheckBox.Checked;
        }

        /// <summary>
        /// Only one message label stays on the form: the TLabel when a screen reader is on, the
        /// link label otherwise, matching which one SetMessage filled.
        /// </summary>
        private void CtxMessageBox_Load(object sender, EventArgs e) {
            if (Accessibility.IsScreenReaderOn) {
                this.Controls.Remove(this.messageTxLinkLabel);
                this.messageTxLinkLabel.Visible = false;
            } else {
                // ScreenReader is NOT on
                this.Controls.Remove(messageTLabel);
                messageTLabel.Visible = false;
            }
        }

        /// <summary>
        /// Hand is drawn with the system error icon, scaled to fill the panel; None draws nothing,
        /// though the panel is already hidden in that case.
        /// </summary>
        private void u_IconPanel_Paint(object sender, PaintEventArgs e) {
            switch (this.m_Icon) {
                case MessageBoxIcon.Asterisk:
                    e.Graphics.DrawIcon(SystemIcons.Asterisk, this.u_IconPanel.ClientRectangle);
                    break;
                case MessageBoxIcon.Hand:
                    e.Graphics.DrawIcon(SystemIcons.Error, this.u_IconPanel.ClientRectangle);
                    break;
                case MessageBoxIcon.Exclamation:
                    e.Graphics.DrawIcon(SystemIcons.Exclamation, this.u_IconPanel.ClientRectangle);
                    break;
                case MessageBoxIcon.Question:
                    e.Graphics.DrawIcon(SystemIcons.Question, this.u_IconPanel.ClientRectangle);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries every setting for Show(options); CheckBoxSetting also carries the check box's final
    /// state back to the caller.
    /// </summary>
    public class CtxMessageBoxOptions {
        /// <summary>
        /// Only text and caption are required; the other properties keep the field defaults below
        /// until set.
        /// </summary>
        public CtxMessageBoxOptions(string text, string caption) {
            this.Text = text;
            this.Caption = caption;
        }
        /// <summary>
        /// Owner window passed to ShowDialog; null by default.
        /// </summary>
        public IWin32Window Parent {
            get {
                return m_parent;
            }
            set {
                m_parent = value;
            }
        }
        public string Text {
            get {
                return m_text;
            }
            set {
                m_text = value;
            }
        }
        public string Caption {
            get {
                return m_caption;
            }
            set {
                m_caption = value;
            }
        }
        public CtxButton Buttons {
            get {
                return m_buttons;
            }
            set {
                m_buttons = value;
            }
        }
        public CtxButton DefaultButton {
            get {
                return m_defaultButton;
            }
            set {
                m_defaultButton = value;
            }
        }
        public MessageBoxIcon Icon {
            get {
                return m_icon;
            }
            set {
                m_icon = value;
            }
        }
        public string Details {
            get {
                return m_details;
            }
            set {
                m_details = value;
            }
        }
        public bool WordWrapDetails {
            get {
                return m_wordWrapDetails;
            }
            set {
                m_wordWrapDetails = value;
            }
        }
        public string CheckBoxLabel {
            get {
                return m_checkBoxLabel;
            }
            set {
                m_checkBoxLabel = value;
            }
        }
        public bool CheckBoxSetting {
            get {
                return m_checkBoxSetting;
            }
            set {
                m_checkBoxSetting = value;
            }
        }
        public FormStartPosition StartPosition {
            get {
                return m_startPosition;
            }
            set {
                m_startPosition = value;
            }
        }
        /// <summary>
        /// Handler attached to the message label's LinkClicked and the details box's TxLinkClicked;
        /// null attaches nothing.
        /// </summary>
        public LinkLabelLinkClickedEventHandler LinkClicked {
            get {
                return m_linkClicked;
            }
            set {
                m_linkClicked = value;
            }

        }
        private IWin32Window m_parent;
        private String m_text = String.Empty;
        private String m_caption = String.Empty;
        /// <summary>
        /// OK is both the default button set and the default button to press.
        /// </summary>
        private CtxButton m_buttons = CtxButton.OK;
        private CtxButton m_defaultButton = CtxButton.OK;
        /// <summary>
        /// The default icon is Error, so callers who want no icon must set None.
        /// </summary>
        private MessageBoxIcon m_icon = MessageBoxIcon.Error;
        private String m_details = String.Empty;
        private bool m_wordWrapDetails = true;
        /// <summary>
        /// Null by default, which ManualInit treats like an empty label: no check box is shown.
        /// </summary>
        private String m_checkBoxLabel;
        private bool m_checkBoxSetting;
        private FormStartPosition m_startPosition = FormStartPosition.CenterScreen;
        private LinkLabelLinkClickedEventHandler m_linkClicked;
    }
}
