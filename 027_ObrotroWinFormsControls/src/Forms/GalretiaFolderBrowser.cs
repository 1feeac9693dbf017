using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Security.Permissions;

#pragma warning disable CA1401

namespace Obrotro.WinFormsControls.Forms
{
   /// <summary>
   /// Static wrapper over the shell folder picker; the private constructor prevents instances.
   /// </summary>
   public sealed class GalretiaFolderBrowser
   {
      /// <summary>
      /// With C#'s default ANSI character set and no exact spelling, this binds to the ANSI entry
      /// point, matching the LPStr strings in BROWSEINFO.
      /// </summary>
      [DllImport("shell32.dll", EntryPoint = "SHBrowseForFolder")]
      private static extern IntPtr SHBrowseForFolder(
         ref BROWSEINFO lbpi);

      /// <summary>
      /// Same ANSI binding; the path is written into pszPath as ANSI text. Returns zero when the
      /// selection has no file system path.
      /// </summary>
      [DllImport("shell32.dll", EntryPoint = "SHGetPathFromIDList")]
      private static extern int SHGetPathFromIDList(
         IntPtr pidl,
         System.Text.StringBuilder pszPath);

      /// <summary>
      /// Field order and types must match the native structure, which is laid out sequentially.
      /// </summary>
      private struct BROWSEINFO
      {
         public IntPtr hwndOwner;
         public IntPtr pidlRoot;
         [MarshalAs(UnmanagedType.LPStr)]
         public string pszDisplayName;
         [MarshalAs(UnmanagedType.LPStr)]
         public string lpszTitle;
         public uint ulFlags;
         [MarshalAs(UnmanagedType.FunctionPtr)]
         public BrowseCallbackProc lpfn;
         public IntPtr lParam;
         public int iImage;
      }
      
      /// <summary>
      /// Values are the shell's BIF_ flags and go unchanged into ulFlags.
      /// </summary>
      [Flags]
      public enum GalretiaBrowseFlags
      {
         BIF_RETURNONLYFSDIRS =   0x0001,  
         BIF_DONTGOBELOWDOMAIN =  0x0002,
         BIF_RETURNFSANCESTORS =  0x0008,
         BIF_EDITBOX    =         0x0010,
         BIF_VALIDATE   =         0x0020,
         /// <summary>
         /// The new dialog style needs the calling thread to be a single-threaded apartment.
         /// </summary>
         BIF_NEWDIALOGSTYLE =     0x0040,
         /// <summary>
         /// The union of edit box and new dialog style, equal to 0x0050.
         /// </summary>
         BIF_USENEWUI       =     BIF_EDITBOX | BIF_NEWDIALOGSTYLE,   
         BIF_BROWSEINCLUDEURLS =  0x0080,
         BIF_NONEWFOLDERBUTTON =  0x0200,
         BIF_NOTRANSLATETARGETS = 0x0400,
         BIF_BROWSEFORCOMPUTER =  0x1000,
         BIF_BROWSEFORPRINTER =   0x2000,
         BIF_BROWSEINCLUDEFILES = 0x4000,
         BIF_SHAREABLE =          0x8000
      }

      /// <summary>
      /// Signature for lpfn; ShowDialog always passes null, so no callback runs.
      /// </summary>
      private delegate int BrowseCallbackProc(
         IntPtr hwnd,
         uint uMsg,
         int lParam,
         int lpData);

