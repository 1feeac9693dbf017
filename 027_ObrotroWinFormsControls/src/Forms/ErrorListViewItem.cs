using System;
using System.Collections.Specialized;

namespace Obrotro.WinFormsControls.Forms
{
   /// <summary>
   /// Item that contains an error to be displayed in an ErrorListView control.
   /// </summary>
   public class ErrorListViewItem
   {
      private string m_message;
      private ErrorMessageType m_type;
      /// <summary>
      /// Null means the item has no details: it is drawn in regular font and opens no dialog.
      /// </summary>
      private StringCollection m_detail;

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="message">Error message.</param>
      /// <param name="detail">List of error messages.</param>
      /// <param name="type">Type of message.</param>
      public ErrorListViewItem(string message, StringCollection detail, ErrorMessageType type)
      {
         // The item is read-only after construction. The detail collection is stored as given, not
         // copied, so later changes to its contents show in the dialog.
         m_message = message;
         m_type = type;
         m_detail = detail;
      }
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="message">Error message.</param>
      /// <param name="type">Type of message.</param>
      public ErrorListViewItem(string message, ErrorMessageType type) :
         this(message, null, type)
      {         
      }
      /// <property name="Message">
      /// Message to be displayed in this item's row.
      /// </property>
      public string Message
      {
         get
         {
            return m_message;
         }
      }
      /// <property name="Type">
      /// Type of error.  Controls which icon is used.
      /// </property>
      public ErrorMessageType Type
      {
         get
         {
            return m_type;
         }
      }      
      /// <property name="Detail">
      /// List of error messages that will be displayed when this item
      /// is opened.
      /// </property>
      public StringCollection Detail
      {
         get
         {
            return m_detail;
         }
      }
   }
}
