/*
 * Edits four mail address strings, To, Cc, Bcc and From, held in an AddressArguments object that
 * is exposed through the Arguments property. Setting Arguments swaps in a new object and copies
 * its four strings into the text boxes. After that, each box writes its text back only when its
 * Validated event fires, through one shared handler. Text typed but not yet validated is therefore
 * missing from the object the getter returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentre.Dissemination.MailingTo
{
  /// <summary>
  /// Summary description for AddressControl.
  /// </summary>
  internal class AddressControl : System.Windows.Forms.UserControl, IArgumentsControl
  {
    /// <summary>
    /// Starts with a fresh instance, so the getter returns an object even if Arguments is never
    /// set.
    /// </summary>
    private AddressArguments m_addressArguments = new AddressArguments();
    private System.Windows.Forms.Label u_label;
    private Obrotro.WinFormsControls.Forms.TLabel u_AddressingAssistance;
    private System.Windows.Forms.Label u_labelCc;
    private System.Windows.Forms.Label u_labelBcc;
    private System.Windows.Forms.Label u_labelFrom;
    private System.Windows.Forms.TextBox u_textBoxTo;
    private System.Windows.Forms.TextBox u_textBoxCc;
    private System.Windows.Forms.TextBox u_textBoxBcc;
    private System.Windows.Forms.TextBox u_textBoxFrom;
    private Obrotro.WinFormsControls.Forms.TLabel u_labelSenderDesc;
    private System.ComponentModel.Container components = null;
    public AddressControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only an explicit Dispose call releases the designer container; a finalizer pass skips it.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #region IArgumentsControl Member
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Arguments Arguments
    {
      get { return m_addressArguments; }
      set
      {
        // Callers must pass an AddressArguments: any other type becomes null here, and the reads
        // below then throw.
        this.m_addressArguments = (value as AddressArguments);
        this.u_textBoxTo.Text = this.m_addressArguments.ToAddresses;
        this.u_textBoxCc.Text = this.m_addressArguments.CcAddresses;
        this.u_textBoxBcc.Text = this.m_addressArguments.BccAddresses;
        this.u_textBoxFrom.Text = this.m_addressArguments.FromAddress;
      }
    }
    #endregion
    public override string ToString()
    {
      return Localisation.LocalisedString.Load("MethodName_", "$MailTo"); 
    }
    private void OnAddressesValidated(object sender, EventArgs e)
    {
      // One handler serves all four boxes, and the sender's identity picks which property receives
      // the text. A sender matching none of them changes nothing.
      if (sender.Equals(this.u_textBoxTo))
        this.m_addressArguments.ToAddresses = this.u_textBoxTo.Text;
      else if (sender.Equals(this.u_textBoxCc))
        this.m_addressArguments.CcAddresses = this.u_textBoxCc.Text;
      else if (sender.Equals(this.u_textBoxBcc))
        this.m_addressArguments.BccAddresses = this.u_textBoxBcc.Text;
      else if (sender.Equals(this.u_textBoxFrom))
        this.m_addressArguments.FromAddress = this.u_textBoxFrom.Text;
    }
    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddressControl));
      this.u_label = new System.Windows.Forms.Label();
      this.u_AddressingAssistance = new Obrotro.WinFormsControls.Forms.TLabel();
      this.u_labelCc = new System.Windows.Forms.Label();
      this.u_labelBcc = new System.Windows.Forms.Label();
      this.u_labelFrom = new System.Windows.Forms.Label();
      this.u_labelSenderDesc = new Obrotro.WinFormsControls.Forms.TLabel();
      this.u_textBoxTo = new System.Windows.Forms.TextBox();
      this.u_textBoxCc = new System.Windows.Forms.TextBox();
      this.u_textBoxBcc = new System.Windows.Forms.TextBox();
      this.u_textBoxFrom = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // u_label
      // 
      this.u_label.AccessibleDescription = resources.GetString("u_label.AccessibleDescription");
      this.u_label.AccessibleName = resources.GetString("u_label.AccessibleName");
      this.u_label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_label.Anchor")));
      this.u_label.AutoSize = ((bool)(resources.GetObject("u_label.AutoSize")));
      this.u_label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_label.Dock")));
      this.u_label.Enabled = ((bool)(resources.GetObject("u_label.Enabled")));
      this.u_label.Font = ((System.Drawing.Font)(resources.GetObject("u_label.Font")));
      this.u_label.Image = ((System.Drawing.Image)(resources.GetObject("u_label.Image")));
      this.u_label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label.ImageAlign")));
      this.u_label.ImageIndex = ((int)(resources.GetObject("u_label.ImageIndex")));
      this.u_label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_label.ImeMode")));
      this.u_label.Location = ((System.Drawing.Point)(resources.GetObject("u_label.Location")));
      this.u_label.Name = "u_label";
      this.u_label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_label.RightToLeft")));
      this.u_label.Size = ((System.Drawing.Size)(resources.GetObject("u_label.Size")));
      this.u_label.TabIndex = ((int)(resources.GetObject("u_label.TabIndex")));
      this.u_label.Text = resources.GetString("u_label.Text");
      this.u_label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label.TextAlign")));
      this.u_label.Visible = ((bool)(resources.GetObject("u_label.Visible")));
      // 
      // u_AddressingAssistance
      // 
      this.u_AddressingAssistance.AccessibleDescription = resources.GetString("u_AddressingAssistance.AccessibleDescription");
      this.u_AddressingAssistance.AccessibleName = resources.GetString("u_AddressingAssistance.AccessibleName");
      this.u_AddressingAssistance.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_AddressingAssistance.Anchor")));
      this.u_AddressingAssistance.AutoScroll = ((bool)(resources.GetObject("u_AddressingAssistance.AutoScroll")));
      this.u_AddressingAssistance.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_AddressingAssistance.AutoScrollMargin")));
      this.u_AddressingAssistance.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_AddressingAssistance.AutoScrollMinSize")));
      this.u_AddressingAssistance.BackColor = System.Drawing.SystemColors.Control;
      this.u_AddressingAssistance.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_AddressingAssistance.BackgroundImage")));
      this.u_AddressingAssistance.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_AddressingAssistance.Dock")));
      this.u_AddressingAssistance.Enabled = ((bool)(resources.GetObject("u_AddressingAssistance.Enabled")));
      this.u_AddressingAssistance.Font = ((System.Drawing.Font)(resources.GetObject("u_AddressingAssistance.Font")));
      this.u_AddressingAssistance.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_AddressingAssistance.ImeMode")));
      this.u_AddressingAssistance.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
      this.u_AddressingAssistance.Location = ((System.Drawing.Point)(resources.GetObject("u_AddressingAssistance.Location")));
      this.u_AddressingAssistance.MultiLine = true;
      this.u_AddressingAssistance.Name = "u_AddressingAssistance";
      this.u_AddressingAssistance.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_AddressingAssistance.RightToLeft")));
      this.u_AddressingAssistance.Size = ((System.Drawing.Size)(resources.GetObject("u_AddressingAssistance.Size")));
      this.u_AddressingAssistance.TabIndex = ((int)(resources.GetObject("u_AddressingAssistance.TabIndex")));
      this.u_AddressingAssistance.TruncatedToolTipText = resources.GetString("u_AddressingAssistance.TruncatedToolTipText");
      this.u_AddressingAssistance.UnTruncatedToolTipText = resources.GetString("u_AddressingAssistance.UnTruncatedToolTipText");
      this.u_AddressingAssistance.UText = resources.GetString("u_AddressingAssistance.UText");
      this.u_AddressingAssistance.Visible = ((bool)(resources.GetObject("u_AddressingAssistance.Visible")));
      // 
      // u_labelCc
      // 
      this.u_labelCc.AccessibleDescription = resources.GetString("u_labelCc.AccessibleDescription");
      this.u_labelCc.AccessibleName = resources.GetString("u_labelCc.AccessibleName");
      this.u_labelCc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelCc.Anchor")));
      this.u_labelCc.AutoSize = ((bool)(resources.GetObject("u_labelCc.AutoSize")));
      this.u_labelCc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelCc.Dock")));
      this.u_labelCc.Enabled = ((bool)(resources.GetObject("u_labelCc.Enabled")));
      this.u_labelCc.Font = ((System.Drawing.Font)(resources.GetObject("u_labelCc.Font")));
      this.u_labelCc.Image = ((System.Drawing.Image)(resources.GetObject("u_labelCc.Image")));
      this.u_labelCc.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelCc.ImageAlign")));
      this.u_labelCc.ImageIndex = ((int)(resources.GetObject("u_labelCc.ImageIndex")));
      this.u_labelCc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelCc.ImeMode")));
      this.u_labelCc.Location = ((System.Drawing.Point)(resources.GetObject("u_labelCc.Location")));
      this.u_labelCc.Name = "u_labelCc";
      this.u_labelCc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelCc.RightToLeft")));
      this.u_labelCc.Size = ((System.Drawing.Size)(resources.GetObject("u_labelCc.Size")));
      this.u_labelCc.TabIndex = ((int)(resources.GetObject("u_labelCc.TabIndex")));
      this.u_labelCc.Text = resources.GetString("u_labelCc.Text");
      this.u_labelCc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelCc.TextAlign")));
      this.u_labelCc.Visible = ((bool)(resources.GetObject("u_labelCc.Visible")));
      // 
      // u_labelBcc
      // 
      this.u_labelBcc.AccessibleDescription = resources.GetString("u_labelBcc.AccessibleDescription");
      this.u_labelBcc.AccessibleName = resources.GetString("u_labelBcc.AccessibleName");
      this.u_labelBcc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelBcc.Anchor")));
      this.u_labelBcc.AutoSize = ((bool)(resources.GetObject("u_labelBcc.AutoSize")));
      this.u_labelBcc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelBcc.Dock")));
      this.u_labelBcc.Enabled = ((bool)(resources.GetObject("u_labelBcc.Enabled")));
      this.u_labelBcc.Font = ((System.Drawing.Font)(resources.GetObject("u_labelBcc.Font")));
      this.u_labelBcc.Image = ((System.Drawing.Image)(resources.GetObject("u_labelBcc.Image")));
      this.u_labelBcc.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelBcc.ImageAlign")));
      this.u_labelBcc.ImageIndex = ((int)(resources.GetObject("u_labelBcc.ImageIndex")));
      this.u_labelBcc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelBcc.ImeMode")));
      this.u_labelBcc.Location = ((System.Drawing.Point)(resources.GetObject("u_labelBcc.Location")));
      this.u_labelBcc.Name = "u_labelBcc";
      this.u_labelBcc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelBcc.RightToLeft")));
      this.u_labelBcc.Size = ((System.Drawing.Size)(resources.GetObject("u_labelBcc.Size")));
      this.u_labelBcc.TabIndex = ((int)(resources.GetObject("u_labelBcc.TabIndex")));
      this.u_labelBcc.Text = resources.GetString("u_labelBcc.Text");
      this.u_labelBcc.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelBcc.TextAlign")));
      this.u_labelBcc.Visible = ((bool)(resources.GetObject("u_labelBcc.Visible")));
      // 
      // u_labelFrom
      // 
      this.u_labelFrom.AccessibleDescription = resources.GetString("u_labelFrom.AccessibleDescription");
      this.u_labelFrom.AccessibleName = resources.GetString("u_labelFrom.AccessibleName");
      this.u_labelFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelFrom.Anchor")));
      this.u_labelFrom.AutoSize = ((bool)(resources.GetObject("u_labelFrom.AutoSize")));
      this.u_labelFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelFrom.Dock")));
      this.u_labelFrom.Enabled = ((bool)(resources.GetObject("u_labelFrom.Enabled")));
      this.u_labelFrom.Font = ((System.Drawing.Font)(resources.GetObject("u_labelFrom.Font")));
      this.u_labelFrom.Image = ((System.Drawing.Image)(resources.GetObject("u_labelFrom.Image")));
      this.u_labelFrom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelFrom.ImageAlign")));
      this.u_labelFrom.ImageIndex = ((int)(resources.GetObject("u_labelFrom.ImageIndex")));
      this.u_labelFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelFrom.ImeMode")));
      this.u_labelFrom.Location = ((System.Drawing.Point)(resources.GetObject("u_labelFrom.Location")));
      this.u_labelFrom.Name = "u_labelFrom";
      this.u_labelFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelFrom.RightToLeft")));
      this.u_labelFrom.Size = ((System.Drawing.Size)(resources.GetObject("u_labelFrom.Size")));
      this.u_labelFrom.TabIndex = ((int)(resources.GetObject("u_labelFrom.TabIndex")));
      this.u_labelFrom.Text = resources.GetString("u_labelFrom.Text");
      this.u_labelFrom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_labelFrom.TextAlign")));
      this.u_labelFrom.Visible = ((bool)(resources.GetObject("u_labelFrom.Visible")));
      // 
      // u_labelSenderDesc
      // 
      this.u_labelSenderDesc.AccessibleDescription = resources.GetString("u_labelSenderDesc.AccessibleDescription");
      this.u_labelSenderDesc.AccessibleName = resources.GetString("u_labelSenderDesc.AccessibleName");
      this.u_labelSenderDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_labelSenderDesc.Anchor")));
      this.u_labelSenderDesc.AutoScroll = ((bool)(resources.GetObject("u_labelSenderDesc.AutoScroll")));
      this.u_labelSenderDesc.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_labelSenderDesc.AutoScrollMargin")));
      this.u_labelSenderDesc.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_labelSenderDesc.AutoScrollMinSize")));
      this.u_labelSenderDesc.BackColor = System.Drawing.SystemColors.Control;
      this.u_labelSenderDesc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_labelSenderDesc.BackgroundImage")));
      this.u_labelSenderDesc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_labelSenderDesc.Dock")));
      this.u_labelSenderDesc.Enabled = ((bool)(resources.GetObject("u_labelSenderDesc.Enabled")));
      this.u_labelSenderDesc.Font = ((System.Drawing.Font)(resources.GetObject("u_labelSenderDesc.Font")));
      this.u_labelSenderDesc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_labelSenderDesc.ImeMode")));
      this.u_labelSenderDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
      this.u_labelSenderDesc.Location = ((System.Drawing.Point)(resources.GetObject("u_labelSenderDesc.Location")));
      this.u_labelSenderDesc.Name = "u_labelSenderDesc";
      this.u_labelSenderDesc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_labelSenderDesc.RightToLeft")));
      this.u_labelSenderDesc.Size = ((System.Drawing.Size)(resources.GetObject("u_labelSenderDesc.Size")));
      this.u_labelSenderDesc.TabIndex = ((int)(resources.GetObject("u_labelSenderDesc.TabIndex")));
      this.u_labelSenderDesc.TruncatedToolTipText = resources.GetString("u_labelSenderDesc.TruncatedToolTipText");
      this.u_labelSenderDesc.UnTruncatedToolTipText = resources.GetString("u_labelSenderDesc.UnTruncatedToolTipText");
      this.u_labelSenderDesc.UText = resources.GetString("u_labelSenderDesc.UText");
      this.u_labelSenderDesc.Visible = ((bool)(resources.GetObject("u_labelSenderDesc.Visible")));
      // 
      // u_textBoxTo
      // 
      this.u_textBoxTo.AccessibleDescription = resources.GetString("u_textBoxTo.AccessibleDescription");
      this.u_textBoxTo.AccessibleName = resources.GetString("u_textBoxTo.AccessibleName");
      this.u_textBoxTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_textBoxTo.Anchor")));
      this.u_textBoxTo.AutoSize = ((bool)(resources.GetObject("u_textBoxTo.AutoSize")));
      this.u_textBoxTo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_textBoxTo.BackgroundImage")));
      this.u_textBoxTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_textBoxTo.Dock")));
      this.u_textBoxTo.Enabled = ((bool)(resources.GetObject("u_textBoxTo.Enabled")));
      this.u_textBoxTo.Font = ((System.Drawing.Font)(resources.GetObject("u_textBoxTo.Font")));
      this.u_textBoxTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_textBoxTo.ImeMode")));
      this.u_textBoxTo.Location = ((System.Drawing.Point)(resources.GetObject("u_textBoxTo.Location")));
      this.u_textBoxTo.MaxLength = ((int)(resources.GetObject("u_textBoxTo.MaxLength")));
      this.u_textBoxTo.Multiline = ((bool)(resources.GetObject("u_textBoxTo.Multiline")));
      this.u_textBoxTo.Name = "u_textBoxTo";
      this.u_textBoxTo.PasswordChar = ((char)(resources.GetObject("u_textBoxTo.PasswordChar")));
      this.u_textBoxTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_textBoxTo.RightToLeft")));
      this.u_textBoxTo.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_textBoxTo.ScrollBars")));
      this.u_textBoxTo.Size = ((System.Drawing.Size)(resources.GetObject("u_textBoxTo.Size")));
      this.u_textBoxTo.TabIndex = ((int)(resources.GetObject("u_textBoxTo.TabIndex")));
      this.u_textBoxTo.Text = resources.GetString("u_textBoxTo.Text");
      this.u_textBoxTo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_textBoxTo.TextAlign")));
      this.u_textBoxTo.Visible = ((bool)(resources.GetObject("u_textBoxTo.Visible")));
      this.u_textBoxTo.WordWrap = ((bool)(resources.GetObject("u_textBoxTo.WordWrap")));
      this.u_textBoxTo.Validated += new System.EventHandler(this.OnAddressesValidated);
      // 
      // u_textBoxCc
      // 
      this.u_textBoxCc.AccessibleDescription = resources.GetString("u_textBoxCc.AccessibleDescription");
      this.u_textBoxCc.AccessibleName = resources.GetString("u_textBoxCc.AccessibleName");
      this.u_textBoxCc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_textBoxCc.Anchor")));
      this.u_textBoxCc.AutoSize = ((bool)(resources.GetObject("u_textBoxCc.AutoSize")));
      this.u_textBoxCc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_textBoxCc.BackgroundImage")));
      this.u_textBoxCc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_textBoxCc.Dock")));
      this.u_textBoxCc.Enabled = ((bool)(resources.GetObject("u_textBoxCc.Enabled")));
      this.u_textBoxCc.Font = ((System.Drawing.Font)(resources.GetObject("u_textBoxCc.Font")));
      this.u_textBoxCc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_textBoxCc.ImeMode")));
      this.u_textBoxCc.Location = ((System.Drawing.Point)(resources.GetObject("u_textBoxCc.Location")));
      this.u_textBoxCc.MaxLength = ((int)(resources.GetObject("u_textBoxCc.MaxLength")));
      this.u_textBoxCc.Multiline = ((bool)(resources.GetObject("u_textBoxCc.Multiline")));
      this.u_textBoxCc.Name = "u_textBoxCc";
      this.u_textBoxCc.PasswordChar = ((char)(resources.GetObject("u_textBoxCc.PasswordChar")));
      this.u_textBoxCc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_textBoxCc.RightToLeft")));
      this.u_textBoxCc.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_textBoxCc.ScrollBars")));
      this.u_textBoxCc.Size = ((System.Drawing.Size)(resources.GetObject("u_textBoxCc.Size")));
      this.u_textBoxCc.TabIndex = ((int)(resources.GetObject("u_textBoxCc.TabIndex")));
      this.u_textBoxCc.Text = resources.GetString("u_textBoxCc.Text");
      this.u_textBoxCc.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_textBoxCc.TextAlign")));
      this.u_textBoxCc.Visible = ((bool)(resources.GetObject("u_textBoxCc.Visible")));
      this.u_textBoxCc.WordWrap = ((bool)(resources.GetObject("u_textBoxCc.WordWrap")));
      this.u_textBoxCc.Validated += new System.EventHandler(this.OnAddressesValidated);
      // 
      // u_textBoxBcc
      // 
      this.u_textBoxBcc.AccessibleDescription = resources.GetString("u_textBoxBcc.AccessibleDescription");
      this.u_textBoxBcc.AccessibleName = resources.GetString("u_textBoxBcc.AccessibleName");
      this.u_textBoxBcc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_textBoxBcc.Anchor")));
      this.u_textBoxBcc.AutoSize = ((bool)(resources.GetObject("u_textBoxBcc.AutoSize")));
      this.u_textBoxBcc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_textBoxBcc.BackgroundImage")));
      this.u_textBoxBcc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_textBoxBcc.Dock")));
      this.u_textBoxBcc.Enabled = ((bool)(resources.GetObject("u_textBoxBcc.Enabled")));
      this.u_textBoxBcc.Font = ((System.Drawing.Font)(resources.GetObject("u_textBoxBcc.Font")));
      this.u_textBoxBcc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_textBoxBcc.ImeMode")));
      this.u_textBoxBcc.Location = ((System.Drawing.Point)(resources.GetObject("u_textBoxBcc.Location")));
      this.u_textBoxBcc.MaxLength = ((int)(resources.GetObject("u_textBoxBcc.MaxLength")));
      this.u_textBoxBcc.Multiline = ((bool)(resources.GetObject("u_textBoxBcc.Multiline")));
      this.u_textBoxBcc.Name = "u_textBoxBcc";
      this.u_textBoxBcc.PasswordChar = ((char)(resources.GetObject("u_textBoxBcc.PasswordChar")));
      this.u_textBoxBcc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_textBoxBcc.RightToLeft")));
      this.u_textBoxBcc.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_textBoxBcc.ScrollBars")));
      this.u_textBoxBcc.Size = ((System.Drawing.Size)(resources.GetObject("u_textBoxBcc.Size")));
      this.u_textBoxBcc.TabIndex = ((int)(resources.GetObject("u_textBoxBcc.TabIndex")));
      this.u_textBoxBcc.Text = resources.GetString("u_textBoxBcc.Text");
      this.u_textBoxBcc.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_textBoxBcc.TextAlign")));
      this.u_textBoxBcc.Visible = ((bool)(resources.GetObject("u_textBoxBcc.Visible")));
      this.u_textBoxBcc.WordWrap = ((bool)(resources.GetObject("u_textBoxBcc.WordWrap")));
      this.u_textBoxBcc.Validated += new System.EventHandler(this.OnAddressesValidated);
      // 
      // u_textBoxFrom
      // 
      this.u_textBoxFrom.AccessibleDescription = resources.GetString("u_textBoxFrom.AccessibleDescription");
      this.u_textBoxFrom.AccessibleName = resources.GetString("u_textBoxFrom.AccessibleName");
      this.u_textBoxFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_textBoxFrom.Anchor")));
      this.u_textBoxFrom.AutoSize = ((bool)(resources.GetObject("u_textBoxFrom.AutoSize")));
      this.u_textBoxFrom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_textBoxFrom.BackgroundImage")));
      this.u_textBoxFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_textBoxFrom.Dock")));
      this.u_textBoxFrom.Enabled = ((bool)(resources.GetObject("u_textBoxFrom.Enabled")));
      this.u_textBoxFrom.Font = ((System.Drawing.Font)(resources.GetObject("u_textBoxFrom.Font")));
      this.u_textBoxFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_textBoxFrom.ImeMode")));
      this.u_textBoxFrom.Location = ((System.Drawing.Point)(resources.GetObject("u_textBoxFrom.Location")));
      this.u_textBoxFrom.MaxLength = ((int)(resources.GetObject("u_textBoxFrom.MaxLength")));
      this.u_textBoxFrom.Multiline = ((bool)(resources.GetObject("u_textBoxFrom.Multiline")));
      this.u_textBoxFrom.Name = "u_textBoxFrom";
      this.u_textBoxFrom.PasswordChar = ((char)(resources.GetObject("u_textBoxFrom.PasswordChar")));
      this.u_textBoxFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_textBoxFrom.RightToLeft")));
      this.u_textBoxFrom.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_textBoxFrom.ScrollBars")));
      this.u_textBoxFrom.Size = ((System.Drawing.Size)(resources.GetObject("u_textBoxFrom.Size")));
      this.u_textBoxFrom.TabIndex = ((int)(resources.GetObject("u_textBoxFrom.TabIndex")));
      this.u_textBoxFrom.Text = resources.GetString("u_textBoxFrom.Text");
      this.u_textBoxFrom.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_textBoxFrom.TextAlign")));
      this.u_textBoxFrom.Visible = ((bool)(resources.GetObject("u_textBoxFrom.Visible")));
      this.u_textBoxFrom.WordWrap = ((bool)(resources.GetObject("u_textBoxFrom.WordWrap")));
      this.u_textBoxFrom.Validated += new System.EventHandler(this.OnAddressesValidated);
      // 
      // AddressControl
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.u_textBoxFrom);
      this.Controls.Add(this.u_textBoxBcc);
      this.Controls.Add(this.u_textBoxCc);
      this.Controls.Add(this.u_textBoxTo);
      this.Controls.Add(this.u_labelSenderDesc);
      this.Controls.Add(this.u_labelFrom);
      this.Controls.Add(this.u_labelBcc);
      this.Controls.Add(this.u_labelCc);
      this.Controls.Add(this.u_AddressingAssistance);
      this.Controls.Add(this.u_label);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "AddressControl";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.ResumeLayout(false);

    }
    #endregion
  }
}
