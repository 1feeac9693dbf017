using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Input;


namespace Dazzle.AppMonitor.WpfUi
{
   /// <summary>
   /// <para>
   /// This class (derived from DependencyObject) handles all drag-and-drop. Its two main tasks
   /// are to figure out when a user has intended to start a drag-drop operation, and to carry
   /// the operation through to completion or cancellation.
   /// </para>
   /// <para>
   /// It is used as a singleton through the Instance property.
   /// </para>
   /// There are 2 attached DependencyProperties: IsDragSource and IsDropTarget.  These
   /// are the key properties to use to specify what objects are involved in the DragDrop.
   /// </summary>
   public class DragDrop : DependencyObject
   {
       // The single shared instance of DragDrop; it holds all the drag state.
       static DragDrop _instance;
       /// <summary>
       /// Created lazily without locking. Every caller shown is a WPF event handler, so all drag
       /// state lives in this one object.
       /// </summary>
       public static DragDrop Instance
       {
           get 
           {
               if (_instance == null) 
                   _instance = new DragDrop(); 
               return _instance; 
           }
       }

       // object that will be dragged
       object draggedData = null;

       // initial element that was clicked on
       FrameworkElement draggedSourceElement = default(FrameworkElement);

       // position that the user started dragging from
       Point dragStartPoint;

       // position of during the dragging
       Point currentDragPoint;

       // distance from the cursor to the upper left corner of the dragged item
       Point cursorOffsetOnIcon;

       // for access to the window that the user is dragging within
       public Window windowInstance;

       // if dropCompleted call AnimateDropComplete, otherwise do DragCancel
       bool dropCompleted;

       // layer on which we are drawing an image during dragging operation
       FlyingIconAdorner draggedAdorner;

