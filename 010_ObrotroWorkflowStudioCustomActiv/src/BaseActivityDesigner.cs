/*
 * Paints workflow activities in the designer as rounded, glossy tiles: a background bitmap with
 * border, tint, selection glow and shine, then the activity icon and name, plus a small exception
 * icon when the activity has fault handlers. Appearance values (image, colors, font, radius, glow,
 * default size) come from the first BaseActivityDesignerAttribute on the activity's type and are
 * read once during Initialize, with fixed defaults for values left unset. In the first designer
 * view the tile has a fixed DefaultSize and only the tile is drawn. In other views the tile sits
 * behind the expanded contents, which get an expand button, contained designers, connectors and
 * help text. Static path builders (rounded, top-rounded and a bottom ellipse) feed DrawBackground,
 * which layers them in a fixed order.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
  using System.Runtime.CompilerServices;
  
  
  /// <summary>
  /// Extends SequenceDesigner; most appearance members are plain get/set properties over the fields
  /// below, and InitParameters fills in their defaults.
  /// </summary>
  public class BaseActivityDesigner : SequenceDesigner
  {
    
    /// <summary>
    /// Icon loaded from the attribute's resource name or the bundled default; stays null if the
    /// activity type has no designer attribute, which makes DrawImageAndText skip all drawing.
    /// </summary>
    private System.Drawing.Image activityImage;
    
    /// <summary>
    /// Exception icon drawn near the bottom-right corner when HasFaultHandlers is true; it is drawn
    /// from a fixed 16x16 source area.
    /// </summary>
    private System.Drawing.Image faultHandlerExistsImage;
    
    /// <summary>
    /// Returned by OnLayoutSize in the first view and used by OnPaint while Bounds has zero width;
    /// 180x48 unless the attribute gives a width or height.
    /// </summary>
    private System.Drawing.Size defaultSize = new System.Drawing.Size();
    
    /// <summary>
    /// Local paint area with origin (0,0), recomputed on every first-view paint.
    /// </summary>
    private System.Drawing.Rectangle clientRectangle;
    
    private System.Drawing.Size imageScaleSize = new System.Drawing.Size();
    
    /// <summary>
    /// Fills the whole outer rounded path before the translucent back color is layered on top, so
    /// it shows through that tint.
    /// </summary>
    private System.Drawing.Color maskColor = System.Drawing.Color.Black;
    
    private string textFontFamily;
    
    private int textFontSize;
    
    private System.Drawing.Color textForeColor;
    
    private string text;
    
    private int shapeRadius;
    
    private System.Drawing.Color backColor;
    
    private System.Drawing.Color innerBorderColor;
    
    private System.Drawing.Color outerBorderColor;
    
    private System.Drawing.Color shineColor;
    
    private System.Drawing.Color glowColor;
    
    /// <summary>
    /// Used as the alpha passed to Color.FromArgb for the glow centre when the designer is
    /// selected, so it has to stay within 0 to 255; set to 200 when the attribute gives 0.
    /// </summary>
    private int glowIntensity;
    
    /// <summary>
    /// Together with isKeyDown and isMouseDown, feeds isPressed and State.
    /// </summary>
    private bool isHovered;
    
    /// <summary>
    /// Set while Space is held in the first view; see OnKeyDown and OnKeyUp.
    /// </summary>
    private bool isKeyDown;
    
    private bool isMouseDown;
    
    protected override void Initialize(Activity activity)
    {
      // InitParameters and the lines after it read the activity through this designer, so the base
      // initialization has to come first.
      base.Initialize(activity);
      this.InitParameters(activity);
      // A handler is attached only when the host offers ISelectionService.
      ISelectionService selectionService = ((ISelectionService)(this.GetService(typeof(ISelectionService))));
      if ((selectionService != null))
      {
        selectionService.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
      }
      // Border colors are fixed here rather than read from the attribute: a white outer stroke and
      // a black inner stroke.
      this.OuterBorderColor = Color.White;
      this.InnerBorderColor = Color.Black;
      // Goes through the Text setter, so an empty name leaves Text unchanged and a new name
      // triggers PerformLayout.
      this.Text = activity.Name;
      this.faultHandlerExistsImage = global::Obrotro.WorkflowStudio.CustomActivities.Designers.Properties.Resources.System_Workflow_ComponentModel_Resources_Exception;
    }
    
    /// <summary>
    /// Returns the image chosen in InitParameters; the protected setter stores nothing, so an
    /// assignment to Image does not replace it.
    /// </summary>
    public override System.Drawing.Image Image
    {
      get
      {
        return this.activityImage;
      }
      protected set
      {
      }
    }
    
    /// <summary>
    /// True when any direct FaultHandlersActivity child of a composite activity contains at least
    /// one FaultHandlerActivity; for a non-composite activity the result is always false.
    /// </summary>
    protected bool HasFaultHandlers
    {
      get
      {
        bool handlerExists = false;
        if ((this.Activity is System.Workflow.ComponentModel.CompositeActivity))
        {
          foreach (Activity _activity in ((CompositeActivity)(this.Activity)).Activities)
          {
            if ((_activity is FaultHandlersActivity))
            {
              FaultHandlersActivity activity = (_activity as FaultHandlersActivity);
              foreach (Activity handlerActivity in activity.Activities)
              {
                if ((handlerActivity is FaultHandlerActivity))
                {
                  handlerExists = true;
                  break;
                }
              }
            }
          }
        }
        return handlerExists;
      }
    }
    
    /// <summary>
    /// Reads the first BaseActivityDesignerAttribute declared directly on the activity type,
    /// without searching inherited attributes. When the type has no such attribute, nothing is set:
    /// colors and sizes keep their field defaults and the image stays null.
    /// </summary>
    private void InitParameters(Activity activity)
    {
      System.Type type = this.Activity.GetType();
      object[] attributes = type.GetCustomAttributes(typeof(BaseActivityDesignerAttribute), false);
      if ((attributes.Length != 0))
      {
        Type assemblyType = (attributes[0] as BaseActivityDesignerAttribute).AssemblyType;
        string imageResourceName = (attributes[0] as BaseActivityDesignerAttribute).ImageResourceName;
        System.IO.Stream imageStream = null;
        if ((assemblyType != null))
        {
          // Looks up the resource name scoped to AssemblyType's namespace inside that type's
          // assembly.
          imageStream = assemblyType.Module.Assembly.GetManifestResourceStream(assemblyType, imageResourceName);
        }
        if ((imageStream == null))
        {
          // Falls back to the activity type's own assembly and namespace when AssemblyType is null
          // or the first lookup found nothing.
          imageStream = activity.GetType().Module.Assembly.GetManifestResourceStream(activity.GetType(), imageResourceName);
        }
        if ((imageStream != null))
        {
          this.activityImage = new System.Drawing.Bitmap(imageStream);
        }
        else
        {
          // Neither assembly has the resource, so the bundled default icon is used.
          this.activityImage = global::Obrotro.WorkflowStudio.CustomActivities.Designers.Properties.Resources.ActivityDefault32;
        }
        string backColorStr = (attributes[0] as BaseActivityDesignerAttribute).BackColor;
        // Only the back color treats an empty string like null; the other color strings below go
        // to Color.FromName whenever they are non-null, including when empty.
        if (((backColorStr != null) 
              && (backColorStr.Length > 0)))
        {
          this.BackColor = System.Drawing.Color.FromName(backColorStr);
        }
        else
        {
          this.BackColor = System.Drawing.Color.RoyalBlue;
        }
        string shineColorStr = (attributes[0] as BaseActivityDesignerAttribute).ShineColor;
        if ((shineColorStr != null))
        {
          this.ShineColor = System.Drawing.Color.FromName(shineColorStr);
        }
        else
        {
          this.ShineColor = System.Drawing.Color.White;
        }
        string glowColorStr = (attributes[0] as BaseActivityDesignerAttribute).GlowColor;
        if ((glowColorStr != null))
        {
          this.GlowColor = System.Drawing.Color.FromName(glowColorStr);
        }
        else
        {
          this.GlowColor = System.Drawing.Color.LightBlue;
        }
        // Zero marks "not set" for this and every integer value below, so an explicit 0 in the
        // attribute is replaced by the default.
        int glowIntensity = (attributes[0] as BaseActivityDesignerAttribute).GlowIntensity;
        if ((glowIntensity != 0))
        {
          this.GlowIntensity = glowIntensity;
        }
        else
        {
          // Writes the field directly; the property setter stores the same value, so the effect is
          // identical.
          this.glowIntensity = 200;
        }
        string maskColorStr = (attributes[0] as BaseActivityDesignerAttribute).MaskColor;
        if ((maskColorStr != null))
        {
          this.MaskColor = System.Drawing.Color.FromName(maskColorStr);
        }
        else
        {
          this.MaskColor = System.Drawing.Color.Black;
        }
        string textForeColorStr = (attributes[0] as BaseActivityDesignerAttribute).TextForeColor;
        if ((textForeColorStr != null))
        {
          this.TextForeColor = System.Drawing.Color.FromName(textForeColorStr);
        }
        else
        {
          this.TextForeColor = System.Drawing.Color.White;
        }
        string textFontFamily = (attributes[0] as BaseActivityDesignerAttribute).TextFontFamily;
        // Font family and size fall back to Arial 10; DrawImageAndText always draws the name bold.
        if ((textFontFamily != null))
        {
          this.TextFontFamily = textFontFamily;
        }
        else
        {
          this.TextFontFamily = "Arial";
        }
        int textFontSize = (attributes[0] as BaseActivityDesignerAttribute).TextFontSize;
        if ((textFontSize != 0))
        {
          this.TextFontSize = textFontSize;
        }
        else
        {
          this.TextFontSize = 10;
        }
        // Corner radius for the background paths, 5 when unset.
        int shapeRadius = (attributes[0] as BaseActivityDesignerAttribute).ShapeRadius;
        if ((shapeRadius != 0))
        {
          this.ShapeRadius = shapeRadius;
        }
        else
        {
          this.ShapeRadius = 5;
        }
        // For example, an attribute with Width 0 and Height 60 yields a DefaultSize of 180x60.
        int width = (attributes[0] as BaseActivityDesignerAttribute).Width;
        if ((width == 0))
        {
          width = 180;
        }
        int height = (attributes[0] as BaseActivityDesignerAttribute).Height;
        if ((height == 0))
        {
          height = 48;
        }
        this.DefaultSize = new System.Drawing.Size(width, height);
      }
    }
    
    private void OnSelectionChanged(object sender, System.EventArgs args)
    {
    }
    
    public System.Drawing.Size DefaultSize
    {
      get
      {
        return this.defaultSize;
      }
      set
      {
        this.defaultSize = value;
      }
    }
    
    public System.Drawing.Rectangle ClientRectangle
    {
      get
      {
        return this.clientRectangle;
      }
      set
      {
        this.clientRectangle = value;
      }
    }
    
    /// <summary>
    /// In the first view the icon rectangle is computed from Bounds (centered, 4px below the top);
    /// other views keep the base layout.
    /// </summary>
    protected override System.Drawing.Rectangle ImageRectangle
    {
      get
      {
        if ((this.ActiveView == this.Views[0]))
        {
          return this.CalcImageRectangle();
        }
        return base.ImageRectangle;
      }
    }
    
    protected override System.Drawing.Rectangle TextRectangle
    {
      get
      {
        return base.TextRectangle;
      }
    }
    
    /// <summary>
    /// Fixes the first view at DefaultSize regardless of its content; other views size themselves
    /// through SequenceDesigner.
    /// </summary>
    protected override System.Drawing.Size OnLayoutSize(System.Workflow.ComponentModel.Design.ActivityDesignerLayoutEventArgs e)
    {
      if ((this.ActiveView == this.Views[0]))
      {
        return this.DefaultSize;
      }
      return base.OnLayoutSize(e);
    }
    
    /// <summary>
    /// Hides the base Bounds with a rectangle rebuilt from Location and Size; the members of this
    /// class that read Bounds get this version.
    /// </summary>
    public new System.Drawing.Rectangle Bounds
    {
      get
      {
        return new System.Drawing.Rectangle(this.Location, this.Size);
      }
    }
    
    public System.Drawing.Size ImageScaleSize
    {
      get
      {
        return this.imageScaleSize;
      }
      set
      {
        this.imageScaleSize = value;
      }
    }
    
    /// <summary>
    /// Centers the image horizontally with a 4px top margin; for example, Bounds (100,50,180,48)
    /// and a 32x32 image give (174,54,32,32).
    /// </summary>
    private System.Drawing.Rectangle CalcImageRectangle()
    {
      System.Drawing.Rectangle rect = this.Bounds;
      System.Drawing.Size imageSize = this.Image.Size;
      return new System.Drawing.Rectangle() {
        X = (rect.Left + ((rect.Width - imageSize.Width) 
              / 2)), 
        Y = (rect.Top + 4), 
        Size = imageSize};
    }
    
    /// <summary>
    /// Places text under the image rectangle with a 2px side margin; in the first view, Bounds
    /// (0,0,180,48) and a 32px image at Y=4 give (2,36,176,15).
    /// </summary>
    private System.Drawing.Rectangle CalcTextRectangle()
    {
      System.Drawing.Rectangle rect = this.Bounds;
      System.Drawing.Rectangle imgRect = this.ImageRectangle;
      System.Drawing.Size imageSize = this.Image.Size;
      return new System.Drawing.Rectangle((rect.Left + 2), imgRect.Bottom, (rect.Width - 4), ((rect.Height - imgRect.Height) 
              - 1));
    }
    
    [DefaultValueAttribute(typeof(System.Drawing.Color), "Black")]
    public System.Drawing.Color MaskColor
    {
      get
      {
        return this.maskColor;
      }
      set
      {
        this.maskColor = value;
      }
    }
    
    public string TextFontFamily
    {
      get
      {
        return this.textFontFamily;
      }
      set
      {
        this.textFontFamily = value;
      }
    }
    
    public int TextFontSize
    {
      get
      {
        return this.textFontSize;
      }
      set
      {
        this.textFontSize = value;
      }
    }
    
    public System.Drawing.Color TextForeColor
    {
      get
      {
        return this.textForeColor;
      }
      set
      {
        this.textForeColor = value;
      }
    }
    
    /// <summary>
    /// Ignores null, empty and unchanged values, and runs layout again only when the text actually
    /// changes.
    /// </summary>
    public override string Text
    {
      get
      {
        return this.text;
      }
      protected set
      {
        if ((((value != null) 
                    && (value.Length != 0)) 
                    && (this.text != value)))
        {
          this.text = value;
          this.PerformLayout();
        }
      }
    }
    
    public int ShapeRadius
    {
      get
      {
        return this.shapeRadius;
      }
      set
      {
        this.shapeRadius = value;
      }
    }
    
    /// <summary>
    /// The color setters here store a value only when it differs, and none of them invalidates, so
    /// a change shows only on the next paint.
    /// </summary>
    public virtual System.Drawing.Color BackColor
    {
      get
      {
        return this.backColor;
      }
      set
      {
        if ((this.backColor.Equals(value) != true))
        {
          this.backColor = value;
        }
      }
    }
    
    public virtual System.Drawing.Color InnerBorderColor
    {
      get
      {
        return this.innerBorderColor;
      }
      set
      {
        if ((this.innerBorderColor != value))
        {
          this.innerBorderColor = value;
        }
      }
    }
    
    public virtual System.Drawing.Color OuterBorderColor
    {
      get
      {
        return this.outerBorderColor;
      }
      set
      {
        if ((this.outerBorderColor != value))
        {
          this.outerBorderColor = value;
        }
      }
    }
    
    public virtual System.Drawing.Color ShineColor
    {
      get
      {
        return this.shineColor;
      }
      set
      {
        if ((this.shineColor != value))
        {
          this.shineColor = value;
        }
      }
    }
    
    public virtual System.Drawing.Color GlowColor
    {
      get
      {
        return this.glowColor;
      }
      set
      {
        if ((this.glowColor != value))
        {
          this.glowColor = value;
        }
      }
    }
    
    public int GlowIntensity
    {
      get
      {
        return this.glowIntensity;
      }
      set
      {
        this.glowIntensity = value;
      }
    }
    
    /// <summary>
    /// Pressed while Space is held, or while the mouse button is down with the pointer still over
    /// the designer.
    /// </summary>
    private bool isPressed
    {
      get
      {
        return (this.isKeyDown 
                    || (this.isMouseDown && this.isHovered));
      }
    }
    
    /// <summary>
    /// Checked in priority order: pressed, then hot (hovered), then Default for a selected
    /// designer, else Normal.
    /// </summary>
    [BrowsableAttribute(false)]
    public System.Windows.Forms.VisualStyles.PushButtonState State
    {
      get
      {
        if (this.isPressed)
        {
          return System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
        }
        else
        {
          if (this.isHovered)
          {
            return System.Windows.Forms.VisualStyles.PushButtonState.Hot;
          }
          else
          {
            if (this.IsSelected)
            {
              return System.Windows.Forms.VisualStyles.PushButtonState.Default;
            }
          }
        }
        return System.Windows.Forms.VisualStyles.PushButtonState.Normal;
      }
    }
    
    /// <summary>
    /// Returns no connector rectangles, so the connector drawing in OnPaint draws nothing for this
    /// designer.
    /// </summary>
    protected override System.Drawing.Rectangle[] GetConnectors()
    {
      System.Drawing.Rectangle[] rectArray = new System.Drawing.Rectangle[0];
      return rectArray;
    }
    
    /// <summary>
    /// Only the first view tracks Space for the pressed state; every path still passes the key on
    /// to the base.
    /// </summary>
    protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
    {
      if ((this.ActiveView == this.Views[0]))
      {
        if ((e.KeyCode == System.Windows.Forms.Keys.Space))
        {
          this.isKeyDown = true;
          // Repaints so that State can reflect the new key state.
          this.Invalidate();
        }
        base.OnKeyDown(e);
        return;
      }
      base.OnKeyDown(e);
    }
    
    protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
    {
      if ((this.ActiveView == this.Views[0]))
      {
        // Clears the flag only if a Space press set it, so any other key-up does nothing.
        if ((this.isKeyDown 
                    && (e.KeyCode == System.Windows.Forms.Keys.Space)))
        {
          this.isKeyDown = false;
          this.Invalidate();
        }
        base.OnKeyUp(e);
        return;
      }
      base.OnKeyUp(e);
    }
    
    /// <summary>
    /// The first view draws only the tile, with icon and name centered. Other views draw the tile,
    /// then a white rounded panel over the contained view, then the top-aligned icon and name, then
    /// the expand button, the children, and connectors or help text.
    /// </summary>
    protected override void OnPaint(System.Workflow.ComponentModel.Design.ActivityDesignerPaintEventArgs e)
    {
      if ((this.ActiveView == this.Views[0]))
      {
        // The background is rendered in local coordinates and placed at Bounds.X/Y; until layout
        // gives a width, DefaultSize is used instead.
        this.ClientRectangle = (this.Bounds.Size.Width > 0 ? new Rectangle(new Point(0, 0), this.Bounds.Size) : new Rectangle(new Point(0, 0), this.DefaultSize));
        
        using (GraphicsPath graphicsPath = CreateRoundRectangle(this.ClientRectangle, 5))
        {
          // Rendered as hovered, animating and enabled but not pressed; the bitmap is disposed
          // right after it is drawn.
          using (Image backForeGroundImage = CreateBackgroundFrame(this.ClientRectangle, false, true, true, true, 1.0f))
          {
            e.Graphics.DrawImage(backForeGroundImage, new Point(this.Bounds.X, this.Bounds.Y));
          }
        }
        
        DrawImageAndText(this.ClientRectangle, e.Graphics, true);
        return;
      }
      // Other views draw in local coordinates sized to Bounds, with no DefaultSize fallback.
      Rectangle rect = new Rectangle(new Point(0, 0), this.Bounds.Size);
      
      if (e == null)
      {
        throw new ArgumentNullException("e");
      }
      using (GraphicsPath graphicsPath = CreateRoundRectangle(rect, this.ShapeRadius))
      {
        using (Image backForeGroundImage = CreateBackgroundFrame(rect, false, true, true, true, 1.0f))
        {
          e.Graphics.DrawImage(backForeGroundImage, new Point(this.Bounds.X, this.Bounds.Y));
        }
      }
      
      // Forces the expanded state, so this block and the later painting of children and help text
      // always run.
      this.Expanded = true;
      if (this.Expanded)
      {
        // Fills the contained view's bounds with white in a rounded shape, so the children draw on
        // a plain panel over the tile.
        using (GraphicsPath connectorPath = CreateRoundRectangle(this.ActiveView.AssociatedDesigner.Bounds, this.ShapeRadius))
        {
          using (SolidBrush connectorBrush = new SolidBrush(Color.White))
          {
            e.Graphics.FillPath(connectorBrush, connectorPath);
          }
        }
      }
      
      // Passing false keeps the icon and name 3px from the top, leaving room below for the
      // expanded contents.
      DrawImageAndText(rect, e.Graphics, false);
      
      // Expand button, children and connectors are painted only when the theme is a
      // CompositeDesignerTheme.
      CompositeDesignerTheme theme = (e.DesignerTheme as CompositeDesignerTheme);
      if (theme != null)
      {
        if (this.CanExpandCollapse)
        {
          // Keeps the base X position and size but moves the button under the icon.
          Rectangle expandButtonRectangle = this.ExpandButtonRectangle;
          // Puts the button 3px below the icon height from the designer top, e.g. top+35 for a 32px icon.
          expandButtonRectangle.Y = (this.Bounds.Y + this.Image.Height + 3);
          if (!(expandButtonRectangle.Size.IsEmpty))
          {
            ActivityDesignerPaint.DrawExpandButton(e.Graphics, expandButtonRectangle, !(this.Expanded), theme);
          }
        }
        
        if (this.Expanded)
        {
          // Children paint after the tile and panel so they appear on top.
          this.PaintContainedDesigners(e);
        }
      }
      
      theme = (e.DesignerTheme as CompositeDesignerTheme);
      if ((this.Expanded && (theme != null)))
      {
        Rectangle helpTextRectangle = this.HelpTextRectangle;
        // Plain connectors are drawn while a drop target is active or when there is no help text
        // area; otherwise the help text is drawn between two halves of a connector.
        if (((this.CurrentDropTarget != -1) 
                    || helpTextRectangle.Size.IsEmpty))
        {
          Point[] connectorLine;
          Rectangle[] connectors = this.GetConnectors();
          // Caps depend on position: with 3 connectors the first and last get no caps and the
          // middle one gets both; with 2, the first gets only the start cap and the second only
          // the end cap; a single connector gets none.
          for (int i = 0; (i < connectors.Length); i = (i + 1))
          {
            // The connector at the current drop target uses the drop indicator pen.
            Pen connectorPen = ((i == this.CurrentDropTarget) ? e.AmbientTheme.DropIndicatorPen : theme.ForegroundPen);
            LineAnchor connectorStartCap = (((i == 0) 
                        && (connectors.Length > 2)) || (i == (connectors.Length - 1))) ? LineAnchor.None : theme.ConnectorStartCap;
            LineAnchor connectorEndCap = ((i == 0) 
                        || ((i == (connectors.Length - 1)) 
                        && (connectors.Length > 2))) ? LineAnchor.None : theme.ConnectorEndCap;
            // Vertical line through the connector's centre, inset 2px at the top and bottom.
            connectorLine = new Point[] {
                    new Point((connectors[i].Left + (connectors[i].Width / 2)), (connectors[i].Top + 2)), 
                    new Point((connectors[i].Left + (connectors[i].Width / 2)), (connectors[i].Bottom - 2))};
            this.DrawConnectors(e.Graphics, connectorPen, connectorLine, connectorStartCap, connectorEndCap);
          }
          return;
        }
        
        Point[] pointArray2;
        Rectangle[] connectors1 = this.GetConnectors();
        // Splits the first connector around the help text: start cap above, end cap below, with a
        // 2px gap at each edge.
        if ((connectors1.Length > 0))
        {
          pointArray2 = new Point[] {
                  new Point((connectors1[0].X + (connectors1[0].Width / 2)), (connectors1[0].Y + 2)), 
                  new Point((connectors1[0].X + (connectors1[0].Width / 2)), (helpTextRectangle.Top - 2))};
          this.DrawConnectors(e.Graphics, theme.ForegroundPen, pointArray2, theme.ConnectorStartCap, LineAnchor.None);
          pointArray2 = new Point[] {
                  new Point((connectors1[0].X + (connectors1[0].Width / 2)), (helpTextRectangle.Bottom + 2)), 
                  new Point((connectors1[0].X + (connectors1[0].Width / 2)), (connectors1[0].Bottom - 2))};
          this.DrawConnectors(e.Graphics, theme.ForegroundPen, pointArray2, LineAnchor.None, theme.ConnectorEndCap);
        }
        ActivityDesignerPaint.DrawText(e.Graphics, theme.Font, this.HelpText, helpTextRectangle, System.Drawing.StringAlignment.Center, e.AmbientTheme.TextQuality, theme.ForegroundBrush);
      }
    }
    
    /// <summary>
    /// The second operand is false, so no smart tag is shown in any view.
    /// </summary>
    protected override bool ShowSmartTag
    {
      get
      {
        return ((this.ActiveView != this.Views[0]) && false);
      }
    }
    
    /// <summary>
    /// Width of the icon, plus a 3px gap, plus the width of the text rectangle, at the default
    /// height.
    /// </summary>
    private System.Drawing.Size GetBounds()
    {
      System.Drawing.Rectangle imgRect = this.CalcImageRectangle();
      System.Drawing.Rectangle textRect = this.CalcTextRectangle();
      System.Drawing.Size boundsSize = new System.Drawing.Size((imgRect.Width + (textRect.Width 
                      + 3)), this.DefaultSize.Height);
      return boundsSize;
    }
    
    /// <summary>
    /// Runs layout again after any activity change so the layout follows it.
    /// </summary>
    protected override void OnActivityChanged(System.Workflow.ComponentModel.Design.ActivityChangedEventArgs e)
    {
      base.OnActivityChanged(e);
      this.PerformLayout();
    }
    
    /// <summary>
    /// Returns a new bitmap that the caller owns and must dispose. A zero or negative width or
    /// height becomes 1 because Bitmap needs positive dimensions; DrawBackground then draws nothing
    /// for anything under 5px.
    /// </summary>
    public System.Drawing.Image CreateBackgroundFrame(System.Drawing.Rectangle rect, bool pressed, bool hovered, bool animating, bool enabled, float glowOpacity)
    {
      if ((rect.Width <= 0))
      {
        rect.Width = 1;
      }
      if ((rect.Height <= 0))
      {
        rect.Height = 1;
      }
      System.Drawing.Image backForeGroundImage = new System.Drawing.Bitmap(rect.Width, rect.Height);
      using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(backForeGroundImage))
      {
        // The transparent clear lets the canvas behind show through the cut-off rounded corners
        // when the bitmap is drawn.
        graphics.Clear(System.Drawing.Color.Transparent);
        // Selection comes from the designer rather than from a parameter, and it decides whether
        // the bottom glow is drawn.
        DrawBackground(graphics, rect, this.ShapeRadius, pressed, hovered, animating, enabled, this.IsSelected, this.outerBorderColor, this.backColor, this.glowColor, this.GlowIntensity, this.shineColor, this.innerBorderColor, this.maskColor, glowOpacity);
      }
      
      return backForeGroundImage;
    }
    
    /// <summary>
    /// Layers, in order: outer border stroke and mask fill, translucent back color, bottom glow
    /// when selected, top shine gradient, inner border. Later layers draw over earlier ones, so
    /// reordering them changes the look.
    /// </summary>
    private static void DrawBackground(System.Drawing.Graphics g, System.Drawing.Rectangle rectangle, int radius, bool pressed, bool hovered, bool animating, bool enabled, bool selected, System.Drawing.Color outerBorderColor, System.Drawing.Color backColor, System.Drawing.Color glowColor, int glowIntensity, System.Drawing.Color shineColor, System.Drawing.Color innerBorderColor, System.Drawing.Color maskColor, float glowOpacity)
    {
      System.Drawing.Drawing2D.SmoothingMode origSmoothingMode = g.SmoothingMode;
      g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      // Too small for the 1px insets and the corner arcs, so nothing is drawn.
      if (((rectangle.Width < 5) 
                  || (rectangle.Height < 5)))
      {
        return;
      }
      // Shrinks by 1px so the right and bottom edges of the stroke stay inside the bitmap; for
      // example, 180x48 becomes (0,0,179,47).
      System.Drawing.Rectangle temp = rectangle;
      temp.Width -= 1;
      temp.Height -= 1;
      using (System.Drawing.Drawing2D.GraphicsPath outerRectPath = CreateRoundRectangle(temp, radius))
      {
        using (System.Drawing.Pen pen = new System.Drawing.Pen(outerBorderColor))
        {
          g.DrawPath(pen, outerRectPath);
          using (System.Drawing.SolidBrush backBrush = new System.Drawing.SolidBrush(maskColor))
          {
            g.FillPath(backBrush, outerRectPath);
          }
        }
      }
      // The inner area sits 1px inside the outer border; continuing the example it is
      // (1,1,177,45), and topHalf is (1,1,177,22).
      temp.X += 1;
      temp.Y += 1;
      temp.Width -= 2;
      temp.Height -= 2;
      System.Drawing.Rectangle topHalf = temp;
      topHalf.Height = (topHalf.Height >> 1);
      using (System.Drawing.Drawing2D.GraphicsPath innerRectPath = CreateRoundRectangle(temp, radius))
      {
        // Back color alpha is 204 when pressed and 127 otherwise, so in the normal state more of
        // the mask color shows through.
        int alpha = (pressed ? 204 : 127);
        using (System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(Color.FromArgb(alpha, backColor)))
        {
          g.FillPath(backBrush, innerRectPath);
        }
      }
      
      if (selected)
      {
        using (System.Drawing.Drawing2D.GraphicsPath roundRect = CreateRoundRectangle(temp, radius))
        {
          // Clips to the inner rounded shape so the oversized glow ellipse is cut to the tile.
          g.SetClip(roundRect, System.Drawing.Drawing2D.CombineMode.Intersect);
          using (System.Drawing.Drawing2D.GraphicsPath bottomRadialPath = CreateBottomRadialPath(temp))
          {
            using (System.Drawing.Drawing2D.PathGradientBrush pthGrBrush = new System.Drawing.Drawing2D.PathGradientBrush(bottomRadialPath))
            {
              int intensity = glowIntensity;
              // The ellipse from CreateBottomRadialPath is centred on the bottom-centre of temp,
              // so the glow is strongest at the bottom edge and fades to fully transparent
              // glowColor toward the ellipse rim.
              System.Drawing.RectangleF boundsRectF = bottomRadialPath.GetBounds();
              pthGrBrush.CenterPoint = new System.Drawing.PointF(((boundsRectF.Left + boundsRectF.Right) 
                              / 2f), ((boundsRectF.Top + boundsRectF.Bottom) 
                              / 2f));
              pthGrBrush.CenterColor = System.Drawing.Color.FromArgb(intensity, glowColor);
              Color[] colors = new Color[] {
                      System.Drawing.Color.FromArgb(0, glowColor)};
              pthGrBrush.SurroundColors = colors;
              g.FillPath(pthGrBrush, bottomRadialPath);
            }
          }
          g.ResetClip();
        }
      }
      
      if (((topHalf.Width > 0) 
                  && (topHalf.Height > 0)))
      {
        // Grows the shine area by 1px for the path and by one more for the gradient brush, then
        // undoes both after painting.
        topHalf.Height += 1;
        using (System.Drawing.Drawing2D.GraphicsPath topRoundRect = CreateTopRoundRectangle(topHalf, radius))
        {
          topHalf.Height += 1;
          int alpha = 153;
          if ((pressed || (enabled == false)))
          {
            // Pressed or disabled dims the shine to 40%: (int)(0.4*153+0.5) = 61, so the gradient
            // runs from alpha 61 to 20 instead of from 153 to 51.
            alpha = ((int)(((0.4f * alpha) 
                        + 0.5f)));
          }
          using (System.Drawing.Brush topHalfBrush = new System.Drawing.Drawing2D.LinearGradientBrush(topHalf, System.Drawing.Color.FromArgb(alpha, shineColor), System.Drawing.Color.FromArgb((alpha 
                            / 3), shineColor), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
          {
            g.FillPath(topHalfBrush, topRoundRect);
          }
        }
        topHalf.Height -= 2;
      }
      
      // The inner border uses radius+1 over the inner area.
      using (System.Drawing.Drawing2D.GraphicsPath innerRoundRectPath = CreateRoundRectangle(temp, (radius 
                          + 1)))
      {
        using (System.Drawing.Pen pen = new System.Drawing.Pen(innerBorderColor))
        {
          g.DrawPath(pen, innerRoundRectPath);
        }
      }
      // Restores the caller's smoothing mode.
      g.SmoothingMode = origSmoothingMode;
    }
    
    /// <summary>
    /// Draws the icon, then the name beside it, centered as a pair horizontally within rect. rect
    /// is in local coordinates, and Bounds.X/Y is added before drawing. With centerVertically the
    /// pair is centered vertically in rect; otherwise it sits 3px below the top.
    /// </summary>
    private void DrawImageAndText(System.Drawing.Rectangle rect, System.Drawing.Graphics g, bool centerVertically)
    {
      if ((this.Image != null))
      {
        // Color-key transparency: the color of the icon's bottom-left pixel is remapped to
        // transparent everywhere in the image.
        ColorMap[] remapTable = new ColorMap[] {
                new ColorMap()};
        System.Drawing.Bitmap bmp = ((System.Drawing.Bitmap)(this.Image));
        System.Drawing.Color selColor = bmp.GetPixel(0, (this.Image.Height - 1));
        remapTable[0].OldColor = selColor;
        remapTable[0].NewColor = System.Drawing.Color.Transparent;
        System.Drawing.Imaging.ImageAttributes imgAttrib = new System.Drawing.Imaging.ImageAttributes();
        imgAttrib.SetRemapTable(remapTable);
        int imageHeight = this.Image.Height;
        int imageWidth = this.Image.Width;
        // Icons larger than 32px in either direction are scaled to 32x32; smaller ones keep their
        // size.
        if (((this.Image.Width > 32) 
                    || (this.Image.Height > 32)))
        {
          imageHeight = 32;
          imageWidth = 32;
        }
        Rectangle imageRect = rect;
        imageRect.Width = imageWidth;
        imageRect.Height = imageHeight;
        System.Drawing.Font font = new System.Drawing.Font(this.TextFontFamily, this.TextFontSize, System.Drawing.FontStyle.Bold);
        System.Drawing.SolidBrush forBrush = new SolidBrush(this.textForeColor);
        System.Drawing.StringFormat sformat = System.Drawing.StringFormat.GenericTypographic;
        System.Drawing.SizeF textRect = g.MeasureString(this.Text, font, 0x186A0, sformat);
        // Pair width is icon plus a 3px gap plus the measured text; a 32px icon and 80px of text
        // give 115, and in a 180-wide rect at 0, x = 90 - 57 = 33.
        int width = (imageRect.Width 
                    + (3 + ((int)(textRect.Width))));
        int height = imageRect.Height;
        int x = (rect.Left 
                    + ((rect.Width / 2) 
                    - (width / 2)));
        int y;
        if (centerVertically)
        {
          // For a 48px rect and a 32px icon, y = 24 - 16 = 8.
          y = (rect.Top + ((rect.Height / 2) 
                          - (height / 2)));
        }
        else
        {
          y = (rect.Top + 3);
        }
        // When the pair is wider than rect, x would be zero or negative and is clamped to 4; y is
        // clamped to 2 in the same way.
        if ((x <= 0))
        {
          x = 4;
        }
        if ((y <= 0))
        {
          y = 2;
        }
        System.Drawing.PointF originPointF;
        originPointF = new System.Drawing.PointF((this.Bounds.X + x), (this.Bounds.Y + y));
        System.Drawing.Rectangle origRect = new System.Drawing.Rectangle(new System.Drawing.Point(((int)(originPointF.X))
                            , ((int)(originPointF.Y))), imageRect.Size);
        // Draws the whole source image into the target area, which may be 32x32, with the color
        // remap applied.
        g.DrawImage(this.Image, origRect, 0, 0, this.Image.Width
            , this.Image.Height, GraphicsUnit.Pixel, imgAttrib);
        
        System.Drawing.StringFormat drawTextFormat = new System.Drawing.StringFormat();
        drawTextFormat.Alignment = System.Drawing.StringAlignment.Near;
        drawTextFormat.LineAlignment = System.Drawing.StringAlignment.Center;
        originPointF.X += 3 + imageRect.Width;
        // The text box starts 3px right of the icon and at the designer top. With centerVertically
        // it spans the full designer height; otherwise it spans the icon height plus the measured
        // text height. The text is centered vertically inside it.
        System.Drawing.RectangleF textRectangle = origRect;
        if (!centerVertically)
        {
          textRectangle.Height += textRect.Height;
        }
        else
        {
          textRectangle.Height = Bounds.Height;
        }
        textRectangle.Y = Bounds.Y;
        textRectangle.Width = Bounds.Width - imageRect.Width;
        textRectangle.X += 3 + imageRect.Width;
        g.DrawString(this.Text, font, forBrush, textRectangle, drawTextFormat);
        
        // The fault handler icon is drawn only in the first view, 2px inside the bottom-right
        // corner. Its position uses the icon's real size, but it is drawn into a 16x16 area. It
        // uses the same color remap as the activity icon.
        if ((this.HasFaultHandlers && (this.ActiveView == this.Views[0])))
        {
          System.Drawing.Rectangle iconRect = new System.Drawing.Rectangle((Bounds.X + Bounds.Width) - faultHandlerExistsImage.Width - 2, (Bounds.Y + Bounds.Height) - faultHandlerExistsImage.Height - 2, 16, 16);
          g.DrawImage(faultHandlerExistsImage, iconRect, 0, 0, 16, 16, GraphicsUnit.Pixel, imgAttrib);
        }
        drawTextFormat.Dispose();
        sformat.Dispose();
        forBrush.Dispose();
        font.Dispose();
        imgAttrib.Dispose();
      }
    }
    
    /// <summary>
    /// Builds a closed rounded rectangle clockwise from the top-left corner; each arc's box is a
    /// 2*radius square. For example, (0,0,100,40) with radius 5 has corner arcs in 10x10 boxes at
    /// (0,0), (90,0), (90,30) and (0,30), joined by straight edges.
    /// </summary>
    private static System.Drawing.Drawing2D.GraphicsPath CreateRoundRectangle(System.Drawing.Rectangle rectangle, int radius)
    {
      System.Drawing.Drawing2D.GraphicsPath roundedRect = new System.Drawing.Drawing2D.GraphicsPath();
      int left = rectangle.Left;
      int top = rectangle.Top;
      int width = rectangle.Width;
      int height = rectangle.Height;
      int rx = (radius << 1);
      
      roundedRect.AddArc(left, top, rx, rx, 180f, 90f);
      roundedRect.AddLine((left + radius), top, ((left + width) 
                      - radius), top);
      roundedRect.AddArc((left + (width - rx)), top, rx, rx, 270f, 90f);
      roundedRect.AddLine((left + width), (top + radius), (left + width), ((top + height) 
                      - radius));
      roundedRect.AddArc((left + (width - rx)), (top + (height - rx)), rx, rx, 0f, 90f);
      roundedRect.AddLine(((left + width) 
                      - radius), (top + height), (left + radius), (top + height));
      roundedRect.AddArc(left, (top + (height - rx)), rx, rx, 90f, 90f);
      roundedRect.AddLine(left, ((top + height) 
                      - radius), left, (top + radius));
      roundedRect.CloseFigure();
      return roundedRect;
    }
    
    /// <summary>
    /// Same as CreateRoundRectangle along the top edge, but with square bottom corners; used for
    /// the shine on the top half.
    /// </summary>
    private static System.Drawing.Drawing2D.GraphicsPath CreateTopRoundRectangle(System.Drawing.Rectangle rectangle, int radius)
    {
      System.Drawing.Drawing2D.GraphicsPath roundedRect = new System.Drawing.Drawing2D.GraphicsPath();
      int left = rectangle.Left;
      int top = rectangle.Top;
      int width = rectangle.Width;
      int height = rectangle.Height;
      int rx = (radius << 1);
      roundedRect.AddArc(left, top, rx, rx, 180f, 90f);
      roundedRect.AddLine((left + radius), top, ((left + width) 
                      - radius), top);
      roundedRect.AddArc((left + (width - rx)), top, rx, rx, 270f, 90f);
      roundedRect.AddLine((left + width), (top + radius), (left + width), (top + height));
      roundedRect.AddLine((left + width), (top + height), left, (top + height));
      roundedRect.AddLine(left, (top + height), left, (top + radius));
      roundedRect.CloseFigure();
      return roundedRect;
    }
    
    /// <summary>
    /// An ellipse 1.7 times as wide and 2.3 times as tall as the rectangle, offset so its centre
    /// lands on the rectangle's bottom-centre: x - 0.35w + 0.85w = x + w/2, and y - 0.15h + 1.15h =
    /// y + h.
    /// </summary>
    private static System.Drawing.Drawing2D.GraphicsPath CreateBottomRadialPath(System.Drawing.Rectangle rectangle)
    {
      System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
      System.Drawing.RectangleF rect = rectangle;
      rect.X -= (rect.Width * 0.35f);
      rect.Y -= (rect.Height * 0.15f);
      rect.Width *= 1.7f;
      rect.Height *= 2.3f;
      path.AddEllipse(rect);
      path.CloseFigure();
      return path;
    }
  }
}
