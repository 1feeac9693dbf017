/*
 * Holds the display settings for a backdrop: two colors, a font color, text, a frame caption, a
 * font and a window state. Each property setter stores the new value and then raises that
 * property's own change event. Custom serialization writes a version tag plus one named entry per
 * property. The deserializing constructor reads the tag first and accepts only "1". It restores
 * values through the same setters, but no handlers can be attached yet at that point, so no events
 * fire.
 */
using System;

using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// With ISerializable present, the formatter calls GetObjectData and the (SerializationInfo,
    /// StreamingContext) constructor rather than copying fields itself.
    /// </summary>
    [Serializable]
    public class BackdropData : ISerializable
    {
        private Color _color1 = SystemColors.Control;
        private Color _color2 = SystemColors.Control;
        private Color _fontColor = Color.White;
        private string _text = "";
        private string _frameCaption = "";
        /// <summary>
        /// Each instance gets its own Font object, 16-point Arial bold, unless a setter replaces
        /// it.
        /// </summary>
        private Font _font = new Font("Arial", 16, FontStyle.Bold);
        private FormWindowState _windowState = FormWindowState.Maximized;

        public Color Color1
        {
            get
            {
                return _color1;
            }
            set
            {
                _color1 = value;

                // The event fires on every assignment, even when the new value equals the old one;
                // the null check skips raising it when nothing is subscribed.
                if (Color1Changed != null)
                    Color1Changed(this, new EventArgs());
            }
        }

        public Color Color2
        {
            get
            {
                return _color2;
            }
            set
            {
                _color2 = value;

                if (Color2Changed != null)
                    Color2Changed(this, new EventArgs());
                
            }
        }

        [DisplayName("Font Color")]
        public Color FontColor
        {
            get
            {
                return _fontColor;
            }
            set
            {
                _fontColor = value;

                if (FontColorChanged != null)
                    FontColorChanged(this, new EventArgs());
               
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;

                if (TextChanged != null)
                    TextChanged(this, new EventArgs());
               
            }
        }
        
        [DisplayName("Frame Caption")]

        public string FrameCaption
        {
            get
            {
                return _frameCaption;
            }
            set
            {
                _frameCaption = value;

                if (FrameCaptionChanged != null)
                    FrameCaptionChanged(this, new EventArgs());
               
            }
        }

        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;

                if (FontChanged != null)
                    FontChanged(this, new EventArgs());
               
            }
        }

        [DisplayName("Window State")]

        public FormWindowState WindowState
        {
            get
            {
                return _windowState;
            }
            set
            {
                _windowState = value;

                if (WindowStateChanged != null)
                    WindowStateChanged(this, new EventArgs());
             
            }
        }


        /// <summary>
        /// Each setter raises only its own event, so a listener interested in every property must
        /// subscribe to all seven.
        /// </summary>
        public event EventHandler Color1Changed;
        public event EventHandler Color2Changed;
        public event EventHandler TextChanged;
        public event EventHandler FontChanged;

        public event EventHandler FrameCaptionChanged;
        public event EventHandler FontColorChanged;
        public event EventHandler WindowStateChanged;

        public BackdropData()
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors call this before anything else, so setup placed here also runs before
        /// deserialized values are assigned.
        /// </summary>
        void Initialize()
        {

        }

        /// <summary>
        /// Returns a fixed label whatever the contents are, so the values themselves never show up
        /// in the text form.
        /// </summary>
        public override string ToString()
        {
            return "Backdrop details...";
        }

        #region SERIALIZE

        /// <summary>
        /// GetObjectData writes this tag, and the constructor's switch accepts only "1"; data
        /// carrying any other tag is rejected.
        /// </summary>
        static string _version = "1";

        public BackdropData(SerializationInfo info, StreamingContext context)
        {
            Initialize();

            string ver = info.GetString("BackdropDataVersion");

            switch (ver)
            {
                case "1":
                    // Each key read here must match the name written in GetObjectData exactly, or
                    // the read fails with an exception.
                    Color1 = (Color)info.GetValue("Color1", typeof(Color));
                    Color2 = (Color)info.GetValue("Color2", typeof(Color));
                    FontColor = (Color)info.GetValue("FontColor", typeof(Color));
                    Text = info.GetString("Text");
                    Font = (Font)info.GetValue("Font", typeof(Font));
                    FrameCaption = info.GetString("FrameCaption");
                    // The window state was stored as the enum, is read back as an integer, and is
                    // then cast back to FormWindowState.
                    WindowState = (FormWindowState)info.GetInt32("WindowState");
                    break;
                default:
                    // Any tag other than "1" aborts deserialization instead of leaving the object
                    // partly restored.
                    throw new SerializationException("Version not recognized");
            }
        }


        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version entry comes first, and its key name must stay in step with the one the
            // constructor reads.
            info.AddValue("BackdropDataVersion", _version);

            info.AddValue("Color1", Color1);
            info.AddValue("Color2", Color2);
            info.AddValue("FontColor", FontColor);
            info.AddValue("Text", Text);
            info.AddValue("Font", Font);
            info.AddValue("FrameCaption", FrameCaption);
            info.AddValue("WindowState", WindowState);

        }
        #endregion
    }


}
