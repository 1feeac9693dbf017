/*
 * Tests three console library pieces: the user and group list's duplicate handling and change
 * event, the object picker's parsing of typed names, and the event queue that relays a source's
 * events through a proxy. Source and TickArgs form a minimal event source. HasSubscribers shows
 * whether the proxy is still attached after Terminate.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.MsObjectPicker;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.CmiLib.DiscoveryManager.EventQueuing;
using Xunit;

namespace ConsoleLib.Tests
{
    public class AccountsAndEventsTests
    {
        [Fact]
        public void UserGroupList_AddsOnlyAccountsNotListedYet_AndTellsWhenItChanged()
        {
            using (UserGroupControl control = new UserGroupControl())
            {
                control.AllObjects = new CollectionOfIIdentity(new IIdentity[] { new Identity(@"DOM\alice", true, "p") });
                int changes = 0;
                control.UsersListChanged += delegate { changes++; };

                // The first identity differs from the listed one only in case, so it counts as
                // already listed. Only the group is added, the count is 1 and the change event
                // fires once. Adding the group again adds nothing and raises no event.
                int added = control.AddObjects(new CollectionOfIIdentity(new IIdentity[]
                {
                    new Identity(@"dom\ALICE", true, "p"), new Identity(@"DOM\admins", false, "p")
                }));
                Assert.Equal(1, added);
                Assert.Equal(1, changes);
                Assert.Equal(2, control.AllObjects.Count);

                Assert.Equal(0, control.AddObjects(new CollectionOfIIdentity(new IIdentity[] { new Identity(@"DOM\admins", false, "p") })));
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void ObjectPicker_QualifiesBareNames_TakesOneUnlessMultiSelect_AndDropsKindsTheFiltersLeaveOut()
        {
            MsObjectPicker picker = new MsObjectPicker();
            picker.TargetComputer = "SRV1";
            // Names are split on semicolons and trimmed. A name with no domain is given the target
            // computer, so a bare name becomes SRV1\name. Without MultiSelect, only the first name
            // is kept.
            CollectionOfIIdentity one = picker.Parse(" bob ; DOM\\carol", false);
            Assert.Equal(1, one.Count);
            Assert.Equal(@"SRV1\bob", one[0].Name);
            Assert.True(one[0].IsUser);

            picker.MultiSelect = true;
            Assert.Equal(2, picker.Parse("bob;DOM\\carol", false).Count);

            // With filters that keep only users, a group name parses to an empty collection.
            picker.DSOP_FILTER_FLAGS = MsObjectPicker.DSOP_FILTER_USERS;
            picker.DSOP_DOWNLEVEL_FILTER_FLAGS = MsObjectPicker.DSOP_DOWNLEVEL_FILTER_USERS;
            Assert.Empty(picker.Parse("DOM\\admins", true));
        }

        public class Source
        {
            public delegate void TickHandler(object source, TickArgs args);
            public event TickHandler Ticked;
            public void Tick(int n) { if (Ticked != null) Ticked(this, new TickArgs(n)); }
            public bool HasSubscribers { get { return Ticked != null; } }
        }

        public class TickArgs : EventArgs
        {
            public readonly int N;
            public TickArgs(int n) { N = n; }
        }

        [Fact]
        public void EventQueue_HoldsEventsWhilePaused_ThenDeliversThemInOrderOnItsOwnThread_AndTerminateUnsubscribes()
        {
            Source source = new Source();
            EventManager manager = new EventManager();
            List<int> received = new List<int>();
            int callerThread = Thread.CurrentThread.ManagedThreadId;
            bool otherThread = true;
            ManualResetEvent third = new ManualResetEvent(false);
            // The proxy subscribes by name to the source's Ticked event. Its handler records each
            // value and whether it ran off the test thread.
            EventProxy<TickArgs> proxy = manager.CreateEventProxy<TickArgs>(source, "Ticked");
            proxy.EventReceived += delegate(object sender, TickArgs e)
            {
                lock (received) received.Add(e.N);
                otherThread &= Thread.CurrentThread.ManagedThreadId != callerThread;
                if (e.N == 3) third.Set();
            };

            // While paused, events 1 and 2 are held, and after 100 ms nothing has arrived.
            // Unpausing releases them and 3 follows, so waiting for 3 means all three have arrived
            // in order.
            manager.Pause();
            source.Tick(1);
            source.Tick(2);
            Thread.Sleep(100);
            lock (received) Assert.Empty(received);
            manager.Unpause();
            source.Tick(3);
            Assert.True(third.WaitOne(5000));
            lock (received) Assert.Equal(new[] { 1, 2, 3 }, received);
            Assert.True(otherThread);

            // Terminate removes the proxy's handler, leaving the source's event with no
            // subscribers.
            manager.Terminate();
            Assert.False(source.HasSubscribers);
        }
    }
}
