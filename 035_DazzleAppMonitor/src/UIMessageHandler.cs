/*
 * Maintains a priority-ordered queue of status messages and runs a fade-out/fade-in cycle that
 * shows the queue's head through StatusMessage and StatusType. PostMessage is called directly or
 * from the handlers for global state and progress changes. It builds a MessageInfo, drops or
 * replaces related entries, inserts the new entry by MessageType order, and lets
 * ChangeMessageIfNecessary start a change when the animation state allows. ChangeMessage raises
 * FadeOut with CallbackPostFadeOut as the continuation; that callback picks the new head, merges
 * runs of add or remove messages and raises FadeInAndPause. The continuation of FadeInAndPause,
 * CallbackPostFadeInAndDelay, returns the state to ready and moves past transient messages. The
 * queue, the current message and the animation state are shared by all these steps and guarded by
 * one lock.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using Dazzle.Model;
using System.Linq;
using Dazzle.AppMonitor.Control;
using Dazzle.AppMonitor.WpfUi;
using WpfAppPickerRes = Dazzle.AppMonitor.WpfUi.WpfAppPickerRes;
using Dazzle.DB;
using System.Xml;

namespace Dazzle.AppMonitor
{
    /// <summary>
    /// Queue changes and property notifications are meant to happen on the dispatcher thread, and
    /// PostMessage marshals there itself; animation subscribers drive the cycle by calling the
    /// continuations they are handed.
    /// </summary>
    public class UIMessageHandler : ObservableBase, IStatusMessage, INotifyPropertyChanged, IDbDump
    {
        /// <summary>
        /// Appends a Messages element under parent and dumps this handler's state into it.
        /// </summary>
        public override void DbDumpChild(XmlElement parent, string options)
        {
            this.DbDumpSelf(Utils.AppendChild(parent, "Messages"), options);
        }

        /// <summary>
        /// Writes the animation state, the displayed text and type, the handler method names, the
        /// current message and each queued message. Any exception is logged and swallowed, so a
        /// failed dump does not reach the caller.
        /// </summary>
        public override void DbDumpSelf(XmlElement e, string options)
        {
            try
            {
                e.SetAttribute("State", Enum.GetName(typeof(AnimationState), ani));
                Utils.AppendChild(e, "Text").InnerText = this.StatusMessage;
                Utils.AppendChild(e, "Type").InnerText = Enum.GetName(typeof(StatusType), this.StatusType);
                if(this.fadeInAndPause != null)
                {
                    // Delegate.Method names only the last handler in a multicast invocation list.
                    Utils.AppendChild(e, "FadeIn").InnerText = this.fadeInAndPause.Method.Name;
                }
                if(this.fadeOut != null)
                {
                    Utils.AppendChild(e, "FadeOut").InnerText = this.fadeOut.Method.Name;
                }
                // The Current element is always written, and is left empty while no message is
                // current.
                XmlElement currentElement = Utils.AppendChild(e, "Current");
                if(this.current != null)
                {
                    this.current.DbDump(currentElement);
                }
                // Queued messages go directly under e. The current message stays queued while
                // shown, so it usually appears both here and under Current.
                foreach(var m in this.pendingMessages)
                {
                    m.DbDump(e);
                }
                base.DbDumpSelf(e, options);
            }
            catch(Exception ex)
            {
                Tracer.Misc.Error(ex, "Error while dumping UI Message Handler");
            }
        }

        /// <summary>
        /// Guards pendingMessages, current and ani. Monitor locks are re-entrant, so PostMessage
        /// can hold this lock while calling ChangeMessageIfNecessary and ChangeMessage, which lock
        /// it again.
        /// </summary>
        private readonly object queuelock = new object();
        /// <summary>
        /// Starts ready, so the first posted message triggers a change immediately.
        /// </summary>
        private AnimationState ani = AnimationState.VisibleAndReadyToChange;

        /// <summary>
        /// Queues a status message of the given type. Completion types are discarded unless the
        /// matching start message is still queued, and SecondaryDialogClosed only removes the open
        /// marker. Resource is read only for the link, subscription and unsubscribe types, which
        /// need a non-null value for its FriendlyName.
        /// </summary>
        public void PostMessage(MessageType type, IResource resource)
        {
            // A call from another thread is replayed synchronously on the dispatcher thread. With
            // no dispatcher, the call runs on the calling thread.
            if (Controller.State.Dispatcher != null && Controller.State.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                Controller.State.Dispatcher.Invoke((Action)(() => this.PostMessage(type, resource)));
                return;
            }
            using(Tracer.Misc.Block("PostMessage type={0}", Enum.GetName(typeof(MessageType), type)))
            {
                lock(queuelock)
                {
                    // Defaults are empty text, StatusType.None and transient, so unless a case
                    // overrides them the message is shown once and then dropped by ChangeMessage.
                    MessageInfo messageInfo = new MessageInfo();
                    messageInfo.Type = type;
                    messageInfo.Text = "";
                    messageInfo.UIType = StatusType.None;
                    messageInfo.Transient = true;
                    messageInfo.Resource = resource;
                    switch(type)
                    {
                        // Stays queued until SecondaryDialogClosed removes it, and holds the
                        // display while no lower-valued message is ahead of it.
                        case MessageType.SecondaryDialogOpen:
                            messageInfo.Transient = false;
                            break;
                        case MessageType.SecondaryDialogClosed:
                            // Nothing is inserted for a close. Removing the open marker may expose
                            // a new head, so a change is checked for before returning.
                            this.RemoveMessageFromQueueByType(MessageType.SecondaryDialogOpen);
                            ChangeMessageIfNecessary();
                            return;
                        case MessageType.DoneLink:
                            messageInfo.Text = string.Format(WpfAppPickerRes.Resource.Linked1, resource.FriendlyName);
                            break;
                        case MessageType.DoneSubscription:
                            messageInfo.Text = string.Format(WpfAppPickerRes.Resource.Added1, resource.FriendlyName);
                            break;
                        case MessageType.ErrorSubscription:
                            messageInfo.Text = string.Format(WpfAppPickerRes.Resource.AddFailed, resource.FriendlyName);
                            break;
                        case MessageType.DoneUnsubscribe:
                            messageInfo.Text = string.Format(WpfAppPickerRes.Resource.Removed1, resource.FriendlyName);
                            break;
                        case MessageType.DoneDownload:
                            messageInfo.Text = WpfAppPickerRes.Resource.FinishedDownloads;
                            // A download completion removes any earlier completion and consumes
                            // the StartDownload entry. If no StartDownload was queued, the
                            // completion is dropped and the display does not change.
                            this.RemoveMessageFromQueueByType(MessageType.ErrorDownload);
                            this.RemoveMessageFromQueueByType(MessageType.DoneDownload);
                            if(!this.RemoveMessageFromQueueByType(MessageType.StartDownload))
                            {
                                return;
                            }
                            break;
                        case MessageType.ErrorDownload:
                            messageInfo.Text = WpfAppPickerRes.Resource.ErrorDuringDownload;
                            this.RemoveMessageFromQueueByType(MessageType.ErrorDownload);
                            this.RemoveMessageFromQueueByType(MessageType.DoneDownload);
                            if(!this.RemoveMessageFromQueueByType(MessageType.StartDownload))
                            {
                                return;
                            }
                            break;
                        case MessageType.StartDownload:
                            // The in-progress message is non-transient, so it stays visible until
                            // a completion removes it. Earlier start and completion entries are
                            // discarded first, so at most one download message stays queued.
                            messageInfo.UIType = StatusType.InProgress;
                            messageInfo.Transient = false;
                            this.RemoveMessageFromQueueByType(MessageType.StartDownload);
                            this.RemoveMessageFromQueueByType(MessageType.ErrorDownload);
                            this.RemoveMessageFromQueueByType(MessageType.DoneDownload);
                            break;
                        case MessageType.StartRefresh:
                            // Refresh follows the same pattern: one non-transient Refreshing entry
                            // that replaces older refresh messages.
                            messageInfo.UIType = StatusType.Refreshing;                            
                            messageInfo.Transient = false;
                            this.RemoveMessageFromQueueByType(MessageType.StartRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.DoneRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.ErrorRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.CancelledRefresh);
                            break;
                        case MessageType.DoneRefresh:
                            messageInfo.Text = WpfAppPickerRes.Resource.FinishedRefresh;
                            this.RemoveMessageFromQueueByType(MessageType.DoneRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.ErrorRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.CancelledRefresh);
                            // Refresh completions behave like download completions: older
                            // completions are removed, and the new message is kept only when a
                            // StartRefresh was queued for it to consume.
                            if(!this.RemoveMessageFromQueueByType(MessageType.StartRefresh))
                            {
                                return;
                            }
                            break;
                        case MessageType.ErrorRefresh:
                            messageInfo.Text = WpfAppPickerRes.Resource.ErrorDuringRefresh;
                            this.RemoveMessageFromQueueByType(MessageType.DoneRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.ErrorRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.CancelledRefresh);
                            if(!this.RemoveMessageFromQueueByType(MessageType.StartRefresh))
                            {
                                return;
                            }
                            break;
                        case MessageType.CancelledRefresh:
                            messageInfo.Text = WpfAppPickerRes.Resource.CancelledRefresh;
                            this.RemoveMessageFromQueueByType(MessageType.DoneRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.ErrorRefresh);
                            this.RemoveMessageFromQueueByType(MessageType.CancelledRefresh);
                            if(!this.RemoveMessageFromQueueByType(MessageType.StartRefresh))
                            {
                                return;
                            }
                            break;
                        // DefaultMessage, the only type without a case, is traced and ignored, so
                        // the seeded default entry is never duplicated.
                        default:
                            Tracer.Misc.Trace("Unhandled message {0}", Enum.GetName(typeof(MessageType), type));
                            return;
                    }
                    // Inserts before the first entry with a larger type value and after any
                    // entries of the same type, which keeps the queue sorted and same-type entries
                    // in posting order. Example: with queue [DoneSubscription A, DefaultMessage],
                    // posting DoneSubscription B skips index 0 (1 < 1 is false) and inserts at
                    // index 1 (1 < 13), giving [A, B, Default]. DefaultMessage has the largest
                    // value, so every handled type finds a slot.
                    for(int i = 0; i < this.pendingMessages.Count; ++i)
                    {
                        if(type < pendingMessages[i].Type)
                        {
                            Tracer.Misc.Trace("Add Message at postition {0}", i);
                            this.pendingMessages.Insert(i, messageInfo);
                            break;
                        }
                    }
                    // Runs even when the insert was not at the head; the check compares the head
                    // with current and does nothing if they match.
                    this.ChangeMessageIfNecessary();
                }
            }
        }

        /// <summary>
        /// Starts a message change only when the head differs from the message shown and no
        /// animation is running. During an animation it does nothing, and
        /// CallbackPostFadeInAndDelay compares head and current again when the animation ends and
        /// picks up the change then.
        /// </summary>
        private void ChangeMessageIfNecessary()
        {
            lock (queuelock)
            {
                // The default entry is never removed, so the queue never empties and index 0 is
                // always valid.
                if (this.current != pendingMessages[0])
                {
                    if (ani == AnimationState.VisibleAndReadyToChange)
                    {
                        Tracer.Misc.Trace("Change Message");
                        ChangeMessage();
                    }
                    else
                    {
                        Tracer.Misc.Trace("Change message next callback");
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the first entry of the given type and reports whether one existed;
        /// PostMessage uses the result to tell whether a start message was pending. PostMessage
        /// calls it while holding queuelock.
        /// </summary>
        private bool RemoveMessageFromQueueByType(MessageType type)
        {
            MessageInfo mi = this.pendingMessages.FirstOrDefault((m) => m.Type == type);
            if(mi != null)
            {
                this.pendingMessages.Remove(mi);
                return true;
            }
            return false;
        }

        public string StatusMessage
        {
            get
            {
                // Null is exposed as an empty string, so bindings never see null.
                return this._StatusMessage ?? "";
            }
            set
            {
                // The notification is raised only on an actual change, so showing identical text
                // again does not refresh bindings.
                if(value != _StatusMessage)
                {
                    _StatusMessage = value;
                    this.NotifyPropertyChanged("StatusMessage");
                }
            }
        }
        private string _StatusMessage;

        public StatusType StatusType
        {
            get
            {
                return _StatusType;
            }
            set
            {
                if(value != _StatusType)
                {
                    _StatusType = value;
                    this.NotifyPropertyChanged("StatusType");
                }
            }
        }
        private StatusType _StatusType;

        /// <summary>
        /// Begins the fade-out half of a change. A transient current message is removed here so it
        /// is shown only once, current is cleared, and the state becomes FadingOut. The FadeOut
        /// handlers are then called outside the lock, with CallbackPostFadeOut as the continuation
        /// they must invoke once the fade-out ends.
        /// </summary>
        private void ChangeMessage()
        {
            lock(queuelock)
            {
                Assert(this.ani == AnimationState.VisibleAndReadyToChange);
                if(current != null && current.Transient)
                {
                    Tracer.Misc.Trace("StatusMessage - transient head message has changed");
                    this.pendingMessages.Remove(current);
                }
                else
                {
                    Tracer.Misc.Trace("StatusMessage - non-transient (or null) head message has changed");
                }
                this.current = null;
                Assert(ani == AnimationState.VisibleAndReadyToChange);
                ani = AnimationState.FadingOut;
            }
            // With no FadeOut handler the continuation never runs, and the state stays FadingOut,
            // blocking changes until NoteRegistered resets it.
            if(fadeOut != null)
            {
                fadeOut(this.CallbackPostFadeOut);
            }
        }

        private Action<Action> fadeOut;
        /// <summary>
        /// Subscribers receive the continuation to run after fading out. The add and remove
        /// accessors lock on this instance.
        /// </summary>
        public event Action<Action> FadeOut
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { fadeOut += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { fadeOut -= value; }
        }

        /// <summary>
        /// Runs after the fade-out. It selects the head as the new current message, publishes its
        /// text and status type, sets FadingInOrJustVisible, and raises FadeInAndPause with a
        /// two-second pause.
        /// </summary>
        private void CallbackPostFadeOut()
        {
            using (Tracer.Misc.Block("Set status message post fade out"))
            {
                lock(queuelock)
                {
                    if (this.pendingMessages[0].Transient)
                    {
                        // Counts the run of transient entries at the head that share the head's
                        // type. ix ends as the run length, and the count stops at a different type
                        // or a non-transient entry.
                        int ix = 1;
                        while (ix < this.pendingMessages.Count)
                        {
                            if (this.pendingMessages[ix].Type != this.pendingMessages[0].Type)
                            {
                                break;
                            }
                            if (this.pendingMessages[ix].Transient == false)
                            {
                                break;
                            }
                            ++ix;
                        }
                        if (ix > 1)
                        {
                            // if there are more than one of the same type, swap in some specialized text
                            if (this.pendingMessages[0].Type == MessageType.DoneSubscription)
                            {
                                string text = null;
                                if (ix == 2)
                                {
                                    text = string.Format(WpfAppPickerRes.Resource.Added2, this.pendingMessages[0].Resource.FriendlyName, this.pendingMessages[1].Resource.FriendlyName);
                                }
                                else if(ix >= 3)
                                {
                                    // At most three names are merged. Example: a run of four
                                    // DoneSubscription entries A, B, C and D gives ix 4, which is
                                    // capped to 3, and the text comes from Added3 with A, B and C.
                                    // The loop below then removes B and C, leaving A with the
                                    // merged text and D still queued for a later display.
                                    ix = 3;
                                    text = string.Format(WpfAppPickerRes.Resource.Added3, this.pendingMessages[0].Resource.FriendlyName, this.pendingMessages[1].Resource.FriendlyName, this.pendingMessages[2].Resource.FriendlyName);
                                }
                                // The entries to remove are always at index 1, because each
                                // removal shifts the next one down.
                                while (ix > 1)
                                {
                                    this.pendingMessages.RemoveAt(1);
                                    --ix;
                                }
                                this.pendingMessages[0].Text = text;
                            }
                            else if (this.pendingMessages[0].Type == MessageType.DoneUnsubscribe)
                            {
                                string text = null;
                                if (ix == 2)
                                {
                                    text = string.Format(WpfAppPickerRes.Resource.Removed2, this.pendingMessages[0].Resource.FriendlyName, this.pendingMessages[1].Resource.FriendlyName);
                                }
                                else if (ix >= 3)
                                {
                                    ix = 3;
                                    text = string.Format(WpfAppPickerRes.Resource.Removed3, this.pendingMessages[0].Resource.FriendlyName, this.pendingMessages[1].Resource.FriendlyName, this.pendingMessages[2].Resource.FriendlyName);
                                }
                                while (ix > 1)
                                {
                                    this.pendingMessages.RemoveAt(1);
                                    --ix;
                                }
                                this.pendingMessages[0].Text = text;
                            }
                        }
                    }
                    // The new current message stays queued while shown; ChangeMessage removes it
                    // later if it is transient.
                    this.current = this.pendingMessages[0];
                    this.StatusMessage = this.current.Text;
                    this.StatusType = this.current.UIType;
                    Assert(ani == AnimationState.FadingOut);
                    ani = AnimationState.FadingInOrJustVisible;
                }
                // Called outside the lock. Handlers must call CallbackPostFadeInAndDelay when the
                // fade-in and pause finish; with no handler, the state stays
                // FadingInOrJustVisible.
                if(fadeInAndPause != null)
                {
                    fadeInAndPause(
                        CallbackPostFadeInAndDelay,
                        TimeSpan.FromSeconds(2)
                    );
                }
            }
        }

        private void Assert(bool p)
        {
        }


        private Action<Action, TimeSpan> fadeInAndPause;
        /// <summary>
        /// Subscribers receive the continuation and the time to keep the message visible before
        /// calling it.
        /// </summary>
        public event Action<Action, TimeSpan> FadeInAndPause
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { fadeInAndPause += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { fadeInAndPause -= value; }
        }

        /// <summary>
        /// Ends a display cycle. It marks the state ready, then starts the next change if no
        /// message is current, the message shown is transient, or the head changed meanwhile. A
        /// non-transient message that is still the head therefore stays visible without further
        /// animation until a new head arrives.
        /// </summary>
        private void CallbackPostFadeInAndDelay()
        {
            using (Tracer.Misc.Block("Handle fade in message animation"))
            {
                lock(queuelock)
                {
                    Assert(ani == AnimationState.FadingInOrJustVisible);
                    ani = AnimationState.VisibleAndReadyToChange;
                    // if the latest message is transient, the message we just finished displaying may have been dropped,
                    // so check and trigger the next animation if necessary.
                    if(current == null || current.Transient || current != pendingMessages[0])
                    {
                        // Chains the next cycle while still holding the re-entrant lock.
                        ChangeMessage();
                    }
                }
            }
        }

        /// <summary>
        /// Seeds the queue with the non-transient DefaultMessage (Ready status, empty text). It
        /// then subscribes to the global state and to its current GlobalProgress object, so
        /// refresh, download and dialog changes become posted messages.
        /// </summary>
        public UIMessageHandler(IGlobalState state)
        {
            MessageInfo defaultMessage = new MessageInfo();
            defaultMessage.Type = MessageType.DefaultMessage;
            defaultMessage.Text = "";
            defaultMessage.UIType = StatusType.Ready;
            defaultMessage.Transient = false;
            pendingMessages.Add(defaultMessage);

            globalProgressMemo = state.GlobalProgress;
            globalProgressMemo.PropertyChanged += new PropertyChangedEventHandler(this.GlobalProgress_PropertyChanged);
            state.PropertyChanged += new PropertyChangedEventHandler(this.state_PropertyChanged);
        }

        /// <summary>
        /// Sorted by MessageType value, lowest first; index 0 is the message to show, and the
        /// default entry is always present.
        /// </summary>
        IList<MessageInfo> pendingMessages = new List<MessageInfo>();

        INotifyPropertyChanged globalProgressMemo;
        /// <summary>
        /// The message being shown. It is null before the first change, and from ChangeMessage
        /// until CallbackPostFadeOut picks the next message.
        /// </summary>
        MessageInfo current;

        /// <summary>
        /// Translates global state changes into messages. A null property name counts as every
        /// property having changed, so all three checks run.
        /// </summary>
        private void state_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IGlobalState state = sender as IGlobalState;
            if(state == null)
            {
                return;
            }
            if(e.PropertyName == null || e.PropertyName == "GlobalProgress")
            {
                // When the GlobalProgress object is replaced, the handler moves from the old
                // object to the new one, so download progress keeps being tracked.
                if(state.GlobalProgress != this.globalProgressMemo)
                {
                    this.globalProgressMemo.PropertyChanged -= new PropertyChangedEventHandler(this.GlobalProgress_PropertyChanged);
                    this.globalProgressMemo = state.GlobalProgress;
                    this.globalProgressMemo.PropertyChanged += new PropertyChangedEventHandler(this.GlobalProgress_PropertyChanged);
                }
            }
            if(e.PropertyName == null || e.PropertyName == "IsRefreshInProgress")
            {
                if(!state.IsRefreshInProgress)
                {
                    // Any failed provider yields ErrorRefresh even if others succeeded. With
                    // neither successes nor failures, the refresh counts as cancelled.
                    if (state.Providers.Any((p) => p.LastRefreshStatus == LastRefreshStatus.Failure))
                    {
                        this.PostMessage(MessageType.ErrorRefresh, null);
                    }
                    else if (state.Providers.Any((p) => p.LastRefreshStatus == LastRefreshStatus.Success))
                    {
                        this.PostMessage(MessageType.DoneRefresh, null);
                    }
                    else
                    {
                        this.PostMessage(MessageType.CancelledRefresh, null);
                    }
                }
                else if(state.IsRefreshInProgress)
                {
                    this.PostMessage(MessageType.StartRefresh, null);
                }
            }
            if(e.PropertyName == null || e.PropertyName == "SecondaryDialogOpen")
            {
                // An open dialog posts a non-transient marker; a closed dialog removes that
                // marker.
                if(state.SecondaryDialogOpen)
                {
                    this.PostMessage(UIMessageHandler.MessageType.SecondaryDialogOpen, null);
                }
                else
                {
                    this.PostMessage(UIMessageHandler.MessageType.SecondaryDialogClosed, null);
                }
            }
        }

        /// <summary>
        /// Maps the progress object's InProgress flag to download messages: true posts
        /// StartDownload, and false posts DoneDownload or ErrorDownload depending on
        /// ErrorType.IsError().
        /// </summary>
        private void GlobalProgress_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == null || e.PropertyName == "InProgress")
            {
                IProgressInfo progress = sender as IProgressInfo;
                if(progress == null)
                {
                    return;
                }
                if(!progress.InProgress)
                {
                    if (!progress.ErrorType.IsError())
                    {
                        this.PostMessage(MessageType.DoneDownload, null);
                    }
                    else
                    {
                        this.PostMessage(MessageType.ErrorDownload, null);
                    }
                }
                else if(progress.InProgress)
                {
                    this.PostMessage(MessageType.StartDownload, null);
                }
            }
        }

        /// <summary>
        /// Forces the state to ready, even in the middle of an animation, then shows the head if it
        /// is not current. This recovers from a change that began while no animation handler was
        /// attached.
        /// </summary>
        public void NoteRegistered()
        {
            this.ani = AnimationState.VisibleAndReadyToChange;
            this.ChangeMessageIfNecessary();
        }

        /// <summary>
        /// Drops one entry of each refresh type and resets the state to ready. It does not start a
        /// display change itself, so the display updates on the next PostMessage or NoteRegistered
        /// call.
        /// </summary>
        public void Clear()
        {
            this.RemoveMessageFromQueueByType(MessageType.StartRefresh);
            this.RemoveMessageFromQueueByType(MessageType.CancelledRefresh);
            this.RemoveMessageFromQueueByType(MessageType.DoneRefresh);
            this.RemoveMessageFromQueueByType(MessageType.ErrorRefresh);
            this.ani = AnimationState.VisibleAndReadyToChange;
        }

        /// <summary>
        /// Declaration order is display priority, and lower values are shown first. Completions and
        /// errors come before the dialog markers and progress messages, which come before
        /// DefaultMessage.
        /// </summary>
        public enum MessageType
        {
            DoneLink,
            DoneSubscription,
            DoneDownload,
            DoneUnsubscribe,
            ErrorSubscription,
            ErrorDownload,
            DoneRefresh,
            ErrorRefresh,
            CancelledRefresh,
            SecondaryDialogClosed,
            SecondaryDialogOpen,
            StartRefresh,
            StartDownload,
            /// <summary>
            /// PostMessage's insert loop relies on this being the largest value, placed after every
            /// other type.
            /// </summary>
            DefaultMessage
        }

        /// <summary>
        /// The cycle runs from VisibleAndReadyToChange to FadingOut in ChangeMessage, then to
        /// FadingInOrJustVisible in CallbackPostFadeOut, and back to VisibleAndReadyToChange in
        /// CallbackPostFadeInAndDelay.
        /// </summary>
        private enum AnimationState
        {
            FadingInOrJustVisible,
            FadingOut,
            VisibleAndReadyToChange
        }

        /// <summary>
        /// One queued message. Its fields are mutable because merging rewrites the head's Text.
        /// </summary>
        private class MessageInfo
        {
            public MessageType Type;
            public StatusType UIType;
            public string Text;
            public bool Transient;
            /// <summary>
            /// Null for refresh, download and dialog messages, which are posted without a resource.
            /// </summary>
            public IResource Resource;
            /// <summary>
            /// Writes the type, status type, transience and text as attributes; the resource is not
            /// dumped.
            /// </summary>
            public void DbDump(XmlElement parent)
            {
                XmlElement e = Utils.AppendChild(parent, "Message");
                e.SetAttribute("Type", Enum.GetName(typeof(MessageType), this.Type));
                e.SetAttribute("ST", Enum.GetName(typeof(StatusType), this.UIType));
                e.SetAttribute("Transient", this.Transient.ToString());
                e.SetAttribute("Text", this.Text);
            }
        }

    }
}
