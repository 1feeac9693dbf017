/*
 * Gives WinForms controls three accessibility helpers through user32: raising a focus event for a
 * control's window, placing a system caret over a rectangle, and reading the system screen-reader
 * flag. Caret state is shared through s_haveCaret. TrackFocus removes any earlier caret before
 * creating a new one, and StopTrackingFocus destroys the caret only while that flag is set. The
 * screen-reader flag is queried once and then cached for the life of the process.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Obrotro.LSPostConfigTool
{
    public static class Accessibility
        {
            const Int32 CHILDID_SELF = 0;
            const Int32 OBJID_WINDOW = 0;
            const UInt32 EVENT_OBJECT_FOCUS = 0x8005;

            const UInt32 SPI_GETSCREENREADER = 0x0046;
            /// <summary>
            /// Set by every TrackFocus call, even when CreateCaret fails, so that StopTrackingFocus
            /// will then call DestroyCaret.
            /// </summary>
            static Boolean s_haveCaret = false;
            /// <summary>
            /// UNSET means not yet read successfully; after one successful query it holds ON or OFF
            /// permanently.
            /// </summary>
            static ScreenReaderStatus m_screenReaderStatus = ScreenReaderStatus.UNSET;

            private enum ScreenReaderStatus
            {
                UNSET = 0,
                ON = 1,
                OFF = 2
            }
            [DllImport("user32.dll")]
            static extern void NotifyWinEvent(UInt32 evt, IntPtr hwnd, Int32 idObject, Int32 idChild);
            [DllImport("user32.dll", SetLastError = true)]
            static extern bool CreateCaret(IntPtr hwnd, IntPtr hbitmap, Int32 width, Int32 height);
            [DllImport("user32.dll", SetLastError = true)]
            static extern bool DestroyCaret();
            [DllImport("user32.dll", SetLastError = true)]
            static extern bool SetCaretPos(Int32 x, Int32 y);
            [DllImport("user32.dll", SetLastError = true)]
            static extern Int32 SystemParametersInfo(UInt32 uiAction, UInt32 uiParam, ref Boolean pvParam, UInt32 fWinInt);
            public static void NotifyFocus(Control control)
            {
                // OBJID_WINDOW with CHILDID_SELF reports the event for the control's window itself
                // rather than a child element.
                NotifyWinEvent(EVENT_OBJECT_FOCUS, control.Handle, OBJID_WINDOW, CHILDID_SELF);
            }

            /// <summary>
            /// Destroys the previous caret first, then creates a solid caret of the rectangle's
            /// size at its top-left corner; for example, rect (10, 20, 100, 16) gives a 100×16
            /// caret at (10, 20).
            /// </summary>
            public static void TrackFocus(Control control, Rectangle rect)
            {
                if (s_haveCaret)
                    DestroyCaret();
                if (CreateCaret(control.Handle, IntPtr.Zero, rect.Width, rect.Height))
                    SetCaretPos(rect.Left, rect.Top);
                s_haveCaret = true;
            }


            public static void StopTrackingFocus()
            {
                if (!s_haveCaret)
                    return;
                s_haveCaret = false;
                DestroyCaret();
            }
             public static Boolean IsScreenReaderOn
                {
                    get
                    {
                        // A failed query returns false without caching, so the next access
                        // retries; a successful one fixes the answer, and later changes to the
                        // setting go unseen.
                        if (m_screenReaderStatus == ScreenReaderStatus.UNSET)
                        {
                            Boolean fRval = false;
                            Int32 bValue;
                            bValue = SystemParametersInfo(SPI_GETSCREENREADER, 0, ref fRval, 0);
                            if (bValue == 0)
                            {
                                Int32 lastError = Marshal.GetLastWin32Error();
                                return false;
                            }
                            if (fRval) m_screenReaderStatus = ScreenReaderStatus.ON;
                            else m_screenReaderStatus = ScreenReaderStatus.OFF;
            
                        }
                        if (m_screenReaderStatus == ScreenReaderStatus.ON)
                            return true;
                        else
                            return false;
                        }
                }
        }
}
