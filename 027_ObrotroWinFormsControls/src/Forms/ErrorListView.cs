using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

//Using directives must appear first in the file, even in user generated source.
#pragma warning disable CA1031
#pragma warning disable CA1303

namespace Obrotro.WinFormsControls.Forms
{
   /// <summary>
   /// An extended listview to display a list of error messages and warning
   /// messages with appropriate icons.
   /// </summary>
   public class ErrorListView : System.Windows.Forms.UserControl
   {
      /// <typedef name="AddErrorDelegate">
      /// Delegate for adding an error to listview.
      /// </typedef>
      private delegate void AddErrorDelegate(ErrorListViewItem error);
      /// <typedef name="ClearErrorsDelegate">
      /// Delegate for clearing all errors from the listview.
      /// </typedef>
      private delegate void ClearErrorsDelegate();
      /// <section name="Member Variables">
      private bool m_errorsExist = false;
      private bool m_warningsExist = false;
      private System.Windows.Forms.ColumnHeader u_errorDescription;
      private System.Windows.Forms.ListView u_errorList;
      private System.Windows.Forms.Label u_header;
      private System.Windows.Forms.ImageList u_errorIconList;
      private System.Windows.Forms.IButtonControl u_acceptButton;
		/// <summary>
		/// Container for the rest of the components.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Constructor.
        /// </summary>
		public ErrorListView()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Dispose of the resources (other than memory) used by the 
		/// <see cref="ErrorListView"/>.
		/// </summary>
		/// <param name="disposing">
		/// True to release both managed and unmanaged resources; 
		/// false to release only unmanaged resources.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorListView));
         this.u_errorList = new System.Windows.Forms.ListView();
         this.u_errorDescription = new System.Windows.Forms.ColumnHeader();
         this.u_errorIconList = new System.Windows.Forms.ImageList(this.components);
         this.u_header = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // u_errorList
         // 
         resources.ApplyResources(this.u_errorList, "u_errorList");
         this.u_errorList.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
         this.u_errorList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                       this.u_errorDescription});
         this.u_errorList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
         this.u_errorList.MultiSelect = false;
         this.u_errorList.Name = "u_errorList";
         this.u_errorList.SmallImageList = this.u_errorIconList;
         this.u_errorList.UseCompatibleStateImageBehavior = false;
         this.u_errorList.View = System.Windows.Forms.View.Details;
         this.u_errorList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.u_errorList_KeyDown);
         this.u_errorList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.u_errorList_MouseDown);
         // 
         // u_errorDescription
         // 
         resources.ApplyResources(this.u_errorDescription, "u_errorDescription");
         // 
         // u_errorIconList
         // 
         this.u_errorIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_errorIconList.ImageStream")));
         this.u_errorIconList.TransparentColor = System.Drawing.Color.Transparent;
         this.u_errorIconList.Images.SetKeyName(0, "000_info_h256_16.gif");
         this.u_errorIconList.Images.SetKeyName(1, "000_WarningAlert_h256_16.gif");
         this.u_errorIconList.Images.SetKeyName(2, "000_error_h256_16.gif");
         // 
         // u_header
         // 
         resources.ApplyResources(this.u_header, "u_header");
         this.u_header.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
         this.u_header.Name = "u_header";
         // 
         // ErrorListView
         // 
         resources.ApplyResources(this, "$this");
         this.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
         this.Controls.Add(this.u_header);
         this.Controls.Add(this.u_errorList);
         this.Name = "ErrorListView";
         this.Enter += new System.EventHandler(this.ErrorListView_Enter);
         this.Load += new System.EventHandler(this.ErrorListView_Load);
         this.Leave += new System.EventHandler(this.ErrorListView_Leave);
         this.ResumeLayout(false);
      }
      #endregion
   	/// <section name="Public Properties">
      /// <property name="Title">
	   /// Title for the listview.
      /// </property>
	   [Browsable(true)]
	   [Localizable(true)]
      [DefaultValue("Double-click bold items to show additional detail.")]
      [Category("Appearance"), 
      ]
      public string Title
      {
         get 
         {
            return u_header.Text;            
         }
         set
         {         
            u_header.Text = value;
            // AccessibleName joins the title and the column text, and is only set while a screen
            // reader is running; ErrorListView_Load does the same on load.
            if (Accessibility.IsScreenReaderOn)
            {
               this.AccessibleName = value + ", " + u_errorDescription.Text;
            }
         }
      }
      /// <property name="ErrorsExist">
      /// Determine if there are any error messages in the listview.
      /// </property>
      [Browsable(false)]
      public bool ErrorsExist
      {
         get
         {
            // True once an Error-type item with a valid icon is added; reset only by Clear.
            return m_errorsExist;
         }
      }
      /// <property name="WarningsExist">
      /// Determine if there are any warning messages in the listview.
      /// </property>
      [Browsable(false)]
      public bool WarningsExist
      {
         get
         {
            return m_warningsExist;
         }
      }
      /// <section name="Public Methods">
      /// <method name="AddError">
      /// Add an error to the list.
      /// </method>
      public void AddError(ErrorListViewItem error)
      {
         if(error == null)
         {
            throw new ArgumentNullException();
         }

         // Calls from other threads are marshalled synchronously onto the UI thread, which then
         // reruns this method.
         if (InvokeRequired ==  true)
         {
            AddErrorDelegate nextInvoker = new AddErrorDelegate(this.AddError);
            object[] args = new object[1];           
            args[0] = error;

            this.Invoke(nextInvoker, args);
            return;
         }        

         ListViewItem lvItem = new ListViewItem(error.Message);
         lvItem.Tag = error;

         // Items with no detail are forced to regular; items with detail inherit the list font,
         // which turns bold once any detailed item is added. Bold rows are the ones that open a
         // details dialog.
         if (error.Detail == null)
         {
            lvItem.Font = new Font(lvItem.Font, FontStyle.Regular);
         }
         else if (!u_errorList.Font.Bold)
         {
            u_errorList.Font = new Font(u_errorList.Font, u_errorList.Font.Style | FontStyle.Bold);
         }

         // The enum value is used directly as the image index, so ErrorMessageType must stay in
         // the order of the icons in u_errorIconList (info, warning, error); -1 means no icon.
         // Out-of-range types get no icon and set neither flag.
         if ((int) error.Type >= -1 &&
             (int) error.Type <  u_errorIconList.Images.Count)
         {
            lvItem.ImageIndex = (int) error.Type;               
            if (error.Type == ErrorMessageType.Error)
            {
               m_errorsExist = true;
            }
            else if (error.Type == ErrorMessageType.Warning)
            {
               m_warningsExist = true;
            }
         }
         else
         {
            lvItem.ImageIndex = -1;
         }              

         u_errorList.Items.Add(lvItem);
      }
      /// <summary>
      /// Add a collection of errors to the list.
      /// </summary>
      public void AddErrors(ErrorListViewItemCollection errorList)
      {
         if(errorList == null)
         {
            throw new ArgumentNullException();
         }

         // foreach here uses the collection's typed enumerator.
         foreach(ErrorListViewItem error in errorList)
         {
            AddError(error); 
         }
      }
      /// <summary>
      /// Add a collection of errors to the list.
      /// </summary>
      public void AddErrors(StringCollection errorList, ErrorMessageType type)
      {
         if(errorList == null)
         {
            throw new ArgumentNullException("errorList");
         }
     
         ErrorListViewItem error;
         // Each string becomes an item with no detail, so it shows in regular font and opens no
         // dialog.
         foreach(string item in errorList)
         {
            error = new ErrorListViewItem(item, type);
            AddError(error); 
         }
      }      
      /// <method name="Clear">
      /// Remove all lisview items from the list.
      /// </method>
      public void Clear()
      {
    // Same marshalling as AddError.
    if (InvokeRequired == true)
    {
      Invoke(new ClearErrorsDelegate(this.Clear), null);
      return; 
    }

         u_errorList.Items.Clear();
         // Drops the bold set by AddError until a detailed item is added again.
         u_errorList.Font = new Font(u_errorList.Font, FontStyle.Regular);

         m_errorsExist = false;
         m_warningsExist = false;
      }
      /// <section name="Event Handlers">
      /// <event name="u_errorList_KeyDown">
      /// Open up the error details form when the enter, or space bar are pressed.
      /// </event>
      public void u_errorList_KeyDown(object sender, KeyEventArgs kea)
      {      
         // Enter and Space open the details dialog for the selected row.
         if( kea.KeyCode == Keys.Return ||
             kea.KeyCode == Keys.Return ||
             kea.KeyCode == Keys.Space)
         {
            ShowErrorDialog(sender);
         }
      }
      private void ShowErrorDialog(object sender)
      {
         // Only the first selected item is used; MultiSelect is off, so there is at most one. Rows
         // without detail open nothing.
         ListView listView = sender as ListView;
         if (listView != null && listView.SelectedItems.Count > 0)
         {
            ListViewItem item = listView.SelectedItems[0];
            ErrorListViewItem error = item.Tag as ErrorListViewItem;
            if (error != null && error.Detail != null)
            {
               ErrorDetailsForm form = new ErrorDetailsForm();
               form.Message = error.Message;
               form.AddErrors(error.Detail);
               form.ShowDialog(this.ParentForm.Owner);
            }
         }
      }
      /// <summary>
      /// Handles double-click events to bring up the detail dialog.
      /// </summary>      
      private void u_errorList_MouseDown(object sender, MouseEventArgs mea)
      {
         // Checking first to see if the left mouse button was clicked.
         if (mea.Button == MouseButtons.Left)
         {
            // The double click is detected in MouseDown from the click count; BeginInvoke defers
            // opening the dialog until this mouse message has been handled.
            if (mea.Clicks == 2)
            {
               // DoubleClick the left mouse button.
               BeginInvoke(new EventHandler(DisplayErrorDescription));
            }
         }
      }     
      /// <summary>
      /// Opens error detail dialog when the double-click occurs.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void DisplayErrorDescription(object sender, EventArgs e)
      {
         // BeginInvoke with an EventHandler and no arguments passes this control as sender and
         // EventArgs.Empty.
         ErrorListView listView = sender as ErrorListView;      
         ShowErrorDialog(listView.u_errorList);
      }      
      /// <event name="OnLayout">
      /// Handle the OnLayout event to do the resizing the list view when the bar resizes.
      /// I wanted the textbox and list to always look like one individual block.      
      /// </event>
      protected override void OnLayout(LayoutEventArgs levent)
      {
         //Save the necessary width of the label first, if any.
         // Measured at the client width so a long title wraps and the header grows taller. Measured
         // without a Graphics of this control: under Mono, one created while the control's window is
         // being made (the list shown after the dialog) leaves the control without a window.
         u_header.Size = TextRenderer.MeasureText(u_header.Text, u_header.Font, new Size(this.ClientSize.Width, 0), TextFormatFlags.WordBreak);

         //Place the list view so that the label fits above it.  This code will collapse properly
         //if no title exists.
         u_errorList.Top = u_header.Bottom + 4;
         // The list fills the remaining height, starting 4 px below the header.
         u_errorList.Height = this.ClientSize.Height - u_errorList.Top;

         u_errorList.Left = 0;
         u_errorList.Width = this.ClientSize.Width;
         // Keeps the single column 10 px narrower than the list, e.g. 290 for a 300 px list.
         u_errorDescription.Width = u_errorList.Width - 10;
             
         base.OnLayout (levent);
      }

      private void ErrorListView_Load(object sender, System.EventArgs e)
      {
         if (Accessibility.IsScreenReaderOn)
         {
            this.AccessibleName = u_header.Text + ", " + u_errorDescription.Text;
         }      
      }

      private void ErrorListView_Enter(object sender, System.EventArgs e)
      {
         if (this.ParentForm != null)
         {
            // Removes the form's AcceptButton while this control has focus, so Enter reaches the
            // list instead of pressing the default button; Leave puts it back.
            u_acceptButton = this.ParentForm.AcceptButton;
            this.ParentForm.AcceptButton = null;
         }
      }

      private void ErrorListView_Leave(object sender, System.EventArgs e)
      {
         if (this.ParentForm != null)
         {
            // Restores the button saved on Enter.
            this.ParentForm.AcceptButton = u_acceptButton;
         }
      }
   }
}
