/*
 * Tests two extensions of the started console directly on objects they build by hand, not on
 * discovered ones. The first asks the knowledge base for the tasks and roll-overs of a monitoring
 * alert that lies outside any discovered farm. The second builds a CDF server object for the local
 * machine, refreshes it, and checks how it behaves when the trace service offers no providers.
 * Both tests share one StartedConsole fixture.
 */
using System;
using System.Linq;
using Obrotro.CMI.CdfExtension.CFC.Tasks;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class KnowledgeAndTraceTests : IClassFixture<StartedConsole>
    {
        private readonly StartedConsole m_console;

        public KnowledgeAndTraceTests(StartedConsole console)
        {
            m_console = console;
        }

        [Fact]
        public void KnowledgeBase_AMonitoringAlertOutsideADiscoveredFarmGetsItsArticleButNoCompanyKnowledge()
        {
            // A server up/down alert of the monitoring extension that no discovered farm roots.
            IAlert2 alert = new Obrotro.CMI.DWExtension.CmoTypes.Server.AlertServerUpDown.Cmo(null, null, AlarmState.Critical, m_console.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>());
            CollectionOfICmiTask tasks = new CollectionOfICmiTask();
            CollectionOfIRollOverControl rollovers = new CollectionOfIRollOverControl();

            ((IKnowledgeBase)m_console.Extension<Obrotro.CMI.KnowledgeBaseExtension.CMIExtension>()).GetKnowledgeTasksAndRollovers(alert, tasks, rollovers);

            // Exactly one task is expected, and it must be the article display, with no
            // company-knowledge task beside it.
            Assert.IsType<DisplayKnowledgeTask>(Assert.Single(tasks.Cast<ICmiTask>()));
            Assert.Equal("ObrotroKnowledgeBaseRollover", Assert.Single(rollovers.Cast<IRollOverControl>()).GetType().Name);
        }

        [Fact]
        public void Cdf_ThisMachinesTraceServiceOffersNoProviders_SoNoSessionStartsAndStopFindsNone()
        {
            // The server object that the CDF extension's discovery makes for a farm server, here for this machine.
            ServerCmo server = new ServerCmo(Environment.MachineName, "SERVER", Guid.NewGuid().ToString(), m_console.Extension<Obrotro.CMI.CdfExtension.Extension>());
            // COM is initialised before Refresh, which queries the server through it.
            server.InitializeCDFCom();
            bool deleted;
            server.Refresh(out deleted);

            // The refresh itself must succeed. Only the later stop attempt is expected to record
            // an error.
            Assert.Null(server.COMErrorString);
            Assert.Empty(server.GetListOfTraceSessions());
            // With no providers, starting a session is not offered, while listing sessions still
            // is.
            Assert.Empty(server.Tasks.Cast<ICmiTask>().OfType<StartTraceSession>());
            Assert.Single(server.Tasks.Cast<ICmiTask>().OfType<ListTraceSession>());

            // With no running session there is nothing to stop, so the call returns false and
            // leaves an error text behind.
            Assert.False(server.StopRunningSession());
            Assert.False(string.IsNullOrEmpty(server.COMErrorString));
        }
    }
}
