using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.IO;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
    /// <summary>
    /// This control handles things the standard RichTextBox doesn't
    /// </summary>
    public class ExtendedRichTextBox : RichTextBox
    {
        // some more CHARFORMAT2 defines
        private class CharFormatMasks
        {
            public const uint BOLD       		    = 0x00000001;
            public const uint ITALIC     		    = 0x00000002;
            public const uint UNDERLINE  		    = 0x00000004;
            public const uint STRIKEOUT  		    = 0x00000008;
            public const uint PROTECTED  		    = 0x00000010;
            public const uint LINK		    	    = 0x00000020;
            public const uint SIZE		    	    = 0x80000000;
            public const uint COLOR		    	    = 0x40000000;
            public const uint FACE			        = 0x20000000;
            public const uint OFFSET		        = 0x10000000;
            public const uint CHARSET		        = 0x08000000;
        }
        private class CharFormat2Masks : CharFormatMasks
        {
            public const uint SMALLCAPS             = 0x00000040;
            public const uint ALLCAPS               = 0x00000080;
            public const uint HIDDEN                = 0x00000100;
            public const uint OUTLINE               = 0x00000200;
            public const uint SHADOW                = 0x00000400;
            public const uint EMBOSS                = 0x00000800;
            public const uint IMPRINT               = 0x00001000;
            public const uint DISABLED              = 0x00002000;
            public const uint REVISED               = 0x00004000;
            public const uint BACKCOLOR             = 0x04000000;
            public const uint LCID                  = 0x02000000;
            public const uint UNDERLINETYPE         = 0x00800000;
            public const uint WEIGHT                = 0x00400000;
            public const uint SPACING               = 0x00200000;
            public const uint KERNING               = 0x00100000;
            public const uint STYLE                 = 0x00080000;
            public const uint ANIMATION             = 0x00040000;
            public const uint REVAUTHOR             = 0x00008000;
        }
        /// <summary>
        /// These bits coincide with the matching CharFormatMasks bits. In dwMask a bit means "this
        /// attribute is valid"; in dwEffects the same bit means "this attribute is on".
        /// </summary>
        private class CharFormatEffects
        {
            public const uint BOLD			        = 0x00000001;
            public const uint ITALIC		        = 0x00000002;
            public const uint UNDERLINE		        = 0x00000004;
            public const uint STRIKEOUT		        = 0x00000008;
            public const uint PROTECTED		        = 0x00000010;
            public const uint LINK			        = 0x00000020;
            public const uint AUTOCOLOR		        = 0x40000000;	// NOTE: this corresponds to CFE_AUTOCOLOR, and  it's possible that it only affects text color.
        }                                       // NOTE: It does not correspond to CFM_COLOR, because CFM_COLOR is handled separately
        // some set character format defines (EM_SETCHARFORMAT)
        private class SetCharFormatMasks
        {
            public const uint SELECTION             = 0x0001;
            public const uint WORD                  = 0x0002; 
            public const uint DEFAULT               = 0x0000;
            public const uint ALL                   = 0x0004;
            public const uint USEUIRULES            = 0x0008;
            public const uint ASSOCIATEFONT         = 0x0010;
            public const uint NOKBUPDATE            = 0x0020;
            public const uint ASSOCIATEFONT2        = 0x0040;
        }
        // get character format defines (EM_GETCHARFORMAT)
        private class GetCharFormatMasks
        {
            public const uint SELECTION	            = 0x0001;	
            public const uint DEFAULT	            = 0x0000;
        }
        // window message defines
        private class WindowsMessages
        {
            // taken from winuser.h
            public const int USER = 0x0400;
        }
        // extended rich edit messages (equivalent to win32 EM_* messages)
        private class ExtendedMessages
        {
            public const int FORMATRANGE            = WindowsMessages.USER + 57;    // wParam = bOutputToDevice, lParam = pFormatRange
            public const int GETCHARFORMAT          = WindowsMessages.USER + 58;
            /// <summary>
            /// These are relative to WM_USER (0x0400), as the rich edit EM_ messages are.
            /// </summary>
            public const int SETCHARFORMAT			= WindowsMessages.USER + 68;
        }
        // some miscelleneous defines used
        private class Constants
        {
            public const int LF_FACESIZE            = 32;
        }
       
        // dialog code handling
        private const int WM_GETDLGCODE = 0x0087;
        private const int DLGC_WANTARROWS=0x0001;
        private const int DLGC_WANTALLKEYS=0x0004;

        // point returned when no valid location exists
        public static readonly Point InvalidPoint = new Point(-1, -1);
        
        private Size m_contentSize;

        private bool m_displayInMmcResultPane;

        /// <summary>
        /// This delegate is called when we receive the PgUp or PgDn key, and are in readonly mode
        /// </summary>
        private PageUpDownDelegate m_pageUpDownDelegate;
        /// <summary>
        /// The delegate type
        /// </summary>
        public delegate bool PageUpDownDelegate(ref Message msg, Keys keys);

        /// <summary>
        /// the delegate to handle the page up/down requests
        /// </summary>
        public PageUpDownDelegate PageUpDownHandler
        {
            get { return m_pageUpDownDelegate; }
            set { m_pageUpDownDelegate = value; }
        }

        /// <summary>
        /// Sets the DisplayInMmcResultPane flag.  
        /// Set this if you want the control to behave moderate nicely when
        /// we use it in MMC's result pane under Windows XP (default Rich Text
        /// will explode when trying to capture the caret keys, this will behave...).
        /// </summary>
        public bool DisplayInMmcResultPane
        {
            get { return m_displayInMmcResultPane; }
            set
            {
                // Clearing the flag doesn't remove the Selectable style set below.
                m_displayInMmcResultPane = value;
                // XP will throw an exception when we disable a control we can't disable.
                // just set the selectable style if display in mmc is true.
                if (value)
                    this.SetStyle(ControlStyles.Selectable, true);
            }
        }

        public string SafeRtf
        {
            get
            {
                FileInfo safeRtfFile = null;
                try
                {
                    // GetTempFileName creates the file, and the finally block deletes it even
                    // after the return inside the using block.
                    safeRtfFile = new FileInfo(Path.GetTempFileName());
                    SaveFile(safeRtfFile.FullName);
                    using (StreamReader reader = safeRtfFile.OpenText())
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (OutOfMemoryException exception)
                {
                    System.Diagnostics.Trace.Write(exception);
                    return null;
                }
                finally
                {
                    if (safeRtfFile != null)
                    {
                        safeRtfFile.Delete();
                    }
                }
            }
            set
            {
                this.Rtf = value; ;
            }
        }

        public int LengthInBytes
        {
            get
            {
                String rtf = this.SafeRtf;
                // This is the length of the RTF string from SafeRtf, and 0 when SafeRtf returns
                // null.
                return rtf == null ? 0 : rtf.Length;
            }
        }

        // get/set the font face name
        public string SelectionFontName
        {
            get
            {
                CharFormat charFormat = createCharFormat(CharFormatMasks.FACE);
                if (getCharFormat(ref charFormat, CharFormatMasks.FACE))
                    return new string(charFormat.szFaceName).TrimEnd('\0');
                else
                    return "";
            }
            set
            {
                if (value != null && value != "")
                {
                    CharFormat charFormat = createCharFormat(CharFormatMasks.FACE);
                    // The array must be exactly LF_FACESIZE long to match SizeConst = 32 in the
                    // marshalled layout. Names longer than 32 characters are cut to 32.
                    charFormat.szFaceName = new char[Constants.LF_FACESIZE];
                    value.CopyTo(0, charFormat.szFaceName, 0, Math.Min(value.Length, Constants.LF_FACESIZE));
                    setCharFormat(ref charFormat);
                }
            }
        }

        // get/set the font size
        public float SelectionFontSize
        {
            get
            {
                CharFormat charFormat = createCharFormat(CharFormatMasks.SIZE);
                if (getCharFormat(ref charFormat, CharFormatMasks.SIZE))
                    return (float)charFormat.yHeight / 20;
                else
                    return -1;
            }
            set
            {
                // -1 is the same "no single size" value the getter returns, so passing a value
                // just read from a mixed selection changes nothing.
                if (value != -1)
                {
                    CharFormat charFormat = createCharFormat(CharFormatMasks.SIZE);
                    // yHeight is in twips, at 20 per point. For example, 10.5 gives 210, and 10.26
                    // floors 205.2 to 205, which reads back as 10.25.
                    charFormat.yHeight = (int)Math.Floor(value * 20);
                    setCharFormat(ref charFormat);
                }
            }
        }

        // get/set the font bold state
        public bool SelectionFontBold
        {
            get
            {
                return getSelectionEffect(CharFormatMasks.BOLD, CharFormatEffects.BOLD);
            }
            set
            {
                setSelectionEffect(CharFormatMasks.BOLD, value ? CharFormatEffects.BOLD : 0);
            }
        }

        // get/set the font italic state
        public bool SelectionFontItalic
        {
            get
            {
                return getSelectionEffect(CharFormatMasks.ITALIC, CharFormatEffects.ITALIC);
            }
            set
            {
                setSelectionEffect(CharFormatMasks.ITALIC, value ? CharFormatEffects.ITALIC : 0);
            }
        }

        // get/set the font underline state
        public bool SelectionFontUnderline
        {
            get
            {
                return getSelectionEffect(CharFormatMasks.UNDERLINE, CharFormatEffects.UNDERLINE);
            }
            set
            {
                setSelectionEffect(CharFormatMasks.UNDERLINE, value ? CharFormatEffects.UNDERLINE : 0);
            }
        }

        // get/set the font strikeout state
        public bool SelectionFontStrikeout
        {
            get
            {
                return getSelectionEffect(CharFormatMasks.STRIKEOUT, CharFormatEffects.STRIKEOUT);
            }
            set
            {
                setSelectionEffect(CharFormatMasks.STRIKEOUT, value ? CharFormatEffects.STRIKEOUT : 0);
            }
        }

        // get/set the font link state
        public bool SelectionFontLink
        {
            get
            {
                return getSelectionEffect(CharFormatMasks.LINK, CharFormatEffects.LINK);
            }
            set
            {
                setSelectionEffect(CharFormatMasks.LINK, value ? CharFormatEffects.LINK : 0);
            }
        }

        private CharFormat createCharFormat(uint mask)
        {
            // cbSize tells the control which structure version it received. It must be the
            // marshalled size of CharFormat, so only the CHARFORMAT fields are read or written.
            return new CharFormat {cbSize = Marshal.SizeOf(typeof(CharFormat)), dwMask = mask};
        }

        private bool getCharFormat(ref CharFormat charFormat, uint mask)
        {
            IntPtr charFormatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(CharFormat)));
            Marshal.StructureToPtr(charFormat, charFormatPtr, true);
            // EM_GETCHARFORMAT returns the dwMask it filled in, and a mask bit is cleared when
            // that attribute differs across the selection. A mixed selection therefore gives ""
            // for the face name, -1 for the size and false for an effect, and the struct is only
            // copied back when the bit is set.
            bool available = (SendMessage(Handle, ExtendedMessages.GETCHARFORMAT, (int)GetCharFormatMasks.SELECTION, charFormatPtr) & mask) != 0;
            if (available)
                charFormat = (CharFormat)Marshal.PtrToStructure(charFormatPtr, typeof(CharFormat));
            Marshal.FreeCoTaskMem(charFormatPtr);
            return available;
        }

        private void setCharFormat(ref CharFormat charFormat)
        {
            IntPtr charFormatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(CharFormat)));
            Marshal.StructureToPtr(charFormat, charFormatPtr, false);
            // SELECTION as wParam limits the change to the current selection. With an empty
            // selection it sets the formatting used at the insertion point.
            SendMessage(Handle, ExtendedMessages.SETCHARFORMAT, (int)SetCharFormatMasks.SELECTION, charFormatPtr);
            Marshal.FreeCoTaskMem(charFormatPtr);
        }

        private bool getSelectionEffect(uint mask, uint effect)
        {
            CharFormat charFormat = createCharFormat(mask);
            return getCharFormat(ref charFormat, mask) && ((charFormat.dwEffects & effect) != 0);
        }

        private void setSelectionEffect(uint mask, uint effect)
        {
            CharFormat charFormat = createCharFormat(mask);
            // Only the attribute named in dwMask is changed. An effect of 0 clears it, and other
            // effects on the selection are left as they are.
            charFormat.dwEffects = effect;
            setCharFormat(ref charFormat);
        }

        /// <summary>
        /// The size of the content as last reported by the control
        /// </summary>
        public Size ContentSize
        {
            get { return m_contentSize; }
        }

        /// <summary>
        /// The location where the caret is inside of the control
        /// </summary>
        public Point CaretLocation
        {
            get
            {
                Point caret = InvalidPoint;
                // GetCaretPos reports the caret of the calling thread in the client coordinates of
                // the window that owns it.
                GetCaretPos(ref caret);
                return caret;
            }
            set
            {   
                SetCaretPos(value.X, value.Y);
            }
        }

        /// <summary>
        /// The index of the character at the caret location
        /// </summary>
        public int CaretIndex
        {
            get { return GetCharIndexFromPosition(CaretLocation); }
            // This moves only the drawn caret through SetCaretPos; SelectionStart is not changed
            // here.
            set { CaretLocation = GetPositionFromCharIndex(value); }
        }

        /// <summary>
        /// The CHARFORMAT structure, redefined here for marshalling
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        private struct CharFormat
        {
            /// <summary>
            /// Field order and types must match the native CHARFORMAT layout exactly.
            /// CharSet.Unicode makes char two bytes, so szFaceName marshals as 32 wide characters.
            /// </summary>
            public int cbSize;
            public uint dwMask;
            public uint dwEffects;
            public int yHeight;
            public int yOffset;
            public int crTextColor;
            public byte bCharSet;
            public byte bPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = Constants.LF_FACESIZE)]
            public char[] szFaceName;
        }

        /// <summary>
        /// The CHARFORMAT2 structure, redefined here for marshalling
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        private struct CharFormat2
        {
            public int cbSize;
            public uint dwMask;
            public uint dwEffects;
            public int yHeight;
            public int yOffset;
            public int crTextColor;
            public byte bCharSet;
            public byte bPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = Constants.LF_FACESIZE)]
            public char[] szFaceName;
            /// <summary>
            /// The fields from here on extend CHARFORMAT, and their order must match the native
            /// CHARFORMAT2 layout.
            /// </summary>
            public ushort wWeight;        // font weight (LOGFONT value) 
            public short sSpacing;        // amount to space between letters 
            public int crBackColor;       // background color 
            public int lcid;              // locale ID
            public uint dwReserved; /* reserved. Must be 0 */
            public short sStyle;          // style handle 
            public ushort wKerning;       // twip size above which to kern char pair 
            public byte bUnderlineType;   // underline type 
            public byte bAnimation;       // animated text like marching ants 
            public byte bRevAuther;       // revision author index 
            public byte bReserved1;
        } 
 
        /// <summary>
        /// ctor, default
        /// </summary>
        public ExtendedRichTextBox()
        {}
        
        /// <summary>
        /// PInvoke call for SendMessage with an integer wParam
        /// </summary>
        /// <param name="hWnd">a window</param>
        /// <param name="msg">the window message to send it</param>
        /// <param name="wParam">the message's wParam</param>
        /// <param name="lParam">the message's lParam</param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// PInvoke call for SendMessage with a pointer wParam
        /// </summary>
        /// <param name="hWnd">a window</param>
        /// <param name="msg">the window message to send it</param>
        /// <param name="wParam">the message's wParam</param>
        /// <param name="lParam">the message's lParam</param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Retieve the location of the caret inside of our control
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool GetCaretPos(ref Point point);

        [DllImport("user32.dll")]
        private static extern bool SetCaretPos(int x, int y);

        /// <summary>
        /// Windows callback to handle messages targetted toward this window.
        /// </summary>
        /// <param name="msg">the message to handle</param>
        [SecurityPermission(SecurityAction.LinkDemand,UnmanagedCode=true)]
        protected override void WndProc(ref Message msg)
        {
            // special handling to get us to work properly in XP / mmc (regular windows version will still work here)
            //  okay, basically this control doesn't work at all in MMC result pane under Xp unless
            //  we do this.  basically, intercept a few of these then restart the message handler
            // why not do this all the time?  because it eliminates a few things like tabulated layout for
            // the multiline property grid control.  i.e. we want this if we're calling it from the MMC result
            // pane, otherwise we don't
            if (m_displayInMmcResultPane)
            {
                // 256 is WM_KEYDOWN. Arrow, Home and End keys get their normal base handling, and
                // Result = 1 then marks them handled so the result pane host doesn't act on them
                // too.
                if (msg.Msg == 256)
                {
                    switch ((int)msg.WParam)
                    {
                        case (int)Keys.End:
                        case (int)Keys.Home:
                        case (int)Keys.Left:
                        case (int)Keys.Up:
                        case (int)Keys.Right:
                        case (int)Keys.Down:
                            base.WndProc(ref msg);
                            msg.Result = (IntPtr)1;
                            return;

                        case (int)Keys.PageDown:
                            // When no handler is assigned, PageDown and PageUp key-downs fall
                            // through to the return below without reaching base.WndProc, so they
                            // have no effect while in the result pane.
                            if (m_pageUpDownDelegate != null)
                            {
                                // Keys.Next and Keys.Prior have the same values as PageDown and
                                // PageUp. A true return means the handler consumed the key and the
                                // base control never sees it.
                                if (m_pageUpDownDelegate(ref msg, Keys.Next))
                                {
                                    msg.Result = (IntPtr)1;
                                }
                                else
                                {
                                    base.WndProc(ref msg);
                                }
                            }
                            break;

                        case (int)Keys.PageUp:
                            if (m_pageUpDownDelegate != null)
                            {
                                if (m_pageUpDownDelegate(ref msg, Keys.Prior))
                                {
                                    msg.Result = (IntPtr)1;
                                }
                                else
                                {
                                    base.WndProc(ref msg);
                                }
                            }
                            break;

                        default:
                            base.WndProc(ref msg);
                            return;
                    }
                    return;
                }
                if (msg.Msg == WM_GETDLGCODE)
                {
                    base.WndProc(ref msg);
                    // The base result is kept and the arrows flag is OR-ed in, so the host dialog
                    // passes arrow keys to this control instead of using them to move focus.
                    int result = (int)msg.Result | DLGC_WANTARROWS;
                    msg.Result = new IntPtr(result);
                    return;
                }
                base.WndProc(ref msg);               
                return;
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Handler for determining how large the content of this field is
        /// </summary>
        /// <param name="e"></param>
        protected override void OnContentsResized(ContentsResizedEventArgs e)
        {
            // This value only changes when ContentsResized fires, so it is Size.Empty until the
            // first resize.
            m_contentSize = e.NewRectangle.Size;
            base.OnContentsResized(e);
        }

        /// <summary>
        /// Determine the height of the char at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int MeasureCharHeight(int index)
        {
            Point start = GetPositionFromCharIndex(index);
            Point end = GetCharBelowLocation(index);
            // On the last visible line there is no character below, so the height runs to the
            // bottom of the control. For example, with Height 100 and start.Y 85 the result is 15.
            return end != InvalidPoint ? end.Y - start.Y : (Height - start.Y);
        }

        /// <summary>
        /// Get the location of the char below the character at the
        /// given index.  If there is no char below, return an invalid return value
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Point GetCharBelowLocation(int index)
        {
            // from point under index character, increment point by one till the index changes (i.e. we're on a new line)
            Point start = GetPositionFromCharIndex(index);
            int tempIndex = index;
            // This walks down one pixel at a time from the character's position until the index
            // under the point changes or Height is reached, so it can take up to Height calls. For
            // example, a line starting at Y = 40 with a 15-pixel line height changes index at Y =
            // 55.
            for (; tempIndex == index && start.Y < Height; tempIndex = GetCharIndexFromPosition(start))
                start.Offset(0, 1);
            return tempIndex == index ? InvalidPoint : GetPositionFromCharIndex(tempIndex);
        }

        /// <summary>
        /// Clear the current text selection
        /// </summary>
        public void ClearSelection()
        {
            SelectionLength = 0;
        }

        /// <summary>
        /// Determine the location of the caret with respect to the first character in the control, and scroll the view such
        /// that the caret is visisble in the scrollable control
        /// </summary>
        /// <param name="scrollableControl"></param>
        public void ScrollToCaret(ScrollableControl scrollableControl)
        {
            // retrieve the current position of the scrollable view
            Point scrollableViewCaretStart = new Point(
                Math.Abs(scrollableControl.AutoScrollPosition.X),
                Math.Abs(scrollableControl.AutoScrollPosition.Y));
            //  retrieve the caret location in this text control
            Point textCaretStart = new Point(Location.X + Parent.Location.X, Location.Y + Parent.Location.Y);
            // AutoScrollPosition reads as negative when scrolled, so subtracting it adds the
            // scroll offset. For example, a scroll of 200, a combined location Y of 50 and a caret
            // Y of 30 give 280. Parent must be non-null here.
            textCaretStart.Offset(0, -scrollableControl.AutoScrollPosition.Y);
            textCaretStart.Offset(0, CaretLocation.Y);

            // distance of the caret from the top of the visible area
            int distanceFromTopOfScreen = scrollableControl.AutoScrollPosition.Y + textCaretStart.Y;
            // move the scrollable view so the caret line lies inside the visible area
            if (distanceFromTopOfScreen <= 0)
            {
                scrollableViewCaretStart.Y = textCaretStart.Y;
            }
            else if (distanceFromTopOfScreen + MeasureCharHeight(GetCharIndexFromPosition(CaretLocation)) > scrollableControl.ClientRectangle.Bottom)
            {
                // This scrolls so that the bottom of the caret line sits on the bottom edge. For
                // example, a caret at 500, a line height of 15 and a client height of 300 scroll
                // to 215.
                scrollableViewCaretStart.Y = textCaretStart.Y + MeasureCharHeight(GetCharIndexFromPosition(CaretLocation)) - scrollableControl.ClientRectangle.Height;
            }
            // AutoScrollPosition is set with positive values, and X is always reset to 0 here.
            scrollableControl.AutoScrollPosition = new Point(0, scrollableViewCaretStart.Y);
        }

        /// <summary>
        /// Sends a message to this control's window
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        internal void SendMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            SendMessage(Handle, msg, wParam, lParam);
        }

        // eat up the tab key
        private bool stopTab;
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!ReadOnly && stopTab)
            {
                e.Handled = true;
                stopTab = false;
            }
            base.OnKeyPress(e);
        }

        // handle the ctrl + (B|I|U|P) events
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!ReadOnly)
            {
                if (e.Control && e.KeyCode == Keys.B)
                {
                    // A mixed selection reads as false, so the first press turns the effect on for
                    // the whole selection.
                    SelectionFontBold = !SelectionFontBold;
                    e.Handled = true;
                }
                else if (e.Control && e.KeyCode == Keys.I)
                {
                    SelectionFontItalic = !SelectionFontItalic;
                    e.Handled = true;
                    stopTab = true;
                }
                else if (e.Control && e.KeyCode == Keys.U)
                {
                    SelectionFontUnderline = !SelectionFontUnderline;
                    e.Handled = true;
                }
                else if (e.Control && e.KeyCode == Keys.P)
                {
                    // Ctrl+P toggles bullets on the selected paragraphs using the built-in
                    // SelectionBullet.
                    SelectionBullet = !SelectionBullet;
                    e.Handled = true;
                }
            }
            // The base call still raises KeyDown to subscribers after the shortcut has set
            // Handled.
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
