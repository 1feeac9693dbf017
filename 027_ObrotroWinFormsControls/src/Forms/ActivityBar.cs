using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WinFormsControls.Forms
{
   /// <summary>
   /// Stripped down activity bar. This animation is used to represent
   /// that DSMC is doing busy background work eg; currently attempting
   /// to connect to a generation specific database.
   /// </summary>
   public class ActivityBar : Control
   {   
      /// <summary>
      /// Constructor.
      /// </summary>
      public ActivityBar()
      {
         // Must run first, because the timer it creates is configured below.
         InitializeComponent();

         // Double buffering with all painting in WM_PAINT keeps the clear-and-redraw on every tick
         // from flickering.
         SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
         SetStyle(ControlStyles.UserPaint, true);
         SetStyle(ControlStyles.AllPaintingInWmPaint, true);
         SetStyle(ControlStyles.Selectable, false);

         // 5 px every 25 ms moves the bar about 200 px per second. The timer starts here, so the
         // bar animates from construction without a call to Start.
         u_Timer.Interval = 25;
         u_Timer.Start();
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         SolidBrush animatedBarColor = 
            new SolidBrush(ObrotroColors.ConvertToStandardColor(Color.FromArgb(102, 102, 153)));		
		   
         try
         {
            // Only E_FAIL from the clear is traced and swallowed; any other ExternalException is
            // rethrown.
            e.Graphics.Clear(SystemColors.Window);
         }
         catch (System.Runtime.InteropServices.ExternalException ex)
         {
            // Catching this exception means that for DSMC, the application should not exit	            
            if( ex.ErrorCode != E_FAIL )
            {
               throw;
            }

            Trace.WriteLine("Caught ExternalException: " + ex.ToString() );
         }

         // Leaves a 3 px margin above and below the bar.
         int barHeight = Height - 6;
         int barXPos = position;
         int barYPos = MIN_Y_POSITION;
		   
         // draw the animated bar if the activity is still in progress
         // otherwise draw a static blue bar
         if(!m_complete)
         {
            e.Graphics.FillRectangle(
               animatedBarColor, 
               barXPos,
               barYPos,
               BAR_SIZE,
               barHeight);					         
         }
         else
         {
            e.Graphics.FillRectangle(
               animatedBarColor, 
               0,
               barYPos,
               Width, 
               barHeight);                 
         }

         // draw the rectangle to cover the edges and
         // create the white margins
         e.Graphics.FillRectangle(
            SystemBrushes.Window,
            Width - 3,
            0,
            3,
            Height);
         e.Graphics.FillRectangle(
            SystemBrushes.Window,
            0,
            0,
            3, 
            Height);
		   
         // paint the border around the outside edge
         e.Graphics.DrawRectangle(
            SystemPens.ControlText,
            0,
            0,
            Width-1, 
            Height-1);

         // release resources
         animatedBarColor.Dispose();
         animatedBarColor = null;         
      }

      /// <summary>
      /// Starts the animation and makes the activity bar visible.
      /// </summary>
      public void Start()
      {         
         // Clears a previous Complete so the bar animates again.
         m_complete = false;
         Visible = true;         
         u_Timer.Start();
      }

      /// <summary>
      /// Stops the animation and makes the activity bar invisible.
      /// </summary>
      public void Stop()
      {
         // Leaves m_complete unchanged; only Start resets it.
         Visible = false;
         u_Timer.Stop();
      }

      /// <summary>
      /// Displays static blue bar.
      /// </summary>
      public void Complete()
      {
         u_Timer.Stop();
         m_complete = true;
         // Repaints as one static full-width fill instead of the moving block.
         Invalidate();
      }    

      private void StepActivityBar()
      {
         // On a 200 px wide bar the position runs from -50 to 195, then wraps at 200 > 197, so the
         // bar re-enters from the left fully hidden.
         position += STEP_SIZE;
         
         if(position > Width - 3)
         {
            position = -BAR_SIZE;
         }
         // Paints immediately rather than waiting for an idle paint.
         Refresh();
      }

      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         this.u_Timer = new System.Windows.Forms.Timer(components);
         this.u_Timer.Tick += new System.EventHandler(this.u_Timer_Tick);
      }

      private void u_Timer_Tick(object sender, System.EventArgs e)
      {
         StepActivityBar();
      }

      protected override void Dispose(bool disposing)
      {
         try
         {
            if(disposing)
            {
               u_Timer.Stop();
               u_Timer.Dispose();
            }
         }
         finally
         {
            // In finally so the base control is disposed even if stopping the timer throws.
            base.Dispose( disposing );
         }
      }      

      System.Windows.Forms.Timer u_Timer;
      const int STEP_SIZE = 5;
      const int BAR_SIZE = 50;
      const int BAR_GAP = 2;	
      const int MIN_X_POSITION = 3;	
      const int MIN_Y_POSITION = 3;	
      int position = -BAR_SIZE;
      /// <summary>
      /// E_FAIL as a signed 32-bit HRESULT, compared with ExternalException.ErrorCode.
      /// </summary>
      const int E_FAIL = -2147467259;
      private System.ComponentModel.IContainer components;
      private bool m_complete;
   }
}