       // dependency property for specifying whether or not an object should act as a DragSource
       public static readonly DependencyProperty IsDragSourceProperty =
          DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop),
          new UIPropertyMetadata(false, new PropertyChangedCallback(IsDragSourceChanged)));

       // Dependency property for specifying whether or not an object should act as a DropTarget
       public static readonly DependencyProperty IsDropTargetProperty =
          DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop),
          new UIPropertyMetadata(false, new PropertyChangedCallback(IsDropTargetChanged)));

       // Dependency property that defines whether the item under the mouse is droppable
       public static readonly DependencyProperty CanDropProperty =
          DependencyProperty.RegisterAttached("CanDrop", typeof(bool), typeof(DragDrop),
          new UIPropertyMetadata(false));

       // Dependency property that defines whether the item is being dragged
       public static readonly DependencyProperty IsDraggingProperty =
          DependencyProperty.RegisterAttached("IsDragging", typeof(bool), typeof(DragDrop),
          new UIPropertyMetadata(false));

       public static bool GetIsDragSource(DependencyObject obj)
       {
           return (bool)obj.GetValue(IsDragSourceProperty);
       }
       public static void SetIsDragSource(DependencyObject obj, bool value)
       {
           obj.SetValue(IsDragSourceProperty, value);
       }


       public static bool GetIsDropTarget(DependencyObject obj)
       {
           return (bool)obj.GetValue(IsDropTargetProperty);
       }
       public static void SetIsDropTarget(DependencyObject obj, bool value)
       {
           obj.SetValue(IsDropTargetProperty, value);
       }

       public static bool GetCanDrop(DependencyObject obj)
       {
           return (bool)obj.GetValue(CanDropProperty);
       }
       public static void SetCanDrop(DependencyObject obj, bool value)
       {
           obj.SetValue(CanDropProperty, value);
       }

       public bool GetIsDragging()
       {
           return (bool)GetValue(IsDraggingProperty);
       }
       public void SetIsDragging(bool value)
       {
           SetValue(IsDraggingProperty, value);
       }

       #region Drag Status Events

       public event EventHandler<DragDropEvent> Dropped;
       private void OnDropped(object dropTarget, object draggedData, FrameworkElement draggedSource)
       {
           if (Dropped != null)
               Dropped(this, new DragDropEvent(draggedData, draggedSource, dropTarget));
       }

       public event EventHandler DragStarted;
       private void FireDragStartedEvent()
       {
           if (DragStarted != null)
               DragStarted(this, new EventArgs());
       }

       public event EventHandler DragFinished;
       private void FireDragFinishedEvent()
       {
           if (DragFinished != null) {
              DragFinished(this, new EventArgs());
           }
       }

       #endregion

       #region Attached Property Changed Events


       /// <summary>
       /// Called whenever the IsDragSourceProperty is changed on an object; hooks up drag operations to make it behave as a drag source.
       /// </summary>
       static void IsDragSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
       {
           FrameworkElement source = obj as FrameworkElement;
           if (source != null) {
               // Property-changed callbacks fire only when the value actually changes. Handlers
               // are therefore added once when the value becomes true and removed when it becomes
               // false.
               if (object.Equals (e.NewValue, true)) {

                   source.PreviewMouseLeftButtonDown += Instance.DragSource_PreviewMouseLeftButtonDown;
                   source.PreviewMouseLeftButtonUp += Instance.DragSource_PreviewMouseLeftButtonUp;
                   source.PreviewMouseMove += Instance.DragSource_PreviewMouseMove;
               } else {

                   source.PreviewMouseLeftButtonDown -= Instance.DragSource_PreviewMouseLeftButtonDown;
                   source.PreviewMouseLeftButtonUp -= Instance.DragSource_PreviewMouseLeftButtonUp;
                   source.PreviewMouseMove -= Instance.DragSource_PreviewMouseMove;
               }
           }
       }

       /// <summary>
       /// Called whenever the IsDropTargetProperty is changed on an object; hooks up default IsDropTarget - DragEnter/DragLeave/DragOver/Drop handlers
       /// </summary>
       static void IsDropTargetChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
       {
           FrameworkElement source = obj as FrameworkElement;
           if (source != null) {
               if (object.Equals (e.NewValue, true)) {

                   // Without AllowDrop, WPF raises no drag events on the element.
                   source.AllowDrop = true;
                   source.PreviewDrop += Instance.DropTarget_PreviewDrop;
                   source.PreviewDragEnter += Instance.DropTarget_PreviewDragEnter;
                   source.PreviewDragOver += Instance.DropTarget_PreviewDragOver;
                   source.PreviewDragLeave += Instance.DropTarget_PreviewDragLeave;
               } else {

                   source.AllowDrop = false;
                   source.PreviewDrop -= Instance.DropTarget_PreviewDrop;
                   source.PreviewDragEnter -= Instance.DropTarget_PreviewDragEnter;
                   source.PreviewDragOver -= Instance.DropTarget_PreviewDragOver;
                   source.PreviewDragLeave -= Instance.DropTarget_PreviewDragLeave;
               }
           }
       }

       #endregion

       #region Drag Source Event Handlers

       /// <summary>
       /// Test for the start of a drag-drop operation when the left mouse button is pressed on a drag-source element.
       /// </summary>
       void DragSource_PreviewMouseLeftButtonDown (object sender, MouseButtonEventArgs e)
       {
          // A press only arms a drag. It starts in PreviewMouseMove once the cursor passes the
          // system drag threshold.
          draggedSourceElement = sender as FrameworkElement;

          // Remember the data that the user may want to drag
          draggedData = draggedSourceElement.DataContext;

          // Remember this starting position (for later tests with MouseMove events)
          dragStartPoint = e.GetPosition (windowInstance);
          // Grab offset inside the pressed element. If the press lands at (10,5), the icon's
          // top-left is drawn at the cursor minus (10,5).
          cursorOffsetOnIcon = e.GetPosition (sender as UIElement);
       }

       void DragSource_PreviewMouseLeftButtonUp (object sender, MouseButtonEventArgs e)
       {
          // Releasing the button before the threshold disarms the pending drag, because
          // PreviewMouseMove needs draggedData.
          draggedData = null;
       }

       void DragSource_PreviewMouseMove (object sender, MouseEventArgs e)
       {
          // If the user has pressed the left mouse button and moved some amount from the starting point,
          // start the drag-drop operation.
          if (draggedData != null && e.LeftButton == MouseButtonState.Pressed && HasMovedMinimumDragDistance (sender, e)) 
             OnDragStarted (sender);
       }

       /// <summary>
       /// Either axis alone may reach its minimum. With both minimums at 4, a move of (3,3) does
       /// not start a drag but (4,0) does.
       /// </summary>
       bool HasMovedMinimumDragDistance (object sender, MouseEventArgs e)
       {
          Point startPoint = dragStartPoint;

          // Get the current mouse position
          Point mousePos = e.GetPosition (windowInstance);

          // Distance moved in each axis
          double diffX = Math.Abs (mousePos.X - startPoint.X);
          double diffY = Math.Abs (mousePos.Y - startPoint.Y);

          if (diffX >= SystemParameters.MinimumHorizontalDragDistance ||
              diffY >= SystemParameters.MinimumVerticalDragDistance) {

             return true;
          }

          return false;
       }

       void OnDragStarted (object sender)
       {
          // Clear last drag's status
          dropCompleted = false;

          SetIsDragging (true);

          FireDragStartedEvent();

          // DataObject packages up the dragged data together with an associated format name.
          DataObject d = new DataObject ("AppSubscription", draggedData);

          // Let the window accept drags for the duration of the operation, so the drag icon
          // keeps following the cursor outside of drop targets.
          bool prevValue = windowInstance.AllowDrop;
          windowInstance.AllowDrop = true;
          windowInstance.DragEnter += TopWindow_DragEnter;
          windowInstance.DragOver += TopWindow_DragOver;
          windowInstance.DragLeave += TopWindow_DragLeave;

          // Begin the drag-drop process
          System.Windows.DragDrop.DoDragDrop (sender as DependencyObject, d, DragDropEffects.Move);
          // DoDragDrop blocks until the drop or cancel. Only then are the window's AllowDrop value
          // and handlers put back.
          windowInstance.AllowDrop = prevValue;
          windowInstance.DragEnter -= TopWindow_DragEnter;
          windowInstance.DragOver -= TopWindow_DragOver;
          windowInstance.DragLeave -= TopWindow_DragLeave;

          // Runs after both a drop and a cancel.
          OnDragFinished();
       }

       void OnDragFinished()
       {
          // A drop sets dropCompleted and clears the adorner. The cancel animation therefore runs
          // only when the drag ended without a drop while an icon was showing.
          if (!dropCompleted && draggedAdorner != null) {
             
             AnimateDragCancel();
          }

          SetIsDragging (false);
          
          FireDragFinishedEvent();

          // Cleared so that a later mouse move cannot start a drag without a fresh press.
          draggedData = null;
       }

       #endregion

       #region Drag Target Event Handlers

       // Event handler for DragEnter events on potential drop targets
       void DropTarget_PreviewDragEnter (object sender, DragEventArgs e)
       {
           if (draggedData != null) {
              // Must use the e.GetPosition and the underlying drag-drop data relative to the main Window
              // (as opposed to this specific drop target) in order to ensure that logic unrelated
              // to a specific drop target (namely icon animation) works properly.
              ShowDraggedAdorner (e.GetPosition (windowInstance));
              SetCanDrop (sender as DependencyObject, true);
           }

           e.Handled = true;
       }

       // Event handler for DragOver events on potential drop targets
       void DropTarget_PreviewDragOver (object sender, DragEventArgs e)
       {
          if (draggedData != null) {
              
              // Must use the e.GetPosition and the underlying drag-drop data relative to the main Window
              // (as opposed to this specific drop target) in order to ensure that logic unrelated
              // to a specific drop target (namely icon animation) works properly.
              ShowDraggedAdorner (e.GetPosition (windowInstance));
              SetCanDrop (sender as DependencyObject, true);
          }

          e.Handled = true;
       }

       // Event handler for Drop events on potential drop targets
       void DropTarget_PreviewDrop (object sender, DragEventArgs e)
       {
          if (draggedData != null) {

              // Must run before draggedAdorner is cleared below, since it animates that adorner.
              AnimateDropComplete();

              // Must turn off CanDrop before calling the external drop-handling in case that 
              // external drop-handling method opens a modal dialog box (thus blocking this drop event).
              SetCanDrop (sender as DependencyObject, false);

              // Target is the drop element's DataContext, and the source is the pressed element's
              // DataContext.
              OnDropped ((sender as FrameworkElement).DataContext, draggedData, draggedSourceElement);
              draggedData = null;
              // The animation's completion handler now owns the icon. Clearing the field here,
              // together with dropCompleted, keeps OnDragFinished from also running the cancel
              // animation.
              draggedAdorner = null;
              dropCompleted = true;
          }

          e.Handled = true;
       }
       
       void AnimateDropComplete ()
       {
          if (draggedAdorner == null) {
             return;
          }

          // Animate the drag icon to the lower-right a bit
          try {
             Storyboard dropAnim = windowInstance.Resources ["DragDropCompleted"] as Storyboard;
             if (dropAnim != null) {

                draggedAdorner.ScaleCenter = cursorOffsetOnIcon;
                // A local copy is needed because the drop handler clears draggedAdorner before the
                // storyboard completes.
                FlyingIconAdorner animatingAdorner = draggedAdorner;
                // The storyboard is a shared window resource, so the handler removes itself.
                // Otherwise Completed handlers would pile up across drags.
                EventHandler completed = null;
                completed = (_, __) => {
                   if (animatingAdorner != null) {
                      // We must be sure to DetachAdorner once this is done fading or bad things happen, like the drag icon repeating
                      // each time the DragDrop completes.
                      animatingAdorner.Detach();
                   }

                   // remove the event handler
                   dropAnim.Completed -= completed;
                };

                dropAnim.Completed += completed;

                dropAnim.Begin (animatingAdorner.ContentControl);
             } else {

                RemoveDraggedAdorner();
             }
          } catch {

             // Any failure falls back to removing the icon at once, without animation.
             RemoveDraggedAdorner();
          }
       }
       
       void AnimateDragCancel()
       {
          // Animate the drag icon back to the starting position of the drag operation
          // so it looks like it went back after you "let go" without dropping
          if (draggedAdorner == null) {
             return;
          }

          // animate the offset icon back to the original position
          try {
             Storyboard dropAnim = windowInstance.Resources ["DragDropCancelled"] as Storyboard;
             if (dropAnim != null) {
               // The first two children must be DoubleAnimations, which receive the negated X and
               // Y drag distances. For a start of (100,50) and a last point of (160,80), they get
               // -60 and -30.
               double len = currentDragPoint.X - dragStartPoint.X;
               ((DoubleAnimation)dropAnim.Children [0]).To = -len;

               len = currentDragPoint.Y - dragStartPoint.Y;
               ((DoubleAnimation)dropAnim.Children [1]).To = -len;
               
               FlyingIconAdorner animatingAdorner = draggedAdorner;
               // Cleared before the animation starts, so that a new drag builds its own icon
               // instead of reusing the one that is fading out.
               draggedAdorner = null;

               // Important: we must remove this attached handler when we're done with the
               // animation or it will run again each time.
               EventHandler completed = null;
               completed = (_, __) => {
                  if (animatingAdorner != null) {
                     // We must be sure to DetachAdorner once this is done fading or bad things happen, like the drag icon repeating
                     // each time the DragDrop completes.
                     animatingAdorner.Detach();
                  }
                     
                  // remove the event handler
                  dropAnim.Completed -= completed;
               };

               dropAnim.Completed += completed;

               dropAnim.Begin (animatingAdorner.ContentControl);
             } else {

                RemoveDraggedAdorner();
             }
          } catch {

             RemoveDraggedAdorner();
          }
       }

       // Event handler for DragLeave events on potential drop targets
       void DropTarget_PreviewDragLeave (object sender, DragEventArgs e)
       {
           if (draggedData != null) {

              // The window's DragOver handler recreates the icon on the next move, so it keeps
              // following the cursor off the target.
              RemoveDraggedAdorner();
              SetCanDrop (sender as DependencyObject, false);
           }

           e.Handled = true;
       }

       #endregion
       
       #region Top-Level Window Event Handlers

       void TopWindow_DragEnter (object sender, DragEventArgs e)
       {
          ShowDraggedAdorner (e.GetPosition (windowInstance));
          // Between drop targets, None shows the no-drop cursor while the icon still tracks the
          // pointer.
          e.Effects = DragDropEffects.None;
          e.Handled = true;
       }
       void TopWindow_DragOver (object sender, DragEventArgs e)
       {
          ShowDraggedAdorner (e.GetPosition (windowInstance));
          e.Effects = DragDropEffects.None;
          e.Handled = true;
       }
       void TopWindow_DragLeave (object sender, DragEventArgs e)
       {
          e.Handled = true;
       }
       #endregion

       #region Adorner Drag-Icon-Related Methods
       
       /// <summary>Displays (and as needed creates) the Adorner that moves along with the offset tip of the cursor</summary>
       /// <param name="currentPosition">Position of mouse relative to top-level window (Window not this Control).</param>
       void ShowDraggedAdorner (Point currentPosition)
       {
          if (draggedAdorner == null) {

              // The window must contain an element named "Root" and the resources
              // "DragIconTemplate", "DragDropCompleted" and "DragDropCancelled". The last two fall
              // back to removing the icon if absent.
              UIElement screenRootElement = windowInstance.FindName ("Root") as UIElement;

              AdornerLayer layer = AdornerLayer.GetAdornerLayer (screenRootElement);

              var template = windowInstance.Resources ["DragIconTemplate"] as ControlTemplate;
              // The icon is built once per drag, from a snapshot of the pressed element.
              FrameworkElement snapshot = FlyingIconAdorner.SnapshotElement (draggedSourceElement);
              draggedAdorner = new FlyingIconAdorner (snapshot, template, screenRootElement, layer);
          }

          // Kept so that the cancel animation can compute the distance back to the start.
          currentDragPoint = currentPosition;
          draggedAdorner.SetPosition (currentPosition.X - cursorOffsetOnIcon.X, currentPosition.Y - cursorOffsetOnIcon.Y);
       }

       void RemoveDraggedAdorner()
       {
          if (draggedAdorner != null) {
              draggedAdorner.Detach();
              draggedAdorner = null;
          }
        }
       #endregion
   }

   /// <summary>
   /// Source is the dragged data, not an element. SourceElement is the element that was pressed.
   /// </summary>
   public class DragDropEvent : EventArgs
   {
       public object Source { get; private set; }
       public FrameworkElement SourceElement { get; private set; }
       public object Target { get; private set; }
       public DragDropEvent (object source, FrameworkElement sourceElement, object target)
       {
           Source = source;
           SourceElement = sourceElement;
           Target = target;
       }
   }
}