      private GalretiaFolderBrowser()
      {
      }
      
      
      /// <summary>
      /// Shows the folder browse dialog prompting the user with the 
      /// specified title and standard flags. Standard flags will
      /// keep the user from browsing to the desktop or model-less
      /// mode of browsing commands as is standard with OS family of 
      /// operating systems.
      /// </summary>
      /// <param name="dialogTitle">
      /// The text prompt for the browse dialog when is shows on the screen.
      /// </param>
      /// <returns>
      /// The path the user selected. This is typically a local network
      /// path or a UNC path to a remote share that the user has access to..
      /// </returns>
      public static string ShowDialog(string dialogTitle)
      {
         // use the standard flags
         GalretiaBrowseFlags obrotroFlags = 
               GalretiaBrowseFlags.BIF_EDITBOX 
               | GalretiaBrowseFlags.BIF_VALIDATE 
               | GalretiaBrowseFlags.BIF_NEWDIALOGSTYLE;

         // Standard flags are an edit box, validation of typed names and the resizable new dialog
         // style.
         return ShowDialog(
               dialogTitle,
               obrotroFlags,
               null);
      }

     
      /// <summary>
      /// Shows the folder browse dialog prompting the user with the 
      /// specified title and standard flags. Standard flags will
      /// keep the user from browsing to the desktop or model-less
      /// mode of browsing commands as is standard with OS family of 
      /// operating systems.
      /// </summary>
      /// <param name="dialogTitle">
      /// The text prompt for the browse dialog when is shows on the screen.
      /// </param>
      /// <param name="owner">
      /// The owner for the browse dialog when is shows on the screen.      
      /// </param>
      /// <returns>
      /// The path the user selected. This is typically a local network
      /// path or a UNC path to a remote share that the user has access to..
      /// </returns>
      public static string ShowDialog(string dialogTitle, IWin32Window owner)
      {
         // use the standard flags
         GalretiaBrowseFlags obrotroFlags = 
            GalretiaBrowseFlags.BIF_EDITBOX 
            | GalretiaBrowseFlags.BIF_VALIDATE 
            | GalretiaBrowseFlags.BIF_NEWDIALOGSTYLE;

         return ShowDialog(
            dialogTitle,
            obrotroFlags,
            owner);
      }
      
      /// <summary>
      /// Shows the folder browse dialog prompting the user with the 
      /// specified title and flags. The flags are not restricted and give
      /// the caller the greatest flexibility to specify custom behaviors.
      /// </summary>
      /// <param name="dialogTitle">
      /// The text prompt for the browse dialog when is shows on the screen.
      /// </param>
      /// <param name="flags">
      /// Flags allowing for specific browsedialog behavior.
      /// </param>
      /// <returns>
      /// The path the user selected. This is typically a local network
      /// path or a UNC path to a remote share that the user has access to..
      /// </returns>
      public static string ShowDialog(string dialogTitle, GalretiaBrowseFlags flags)
      {
         return ShowDialog(dialogTitle, flags, null);
      }
     
      /// <summary>
      /// Shows the folder browse dialog prompting the user with the 
      /// specified title and flags. The flags are not restricted and give
      /// the caller the greatest flexibility to specify custom behaviors.
      /// </summary>
      /// <param name="dialogTitle">
      /// The text prompt for the browse dialog when is shows on the screen.
      /// </param>
      /// <param name="flags">
      /// Flags allowing for specific browsedialog behavior.
      /// </param>
      /// <param name="owner">
      /// The owner for the browse dialog when is shows on the screen.      
      /// </param>
      /// <returns>
      /// The path the user selected. This is typically a local network
      /// path or a UNC path to a remote share that the user has access to..
      /// </returns>
      public static string ShowDialog(string dialogTitle, GalretiaBrowseFlags flags, IWin32Window owner)
      {       
         BROWSEINFO bi = new BROWSEINFO();
         // Without an owner the dialog has no parent window.
         bi.hwndOwner = owner == null? IntPtr.Zero : owner.Handle;
         bi.pidlRoot = IntPtr.Zero;
         // 256 spaces give the shell a buffer to write the chosen folder's display name into.
         bi.pszDisplayName = new string(' ',256);
         bi.lpszTitle = dialogTitle;
         bi.ulFlags = (uint)flags;
         bi.lParam = IntPtr.Zero;
         bi.lpfn = null;

         // Blocks until the dialog closes; returns zero when cancelled, otherwise an item ID list
         // for the chosen folder.
         IntPtr result = SHBrowseForFolder(ref bi);

         if ( ! result.Equals(IntPtr.Zero) )
         {
            // get the path of the selected folder
            StringBuilder path = new StringBuilder(260);
            int success = SHGetPathFromIDList(result,path);

            // A selection with no file system path, such as a virtual folder, returns null just as
            // a cancel does.
            if ( success == 0)
            {
               return null;
            }

            return path.ToString();
         }
      
         return null;
      }

   }
}
