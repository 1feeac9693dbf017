using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.ReportCentreExtension.Specification;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{
	/// <summary>
	/// Summary for RollOverControl.
	/// </summary>
	public class RollOverControl : UserControl
	{
		/// <summary>
		/// Without a specification, nothing is shown until Refresh supplies one. The summary is
		/// only built once the control has loaded.
		/// </summary>
		public RollOverControl() {
			InitializeComponent();
            // Turning Selectable off means this container is never a focus target of its own.
            SetStyle( ControlStyles.Selectable, false );
		}

		/// <summary>
		/// Creates the control for the given specification
		/// </summary>
		public RollOverControl(ReportSpecification spec) : this() {
			m_spec = spec;
		}

		/// <summary>
		/// This function updates specification in the RollOverControl and reloads its summary once the control is loaded.
		/// </summary>
		/// <param name="spec"></param>
		public void Refresh( ReportSpecification spec )
		{
			// Before load this only stores the specification. OnLoad then builds the summary from
			// whichever specification was set last.
			m_spec = spec;
			if ( true == m_loaded ) {
				LoadRichTextBox();
			}
		}


		/// <summary>
		/// A new formatter is built on every call because the formatter copies the text box font
		/// when it is constructed. Reusing one would keep the old fonts after a font change.
		/// </summary>
		private void LoadRichTextBox()
		{
			u_richTextBox.Clear();
			Summariser summariser = new Summariser( m_spec );
			SummaryFormatter formatter = new SummaryFormatter( u_richTextBox );
			summariser.Summarise( formatter );
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
		/// Overridden OnLoad() to populate the summary text box.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad( System.EventArgs e )
		{
			// The summary is filled before m_loaded is set. Refresh and font changes that arrive
			// before load therefore build nothing, and this call covers them.
			LoadRichTextBox();
			base.OnLoad (e);
			m_loaded = true;
		}

		/// <summary>
		/// Overridden OnFontChanged() to repopulate the summary text box.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);		
			// The fonts held by the formatter go stale when the font changes, so the summary is
			// rebuilt. Before load, OnLoad does the first build instead.
			if ( m_loaded ) {
				LoadRichTextBox();
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec.RollOverControl));
			this.u_richTextBox = new Obrotro.WinFormsControls.Forms.ResultPaneRTFBox();
			this.SuspendLayout();
			// 
			// u_richTextBox
			// 
			this.u_richTextBox.AccessibleDescription = resources.GetString("u_richTextBox.AccessibleDescription");
			this.u_richTextBox.AccessibleName = resources.GetString("u_richTextBox.AccessibleName");
			this.u_richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_richTextBox.Anchor")));
			this.u_richTextBox.AutoSize = ((bool)(resources.GetObject("u_richTextBox.AutoSize")));
			this.u_richTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_richTextBox.BackgroundImage")));
			this.u_richTextBox.BulletIndent = ((int)(resources.GetObject("u_richTextBox.BulletIndent")));
			this.u_richTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_richTextBox.Dock")));
			this.u_richTextBox.Enabled = ((bool)(resources.GetObject("u_richTextBox.Enabled")));
			this.u_richTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_richTextBox.Font")));
			this.u_richTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_richTextBox.ImeMode")));
			this.u_richTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_richTextBox.Location")));
			this.u_richTextBox.MaxLength = ((int)(resources.GetObject("u_richTextBox.MaxLength")));
			this.u_richTextBox.Multiline = ((bool)(resources.GetObject("u_richTextBox.Multiline")));
			this.u_richTextBox.Name = "u_richTextBox";
			this.u_richTextBox.ReadOnly = true;
			this.u_richTextBox.RightMargin = ((int)(resources.GetObject("u_richTextBox.RightMargin")));
			this.u_richTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_richTextBox.RightToLeft")));
			this.u_richTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("u_richTextBox.ScrollBars")));
			this.u_richTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_richTextBox.Size")));
			this.u_richTextBox.TabIndex = ((int)(resources.GetObject("u_richTextBox.TabIndex")));
			this.u_richTextBox.Text = resources.GetString("u_richTextBox.Text");
			this.u_richTextBox.Visible = ((bool)(resources.GetObject("u_richTextBox.Visible")));
			this.u_richTextBox.WordWrap = ((bool)(resources.GetObject("u_richTextBox.WordWrap")));
			this.u_richTextBox.ZoomFactor = ((System.Single)(resources.GetObject("u_richTextBox.ZoomFactor")));
			// 
			// RollOverControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_richTextBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "RollOverControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		private ReportSpecification	m_spec;

		private Obrotro.WinFormsControls.Forms.ResultPaneRTFBox u_richTextBox;
		private bool m_loaded;

		private System.ComponentModel.Container components = null;

	}

	/// <summary>
	/// Summary description for CollectionOfRollOverControl.
	/// </summary>
	public class CollectionOfRollOverControl : CollectionBase
	{
	    /// <summary>
	    /// A default constructor. This initializes the base class.
	    /// </summary>
	    public CollectionOfRollOverControl () : base()
	    {
	    }

	    /// <summary>
	    /// A copy constructor. This copies another CollectionOfRollOverControl
	    /// into this one.
	    /// </summary>
	    /// <param name="source">The source CollectionOfRollOverControl object to copy into this one</param>
	    public CollectionOfRollOverControl (CollectionOfRollOverControl source) : base()
	    {
			// Only references are copied, so both collections share the same control instances. A
			// null source throws NullReferenceException.
			AddRange ( source );
		}

		/// <summary>
		/// An array constructor. This creates the collection and copies the 
		/// specified array of RollOverControl items into it.
		/// </summary>
		/// <param name="source">The source RollOverControl array to copy from.</param>
		public CollectionOfRollOverControl ( RollOverControl[] source ) : base()
		{
			AddRange ( source );
		}

		/// <summary>
		/// Read-write property referring to a specific RollOverControl held in this 
		/// collection by its index.
		/// </summary>
		public RollOverControl this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if an object of another type was added
				// through the IList interface of CollectionBase.
				return ((RollOverControl)List[index]);
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Add a specified RollOverControl to this collection.
		/// </summary>
		/// <param name="item">The RollOverControl to add.</param>
		/// <returns></returns>
		public int Add(RollOverControl item)
		{
			// Returns the index of the new item. CollectionBase rejects null with
			// ArgumentNullException.
			return List.Add ( item );
		}

		/// <summary>
		/// Add an array of RollOverControl items to this collection. 
		/// </summary>
		/// <param name="item">The array of RollOverControl items to add to this collection</param>
		public void AddRange(RollOverControl[] item)
		{
			for (int i = 0; i < item.Length; i++)
			{
				this.Add(item[i]);
			}
		}

		/// <summary>
		/// Add another CollectionOfRollOverControl to this one.
		/// </summary>
		/// <param name="item">The CollectionOfRollOverControl to add to this collection.</param>
		public void AddRange(CollectionOfRollOverControl item)
		{
			for (int i = 0; i < item.Count; i++)
			{
				this.Add(item[i]);
			}
		}

		/// <summary>
		/// Insert a RollOverControl into this Collection at the given index.
		/// </summary>
		/// <param name="index">The index to insert the RollOverControl at.</param>
		/// <param name="item">The RollOverControl to add.</param>
		public void Insert ( int index, RollOverControl item )
		{
			List.Insert ( index, item );
		}

		/// <summary>
		/// Remove a specified RollOverControl from this collection.
		/// </summary>
		/// <param name="item">The RollOverControl to remove.</param>
		public void Remove ( RollOverControl item )
		{
			// CollectionBase throws ArgumentException when the item is not in the collection.
			List.Remove ( item ); 
		}

		/// <summary>
		/// Check this collection to see if it contains the given RollOverControl.
		/// </summary>
		/// <param name="item">The RollOverControl to check for.</param>
		/// <returns>true if this collection contains the given RollOverControl, false otherwise.</returns>
		public bool Contains(RollOverControl item)
		{
			return List.Contains ( item );
		}

		/// <summary>
		/// Compares the specified RollOverControl with the RollOverControls
		/// in this one to see if it is found.
		/// </summary>
		/// <param name="item">The RollOverControl to search for.</param>
		/// <returns>The index of the specified RollOverControl, -1 if not found.</returns>
		public int IndexOf(RollOverControl item)
		{
			return List.IndexOf ( item );
		}

		/// <summary>
		/// Copy the elements of this collection to the given RollOverControl array.
		/// </summary>
		/// <param name="array">The RollOverControl array to copy to.</param>
		/// <param name="index">The index to start from.</param>
		public void CopyTo ( RollOverControl[] array, int index )
		{
			List.CopyTo ( array, index );
		}

		/// <summary>
		/// Returns an enumerator over the RollOverControl items in this collection.
		/// </summary>
		/// <returns>A new EnumeratorOfRollOverControl for this collection.</returns>
		public new EnumeratorOfRollOverControl GetEnumerator()
		{
			return new EnumeratorOfRollOverControl ( this );
		}

		/// <summary>
		/// Enumerator class for the CollectionOfRollOverControl class. 
		/// Implements the IEnumerator interface.
		/// </summary>
		public class EnumeratorOfRollOverControl : System.Collections.IEnumerator
		{
			System.Collections.IEnumerator m_enum;

			/// <summary>
			/// Create a new EnumeratorOfRollOverControl class to enumerate the given
			/// CollectionOfRollOverControl.
			/// </summary>
			/// <param name="coll">The CollectionOfRollOverControl to enumerate.</param>
			public EnumeratorOfRollOverControl(CollectionOfRollOverControl coll)
			{
				// Casting to IEnumerable reaches the CollectionBase enumerator rather than the
				// typed GetEnumerator above, which would recurse. The inner ArrayList enumerator
				// throws InvalidOperationException on MoveNext once the collection has been
				// changed.
				m_enum = ((System.Collections.IEnumerable) coll).GetEnumerator();
			}

			/// <summary>
			/// The current RollOverControl in the enumerator thru the collection.
			/// </summary>
			public RollOverControl Current
			{
				get
				{
					return ( RollOverControl ) m_enum.Current;
				}
			}

			/// <summary>
			/// The current element as an object.
			/// </summary>
			/// <remarks>Defined in IEnumerator.</remarks>
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return m_enum.Current;
				}
			}

			/// <summary>
			/// This method moves to the next RollOverControl in the enumeration.
			/// </summary>
			/// <returns>True if there IS a next element in the enumeration, false if not.</returns>
			public bool MoveNext()
			{
				return m_enum.MoveNext();
			}

			/// <summary>
			/// This method moves to the next element.
			/// </summary>
			/// <returns>True if there IS a next element in the enumeration, false if not.</returns>
			/// <remarks>Defined in IEnumerator.</remarks>
			bool System.Collections.IEnumerator.MoveNext()
			{
				return m_enum.MoveNext();
			}

			/// <summary>
			/// Resets the enumerator to before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				m_enum.Reset();
			}

			/// <summary>
			/// Resets the enumerator to before the first element in the collection.
			/// </summary>
			/// <remarks>Defined in IEnumerator.</remarks>
			void System.Collections.IEnumerator.Reset()
			{
				m_enum.Reset();
			}
		}
	}
}
