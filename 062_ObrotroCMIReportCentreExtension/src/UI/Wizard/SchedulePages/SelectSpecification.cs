/*
 * Wizard page that lists report specifications in an owner-drawn drop-down, preselects the one the
 * schedule already names, and on validation stores a new Job for the chosen item in the schedule.
 * A context change loads the list, then calls UpdateState, which enables Next only while a
 * ReportSpecification is selected and shows its description. ResizeDescriptionLabel then fits the
 * description groupbox to that text, and adds a line-based scroll bar whose Scroll handler moves
 * the label upward when the text is too tall. AdjustLayout keeps the drop-down's item height tied
 * to its font and shifts the groupbox to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
using Obrotro.CMI.ReportCentreExtension.Specification;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.SchedulePages
{
  /// <summary>
  /// The wizard page for choosing the report specification of the schedule.
  /// </summary>
  internal class SelectSpecification : EditorPage
  {
    private System.Windows.Forms.GroupBox u_descriptionGroupBox;
    private System.Windows.Forms.Label u_useSpecificationLabel;
    private Obrotro.WinFormsControls.Forms.TLabel u_descriptionLabel;
    private System.Windows.Forms.Panel u_descriptionPanel;
    private System.Windows.Forms.ComboBox u_specificationComboBox;
    /// <summary>
    /// Shown only when the measured description is taller than the panel; each of its steps is one
    /// font line.
    /// </summary>
    private System.Windows.Forms.VScrollBar u_VScrollBar;
    private System.ComponentModel.IContainer components;

    #region Ctor

    // Forms Designer constructor
    public SelectSpecification()
      : base()
    {
      InitializeComponent();

      // Size the vertical scroll bar against the size of the system scroll bar
      u_VScrollBar.Width = SystemInformation.VerticalScrollBarWidth;

      ResizeDescriptionLabel();
    }

    public SelectSpecification(Context context) : this()
    {
      base.Context = context;
    }
    #endregion

    // Clean up any resources being used.
    protected override void Dispose( bool disposing )
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }
 
 
    public override bool ValidatePage()
    {
      // Always returns true; the schedule's job is replaced on every pass with one built from the
      // current selection.
      ScheduleContext.Schedule.Job =
        new Job(u_specificationComboBox.SelectedItem as ReportSpecification);
      
      return true;
    }


    private void u_specificationComboBox_SelectedIndexChanged(
      object sender, EventArgs e)
    {
      UpdateState();
    }

    public override void OnWizardActivate()
    {
      UpdateState();
    }

    // Update the control state to reflect whether or not the
    // user has entered enough information.
    private void UpdateState()
    {
      // A "$SelectSpecification" prompt or an empty list leaves SelectedItem as something other
      // than a ReportSpecification, which keeps Next disabled.
      bool validComboEntry = 
        u_specificationComboBox.SelectedItem is ReportSpecification;

      EnableNext(validComboEntry);

      if (validComboEntry == true)
      {
        u_descriptionLabel.UText =
          (u_specificationComboBox.SelectedItem as ReportSpecification).Description;
        u_descriptionLabel.AccessibleName = u_descriptionGroupBox.Text;
      }
      else
      {
        // With no valid selection the label is emptied; the resize that follows then falls back to
        // the groupbox's minimum height.
        u_descriptionLabel.UText = "";
        u_descriptionLabel.AccessibleName = u_descriptionGroupBox.Text;
      }
      ResizeDescriptionLabel();
    }

    // Gets the list of specifications from the Context and puts it into
    // the spec combo box.
    private void LoadComboBox()
    {
      u_specificationComboBox.Items.Clear();
                  
      // The list is fetched once and cached in the schedule context, so later context changes
      // reuse it instead of querying again.
      if (ScheduleContext.Specifications == null)
      {
        ScheduleContext.Specifications = new System.Collections.ArrayList();
        ScheduleContext.Specifications.AddRange(ReportSpecification.GetSpecifications());
      }
      // ArrayList.Sort uses the elements' own IComparable ordering.
      ScheduleContext.Specifications.Sort();

      u_specificationComboBox.Items.AddRange(ScheduleContext.Specifications.ToArray());
      u_specificationComboBox.Enabled = true;
      u_descriptionGroupBox.Enabled = true;

      foreach(ReportSpecification spec in u_specificationComboBox.Items)
      {
        // A match needs both the name and the report type class name, so two specifications with
        // the same name but different types are told apart; if nothing matches, the loop selects
        // nothing.
        if ( spec.Name == ScheduleContext.Schedule.SpecificationName &&
             spec.ReportTypeClassName == ScheduleContext.Schedule.ReportTypeClassName )
        {
          u_specificationComboBox.SelectedItem = spec;
          break;
        }
      }
    }

    private void u_specificationComboBox_DrawItem(
      object sender, DrawItemEventArgs e)
    {
      Brush BG;
      Brush FG;
      // The combo uses OwnerDrawFixed, so this handler paints every item; focused items get the
      // system highlight colours.
      if (((e.State & DrawItemState.Focus) == 0))
      {
        BG = new SolidBrush(u_specificationComboBox.BackColor);
        FG = new SolidBrush(u_specificationComboBox.ForeColor);
      }
      else
      {
        BG = new SolidBrush(SystemColors.Highlight);
        FG = new SolidBrush(SystemColors.HighlightText);
      }
            
      String TextLabel;
      // Index -1 is the edit area with nothing selected: it draws the localised prompt and puts
      // the same text in AccessibleName, which is cleared again once a real item is drawn.
      if ((-1 == e.Index))
      {
        TextLabel = LocalisedString.Load("ReportCentre_Global_", "$SelectSpecification");
        u_specificationComboBox.AccessibleName = TextLabel;
      }
      else
      { 
        TextLabel = (u_specificationComboBox.Items[e.Index] as ReportSpecification).Name;
        u_specificationComboBox.AccessibleName = string.Empty;
      }

      e.Graphics.FillRectangle(BG, e.Bounds);
      e.Graphics.DrawString(
        TextLabel,
        u_specificationComboBox.Font,
        FG,
        new System.Drawing.Point(2, e.Bounds.Y));

      // New brushes are created on every draw, so they are disposed here each time.
      BG.Dispose();
      BG = null;

      FG.Dispose();
      FG = null;
    }

    protected override void OnContextChanged()
    {
      LoadComboBox();
      UpdateState();
      // Loads first, so UpdateState sees the preselected item before Next is enabled or disabled.
      u_specificationComboBox.Focus();

      base.OnContextChanged ();
    }
    
    protected override void OnLayout(LayoutEventArgs levent)
    {
      base.OnLayout (levent);
      
      ResizeDescriptionLabel();
    }

    // Shrink the bottom groupbox to fit the contents of the label if possible
    // or display a VScrollBar to handle the extra text
    private void ResizeDescriptionLabel()
    {
      // Measuring goes through CreateGraphics on the label, so the control must exist; earlier
      // calls do nothing.
      if (!Created)
      {
        return;
      }

      SuspendLayout();

      // Resize the label height to match the text
      u_descriptionLabel.Height = 
        u_descriptionLabel.CreateGraphics().
        MeasureString(u_descriptionLabel.UText,u_descriptionLabel.Font,u_descriptionLabel.Width).
        ToSize().Height +
        (u_descriptionLabel.Font.Height/2);
		
      // Calculate some boundaries
      int groupOverhead = u_descriptionGroupBox.Height - u_descriptionPanel.Height;
      // Example: text measures 60 px with a 16 px font, so the label becomes 60 + 8 = 68; with a
      // groupbox of 100 and a panel of 80, the overhead is 20 and the required height is 88, kept
      // below the page's remaining height.
      int requiredHeight = u_descriptionLabel.Height + groupOverhead;
      requiredHeight = Math.Min (Height - u_descriptionGroupBox.Top - 1,
        requiredHeight);
		
      // There must always be at least 3 lines visible
      requiredHeight = Math.Max(requiredHeight,(3*u_descriptionLabel.Font.Height/2));
      // The floor is 3 * 16 / 2 = 24 px for a 16 px font; it is capped again so the floor can't
      // push the groupbox past the page bottom.
      requiredHeight = Math.Min (requiredHeight,
        Height - u_descriptionGroupBox.Top - 1);
		
      // Make the groupbox the appropriate size
      u_descriptionGroupBox.Height = requiredHeight;
		
      // Determine if the text is too high for the groupbox
      // if so - resize the label and put a scroll bar next to it
      if (u_descriptionLabel.Height > u_descriptionPanel.ClientSize.Height)
      {
        u_VScrollBar.Visible = true;
        u_VScrollBar.Enabled = true;

        // Narrows the label to end where the scroll bar starts; the label's height stays as
        // measured at the previous width.
        u_descriptionLabel.Width = u_VScrollBar.Left;
        
        // Example: label 200, client 80, font 16 gives 120 / 16 + 1 = 8; with 80 / 16 = 5 visible
        // lines the maximum becomes 14 and LargeChange becomes 5, so the reachable value is 0 to
        // 14 - 5 + 1 = 10.
        u_VScrollBar.Maximum  = (u_descriptionLabel.Height - u_descriptionPanel.ClientSize.Height)/
          u_descriptionLabel.Font.Height + 1;
        u_VScrollBar.SmallChange = 1;

        int visibleLines = u_descriptionPanel.Height/u_descriptionLabel.Font.Height;
        u_VScrollBar.Maximum += (visibleLines + 1);
        u_VScrollBar.LargeChange = visibleLines;
      }
      else
      {
        u_VScrollBar.Visible = false;
        u_VScrollBar.Enabled = false;

        u_descriptionLabel.Width = u_descriptionPanel.Width;
      }

      ResumeLayout();
    }

    /// <summary>
    /// Designer-generated setup that reads most properties from the page's resources by control
    /// name and wires the combo's FontChanged, SelectedIndexChanged and DrawItem events and the
    /// scroll bar's Scroll event.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager __resources =
        new System.Resources.ResourceManager(typeof(SelectSpecification));
      this.u_specificationComboBox = new System.Windows.Forms.ComboBox();
      this.u_descriptionGroupBox = new System.Windows.Forms.GroupBox();
      this.u_descriptionPanel = new System.Windows.Forms.Panel();
      this.u_VScrollBar = new System.Windows.Forms.VScrollBar();
      this.u_descriptionLabel = new Obrotro.WinFormsControls.Forms.TLabel();
      this.u_useSpecificationLabel = new System.Windows.Forms.Label();
      this.u_descriptionGroupBox.SuspendLayout();
      this.u_descriptionPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // u_specificationComboBox
      // 
      this.u_specificationComboBox.AccessibleDescription = __resources.GetString("u_specificationComboBox.AccessibleDescription");
      this.u_specificationComboBox.AccessibleName = __resources.GetString("u_specificationComboBox.AccessibleName");
      this.u_specificationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(__resources.GetObject("u_specificationComboBox.Anchor")));
      this.u_specificationComboBox.BackgroundImage = ((System.Drawing.Image)(__resources.GetObject("u_specificationComboBox.BackgroundImage")));
      this.u_specificationComboBox.Dock = ((System.Windows.Forms.DockStyle)(__resources.GetObject("u_specificationComboBox.Dock")));
      this.u_specificationComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.u_specificationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.u_specificationComboBox.Enabled = ((bool)(__resources.GetObject("u_specificationComboBox.Enabled")));
      this.u_specificationComboBox.Font = ((System.Drawing.Font)(__resources.GetObject("u_specificationComboBox.Font")));
      this.u_specificationComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(__resources.GetObject("u_specificationComboBox.ImeMode")));
      this.u_specificationComboBox.IntegralHeight = ((bool)(__resources.GetObject("u_specificationComboBox.IntegralHeight")));
      this.u_specificationComboBox.ItemHeight = ((int)(__resources.GetObject("u_specificationComboBox.ItemHeight")));
      this.u_specificationComboBox.Location = ((System.Drawing.Point)(__resources.GetObject("u_specificationComboBox.Location")));
      this.u_specificationComboBox.MaxDropDownItems = ((int)(__resources.GetObject("u_specificationComboBox.MaxDropDownItems")));
      this.u_specificationComboBox.MaxLength = ((int)(__resources.GetObject("u_specificationComboBox.MaxLength")));
      this.u_specificationComboBox.Name = "u_specificationComboBox";
      this.u_specificationComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(__resources.GetObject("u_specificationComboBox.RightToLeft")));
      this.u_specificationComboBox.Size = ((System.Drawing.Size)(__resources.GetObject("u_specificationComboBox.Size")));
      this.u_specificationComboBox.TabIndex = ((int)(__resources.GetObject("u_specificationComboBox.TabIndex")));
      this.u_specificationComboBox.Text = __resources.GetString("u_specificationComboBox.Text");
      this.u_specificationComboBox.Visible = ((bool)(__resources.GetObject("u_specificationComboBox.Visible")));
      this.u_specificationComboBox.FontChanged += new System.EventHandler(this.ListItemFontChanged);
      this.u_specificationComboBox.SelectedIndexChanged += new System.EventHandler(this.u_specificationComboBox_SelectedIndexChanged);
      this.u_specificationComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.u_specificationComboBox_DrawItem);
      // 
      // u_descriptionGroupBox
      // 
      this.u_descriptionGroupBox.AccessibleDescription = __resources.GetString("u_descriptionGroupBox.AccessibleDescription");
      this.u_descriptionGroupBox.AccessibleName = __resources.GetString("u_descriptionGroupBox.AccessibleName");
      this.u_descriptionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(__resources.GetObject("u_descriptionGroupBox.Anchor")));
      this.u_descriptionGroupBox.BackColor = System.Drawing.SystemColors.Control;
      this.u_descriptionGroupBox.BackgroundImage = ((System.Drawing.Image)(__resources.GetObject("u_descriptionGroupBox.BackgroundImage")));
      this.u_descriptionGroupBox.Controls.Add(this.u_descriptionPanel);
      this.u_descriptionGroupBox.Dock = ((System.Windows.Forms.DockStyle)(__resources.GetObject("u_descriptionGroupBox.Dock")));
      this.u_descriptionGroupBox.Enabled = ((bool)(__resources.GetObject("u_descriptionGroupBox.Enabled")));
      this.u_descriptionGroupBox.Font = ((System.Drawing.Font)(__resources.GetObject("u_descriptionGroupBox.Font")));
      this.u_descriptionGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(__resources.GetObject("u_descriptionGroupBox.ImeMode")));
      this.u_descriptionGroupBox.Location = ((System.Drawing.Point)(__resources.GetObject("u_descriptionGroupBox.Location")));
      this.u_descriptionGroupBox.Name = "u_descriptionGroupBox";
      this.u_descriptionGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(__resources.GetObject("u_descriptionGroupBox.RightToLeft")));
      this.u_descriptionGroupBox.Size = ((System.Drawing.Size)(__resources.GetObject("u_descriptionGroupBox.Size")));
      this.u_descriptionGroupBox.TabIndex = ((int)(__resources.GetObject("u_descriptionGroupBox.TabIndex")));
      this.u_descriptionGroupBox.TabStop = false;
      this.u_descriptionGroupBox.Text = __resources.GetString("u_descriptionGroupBox.Text");
      this.u_descriptionGroupBox.Visible = ((bool)(__resources.GetObject("u_descriptionGroupBox.Visible")));
      // 
      // u_descriptionPanel
      // 
      this.u_descriptionPanel.AccessibleDescription = __resources.GetString("u_descriptionPanel.AccessibleDescription");
      this.u_descriptionPanel.AccessibleName = __resources.GetString("u_descriptionPanel.AccessibleName");
      this.u_descriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(__resources.GetObject("u_descriptionPanel.Anchor")));
      this.u_descriptionPanel.AutoScroll = ((bool)(__resources.GetObject("u_descriptionPanel.AutoScroll")));
      this.u_descriptionPanel.AutoScrollMargin = ((System.Drawing.Size)(__resources.GetObject("u_descriptionPanel.AutoScrollMargin")));
      this.u_descriptionPanel.AutoScrollMinSize = ((System.Drawing.Size)(__resources.GetObject("u_descriptionPanel.AutoScrollMinSize")));
      this.u_descriptionPanel.BackColor = System.Drawing.SystemColors.Control;
      this.u_descriptionPanel.BackgroundImage = ((System.Drawing.Image)(__resources.GetObject("u_descriptionPanel.BackgroundImage")));
      this.u_descriptionPanel.Controls.Add(this.u_VScrollBar);
      this.u_descriptionPanel.Controls.Add(this.u_descriptionLabel);
      this.u_descriptionPanel.Dock = ((System.Windows.Forms.DockStyle)(__resources.GetObject("u_descriptionPanel.Dock")));
      this.u_descriptionPanel.Enabled = ((bool)(__resources.GetObject("u_descriptionPanel.Enabled")));
      this.u_descriptionPanel.Font = ((System.Drawing.Font)(__resources.GetObject("u_descriptionPanel.Font")));
      this.u_descriptionPanel.ImeMode = ((System.Windows.Forms.ImeMode)(__resources.GetObject("u_descriptionPanel.ImeMode")));
      this.u_descriptionPanel.Location = ((System.Drawing.Point)(__resources.GetObject("u_descriptionPanel.Location")));
      this.u_descriptionPanel.Name = "u_descriptionPanel";
      this.u_descriptionPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(__resources.GetObject("u_descriptionPanel.RightToLeft")));
      this.u_descriptionPanel.Size = ((System.Drawing.Size)(__resources.GetObject("u_descriptionPanel.Size")));
      this.u_descriptionPanel.TabIndex = ((int)(__resources.GetObject("u_descriptionPanel.TabIndex")));
      this.u_descriptionPanel.TabStop = true;
      this.u_descriptionPanel.Text = __resources.GetString("u_descriptionPanel.Text");
      this.u_descriptionPanel.Visible = ((bool)(__resources.GetObject("u_descriptionPanel.Visible")));
      // 
      // u_VScrollBar
      // 
      this.u_VScrollBar.AccessibleDescription = __resources.GetString("u_VScrollBar.AccessibleDescription");
      this.u_VScrollBar.AccessibleName = __resources.GetString("u_VScrollBar.AccessibleName");
      this.u_VScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(__resources.GetObject("u_VScrollBar.Anchor")));
      this.u_VScrollBar.BackgroundImage = ((System.Drawing.Image)(__resources.GetObject("u_VScrollBar.BackgroundImage")));
      this.u_VScrollBar.Dock = ((System.Windows.Forms.DockStyle)(__resources.GetObject("u_VScrollBar.Dock")));
      this.u_VScrollBar.Enabled = ((bool)(__resources.GetObject("u_VScrollBar.Enabled")));
      this.u_VScrollBar.Font = ((System.Drawing.Font)(__resources.GetObject("u_VScrollBar.Font")));
      this.u_VScrollBar.ImeMode = ((System.Windows.Forms.ImeMode)(__resources.GetObject("u_VScrollBar.ImeMode")));
      this.u_VScrollBar.Location = ((System.Drawing.Point)(__resources.GetObject("u_VScrollBar.Location")));
      this.u_VScrollBar.Name = "u_VScrollBar";
      this.u_VScrollBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(__resources.GetObject("u_VScrollBar.RightToLeft")));
      this.u_VScrollBar.Size = ((System.Drawing.Size)(__resources.GetObject("u_VScrollBar.Size")));
      this.u_VScrollBar.TabIndex = ((int)(__resources.GetObject("u_VScrollBar.TabIndex")));
      this.u_VScrollBar.TabStop = true;
      this.u_VScrollBar.Visible = ((bool)(__resources.GetObject("u_VScrollBar.Visible")));
      this.u_VScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnVScroll);
      // 
      // u_descriptionLabel
      // 
      this.u_descriptionLabel.AccessibleDescription = __resources.GetString("u_descriptionLabel.AccessibleDescription");
      this.u_descriptionLabel.AccessibleName = __resources.GetString("u_descriptionLabel.AccessibleName");
      this.u_descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(__resources.GetObject("u_descriptionLabel.Anchor")));
      this.u_descriptionLabel.AutoScroll = ((bool)(__resources.GetObject("u_descriptionLabel.AutoScroll")));
      this.u_descriptionLabel.AutoScrollMargin = ((System.Drawing.Size)(__resources.GetObject("u_descriptionLabel.AutoScrollMargin")));
      this.u_descriptionLabel.AutoScrollMinSize = ((System.Drawing.Size)(__resources.GetObject("u_descriptionLabel.AutoScrollMinSize")));
      this.u_descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
      this.u_descriptionLabel.BackgroundImage = ((System.Drawing.Image)(__resources.GetObject("u_descriptionLabel.BackgroundImage")));
      this.u_descriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(__resources.GetObject("u_descriptionLabel.Dock")));
      this.u_descriptionLabel.Enabled = ((bool)(__resources.GetObject("u_descriptionLabel.Enabled")));
      this.u_descriptionLabel.Font = ((System.Drawing.Font)(__resources.GetObject("u_descriptionLabel.Font")));
      this.u_descriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(__resources.GetObject("u_descriptionLabel.ImeMode")));
      this.u_descriptionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
      this.u_descriptionLabel.Location = ((System.Drawing.Point)(__resources.GetObject("u_descriptionLabel.Location")));
      this.u_descriptionLabel.MultiLine = true;
      this.u_descriptionLabel.Name = "u_descriptionLabel";
      this.u_descriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(__resources.GetObject("u_descriptionLabel.RightToLeft")));
      this.u_descriptionLabel.Size = ((System.Drawing.Size)(__resources.GetObject("u_descriptionLabel.Size")));
      this.u_descriptionLabel.TabIndex = ((int)(__resources.GetObject("u_descriptionLabel.TabIndex")));
      this.u_descriptionLabel.TruncatedToolTipText = __resources.GetString("u_descriptionLabel.TruncatedToolTipText");
      this.u_descriptionLabel.UnTruncatedToolTipText = __resources.GetString("u_descriptionLabel.UnTruncatedToolTipText");
      this.u_descriptionLabel.UText = __resources.GetString("u_descriptionLabel.UText");
      this.u_descriptionLabel.Visible = ((bool)(__resources.GetObject("u_descriptionLabel.Visible")));
      // 
      // u_useSpecificationLabel
      // 
      this.u_useSpecificationLabel.AccessibleDescription = __resources.GetString("u_useSpecificationLabel.AccessibleDescription");
      this.u_useSpecificationLabel.AccessibleName = __resources.GetString("u_useSpecificationLabel.AccessibleName");
      this.u_useSpecificationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(__resources.GetObject("u_useSpecificationLabel.Anchor")));
      this.u_useSpecificationLabel.AutoSize = ((bool)(__resources.GetObject("u_useSpecificationLabel.AutoSize")));
      this.u_useSpecificationLabel.Dock = ((System.Windows.Forms.DockStyle)(__resources.GetObject("u_useSpecificationLabel.Dock")));
      this.u_useSpecificationLabel.Enabled = ((bool)(__resources.GetObject("u_useSpecificationLabel.Enabled")));
      this.u_useSpecificationLabel.Font = ((System.Drawing.Font)(__resources.GetObject("u_useSpecificationLabel.Font")));
      this.u_useSpecificationLabel.Image = ((System.Drawing.Image)(__resources.GetObject("u_useSpecificationLabel.Image")));
      this.u_useSpecificationLabel.ImageAlign = ((System.Drawing.ContentAlignment)(__resources.GetObject("u_useSpecificationLabel.ImageAlign")));
      this.u_useSpecificationLabel.ImageIndex = ((int)(__resources.GetObject("u_useSpecificationLabel.ImageIndex")));
      this.u_useSpecificationLabel.ImeMode = ((System.Windows.Forms.ImeMode)(__resources.GetObject("u_useSpecificationLabel.ImeMode")));
      this.u_useSpecificationLabel.Location = ((System.Drawing.Point)(__resources.GetObject("u_useSpecificationLabel.Location")));
      this.u_useSpecificationLabel.Name = "u_useSpecificationLabel";
      this.u_useSpecificationLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(__resources.GetObject("u_useSpecificationLabel.RightToLeft")));
      this.u_useSpecificationLabel.Size = ((System.Drawing.Size)(__resources.GetObject("u_useSpecificationLabel.Size")));
      this.u_useSpecificationLabel.TabIndex = ((int)(__resources.GetObject("u_useSpecificationLabel.TabIndex")));
      this.u_useSpecificationLabel.Text = __resources.GetString("u_useSpecificationLabel.Text");
      this.u_useSpecificationLabel.TextAlign = ((System.Drawing.ContentAlignment)(__resources.GetObject("u_useSpecificationLabel.TextAlign")));
      this.u_useSpecificationLabel.Visible = ((bool)(__resources.GetObject("u_useSpecificationLabel.Visible")));
      // 
      // SelectSpecification
      // 
      this.AccessibleDescription = __resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = __resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(__resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(__resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(__resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(__resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.u_descriptionGroupBox);
      this.Controls.Add(this.u_specificationComboBox);
      this.Controls.Add(this.u_useSpecificationLabel);
      this.DockPadding.Left = 16;
      this.DockPadding.Right = 16;
      this.Enabled = ((bool)(__resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(__resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(__resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(__resources.GetObject("$this.Location")));
      this.Name = "SelectSpecification";
      this.PageDescriptionEditor = __resources.GetString("$this.PageDescriptionEditor");
      this.PageDescriptionWizard = __resources.GetString("$this.PageDescriptionWizard");
      this.PageStepDescription = __resources.GetString("$this.PageStepDescription");
      this.PageTitleEditor = __resources.GetString("$this.PageTitleEditor");
      this.PageTitleWizard = __resources.GetString("$this.PageTitleWizard");
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(__resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(__resources.GetObject("$this.Size")));
      this.u_descriptionGroupBox.ResumeLayout(false);
      this.u_descriptionPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    // Event handler for the vertical scroll bar
    private void OnVScroll( object sender, ScrollEventArgs args )
    {
      float height = u_descriptionLabel.Font.GetHeight();

      // Example: value 3 with a 16 px font sets Top to -(48 + 1) = -49, scrolling the text up by
      // three lines.
      u_descriptionLabel.Top = -(int)(args.NewValue * height + 1f);
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl ();
      AdjustLayout();
    }

    private void AdjustLayout()
    {

      // Example: font height 15 gives 16; if ItemHeight was 13, delta is 3, so the groupbox moves
      // down 3 and shrinks by 3, keeping its bottom edge fixed.
      int correctItemHeight = u_specificationComboBox.Font.Height + 1;
      int delta = correctItemHeight - u_specificationComboBox.ItemHeight;
      u_specificationComboBox.ItemHeight = correctItemHeight;

      u_descriptionGroupBox.Location = new System.Drawing.Point
        (u_descriptionGroupBox.Location.X,
         u_descriptionGroupBox.Location.Y + delta);
      u_descriptionGroupBox.Height -= delta;
    }

    private void ListItemFontChanged(object sender, EventArgs e)
    {
      AdjustLayout();
    }
  }
}
