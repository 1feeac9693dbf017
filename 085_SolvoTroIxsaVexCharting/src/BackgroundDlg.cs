/*
 * Edits a Background object in place: each control event writes its value straight into the shared
 * background reference, so there is no separate apply or cancel step, and Close only sets
 * DialogResult. The constructor stores the reference, builds the controls, loads them from
 * background with InitControls, then calls EnableControls. EnableControls enables only the group
 * of controls that matches background.BackgroundType, and the type combo handler runs it again
 * whenever the type changes. Most combos map a position to an enum value by casting the index. The
 * pattern combo instead stores HatchStyle items and reads the selected item back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace SolvoTro.IxsaVex.Charting
{
  /// <summary>
  /// Each handler below ties one control to one background property. EnableControls never toggles
  /// label1, label7, label8, the type combo, the two up-downs or the Close button, because they
  /// apply to every background type.
  /// </summary>
  public class BackgroundDlg : Form
  {
    // Private members
    ///////////////////

    private System.Windows.Forms.ComboBox backgroundTypeCombo;
    /// <summary>
    /// label2 to label14, except label7 and label8, are switched on and off by EnableControls
    /// together with the inputs they caption.
    /// </summary>
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ComboBox gradientStyleCombo;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TextBox textureFileEdit;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Button textureBrowseBtn;
    private System.Windows.Forms.NumericUpDown transparencyUpDown;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.NumericUpDown shadeAmountUpDown;
    private System.Windows.Forms.Button imageBrowseBtn;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.TextBox imageFileEdit;
    private System.Windows.Forms.ComboBox imagePositionCombo;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.ComboBox patternStyleCombo;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Button closeBtn;
    /// <summary>
    /// The group boxes are frames only. InitializeComponent adds every label and input to the form
    /// itself rather than to a box, so disabling a box does not disable what appears inside it.
    /// That is why EnableControls must set Enabled on each control separately.
    /// </summary>
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.GroupBox groupBox1;

    /// <summary>
    /// Each chooser's ColorChangedEvent is wired to a handler that copies its Color into exactly
    /// one background property. The designer gives each a starting color of White before
    /// InitControls overwrites it.
    /// </summary>
    private IxsaVexColorChooserCtrl simpleColorChooser;
    private IxsaVexColorChooserCtrl startColorChooser;
    private IxsaVexColorChooserCtrl endColorChooser;
    private IxsaVexColorChooserCtrl transparentColorChooser;
    private IxsaVexColorChooserCtrl foreColorChooser;
    private IxsaVexColorChooserCtrl backColorChooser;

    /// <summary>
    /// The object every handler writes to. The dialog holds this reference, not a copy, so edits
    /// take effect on it immediately.
    /// </summary>
    internal Background background = null;

    /// <summary>
    /// True only while InitControls loads values. Only the two up-down ValueChanged handlers test
    /// it.
    /// </summary>
    internal bool disableUpdates = false;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    // Constructors & destructors 
    //////////////////////////////

		public BackgroundDlg( Background bkgnd )
		{
      // Save background style object references
			background = bkgnd;

      // Required for Win Form Designer support
      InitializeComponent();

      // Init our controls
      InitControls();

      // Enable appropriate controls
      EnableControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, Dispose releases the components container if one exists.
			// base.Dispose then disposes the form and the child controls in its Controls
			// collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    // Protected methods
    ////////////////////

    protected void InitControls()
    {
      // Raised so the up-down ValueChanged handlers ignore the Value assignments below. The combo
      // handlers do not test this flag, so each SelectedIndex assignment here fires them and
      // writes the value that was just read back into background.
      disableUpdates = true;

      // Initialize our control values
      transparencyUpDown.Value = background.Transparency;
      // The designer sets no Minimum or Maximum, so both up-downs keep the NumericUpDown default
      // range of 0 to 100. A Transparency or Shade3DAmount outside that range makes these
      // assignments throw ArgumentOutOfRangeException.
      shadeAmountUpDown.Value = background.Shade3DAmount;

      // Background types
      backgroundTypeCombo.Items.AddRange( new object[] { 
        BackgroundType.Simple,
        BackgroundType.Gradient,
        BackgroundType.Image,
        BackgroundType.Texture,
        BackgroundType.Pattern } );
      // The cast assumes BackgroundType values run 0 to 4 in the same order as the items added
      // above. For example, Gradient must be 1 to select the second item. This assignment also
      // fires the type handler, so EnableControls runs once here and again in the constructor.
      backgroundTypeCombo.SelectedIndex = (int)background.BackgroundType;

      // Initalize our simple color chooser value
      simpleColorChooser.Color = background.Color;

      // Gradient styles
      gradientStyleCombo.Items.AddRange( new object[] { 
        GradientType.VerticalBottomUp,
        GradientType.VerticalTopDown,
        GradientType.VerticalMiddleOut,
        GradientType.VerticalEdgesIn,
        GradientType.HorizontalLeftRight,
        GradientType.HorizontalRightLeft,
        GradientType.HorizontalMiddleOut,
        GradientType.HorizontalEdgesIn,
        GradientType.DiagonalBottomLeftUpStartAt,
        GradientType.DiagonalBottomLeftUpEndAt,
        GradientType.DiagonalBottomLeftUpMiddleOut,
        GradientType.DiagonalBottomLeftUpEdgesIn,
        GradientType.DiagonalTopLeftDownStartAt,
        GradientType.DiagonalTopLeftDownEndAt,
        GradientType.DiagonalTopLeftDownMiddleOut,
        GradientType.DiagonalTopLeftDownEdgesIn,
        GradientType.CornerFromTopLeft,
        GradientType.CornerFromTopRight,
        GradientType.CornerFromBottomRight,
        GradientType.CornerFromBottomLeft,
        GradientType.RadiallyCenterOut,
        GradientType.RadiallyEdgesIn,
        GradientType.ThreeDBubble } );
      // The 23 gradient items occupy indexes 0 to 22. The cast therefore needs
      // GradientType.VerticalBottomUp to be 0 and ThreeDBubble to be 22, each value matching its
      // list position; any other value raises ArgumentOutOfRangeException.
      gradientStyleCombo.SelectedIndex = (int)background.GradientStyle;

      // Initalize our gradient colors chooser values
      startColorChooser.Color = background.GradientStartColor;
      endColorChooser.Color = background.GradientEndColor;

      // Texture image file
      textureFileEdit.Text = background.TextureImageFile;

      // Background image file
      imageFileEdit.Text = background.ImageFile;

      // Image positioning options
      imagePositionCombo.Items.AddRange( new object[] { 
        PositionEffect.Center,
        PositionEffect.Stretch,
        PositionEffect.Tile } );
      // Center, Stretch and Tile land at indexes 0, 1 and 2, so PositionEffect must use those
      // values for the cast to select the right item.
      imagePositionCombo.SelectedIndex = (int)background.Position;

      // Transparent color
      transparentColorChooser.Color = background.TransparentColor;

      // Pattern styles
      patternStyleCombo.Items.AddRange( new System.Object[] {
        System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.DarkHorizontal,
        System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.DarkVertical,
        System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.DashedHorizontal,
        System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.DashedVertical,
        System.Drawing.Drawing2D.HatchStyle.DiagonalBrick,
        System.Drawing.Drawing2D.HatchStyle.DiagonalCross,
        System.Drawing.Drawing2D.HatchStyle.Divot,
        System.Drawing.Drawing2D.HatchStyle.DottedDiamond,
        System.Drawing.Drawing2D.HatchStyle.DottedGrid,
        System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.Horizontal,
        System.Drawing.Drawing2D.HatchStyle.HorizontalBrick,
        System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard,
        System.Drawing.Drawing2D.HatchStyle.LargeConfetti,
        System.Drawing.Drawing2D.HatchStyle.LargeGrid,
        System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.LightHorizontal,
        System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.LightVertical,
        System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal,
        System.Drawing.Drawing2D.HatchStyle.NarrowVertical,
        System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond,
        System.Drawing.Drawing2D.HatchStyle.Percent05,
        System.Drawing.Drawing2D.HatchStyle.Percent10,
        System.Drawing.Drawing2D.HatchStyle.Percent20,
        System.Drawing.Drawing2D.HatchStyle.Percent25,
        System.Drawing.Drawing2D.HatchStyle.Percent30,
        System.Drawing.Drawing2D.HatchStyle.Percent40,
        System.Drawing.Drawing2D.HatchStyle.Percent50,
        System.Drawing.Drawing2D.HatchStyle.Percent60,
        System.Drawing.Drawing2D.HatchStyle.Percent70,
        System.Drawing.Drawing2D.HatchStyle.Percent75,
        System.Drawing.Drawing2D.HatchStyle.Percent80,
        System.Drawing.Drawing2D.HatchStyle.Percent90,
        System.Drawing.Drawing2D.HatchStyle.Plaid,
        System.Drawing.Drawing2D.HatchStyle.Shingle,
        System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard,
        System.Drawing.Drawing2D.HatchStyle.SmallConfetti,
        System.Drawing.Drawing2D.HatchStyle.SmallGrid,
        System.Drawing.Drawing2D.HatchStyle.SolidDiamond,
        System.Drawing.Drawing2D.HatchStyle.Sphere,
        System.Drawing.Drawing2D.HatchStyle.Trellis,
        System.Drawing.Drawing2D.HatchStyle.Vertical,
        System.Drawing.Drawing2D.HatchStyle.Wave,
        System.Drawing.Drawing2D.HatchStyle.Weave,
        System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal,
        System.Drawing.Drawing2D.HatchStyle.ZigZag
      } );
      // The pattern list is alphabetical, not in HatchStyle value order, so the enum cannot be
      // cast to an index. This switch maps each listed style to its position instead. A style that
      // matches no case leaves the combo at index -1 with nothing shown.
      switch (background.PatternStyle)
      {
        case System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal:
          patternStyleCombo.SelectedIndex = 0;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal:
          patternStyleCombo.SelectedIndex = 1;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DarkHorizontal:
          patternStyleCombo.SelectedIndex = 2;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal:
          patternStyleCombo.SelectedIndex = 3;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DarkVertical:
          patternStyleCombo.SelectedIndex = 4;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal:
          patternStyleCombo.SelectedIndex = 5;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DashedHorizontal:
          patternStyleCombo.SelectedIndex = 6;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal:
          patternStyleCombo.SelectedIndex = 7;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DashedVertical:
          patternStyleCombo.SelectedIndex = 8;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DiagonalBrick:
          patternStyleCombo.SelectedIndex = 9;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DiagonalCross:
          patternStyleCombo.SelectedIndex = 10;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Divot:
          patternStyleCombo.SelectedIndex = 11;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DottedDiamond:
          patternStyleCombo.SelectedIndex = 12;
          break;
        case System.Drawing.Drawing2D.HatchStyle.DottedGrid:
          patternStyleCombo.SelectedIndex = 13;
          break;
        case System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal:
          patternStyleCombo.SelectedIndex = 14;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Horizontal:
          patternStyleCombo.SelectedIndex = 15;
          break;
        case System.Drawing.Drawing2D.HatchStyle.HorizontalBrick:
          patternStyleCombo.SelectedIndex = 16;
          break;
        case System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard:
          patternStyleCombo.SelectedIndex = 17;
          break;
        case System.Drawing.Drawing2D.HatchStyle.LargeConfetti:
          patternStyleCombo.SelectedIndex = 18;
          break;
        case System.Drawing.Drawing2D.HatchStyle.LargeGrid:
          patternStyleCombo.SelectedIndex = 19;
          break;
        case System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal:
          patternStyleCombo.SelectedIndex = 20;
          break;
        case System.Drawing.Drawing2D.HatchStyle.LightHorizontal:
          patternStyleCombo.SelectedIndex = 21;
          break;
        case System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal:
          patternStyleCombo.SelectedIndex = 22;
          break;
        case System.Drawing.Drawing2D.HatchStyle.LightVertical:
          patternStyleCombo.SelectedIndex = 23;
          break;
        case System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal:
          patternStyleCombo.SelectedIndex = 24;
          break;
        case System.Drawing.Drawing2D.HatchStyle.NarrowVertical:
          patternStyleCombo.SelectedIndex = 25;
          break;
        case System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond:
          patternStyleCombo.SelectedIndex = 26;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent05:
          patternStyleCombo.SelectedIndex = 27;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent10:
          patternStyleCombo.SelectedIndex = 28;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent20:
          patternStyleCombo.SelectedIndex = 29;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent25:
          patternStyleCombo.SelectedIndex = 30;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent30:
          patternStyleCombo.SelectedIndex = 31;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent40:
          patternStyleCombo.SelectedIndex = 32;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent50:
          patternStyleCombo.SelectedIndex = 33;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent60:
          patternStyleCombo.SelectedIndex = 34;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent70:
          patternStyleCombo.SelectedIndex = 35;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent75:
          patternStyleCombo.SelectedIndex = 36;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent80:
          patternStyleCombo.SelectedIndex = 37;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Percent90:
          patternStyleCombo.SelectedIndex = 38;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Plaid:
          patternStyleCombo.SelectedIndex = 39;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Shingle:
          patternStyleCombo.SelectedIndex = 40;
          break;
        case System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard:
          patternStyleCombo.SelectedIndex = 41;
          break;
        case System.Drawing.Drawing2D.HatchStyle.SmallConfetti:
          patternStyleCombo.SelectedIndex = 42;
          break;
        case System.Drawing.Drawing2D.HatchStyle.SmallGrid:
          patternStyleCombo.SelectedIndex = 43;
          break;
        case System.Drawing.Drawing2D.HatchStyle.SolidDiamond:
          patternStyleCombo.SelectedIndex = 44;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Sphere:
          patternStyleCombo.SelectedIndex = 45;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Trellis:
          patternStyleCombo.SelectedIndex = 46;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Vertical:
          patternStyleCombo.SelectedIndex = 47;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Wave:
          patternStyleCombo.SelectedIndex = 48;
          break;
        case System.Drawing.Drawing2D.HatchStyle.Weave:
          patternStyleCombo.SelectedIndex = 49;
          break;
        case System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal:
          patternStyleCombo.SelectedIndex = 50;
          break;
        case System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal:
          patternStyleCombo.SelectedIndex = 51;
          break;
        case System.Drawing.Drawing2D.HatchStyle.ZigZag:
          // ZigZag is the 53rd and last item added, so its index is 52. Inserting or removing an
          // item in the list above shifts every later case number.
          patternStyleCombo.SelectedIndex = 52;
          break;
      }

      // Initalize our pattern colors chooser values
      foreColorChooser.Color = background.PatternForegroundColor;
      // Both pattern colors are loaded even when the current type is not Pattern, so switching
      // types later shows the stored values.
      backColorChooser.Color = background.PatternBackgroundColor;

      // Cleared only after every control holds its loaded value. From here on, each up-down change
      // is written to background at once.
      disableUpdates = false;
    }

    /// <summary>
    /// Leaves exactly one of the five groups enabled, the one named by background.BackgroundType.
    /// Each case sets all five groups explicitly, so the result does not depend on which group was
    /// enabled before.
    /// </summary>
    protected void EnableControls()
    {
      // Reads the background property rather than the combo. When called from the type handler, it
      // therefore sees the value that handler has just assigned.
      switch (background.BackgroundType)
      {
        // Simple enables only groupBox1, label2 and simpleColorChooser.
        case BackgroundType.Simple:
          
          // Enable simple controls
          groupBox1.Enabled = true;
          label2.Enabled = true;
          simpleColorChooser.Enabled = true;

          // Disable gradient controls
          groupBox2.Enabled = false;
          label3.Enabled = false;
          gradientStyleCombo.Enabled = false;
          label4.Enabled = false;
          startColorChooser.Enabled = false;
          label5.Enabled = false;
          endColorChooser.Enabled = false;

          // Disable texture controls
          groupBox3.Enabled = false;
          label6.Enabled = false;
          textureFileEdit.Enabled = false;
          textureBrowseBtn.Enabled = false;

          // Disable image controls
          groupBox5.Enabled = false;
          label9.Enabled = false;
          imageFileEdit.Enabled = false;
          imageBrowseBtn.Enabled = false;
          label10.Enabled = false;
          imagePositionCombo.Enabled = false;
          label11.Enabled = false;
          transparentColorChooser.Enabled = false;

          // Disable pattern controls
          groupBox6.Enabled = false;
          label12.Enabled = false;
          patternStyleCombo.Enabled = false;
          label13.Enabled = false;
          foreColorChooser.Enabled = false;
          label14.Enabled = false;
          backColorChooser.Enabled = false;

          break;
        case BackgroundType.Gradient:
          
          // Disable simple controls
          groupBox1.Enabled = false;
          label2.Enabled = false;
          simpleColorChooser.Enabled = false;

          // Enable gradient controls
          groupBox2.Enabled = true;
          label3.Enabled = true;
          gradientStyleCombo.Enabled = true;
          label4.Enabled = true;
          startColorChooser.Enabled = true;
          label5.Enabled = true;
          endColorChooser.Enabled = true;

          // Disable texture controls
          groupBox3.Enabled = false;
          label6.Enabled = false;
          textureFileEdit.Enabled = false;
          textureBrowseBtn.Enabled = false;

          // Disable image controls
          groupBox5.Enabled = false;
          label9.Enabled = false;
          imageFileEdit.Enabled = false;
          imageBrowseBtn.Enabled = false;
          label10.Enabled = false;
          imagePositionCombo.Enabled = false;
          label11.Enabled = false;
          transparentColorChooser.Enabled = false;

          // Disable pattern controls
          groupBox6.Enabled = false;
          label12.Enabled = false;
          patternStyleCombo.Enabled = false;
          label13.Enabled = false;
          foreColorChooser.Enabled = false;
          label14.Enabled = false;
          backColorChooser.Enabled = false;

          break;
        // The cases are not in the combo's item order, which is harmless because each case is
        // complete on its own.
        case BackgroundType.Pattern:
          
          // Disable simple controls
          groupBox1.Enabled = false;
          label2.Enabled = false;
          simpleColorChooser.Enabled = false;

          // Disable gradient controls
          groupBox2.Enabled = false;
          label3.Enabled = false;
          gradientStyleCombo.Enabled = false;
          label4.Enabled = false;
          startColorChooser.Enabled = false;
          label5.Enabled = false;
          endColorChooser.Enabled = false;

          // Disable texture controls
          groupBox3.Enabled = false;
          label6.Enabled = false;
          textureFileEdit.Enabled = false;
          textureBrowseBtn.Enabled = false;

          // Disable image controls
          groupBox5.Enabled = false;
          label9.Enabled = false;
          imageFileEdit.Enabled = false;
          imageBrowseBtn.Enabled = false;
          label10.Enabled = false;
          imagePositionCombo.Enabled = false;
          label11.Enabled = false;
          transparentColorChooser.Enabled = false;

          // Enable pattern controls
          groupBox6.Enabled = true;
          label12.Enabled = true;
          patternStyleCombo.Enabled = true;
          label13.Enabled = true;
          foreColorChooser.Enabled = true;
          label14.Enabled = true;
          backColorChooser.Enabled = true;

          break;
        // Image is the only case that enables the transparent-color chooser along with the file
        // and positioning inputs.
        case BackgroundType.Image:
          
          // Disable simple controls
          groupBox1.Enabled = false;
          label2.Enabled = false;
          simpleColorChooser.Enabled = false;

          // Disable gradient controls
          groupBox2.Enabled = false;
          label3.Enabled = false;
          gradientStyleCombo.Enabled = false;
          label4.Enabled = false;
          startColorChooser.Enabled = false;
          label5.Enabled = false;
          endColorChooser.Enabled = false;

          // Disable texture controls
          groupBox3.Enabled = false;
          label6.Enabled = false;
          textureFileEdit.Enabled = false;
          textureBrowseBtn.Enabled = false;

          // Enable image controls
          groupBox5.Enabled = true;
          label9.Enabled = true;
          imageFileEdit.Enabled = true;
          imageBrowseBtn.Enabled = true;
          label10.Enabled = true;
          imagePositionCombo.Enabled = true;
          label11.Enabled = true;
          transparentColorChooser.Enabled = true;

          // Disable pattern controls
          groupBox6.Enabled = false;
          label12.Enabled = false;
          patternStyleCombo.Enabled = false;
          label13.Enabled = false;
          foreColorChooser.Enabled = false;
          label14.Enabled = false;
          backColorChooser.Enabled = false;

          break;
        case BackgroundType.Texture:
          
          // Disable simple controls
          groupBox1.Enabled = false;
          label2.Enabled = false;
          simpleColorChooser.Enabled = false;

          // Disable gradient controls
          groupBox2.Enabled = false;
          label3.Enabled = false;
          gradientStyleCombo.Enabled = false;
          label4.Enabled = false;
          startColorChooser.Enabled = false;
          label5.Enabled = false;
          endColorChooser.Enabled = false;

          // Enable texture controls
          groupBox3.Enabled = true;
          label6.Enabled = true;
          textureFileEdit.Enabled = true;
          textureBrowseBtn.Enabled = true;

          // Disable image controls
          groupBox5.Enabled = false;
          label9.Enabled = false;
          imageFileEdit.Enabled = false;
          imageBrowseBtn.Enabled = false;
          label10.Enabled = false;
          imagePositionCombo.Enabled = false;
          label11.Enabled = false;
          transparentColorChooser.Enabled = false;

          // Disable pattern controls
          groupBox6.Enabled = false;
          label12.Enabled = false;
          patternStyleCombo.Enabled = false;
          label13.Enabled = false;
          foreColorChooser.Enabled = false;
          label14.Enabled = false;
          backColorChooser.Enabled = false;
          break;
        // Any value outside the five handled types reaches here. That includes an index cast from
        // a combo that holds more items than these cases cover.
        default:
          // Adding a background type needs a case here and an item at the matching position in
          // InitControls.
          throw new ArgumentException("Unknown background type property value in BackgroundDlg.EnableControls().");
      }
    }

		#region Windows Form Designer generated code
    /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.backgroundTypeCombo = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.gradientStyleCombo = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.textureFileEdit = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.textureBrowseBtn = new System.Windows.Forms.Button();
      this.transparencyUpDown = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.shadeAmountUpDown = new System.Windows.Forms.NumericUpDown();
      this.imageBrowseBtn = new System.Windows.Forms.Button();
      this.label9 = new System.Windows.Forms.Label();
      this.imageFileEdit = new System.Windows.Forms.TextBox();
      this.imagePositionCombo = new System.Windows.Forms.ComboBox();
      this.label10 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.patternStyleCombo = new System.Windows.Forms.ComboBox();
      this.label12 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.closeBtn = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.endColorChooser = new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl();
      this.startColorChooser = new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.backColorChooser = new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl();
      this.foreColorChooser = new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.transparentColorChooser = new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.simpleColorChooser = new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl();
      ((System.ComponentModel.ISupportInitialize)(this.transparencyUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.shadeAmountUpDown)).BeginInit();
      this.SuspendLayout();
      // 
      // backgroundTypeCombo
      // 
      this.backgroundTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.backgroundTypeCombo.Location = new System.Drawing.Point(124, 20);
      this.backgroundTypeCombo.Name = "backgroundTypeCombo";
      this.backgroundTypeCombo.Size = new System.Drawing.Size(112, 21);
      this.backgroundTypeCombo.TabIndex = 1;
      this.backgroundTypeCombo.SelectedIndexChanged += new System.EventHandler(this.backgroundTypeCombo_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(20, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(100, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "&Background Type:";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(88, 88);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(40, 16);
      this.label2.TabIndex = 2;
      this.label2.Text = "C&olor:";
      // 
      // gradientStyleCombo
      // 
      this.gradientStyleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.gradientStyleCombo.Location = new System.Drawing.Point(108, 148);
      this.gradientStyleCombo.Name = "gradientStyleCombo";
      this.gradientStyleCombo.Size = new System.Drawing.Size(128, 21);
      this.gradientStyleCombo.TabIndex = 5;
      this.gradientStyleCombo.SelectedIndexChanged += new System.EventHandler(this.gradientStyleCombo_SelectedIndexChanged);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(20, 152);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(84, 16);
      this.label3.TabIndex = 4;
      this.label3.Text = "&Gradient Style:";
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(64, 184);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(64, 16);
      this.label4.TabIndex = 6;
      this.label4.Text = "&Start Color:";
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(64, 216);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(64, 16);
      this.label5.TabIndex = 8;
      this.label5.Text = "&End Color:";
      // 
      // textureFileEdit
      // 
      this.textureFileEdit.Location = new System.Drawing.Point(36, 304);
      this.textureFileEdit.Name = "textureFileEdit";
      this.textureFileEdit.Size = new System.Drawing.Size(200, 20);
      this.textureFileEdit.TabIndex = 9;
      this.textureFileEdit.Text = "";
      this.textureFileEdit.Leave += new System.EventHandler(this.textureFileEdit_Leave);
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(40, 284);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(108, 16);
      this.label6.TabIndex = 10;
      this.label6.Text = "Te&xture Image File:";
      // 
      // textureBrowseBtn
      // 
      this.textureBrowseBtn.Location = new System.Drawing.Point(160, 276);
      this.textureBrowseBtn.Name = "textureBrowseBtn";
      this.textureBrowseBtn.TabIndex = 8;
      this.textureBrowseBtn.Text = "Browse...";
      this.textureBrowseBtn.Click += new System.EventHandler(this.textureBrowseBtn_Click);
      // 
      // transparencyUpDown
      // 
      this.transparencyUpDown.Location = new System.Drawing.Point(432, 8);
      this.transparencyUpDown.Name = "transparencyUpDown";
      this.transparencyUpDown.Size = new System.Drawing.Size(52, 20);
      this.transparencyUpDown.TabIndex = 2;
      this.transparencyUpDown.ValueChanged += new System.EventHandler(this.transparencyUpDown_ValueChanged);
      this.transparencyUpDown.Leave += new System.EventHandler(this.transparencyUpDown_Leave);
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(344, 12);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(84, 16);
      this.label7.TabIndex = 13;
      this.label7.Text = "&Transparency:";
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(324, 36);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(104, 16);
      this.label8.TabIndex = 15;
      this.label8.Text = "&3D Shade Amount:";
      // 
      // shadeAmountUpDown
      // 
      this.shadeAmountUpDown.Location = new System.Drawing.Point(432, 32);
      this.shadeAmountUpDown.Name = "shadeAmountUpDown";
      this.shadeAmountUpDown.Size = new System.Drawing.Size(52, 20);
      this.shadeAmountUpDown.TabIndex = 3;
      this.shadeAmountUpDown.ValueChanged += new System.EventHandler(this.shadeAmountUpDown_ValueChanged);
      this.shadeAmountUpDown.Leave += new System.EventHandler(this.shadeAmountUpDown_Leave);
      // 
      // imageBrowseBtn
      // 
      this.imageBrowseBtn.Location = new System.Drawing.Point(408, 84);
      this.imageBrowseBtn.Name = "imageBrowseBtn";
      this.imageBrowseBtn.TabIndex = 10;
      this.imageBrowseBtn.Text = "Browse...";
      this.imageBrowseBtn.Click += new System.EventHandler(this.imageBrowseBtn_Click);
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(312, 92);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(68, 16);
      this.label9.TabIndex = 17;
      this.label9.Text = "&Image File:";
      // 
      // imageFileEdit
      // 
      this.imageFileEdit.Location = new System.Drawing.Point(308, 112);
      this.imageFileEdit.Name = "imageFileEdit";
      this.imageFileEdit.Size = new System.Drawing.Size(176, 20);
      this.imageFileEdit.TabIndex = 11;
      this.imageFileEdit.Text = "";
      this.imageFileEdit.Leave += new System.EventHandler(this.imageFileEdit_Leave);
      // 
      // imagePositionCombo
      // 
      this.imagePositionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.imagePositionCombo.Location = new System.Drawing.Point(388, 140);
      this.imagePositionCombo.Name = "imagePositionCombo";
      this.imagePositionCombo.Size = new System.Drawing.Size(96, 21);
      this.imagePositionCombo.TabIndex = 12;
      this.imagePositionCombo.SelectedIndexChanged += new System.EventHandler(this.imagePositionCombo_SelectedIndexChanged);
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(316, 144);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(68, 16);
      this.label10.TabIndex = 20;
      this.label10.Text = "P&ositioning:";
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(276, 176);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(100, 16);
      this.label11.TabIndex = 22;
      this.label11.Text = "T&ransparent Color:";
      // 
      // patternStyleCombo
      // 
      this.patternStyleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.patternStyleCombo.Location = new System.Drawing.Point(368, 236);
      this.patternStyleCombo.Name = "patternStyleCombo";
      this.patternStyleCombo.Size = new System.Drawing.Size(116, 21);
      this.patternStyleCombo.TabIndex = 14;
      this.patternStyleCombo.SelectedIndexChanged += new System.EventHandler(this.patternStyleCombo_SelectedIndexChanged);
      // 
      // label12
      // 
      this.label12.Location = new System.Drawing.Point(288, 240);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(76, 16);
      this.label12.TabIndex = 24;
      this.label12.Text = "&Pattern Style:";
      // 
      // label13
      // 
      this.label13.Location = new System.Drawing.Point(280, 272);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(96, 16);
      this.label13.TabIndex = 26;
      this.label13.Text = "&Foreground Color:";
      // 
      // label14
      // 
      this.label14.Location = new System.Drawing.Point(276, 304);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(100, 16);
      this.label14.TabIndex = 28;
      this.label14.Text = "Bac&kground Color:";
      // 
      // closeBtn
      // 
      this.closeBtn.Location = new System.Drawing.Point(216, 344);
      this.closeBtn.Name = "closeBtn";
      this.closeBtn.TabIndex = 17;
      this.closeBtn.Text = "&Close";
      this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
      // 
      // groupBox2
      // 
      this.groupBox2.Location = new System.Drawing.Point(8, 128);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(236, 116);
      this.groupBox2.TabIndex = 31;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Gradient Background:";
      // 
      // endColorChooser
      // 
      this.endColorChooser.Color = System.Drawing.Color.White;
      this.endColorChooser.Location = new System.Drawing.Point(132, 212);
      this.endColorChooser.Name = "endColorChooser";
      this.endColorChooser.Size = new System.Drawing.Size(102, 24);
      this.endColorChooser.TabIndex = 7;
      this.endColorChooser.ColorChangedEvent += new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl.ColorChangedEventHandler(this.endColorChooser_ColorChangedEvent);
      // 
      // startColorChooser
      // 
      this.startColorChooser.Color = System.Drawing.Color.White;
      this.startColorChooser.Location = new System.Drawing.Point(132, 180);
      this.startColorChooser.Name = "startColorChooser";
      this.startColorChooser.Size = new System.Drawing.Size(102, 24);
      this.startColorChooser.TabIndex = 6;
      this.startColorChooser.ColorChangedEvent += new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl.ColorChangedEventHandler(this.startColorChooser_ColorChangedEvent);
      // 
      // groupBox3
      // 
      this.groupBox3.Location = new System.Drawing.Point(8, 256);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(236, 76);
      this.groupBox3.TabIndex = 32;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Texture Background:";
      // 
      // groupBox6
      // 
      this.groupBox6.Location = new System.Drawing.Point(268, 216);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Size = new System.Drawing.Size(224, 116);
      this.groupBox6.TabIndex = 35;
      this.groupBox6.TabStop = false;
      this.groupBox6.Text = "Pattern Background:";
      // 
      // backColorChooser
      // 
      this.backColorChooser.Color = System.Drawing.Color.White;
      this.backColorChooser.Location = new System.Drawing.Point(380, 300);
      this.backColorChooser.Name = "backColorChooser";
      this.backColorChooser.Size = new System.Drawing.Size(102, 24);
      this.backColorChooser.TabIndex = 16;
      this.backColorChooser.ColorChangedEvent += new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl.ColorChangedEventHandler(this.backColorChooser_ColorChangedEvent);
      // 
      // foreColorChooser
      // 
      this.foreColorChooser.Color = System.Drawing.Color.White;
      this.foreColorChooser.Location = new System.Drawing.Point(380, 268);
      this.foreColorChooser.Name = "foreColorChooser";
      this.foreColorChooser.Size = new System.Drawing.Size(102, 24);
      this.foreColorChooser.TabIndex = 15;
      this.foreColorChooser.ColorChangedEvent += new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl.ColorChangedEventHandler(this.foreColorChooser_ColorChangedEvent);
      // 
      // groupBox5
      // 
      this.groupBox5.Location = new System.Drawing.Point(268, 64);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(224, 140);
      this.groupBox5.TabIndex = 34;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "Image Background:";
      // 
      // transparentColorChooser
      // 
      this.transparentColorChooser.Color = System.Drawing.Color.White;
      this.transparentColorChooser.Location = new System.Drawing.Point(380, 172);
      this.transparentColorChooser.Name = "transparentColorChooser";
      this.transparentColorChooser.Size = new System.Drawing.Size(102, 24);
      this.transparentColorChooser.TabIndex = 13;
      this.transparentColorChooser.ColorChangedEvent += new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl.ColorChangedEventHandler(this.transparentColorChooser_ColorChangedEvent);
      // 
      // groupBox1
      // 
      this.groupBox1.Location = new System.Drawing.Point(8, 64);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(236, 52);
      this.groupBox1.TabIndex = 30;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Simple Background:";
      // 
      // simpleColorChooser
      // 
      this.simpleColorChooser.Color = System.Drawing.Color.White;
      this.simpleColorChooser.Location = new System.Drawing.Point(132, 84);
      this.simpleColorChooser.Name = "simpleColorChooser";
      this.simpleColorChooser.Size = new System.Drawing.Size(102, 24);
      this.simpleColorChooser.TabIndex = 4;
      this.simpleColorChooser.ColorChangedEvent += new SolvoTro.IxsaVex.Charting.IxsaVexColorChooserCtrl.ColorChangedEventHandler(this.simpleColorChooser_ColorChangedEvent);
      // 
      // BackgroundDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(504, 373);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.closeBtn,
                                                                  this.label14,
                                                                  this.label13,
                                                                  this.label12,
                                                                  this.patternStyleCombo,
                                                                  this.backColorChooser,
                                                                  this.foreColorChooser,
                                                                  this.label11,
                                                                  this.label10,
                                                                  this.imagePositionCombo,
                                                                  this.imageBrowseBtn,
                                                                  this.label9,
                                                                  this.imageFileEdit,
                                                                  this.label8,
                                                                  this.shadeAmountUpDown,
                                                                  this.label7,
                                                                  this.transparencyUpDown,
                                                                  this.transparentColorChooser,
                                                                  this.textureBrowseBtn,
                                                                  this.label6,
                                                                  this.textureFileEdit,
                                                                  this.label5,
                                                                  this.label4,
                                                                  this.label3,
                                                                  this.gradientStyleCombo,
                                                                  this.endColorChooser,
                                                                  this.startColorChooser,
                                                                  this.label2,
                                                                  this.label1,
                                                                  this.simpleColorChooser,
                                                                  this.backgroundTypeCombo,
                                                                  this.groupBox3,
                                                                  this.groupBox1,
                                                                  this.groupBox6,
                                                                  this.groupBox5,
                                                                  this.groupBox2});
      this.Name = "BackgroundDlg";
      this.Text = "Background Editor";
      ((System.ComponentModel.ISupportInitialize)(this.transparencyUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.shadeAmountUpDown)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion
    // Private event handlers
    /////////////////////////

    private void backgroundTypeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // SelectedIndex is -1 when no item is selected. The guard keeps -1 from being cast to a
      // BackgroundType and passed to EnableControls, where it would hit the default and throw.
      if (backgroundTypeCombo.SelectedIndex != -1)
      {
        // Picking the fourth item, Texture, gives index 3, which must equal
        // BackgroundType.Texture. The property is set before EnableControls so that the switch
        // reads the new type.
        background.BackgroundType = (BackgroundType) backgroundTypeCombo.SelectedIndex;
        EnableControls();
      }
    }

    private void gradientStyleCombo_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Same -1 guard as the type combo; no enabling step follows, because gradient style does not
      // change which controls apply.
      if (gradientStyleCombo.SelectedIndex != -1)
      {
        background.GradientStyle = (GradientType) gradientStyleCombo.SelectedIndex;
      }
    }

    /// <summary>
    /// Opens a file dialog for the texture image, then copies the chosen path into both the edit
    /// box and background.
    /// </summary>
    private void textureBrowseBtn_Click(object sender, System.EventArgs e)
    {
      // Any exception from showing the file dialog or assigning the property is caught and
      // discarded. The dialog then stays open with no message.
      try
      {
        // Prompt user for filename
        OpenFileDialog	objDlg = new OpenFileDialog();
        // The single filter accepts every file, so the type of the chosen file is not checked
        // here.
        objDlg.Filter = "All files (*.*)|*.*";
        objDlg.FilterIndex = 1;
        // These flags make the file dialog accept only an existing file in an existing folder.
        // Text typed into the edit box gets no such check.
        objDlg.CheckFileExists = true;
        objDlg.CheckPathExists = true;
        // Only OK changes anything. Cancel leaves both the edit box and background as they were.
        if (objDlg.ShowDialog() == DialogResult.OK)
        {
          // Update our control and background style setting
          textureFileEdit.Text = objDlg.FileName;
          // The edit box is updated first. If this setter throws, the catch below hides it, and
          // the box shows the new path while background keeps the old one.
          background.TextureImageFile = textureFileEdit.Text;
        }
      }
      catch (Exception)
      {}
    }

    private void textureFileEdit_Leave(object sender, System.EventArgs e)
    {
      // Runs on every focus loss, whether or not the text changed, and passes the text through as
      // typed, including an empty string.
      background.TextureImageFile = textureFileEdit.Text;
    }

    private void transparencyUpDown_Leave(object sender, System.EventArgs e)
    {
      // Writes even while disableUpdates is set, so the value also reaches background when focus
      // leaves the control. The decimal-to-int cast truncates, but with the default of zero
      // decimal places the value is already whole.
      background.Transparency = (int) transparencyUpDown.Value;
    }

    private void transparencyUpDown_ValueChanged(object sender, System.EventArgs e)
    {
      // Skipped while InitControls loads the value that came from background in the first place.
      if (!disableUpdates)
      {
        background.Transparency = (int) transparencyUpDown.Value;
      }
    }

    private void shadeAmountUpDown_Leave(object sender, System.EventArgs e)
    {
      // Same pattern as the transparency handler: a write on focus loss regardless of the flag.
      background.Shade3DAmount = (int) shadeAmountUpDown.Value;
    }

    private void shadeAmountUpDown_ValueChanged(object sender, System.EventArgs e)
    {
      // Muted during loading exactly as transparency is.
      if (!disableUpdates)
      {
        background.Shade3DAmount = (int) shadeAmountUpDown.Value;
      }
    }

    /// <summary>
    /// Mirrors textureBrowseBtn_Click but targets ImageFile: same filter and existence checks, same
    /// edit-box-then-property order, and same discarded exceptions.
    /// </summary>
    private void imageBrowseBtn_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Prompt user for filename
        OpenFileDialog	objDlg = new OpenFileDialog();
        objDlg.Filter = "All files (*.*)|*.*";
        objDlg.FilterIndex = 1;
        objDlg.CheckFileExists = true;
        objDlg.CheckPathExists = true;
        if (objDlg.ShowDialog() == DialogResult.OK)
        {
          // Update our control and background style setting
          imageFileEdit.Text = objDlg.FileName;
          // Set after the edit box, so a failure in this setter leaves the two out of step without
          // any message.
          background.ImageFile = imageFileEdit.Text;
        }
      }
      catch (Exception)
      {}
    }

    private void imageFileEdit_Leave(object sender, System.EventArgs e)
    {
      // Like the texture edit: it writes unchecked text on each focus loss.
      background.ImageFile = imageFileEdit.Text;
    }

    private void imagePositionCombo_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Guards the cast; -1 has no PositionEffect item to map to.
      if (imagePositionCombo.SelectedIndex != -1)
      {
        // Index 0, 1 or 2 becomes Center, Stretch or Tile, matching the order in which
        // InitControls added them.
        background.Position = (PositionEffect) imagePositionCombo.SelectedIndex;
      }
    }

    private void patternStyleCombo_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Guard is required here, because Items[-1] would throw rather than produce a style.
      if (patternStyleCombo.SelectedIndex != -1)
      {
        // Reads back the boxed HatchStyle stored in the list instead of casting the index. For
        // example, index 0 yields BackwardDiagonal whatever its numeric enum value is.
        background.PatternStyle = (HatchStyle) patternStyleCombo.Items[patternStyleCombo.SelectedIndex];
      }
    }

    private void simpleColorChooser_ColorChangedEvent(object sender, System.EventArgs e)
    {
      // Copied on every color change, whichever background type is active, so inactive settings
      // can still be edited through code that changes the chooser.
      background.Color = simpleColorChooser.Color;
    }

    private void startColorChooser_ColorChangedEvent(object sender, System.EventArgs e)
    {
      // Start and end colors are written independently, and each change is stored at once.
      background.GradientStartColor = startColorChooser.Color;
    }

    private void endColorChooser_ColorChangedEvent(object sender, System.EventArgs e)
    {
      background.GradientEndColor = endColorChooser.Color;
    }

    private void transparentColorChooser_ColorChangedEvent(object sender, System.EventArgs e)
    {
      // Stored as a plain property; nothing in this dialog applies it to the image.
      background.TransparentColor = transparentColorChooser.Color;
    }

    private void foreColorChooser_ColorChangedEvent(object sender, System.EventArgs e)
    {
      // Foreground and background pattern colors are each written by their own chooser's event.
      background.PatternForegroundColor = foreColorChooser.Color;
    }

    private void backColorChooser_ColorChangedEvent(object sender, System.EventArgs e)
    {
      background.PatternBackgroundColor = backColorChooser.Color;
    }

    private void closeBtn_Click(object sender, System.EventArgs e)
    {
      // Every change is already in background, so OK carries no pending edits. Setting
      // DialogResult closes the form when it was opened with ShowDialog.
      this.DialogResult = DialogResult.OK;
    }
  }
}
