/*
 * Renders the Buttons collection as one HTML table row, with one cell per button, and writes
 * nothing when the collection is empty. Each cell takes its width, align and class from the button
 * when the button's value is non-empty, otherwise from the strip-wide default. A click script
 * comes from the button's own OnClientClick or, failing that, from a window.open call built from
 * its Href and Target.
 */
using System.Web;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI
{
  /// <summary>Renders a strip of buttons each having a hyperlink associated.</summary>
  public class ButtonStrip : Control
  {
    private string _align = string.Empty;
    /// <summary>
    /// Cells are centered unless a button sets its own Align; setting this to empty leaves out the
    /// align attribute entirely.
    /// </summary>
    private string _buttonAlign = "center";
    private string _buttonCssClass = string.Empty;
    private ButtonStripButtonCollection _buttons;
    private string _buttonWidth = string.Empty;
    private string _cssClass = string.Empty;
    /// <summary>
    /// Padding and Spacing are always written, so a value of 0 renders an explicit cellpadding="0"
    /// and cellspacing="0".
    /// </summary>
    private int _padding = 0;
    private int _spacing = 0;
    private string _width = string.Empty;

    public string Align
    {
      get { return _align; }
      set { _align = value; }
    }
    public string ButtonAlign
    {
      get { return _buttonAlign; }
      set { _buttonAlign = value; }
    }
    public string ButtonCssClass
    {
      get { return _buttonCssClass; }
      set { _buttonCssClass = value; }
    }
    public ButtonStripButtonCollection Buttons
    {
      get
      { 
        // Created on first access, so Buttons is never null and Render can test Count without a
        // null check.
        if (null == _buttons) _buttons = new ButtonStripButtonCollection();
        return _buttons;
      }
    }
    public string ButtonWidth
    {
      get { return _buttonWidth; }
      set { _buttonWidth = value; }
    }
    public string CssClass
    {
      get { return _cssClass; }
      set { _cssClass = value; }
    }
    public int Padding
    {
      get { return _padding; }
      set { _padding = value; }
    }
    public int Spacing
    {
      get { return _spacing; }
      set { _spacing = value; }
    }
    public string Width
    {
      get 
      { 
        return _width; 
      }
      set { _width = value; }
    }
    protected override void Render(HtmlTextWriter writer)
    {
      // Render a single row of buttons if there are any buttons in the collection.
      if (Buttons.Count > 0)
      {
        // Output the table open tag. 
        writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, Padding.ToString());
        writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, Spacing.ToString());
        if (Width.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Width, Width);
        if (Align.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Align, Align);
        if (CssClass.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
        writer.RenderBeginTag(HtmlTextWriterTag.Table);
        // Output the open row tag.
        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        foreach (ButtonStripButton button in Buttons)
        {
          // Set these attributes up key off button first, then strip 
          string width;
          string align;
          string cssClass; 
          
          // Button values win over strip values. For example, a button Width of "" with
          // ButtonWidth "80" gives width="80", and if both are empty no width attribute is
          // written.
          width = button.Width.Length > 0 ? button.Width : ButtonWidth;
          align = button.Align.Length > 0 ? button.Align : ButtonAlign;
          cssClass = button.CssClass.Length > 0 ? button.CssClass : ButtonCssClass;

          #region Html attributes that get rendered for each button
          // OnClientClick takes precedence, so Href and Target are ignored whenever a click script
          // is given.
          if (button.OnClientClick.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, button.OnClientClick);
          else if (button.Href.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format("window.open('{0}', '{1}');", EscapeScriptString(button.Href), EscapeScriptString(button.Target)));
          if (button.OnClientMouseOver.Length > 0)
            writer.AddAttribute("onmouseover", button.OnClientMouseOver);
          if (button.OnClientMouseOut.Length > 0)
            writer.AddAttribute("onmouseout", button.OnClientMouseOut);
          if (width.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Width, width);
          if (align.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Align, align);
          if (cssClass.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
          #endregion

          writer.RenderBeginTag(HtmlTextWriterTag.Td);
          // Text is written without HTML encoding, so any markup in it reaches the page as markup.
          writer.Write(button.Text);
          writer.RenderEndTag();
        }
        // Output the close row tag.
        writer.RenderEndTag();
        // Output the close table tag.
        writer.RenderEndTag();
      }
    }

    /// <summary>
    /// Prepares a value to sit inside a single-quoted JavaScript literal, and turns null into an
    /// empty string. Backslashes are doubled before quotes are escaped; in the other order the
    /// backslash added for a quote would itself be doubled. For example, a'b becomes a\'b.
    /// </summary>
    private static string EscapeScriptString(string value)
    {
      if (value == null) return string.Empty;
      return value.Replace("\\", "\\\\").Replace("'", "\\'");
    }
  }
}
