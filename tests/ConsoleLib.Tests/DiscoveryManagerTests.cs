/*
 * Drives the feature discovery manager with small fakes: Factory hands out a State whose Discover
 * reports one prepared tree node at once, and Factory records the state the manager makes active.
 * Each test starts discovery, waits up to five seconds for the completion callback, then calls
 * DiscoveryCompleted with success or failure before asserting. The order matters, because the new
 * state is made active, or disposed, only at that last call. The console and the managed objects
 * are RealProxy transparent proxies, so only the interface members the manager calls need an
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Xunit;

namespace ConsoleLib.Tests
{
    public class DiscoveryManagerTests
    {
        [Fact]
        public void FeatureDiscoveryMakesTheStateActiveAndFindsItsNodesByGoidAndPath()
        {
            // Builds a two-level tree. A TestCmo returns the same string as its identifier and its
            // name, so the goid and path lookups below use the same strings.
            CmoTreeNode farm = new CmoTreeNode(TestCmo.Create("farm"));
            CmoTreeNode server = new CmoTreeNode(TestCmo.Create("server"));
            farm.AddChild(server);
            Factory factory = new Factory(farm);
            FeatureDiscoveryManager manager = new FeatureDiscoveryManager(factory, null, Guid.NewGuid());
            List<CmoTreeNode> handed = new List<CmoTreeNode>();
            ManualResetEvent done = new ManualResetEvent(false);

            // The node callback receives the found node as its second argument; the completion
            // callback only releases the wait.
            Assert.True(manager.StartFeatureDiscovery(null, delegate(CmoTreeNode p, CmoTreeNode s, CollectionOfICmo u) { handed.Add(s); },
                delegate(int level, bool cancelled) { done.Set(); }, "Product", null));
            Assert.True(done.WaitOne(5000));
            // Discovery has finished, but the new state does not become active until
            // DiscoveryCompleted is called.
            Assert.Null(factory.Active);
            manager.DiscoveryCompleted(true);

            Assert.Same(factory.Made, factory.Active);
            // Only the top node that Discover reported reaches the callback, not its child.
            Assert.Equal(new[] { farm }, handed);
            Assert.Same(server.Cmo, manager.GetCmoFromGoid("server"));
            // The path lists names from the top of the tree down: farm, then server.
            StringCollection path = manager.GetPathForNode(server);
            Assert.Equal(new[] { "farm", "server" }, new List<string>(ToArray(path)));
            Assert.Same(server, manager.GetNodeForPath(path));
        }

        [Fact]
        public void FailedDiscoveryDisposesTheNewStateAndKeepsTheOldTrees()
        {
            CmoTreeNode farm = new CmoTreeNode(TestCmo.Create("farm"));
            Factory factory = new Factory(farm);
            FeatureDiscoveryManager manager = new FeatureDiscoveryManager(factory, null, Guid.NewGuid());
            ManualResetEvent done = new ManualResetEvent(false);

            manager.StartFeatureDiscovery(null, null, delegate(int level, bool cancelled) { done.Set(); }, "Product", null);
            Assert.True(done.WaitOne(5000));
            // false marks this discovery run as failed.
            manager.DiscoveryCompleted(false);

            Assert.True(factory.Made.Disposed);
            Assert.Null(factory.Active);
            // A failed run keeps no tree from itself; with no earlier run, the root list is empty.
            Assert.Empty(manager.RootNodes);
            Assert.True(manager.DiscoveryAborted);
        }

        [Fact]
        public void RemovingANodeAtAPathFromAboveTheRootTakesItFromItsTreeAndTellsTheConsoleItsParentsChildrenChanged()
        {
            CmoTreeNode farm = new CmoTreeNode(TestCmo.Create("farm"));
            CmoTreeNode server = new CmoTreeNode(TestCmo.Create("server"));
            farm.AddChild(server);
            Factory factory = new Factory(farm);
            List<CollectionOfICmo> changed = new List<CollectionOfICmo>();
            // Records only ChildrenChanged notifications; every other console call just returns
            // null.
            ICmiFramework3 framework = FrameworkRecorder.Create(changed);
            FeatureDiscoveryManager manager = new FeatureDiscoveryManager(factory, framework, Guid.NewGuid());
            ManualResetEvent done = new ManualResetEvent(false);
            manager.StartFeatureDiscovery(null, null, delegate(int level, bool cancelled) { done.Set(); }, "Product", null);
            done.WaitOne(5000);
            manager.DiscoveryCompleted(true);

            // The farm extension's paths start with its product's node, above the farm at the top of its tree.
            StringCollection path = manager.GetPathForNode(server);
            // The path now has three parts, and RemoveNode still has to resolve it to the server
            // node below farm.
            path.Insert(0, "CMIEXT:product");
            manager.RemoveNode(path);

            Assert.Empty(farm.Children);
            Assert.Null(manager.GetNodeFromGoid("server"));
            // Exactly one notification is sent, and it names only the farm, the removed node's
            // parent.
            Assert.Same(farm.Cmo, Assert.Single(Assert.Single(changed).Cast<ICmo>()));
        }

        /// <summary>
        /// StringCollection has no ToArray, so CopyTo fills a string array for the equality
        /// assertions.
        /// </summary>
        private static string[] ToArray(StringCollection path)
        {
            string[] items = new string[path.Count];
            path.CopyTo(items, 0);
            return items;
        }

        /// <summary>
        /// Keeps the last state it created in Made and the state the manager activates in Active,
        /// so the tests can compare the two.
        /// </summary>
        private sealed class Factory : IFeatureDiscoveryFactory
        {
            private readonly CmoTreeNode m_found;
            public State Made;
            public IFeatureDiscoveryState Active;

            public Factory(CmoTreeNode found)
            {
                m_found = found;
            }

            public ICmiExtension2 CmiExtension { get { return null; } }

            /// <summary>
            /// Each call replaces Made, so Made always refers to the state of the latest discovery.
            /// </summary>
            public IFeatureDiscoveryState CreateDiscoveryState()
            {
                Made = new State(m_found);
                return Made;
            }

            public void SetDiscoveryState(IFeatureDiscoveryState activeState)
            {
                Active = activeState;
            }
        }

        private sealed class State : IFeatureDiscoveryState
        {
            private readonly CmoTreeNode m_found;
            public bool Disposed;

            public State(CmoTreeNode found)
            {
                m_found = found;
            }

            /// <summary>
            /// Reports the prepared node once, synchronously, with an empty object collection, and
            /// does not look at the cancel flag the callback sets.
            /// </summary>
            public void Discover(FeatureDiscoveryCallback discoveryCallback, string productLocalisedName, CmoTreeNode cmoTree)
            {
                bool cancel;
                discoveryCallback(m_found, new CollectionOfICmo(), out cancel);
            }

            /// <summary>
            /// The remaining members do nothing: these tests never add, move or delete objects
            /// through the state, and never pause it.
            /// </summary>
            public object AddCmoOrTreeNode(CmoTreeNode node, CmoTreeNode topLevelNode, StringCollection path) { return null; }
            public void ProcessAddedCmos(CollectionOfICmo cmos) { }
            public void ProcessMovedCmos(CollectionOfICmo cmos) { }
            public void DeleteStructuredCmos(CollectionOfICmo cmos) { }
            public void DeleteUnstructuredCmos(CollectionOfICmo cmos) { }
            public void Pause() { }
            public void Resume() { }
            /// <summary>
            /// Records disposal, so the failure test can check that the discarded state was
            /// disposed.
            /// </summary>
            public void Dispose() { Disposed = true; }
        }

        /// <summary>A console that records the objects it is told had their children changed.</summary>
        private sealed class FrameworkRecorder : RealProxy
        {
            private readonly List<CollectionOfICmo> m_changed;

            private FrameworkRecorder(List<CollectionOfICmo> changed)
                : base(typeof(ICmiFramework3))
            {
                m_changed = changed;
            }

            public static ICmiFramework3 Create(List<CollectionOfICmo> changed)
            {
                return (ICmiFramework3)new FrameworkRecorder(changed).GetTransparentProxy();
            }

            /// <summary>
            /// Every call returns null with no out arguments. Only NoteCmosChanged with
            /// ChildrenChanged as its second argument is recorded, and the record is its first
            /// argument.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                if (call.MethodName == "NoteCmosChanged" && (NotificationFlags)call.Args[1] == NotificationFlags.ChildrenChanged)
                {
                    m_changed.Add((CollectionOfICmo)call.Args[0]);
                }
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }
    }

    /// <summary>A managed object known only by its identifier.</summary>
    internal sealed class TestCmo : RealProxy
    {
        private readonly string m_goid;

        private TestCmo(string goid)
            : base(typeof(ICmo))
        {
            m_goid = goid;
        }

        /// <summary>
        /// Returns a proxy that callers see as an ICmo; each of its calls arrives at Invoke.
        /// </summary>
        public static ICmo Create(string goid)
        {
            return (ICmo)new TestCmo(goid).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            // The identifier getter and the name getter both return the same string; every other
            // member returns null.
            object result = call.MethodName == "get_GlobalObjectIdentifier" || call.MethodName == "get_Name" ? m_goid : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
