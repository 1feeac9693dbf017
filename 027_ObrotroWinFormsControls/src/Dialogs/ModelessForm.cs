using System.Windows.Forms;
using System.Threading;

namespace Obrotro.WinFormsControls.Dialogs
{
   /// <summary>
   /// Base class for modeless dialogs.
   /// </summary>
   public class ModelessForm : Form
   {
      /// <summary>
      /// Holds only the thread of the most recent ShowModelessDialog call.
      /// </summary>
      private Thread m_showFormThread;		
      
      /// <summary>
      /// Initializes a new instance of the ModelessForm class.
      /// </summary>
      public ModelessForm()
      {
      }

      /// <summary>
      /// Display this form in the "Modeless" state.
      /// </summary>		
      public void ShowModelessDialog()
      {
         // Create the thread that we are going to use to display this dialog.
         m_showFormThread = new Thread(new ThreadStart(DisplayModelessDialog));
         m_showFormThread.SetApartmentState(ApartmentState.STA);
      
         // Finally, fire off the thread that will display the dialog and return.
         m_showFormThread.Start();		
      }

      /// <summary>
      /// Runs this form on the message loop of the current thread.
      /// </summary>
      private void DisplayModelessDialog()
      {
         // The form's window belongs to this new thread, so other threads must reach it through
         // Invoke. The thread is foreground and keeps the process alive until the form closes.
         Application.Run(this);
      }                      
   }
}
