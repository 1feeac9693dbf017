namespace Obrotro.ObtaNo.Web.UI
{
  /// <summary>Provides individual button values and attributes to the ButtonStrip html renderer.</summary>
  public class ButtonStripButton
  {
    private string _align;
    private string _cssClass;
    private string _href;
    private string _onClientClick;
    private string _onClientMouseOut;
    private string _onClientMouseOver;
    private string _target;
    private string _text;
    private string _width;

    /// <summary>Creates a new ButtonStripButton with empty Values.</summary>
    public ButtonStripButton()
      : this(string.Empty, string.Empty, string.Empty)
      {}
    /// <summary>Creates a ButtonStripButton with the specified Text.</summary>
    /// <param name="text">The text of the button.</param>
    public ButtonStripButton(string text)
      : this(text, string.Empty, string.Empty)
      {}
    /// <summary>Creates a ButtonStripButton with the specified Text and Href.</summary>
    /// <param name="text">The text of the button.</param>
    /// <param name="href">The hypertext link to be assigned to the button.</param>
    public ButtonStripButton(string text, string href)
      : this(text, href, string.Empty)
      {}
    /// <summary>Creates a ButtonStripButton with the specified Text, Href and Target.</summary>
    /// <param name="text">The text of the button.</param>
    /// <param name="href">The hypertext link to be assigned to the button.</param>
    /// <param name="target">The browser window name the button's Href should populate.</param>
    public ButtonStripButton(string text, string href, string target)
    {
      // All other strings start empty, as ButtonStrip reads their Length when rendering and they
      // must stay non-null. Text, href and target are stored exactly as passed.
      _text = text;
      _href = href;
      _align = string.Empty;
      _cssClass = string.Empty;
      _onClientClick = string.Empty;
      _onClientMouseOut = string.Empty;
      _onClientMouseOver = string.Empty;
      _target = target;
      _width = string.Empty;
    }
    /// <summary>Gets or sets the value of the column HTML align property</summary>
    public string Align
    {
      // Empty falls back to the strip's ButtonAlign.
      get
      {
        return _align;
      }
      set
      {
        _align = value;
      }
    }
    /// <summary>Gets or sets the value of the column HTML class property</summary>
    public string CssClass
    {
      get
      {
        return _cssClass;
      }
      set
      {
        _cssClass = value;
      }
    }
    /// <summary>Gets or sets the location of the document to display</summary>
    public string Href
    {
      // Read only when OnClientClick is empty. The strip then opens it with window.open, so it
      // must not be null in that case.
      get
      {
        return _href;
      }
      set
      {
        _href = value;
      }
    }
    /// <summary>Gets or sets the client-side script that executes when a button is clicked.</summary>
    public string OnClientClick
    {
      // When non-empty, this replaces the Href behaviour entirely.
      get
      {
        return _onClientClick;
      }
      set
      {
        _onClientClick = value;
      }
    }
    /// <summary>Gets or sets the client-side script to execute when the mouse was 
    /// previously over the button and moves away from the button.</summary>
    public string OnClientMouseOut
    {
      get
      {
        return _onClientMouseOut;
      }
      set
      {
        _onClientMouseOut = value;
      }
    }
    /// <summary>Gets or sets the client-side script to execute when the mouse moves 
    /// over the button and is subsequently positioned over the button</summary>
    public string OnClientMouseOver
    {
      get
      {
        return _onClientMouseOver;
      }
      set
      {
        _onClientMouseOver = value;
      }
    }
    /// <summary>Gets or sets the target window or frame for the button.</summary>
    public string Target
    {
      // Passed as the window name to window.open; empty passes ''.
      get
      {
        return _target;
      }
      set
      {
        _target = value;
      }
    }
    /// <summary>Gets or sets the caption of the button as it will appear in the control.</summary>
    public string Text
    {
      // Written into the cell without HTML encoding.
      get
      {
        return _text;
      }
      set
      {
        _text = value;
      }
    }
    /// <summary>Gets or sets the width of the button.</summary>
    public string Width
    {
      get
      {
        return _width;
      }
      set
      {
        _width = value;
      }
    }
  }
}
