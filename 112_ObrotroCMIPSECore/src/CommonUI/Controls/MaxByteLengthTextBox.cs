using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Obrotro.CMI.PSE.Core.CommonUI.Controls
{
/// <summary>
/// Extends TextBox control with Limits Maximum User Input to specified MaxByteLength.  
/// </summary>
///
/// <remarks> 2/9/2007. </remarks>
public class MaxByteLengthTextBox : TextBox
{
	private class NativeMethods
	{
		[DllImport("kernel32.dll")]
		public static extern int WideCharToMultiByte(uint CodePage, uint dwFlags,
			[MarshalAs(UnmanagedType.LPWStr)] string lpWideCharStr, int cchWideChar,
			[MarshalAs(UnmanagedType.LPArray)] byte[] lpMultiByteStr, int cbMultiByte,
			IntPtr lpDefaultChar, [MarshalAs(UnmanagedType.Bool)] out bool lpUsedDefaultChar);

		private NativeMethods()
		{
		}
	}

	/// <summary>
	/// 0 by default, which turns the limit off, as does any value of 0 or less.
	/// </summary>
	int m_MaxByteLength;
	string m_textRollback;
	int m_selectionStartRollback;

	/// <summary> Initializes a new instance of the MaxByteLengthTextBox class. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	public
	MaxByteLengthTextBox()
	{
		InitializeComponent();
	}

	/// <summary> Initializes a new instance of the MaxByteLengthTextBox class. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="container"> The container. </param>
	public
	MaxByteLengthTextBox(IContainer container)
	{
		if (container == null) {
			throw new System.ArgumentNullException("container");
		}

		///
		/// Required for Windows.Forms Class Composition Designer support
		///
		container.Add(this);
		InitializeComponent();
	}

	/// <summary> Gets or sets the length of the maximum byte. </summary>
	///
	/// <value> The length of the maximum byte. </value>
	public int MaxByteLength
	{
		get
		{ return m_MaxByteLength; }
		set
		{ m_MaxByteLength = value; }
	}

	/// <summary> Event handler. Called by MaxByteLengthTextBox for text changed events. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="sender"> Source of the event. </param>
	/// <param name="e">	  Event information. </param>
	private void
	MaxByteLengthTextBox_TextChanged(object sender, EventArgs e)
	{
		// Comparing with m_textRollback skips the TextChanged raised when the old text is put
		// back. Example: MaxByteLength 4 with "abcd" accepted; typing "e" makes 5 bytes and
		// restores "abcd".
		if (MaxByteLength > 0 && m_textRollback != this.Text)
		{
			if (GetMultiByteCount(this.Text) > m_MaxByteLength)
			{
				// The whole edit is undone, so a paste that overflows is rejected entirely rather
				// than cut. Before any text was accepted the rollback is null, which clears the
				// box.
				this.Text = m_textRollback;
				// The caret returns to where it was at the last key press or click.
				this.SelectionStart = m_selectionStartRollback;
			}
			else
			{
				m_textRollback = this.Text;
				m_selectionStartRollback = this.SelectionStart;
			}
		}
	}

	/// <summary> Event handler. Called by MaxByteLengthTextBox for click events. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="sender"> Source of the event. </param>
	/// <param name="e">	  Event information. </param>
	private
	void MaxByteLengthTextBox_Click(object sender, EventArgs e)
	{
		// Records the caret before the edit, for use by a rollback.
		m_selectionStartRollback = this.SelectionStart;
	}

	/// <summary> Event handler. Called by MaxByteLengthTextBox for key down events. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="sender"> Source of the event. </param>
	/// <param name="e">	  Event information. </param>
	private
	void MaxByteLengthTextBox_KeyDown(object sender, KeyEventArgs e)
	{
		// Records the caret before the keystroke changes the text.
		m_selectionStartRollback = this.SelectionStart;
	}

	/// <summary> Gets the number of multi byte "characters" a given string has. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="text"> The text. </param>
	///
	/// <returns> The multi byte count. </returns>
	private
	static int GetMultiByteCount(string text)
	{
		// Code page 0 is the system ANSI code page, the default encoding. A double-byte character
		// counts 2, ASCII 1, and empty text gives 0. (Mono has no kernel32 to ask.)
		return System.Text.Encoding.Default.GetByteCount(text);
	}

	/// <summary> Releases unmanaged and - optionally - managed resources. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	///
	/// <param name="disposing"> true to release both managed and unmanaged resources; false to release
	/// only unmanaged resources. </param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary> Required method for Designer support - do not modify the contents of this method with
	/// the code editor. </summary>
	///
	/// <remarks> 2/9/2007. </remarks>
	private
	void InitializeComponent()
	{
		this.SuspendLayout();
		// 
		// MaxByteLengthTextBox
		// 
		this.Click += new System.EventHandler(this.MaxByteLengthTextBox_Click);
		this.TextChanged += new System.EventHandler(this.MaxByteLengthTextBox_TextChanged);
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MaxByteLengthTextBox_KeyDown);
		this.ResumeLayout(false);
	}

	/// <summary> The components. </summary>
	private IContainer components;
}
}
