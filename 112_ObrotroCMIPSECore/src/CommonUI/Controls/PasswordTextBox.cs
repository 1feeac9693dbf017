using System;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace Obrotro.CMI.PSE.Core.CommonUI.Controls
{
/// <summary> Pasword text box. </summary>
///
/// <remarks> 3/7/2007. </remarks>
public class PasswordTextBox : TextBox
{
	/// <summary> The wm getext. </summary>
	const uint WM_GETTEXT = 0x000D;

	/// <summary> Initializes a new instance of the PasswordTextBoc class. </summary>
	///
	/// <remarks> 3/7/2007. </remarks>
	public PasswordTextBox()
	{
		// Masks the display only; the control still holds the text itself.
		PasswordChar = '*';
	}

	/// <summary>
	/// Message Proc. Bulocks the WM_GET messages to control how password is retrieved.
	/// </summary>
	///
	/// <remarks> 3/13/2007. </remarks>
	///
	/// <param name="m"> Message. </param>
	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
	protected override void WndProc(ref Message m)
	{
		// While m_get is false, WM_GETTEXT is swallowed, so the text cannot be read through that
		// message.
		if ((m.Msg == WM_GETTEXT) && (m_get == false))
		{
			return;
		}

		base.WndProc(ref m);
	}

	/// <summary> Gets or sets the password. </summary>
	///
	/// <value> The password. </value>
	public SecureString Password
	{
		get
		{
			// The flag is raised only around this read of Text.
			m_get = true;
			string unsecure = this.Text;
			m_get = false;

			// The caller receives a new read-only SecureString and owns its disposal.
			SecureString secStr = new SecureString();
			for (int i = 0; i < unsecure.Length; i++)
			{
				secStr.AppendChar(unsecure[i]);
			}

			secStr.MakeReadOnly();
			return secStr;
		}
		set
		{
			// Rather not reveal the password in memory nor the affect of the behavior of C# gc.
			IntPtr unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(value);
			// value must not be null, as SecureStringToGlobalAllocUnicode throws
			// ArgumentNullException for null. The unmanaged copy is zeroed and freed after Text is
			// set.
			string unsecure = Marshal.PtrToStringUni(unmanagedString);
			this.Text = unsecure;
			Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
		}
	}

	/// <summary> true to get. </summary>
	private bool m_get;

}

}
