using System;
using System.Web;
using System.Web.UI;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
  /// <summary>Renders a Textbox + Button combo that pops up a Window for a user to select a choice
  /// containing an appname, exe name, and version from the deviceapps once added by a device.</summary>
  ///
  /// <remarks>
  /// <para>Example Render:
  /// &lt;input type="text"&gt;&lt;button type="text"&gt;Browse...&lt;/button&gt;</para>
  /// <para>The javascript that is called onclick is (inside pkr_showAppPicker())</para>
  /// </remarks>
  public class AppPicker : Control, IFBControl
  {
    private string _appBoxCssClass;
    // The final _appBoxID may come from ID, hence private.
    private string _appBoxID;
    // _appBoxName defaults inside AppBoxName to AppBoxID;
    private string _appBoxName;
    private string _appBoxSize;
    private string _appBoxStyle;
    private string _appBoxValue;
    // Button properties
    private string _buttonCssClass;
    private string _buttonImage;
    private string _buttonClearImage;
    private string _buttonStyle;
    private string _buttonText;
    /// <summary>
    /// These stay strings because they go straight into HTML attributes. Max lengths have no
    /// property, so every instance uses these values.
    /// </summary>
    private static readonly string _defaultAppBoxMaxLength = "65";
    private static readonly string _defaultAppBoxSize = "20";
    /// <summary>
    /// Taken from resources. It is also used at render time when ButtonText has been set to null or
    /// empty.
    /// </summary>
    private static readonly string _defaultButtonText = Properties.Web_UI.AppPicker_Browse;
    private static readonly string _defaultExeBoxMaxLength = "20";
    private static readonly string _defaultExeBoxSize = "20";
    private static readonly string _defaultVersionBoxMaxLength = "20";
    private static readonly string _defaultVersionBoxSize = "10";
    private string _devicePickerID;
    private string _buttonTip;
    private string _exeBoxCssClass;
    // The final _exeBoxID may come from ID, hence private.
    private string _exeBoxID;
    // _exeBoxName defaults inside ExeBoxName to ExeBoxID;
    private string _exeBoxName;
    private string _exeBoxSize;
    private string _exeBoxStyle;
    private string _exeBoxValue;
    private string _versionBoxCssClass;
    // The final _versionBoxID may come from ID, hence private.
    private string _versionBoxID;
    // _versionBoxName defaults inside VersionBoxName to VersionBoxID;
    private string _versionBoxName;
    private string _versionBoxSize;
    private string _versionBoxStyle;
    private string _versionBoxValue;
    private string _imageFlagsBoxID;
    private string _imageFlagsBoxName;
    private string _imageFlagsBoxValue;
    private bool _showVersion;
    /// <summary>Creates a new AppPicker.</summary>
    public AppPicker()
    {
      // Strings start empty, not null, so Render can test Length without null checks. IDs and
      // names stay null so their getters fall back to values derived from ID.
      _appBoxCssClass = string.Empty;
      _appBoxSize = _defaultAppBoxSize;
      _appBoxStyle = string.Empty;
      _appBoxValue = string.Empty;

      _buttonCssClass = string.Empty;
      _buttonImage = string.Empty;
      _buttonStyle = string.Empty;
      _buttonText = _defaultButtonText;
      _buttonTip = string.Empty;
      _buttonClearImage = string.Empty;

      _exeBoxCssClass = string.Empty;
      _exeBoxSize = _defaultExeBoxSize;
      _exeBoxStyle = string.Empty;
      _exeBoxValue = string.Empty;

      _versionBoxCssClass = string.Empty;
      _versionBoxSize = _defaultVersionBoxSize;
      _versionBoxStyle = string.Empty;
      _versionBoxValue = string.Empty;

      _imageFlagsBoxValue = string.Empty;

      // Every part is drawn unless the caller narrows RenderFlags.
      _renderFlags = AppPickerRenderFlags.RenderAll;
      _showClearButton = false;
    }
    /// <summary>The html class attribute the browse app box should use.</summary>
    public string AppBoxCssClass
    {
      get { return _appBoxCssClass; }
      set { _appBoxCssClass = value; }
    }
    /// <summary>The html id attribute the browse box should use.</summary>
    public string AppBoxID
    {
      // Falls back to ID plus a suffix, e.g. ID "Pick" gives "Pick_App". The pop-up script is
      // given this id, so it must match the rendered input.
      get { if (_appBoxID != null) return _appBoxID; else return string.Format("{0}_App", ID); }
      set { _appBoxID = value; }
    }
    /// <summary>The html name attribute the browse app box should use.</summary>
    public string AppBoxName
    {
      // The name follows the id, including the derived one, unless set.
      get { if (_appBoxName != null) return _appBoxName; else return AppBoxID; }
      set { _appBoxName = value; }
    }
    /// <summary>The html size attribute the browse app box should use.</summary>
    public string AppBoxSize
    {
      get { return _appBoxSize; }
      set { _appBoxSize = value; }
    }
    /// <summary>The html style attribute of the browse app box.</summary>
    public string AppBoxStyle
    {
      get { return _appBoxStyle; }
      set { _appBoxStyle = value; }
    }
    public string AppBoxValue
    {
      get { return _appBoxValue; }
      set { _appBoxValue = value; }
    }
    /// <summary>The html class attribute the browse app button should use.</summary>
    public string ButtonCssClass
    {
      get { return _buttonCssClass; }
      set { _buttonCssClass = value; }
    }
    /// <summary>The path to the location of an image to use as a button.</summary>
    public string ButtonImage
    {
      get { return _buttonImage; }
      set { _buttonImage = value; }
    }
    /// <summary>The path to the location of an image to use as a clear button.</summary>
    public string ButtonClearImage
    {
      get { return _buttonClearImage; }
      set { _buttonClearImage = value; }
    }
    /// <summary>The html style attribute the browse button should use.</summary>
    public string ButtonStyle
    {
      get { return _buttonStyle; }
      set { _buttonStyle = value; }
    }
    /// <summary>The text on button used to bring up AppPicker window.</summary>
    public string ButtonText
    {
      get { return _buttonText; }
      set { _buttonText = value; }
    }
    public string ButtonTip
    {
      get { return _buttonTip; }
      set { _buttonTip = value; }
    }
    public string DevicePickerID
    {
      get { return _devicePickerID; }
      set { _devicePickerID = value; }
    }
    /// <summary>The html class attribute the executable box should use.</summary>
    public string ExeBoxCssClass
    {
      get { return _exeBoxCssClass; }
      set { _exeBoxCssClass = value; }
    }
    /// <summary>The html id attribute the executable box should use.</summary>
    public string ExeBoxID
    {
      get { if (_exeBoxID != null) return _exeBoxID; else return string.Format("{0}_Exe", ID); }
      set { _exeBoxID = value; }
    }
    /// <summary>The html name attribute the executable box should use.</summary>
    public string ExeBoxName
    {
      get { if (_exeBoxName != null) return _exeBoxName; else return ExeBoxID; }
      set { _exeBoxName = value; }
    }
    /// <summary>The html size attribute the executable box should use.</summary>
    public string ExeBoxSize
    {
      get { return _exeBoxSize; }
      set { _exeBoxSize = value; }
    }
    /// <summary>The html style attribute of the executable box.</summary>
    public string ExeBoxStyle
    {
      get { return _exeBoxStyle; }
      set { _exeBoxStyle = value; }
    }
    /// <summary>The initial value of the executable box when the control is drawn.</summary>
    public string ExeBoxValue
    {
      get { return _exeBoxValue; }
      set { _exeBoxValue = value; }
    }
    /// <summary>The html class attribute the version box should use.</summary>
    public string VersionBoxCssClass
    {
      get { return _versionBoxCssClass; }
      set { _versionBoxCssClass = value; }
    }
    /// <summary>The html id attribute the version box should use.</summary>
    public string VersionBoxID
    {
      get { if (_versionBoxID != null) return _versionBoxID; else return string.Format("{0}_AppVer", ID); }
      set { _versionBoxID = value; }
    }
    /// <summary>The html name attribute the version box should use.</summary>
    public string VersionBoxName
    {
      get { if (_versionBoxName != null) return _versionBoxName; else return VersionBoxID; }
      set { _versionBoxName = value; }
    }
    /// <summary>The html size attribute the version box should use.</summary>
    public string VersionBoxSize
    {
      get { return _versionBoxSize; }
      set { _versionBoxSize = value; }
    }
    /// <summary>The html style attribute of the version box.</summary>
    public string VersionBoxStyle
    {
      get { return _versionBoxStyle; }
      set { _versionBoxStyle = value; }
    }
    public string VersionBoxValue
    {
      get { return _versionBoxValue; }
      set { _versionBoxValue = value; }
    }
    public string ImageFlagsBoxID
    {
      get { if (_imageFlagsBoxID != null) return _imageFlagsBoxID; return string.Format("{0}_ImageFlags", ID); }
      set { _imageFlagsBoxID = value; }
    }
    public string ImageFlagsBoxName
    {
      get { if (_imageFlagsBoxName != null) return _imageFlagsBoxName; else return ImageFlagsBoxID; }
      set { _imageFlagsBoxName = value; }
    }
    public string ImageFlagsBoxValue
    {
      get { return _imageFlagsBoxValue; }
      set { _imageFlagsBoxValue = value; }
    }
    public bool OwnRow
    {
      get { return true; }
    }
    public bool ShowVersion
    {
      get
      {
        return _showVersion;
      }
      set
      {
        _showVersion = value;
      }
    }

    private AppPickerRenderFlags _renderFlags;
    public AppPickerRenderFlags RenderFlags 
    {
        get
        {
            return _renderFlags;
        }
        set
        {
            _renderFlags = value;
        }
    }

    private bool _disabled;
    public bool Disabled 
    {
      get
      {
        return _disabled;
      }
      set
      {
        _disabled = value;
      }
    }
    
    
    private bool _showClearButton;
    /// <summary>
    /// True/False to show button that will clear all fields
    /// </summary>
    public bool ShowClearButton 
    {
      get
      {
        return _showClearButton;
      }
      set
      {
        _showClearButton = value;
      }
    }

    /// <summary>
    /// Draws, in order, the app, exe and version boxes, a hidden image-flags field, then the browse
    /// button and optional clear button. A non-breaking space goes before a visible piece only
    /// after another visible piece was drawn; the hidden field never sets renderedOne.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
      bool renderedOne = false;
      // Each flag is tested on its own, so any combination of parts can be drawn.
      if (0 != (RenderFlags & AppPickerRenderFlags.RenderAppBox))
      {
        if (AppBoxCssClass.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Class, AppBoxCssClass);
        if (AppBoxStyle.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Style, AppBoxStyle);
        if (AppBoxSize.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Size, AppBoxSize);
        writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultAppBoxMaxLength);
        // Disabled boxes are left out of the form post. Otherwise they are read-only, so they are
        // still posted but the user can't type in them and only the pop-up script can fill them.
        if (Disabled)
          writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
        else
        {
          writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
          writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
        }
        // The value is always written, even when empty.
        writer.AddAttribute(HtmlTextWriterAttribute.Value, AppBoxValue);
        writer.AddAttribute(HtmlTextWriterAttribute.Id, AppBoxID);
        writer.AddAttribute(HtmlTextWriterAttribute.Name, AppBoxName);
        writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
        writer.RenderBeginTag(HtmlTextWriterTag.Input);
        writer.RenderEndTag();
        renderedOne = true;
      }
      if (0 != (RenderFlags & AppPickerRenderFlags.RenderExeBox))
      {
        if (renderedOne)
          writer.Write("&nbsp;");
        if (ExeBoxCssClass.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Class, ExeBoxCssClass);
        if (ExeBoxStyle.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Style, ExeBoxStyle);
        if (ExeBoxSize.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Size, ExeBoxSize);
        writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultExeBoxMaxLength);
        if (Disabled) 
          writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
        else
        {
          writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
          writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
        }
        writer.AddAttribute(HtmlTextWriterAttribute.Value, ExeBoxValue);
        writer.AddAttribute(HtmlTextWriterAttribute.Id, ExeBoxID);
        writer.AddAttribute(HtmlTextWriterAttribute.Name, ExeBoxName);
        writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
        writer.RenderBeginTag(HtmlTextWriterTag.Input);
        writer.RenderEndTag();
        renderedOne = true;
      }
      if (0 != (RenderFlags & AppPickerRenderFlags.RenderVersionBox))
      {
        if (renderedOne)
          writer.Write("&nbsp;");
        if (VersionBoxCssClass.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Class, VersionBoxCssClass);
        if (VersionBoxStyle.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Style, VersionBoxStyle);
        if (VersionBoxSize.Length > 0)
          writer.AddAttribute(HtmlTextWriterAttribute.Size, VersionBoxSize);
        writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultVersionBoxMaxLength);
        if (Disabled)
          writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
        else
        {
          writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
          writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
        }
        writer.AddAttribute(HtmlTextWriterAttribute.Value, VersionBoxValue);
        writer.AddAttribute(HtmlTextWriterAttribute.Id, VersionBoxID);
        writer.AddAttribute(HtmlTextWriterAttribute.Name, VersionBoxName);
        writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
        writer.RenderBeginTag(HtmlTextWriterTag.Input);
        writer.RenderEndTag();
        renderedOne = true;
      }
      // No space is written here because a hidden input takes no room.
      if (0 != (RenderFlags & AppPickerRenderFlags.RenderImageFlags))
      {
        writer.AddAttribute(HtmlTextWriterAttribute.Name, ImageFlagsBoxName);
        writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
        writer.AddAttribute(HtmlTextWriterAttribute.Id, ImageFlagsBoxID);
        writer.AddAttribute(HtmlTextWriterAttribute.Value, ImageFlagsBoxValue);
        writer.RenderBeginTag(HtmlTextWriterTag.Input);
        writer.RenderEndTag();
      }
      if (0 != (RenderFlags & AppPickerRenderFlags.RenderButton))
      {
        if (renderedOne)
        writer.Write("&nbsp;");

        // Needs a signed-in user whose identity is a CoreIdentity, since this cast throws for any
        // other identity type. The session's DNode entry is passed to the pop-up.
        CoreIdentity iden = (CoreIdentity) (HttpContext.Current.User.Identity);
        // The arguments are positional. With ID "Pick" and nothing else set, this gives
        // pkr_showAppPicker('Pick_App', 'Pick_Exe', 'Pick_AppVer', 'Pick_ImageFlags', node,
        // 'false', ''); a null DevicePickerID formats as empty.
        string openWindow = "pkr_showAppPicker('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}');";
        string onClick = string.Format(openWindow, AppBoxID, ExeBoxID, VersionBoxID,
                                                  ImageFlagsBoxID, iden.Session[CookieKeys.DNode].ToString(),
                                                  ShowVersion.ToString().ToLower(), DevicePickerID);

        // When disabled, neither the browse nor the clear button is drawn, though the separating
        // space was already written.
        if (!Disabled)
        {
          if (ButtonTip.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Title, ButtonTip);
          if (ButtonCssClass.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ButtonCssClass);
          if (ButtonStyle.Length > 0)
            writer.AddAttribute(HtmlTextWriterAttribute.Style, ButtonStyle);
          writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClick);
          // When an image is given, ButtonText is ignored.
          if (ButtonImage.Length > 0)
          {
            writer.AddAttribute(HtmlTextWriterAttribute.Src, ButtonImage);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Input); // use input tag (vs. img) to retain frame during postback
            writer.RenderEndTag();
          }
          else
          {
            string text = ButtonText;
            // A null or empty ButtonText falls back to the resource default.
            if ((null == text) || (0 == text.Length)) text = _defaultButtonText;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.RenderBeginTag(HtmlTextWriterTag.Button);
            writer.Write(text);
            writer.RenderEndTag();
          }
          // The clear button only appears next to an enabled browse button.
          if (ShowClearButton)
            RenderClearButton(writer);  
        }        
      }
    }

    /// <summary>
    /// Empties all four fields on the client without posting back. Its id is AppBoxID plus "Clear",
    /// so it follows any custom AppBoxID.
    /// </summary>
    private void RenderClearButton(HtmlTextWriter writer)
    {
      System.Text.StringBuilder onClick = new System.Text.StringBuilder();
      onClick.Append("document.getElementById('" + AppBoxID +"').value='';");
      onClick.Append("document.getElementById('" + ExeBoxID +"').value='';");
      onClick.Append("document.getElementById('" + VersionBoxID +"').value='';");
      onClick.Append("document.getElementById('" + ImageFlagsBoxID + "').value='';");            
      
      writer.Write("&nbsp;");
      // Reuses the browse button's class and style, writing them even when they are empty.
      writer.AddAttribute(HtmlTextWriterAttribute.Class, ButtonCssClass);
      writer.AddAttribute(HtmlTextWriterAttribute.Style, ButtonStyle);
      writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClick.ToString());
      writer.AddAttribute(HtmlTextWriterAttribute.Id, AppBoxID+ "Clear");
      writer.AddAttribute(HtmlTextWriterAttribute.Src, ButtonClearImage);
      writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
      writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
      writer.RenderBeginTag(HtmlTextWriterTag.Img);
      writer.RenderEndTag();    
    }
  }
}
