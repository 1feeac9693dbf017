/*
 * Keeps a parent window handle as text in a workflow dependency property and turns it into a
 * Win32Window each time OwnerWindow is read, so UI activities can parent their dialogs to a host
 * window.
 */
using System;
using System.ComponentModel;
using System.CodeDom;
using System.Runtime.InteropServices;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using Microsoft.CSharp;

using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.User
{
    // UI support

    public class UIActivityBase : ActivityBase
    {
        /// <summary>
        /// The handle is kept as a decimal string, and OwnerWindow parses it back into a pointer.
        /// </summary>
        public static readonly DependencyProperty OwnerWindowHandleProperty =
            DependencyProperty.Register("OwnerWindowHandle", typeof(String), typeof(UIActivityBase));

        private Win32Window ownerWindow;

        [Browsable(false)]
        public String OwnerWindowHandle
        {
            get { return (String)GetValue(OwnerWindowHandleProperty); }
            set { SetValue(OwnerWindowHandleProperty, value); }
        }

        [Browsable(false)]
        public Win32Window OwnerWindow
        {
            get
            {
                IntPtr windowHandle = IntPtr.Zero;

                // A null handle leaves the pointer at IntPtr.Zero, so the returned wrapper holds a
                // zero handle rather than null.
                if (OwnerWindowHandle != null)
                {
                    // In an 8-byte-pointer process, parsing as long lets values such as
                    // "4294967296" fit where Int32.Parse would throw OverflowException.
                    if (Marshal.SizeOf(typeof(IntPtr)) == 8)
                    {
                        windowHandle = new IntPtr(long.Parse(OwnerWindowHandle, System.Globalization.CultureInfo.CurrentCulture));
                    }
                    else
                    {
                        windowHandle = new IntPtr(Int32.Parse(OwnerWindowHandle, System.Globalization.CultureInfo.CurrentCulture));
                    }
                }

                // A new wrapper is built on every read, and nothing is cached.
                Win32Window win32Window = new Win32Window(windowHandle);

                return win32Window;
            }
        }

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        private static extern int FindWindow(string ClassName, string WindowName);
    }
}
