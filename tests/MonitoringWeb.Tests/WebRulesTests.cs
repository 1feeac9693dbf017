/*
 * Checks rules in the web layer: how permission expressions are parsed and matched, how a page
 * matches a URL on its path and query items, how the farm credentials cookie round-trips, and how
 * two configuration section handlers skip XML comments among their entries.
 */
using System;
using System.Collections;
using System.Xml;
using Obrotro.ObtaNo.Web;
using Obrotro.ObtaNo.Web.Navigation;
using Obrotro.ObtaNo.Web.Security;
using Xunit;

namespace MonitoringWeb.Tests
{
    public class WebRulesTests
    {
        [Fact]
        public void PermissionExpression_AndBindsTighterThanOr()
        {
            PermissionEvaluator evaluator = new PermissionEvaluator();
            // "A+B|C" reads as (A and B) or C, and the held privilege "c" still satisfies C, so
            // matching ignores case.
            Assert.True(evaluator.Evaluate("A+B|C", "c", PermissionType.Role));
            // Here A and B are both held, which satisfies the A+B term.
            Assert.True(evaluator.Evaluate("A+B|C", "A|B", PermissionType.Role));
            // A alone satisfies neither term, so the expression fails.
            Assert.False(evaluator.Evaluate("A+B|C", "A", PermissionType.Role));
            // An empty expression with nothing held passes for the Person type.
            Assert.True(evaluator.Evaluate("", "", PermissionType.Person));
        }

        [Fact]
        public void PermissionExpression_EmptyPrivilegeIsRejected()
        {
            // The two bars leave an empty term between them, which is refused with an
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new PermissionEvaluator().Evaluate("A||B", "A", PermissionType.Role));
        }

        [Fact]
        public void PageMatchesUrl_OnPathAndEveryQueryItemOfThePage()
        {
            PageInfo page = new PageInfo("alerts", "ops/alerts.aspx?view=1");
            // Extra query items and the "/web/" prefix before the page path do not prevent a
            // match.
            Assert.True(page.MatchesUrl(new Uri("http://127.0.0.1/web/ops/alerts.aspx?view=1&x=2")));
            // The same key with a different value fails, and so does a URL that lacks the page's
            // query item.
            Assert.False(page.MatchesUrl(new Uri("http://127.0.0.1/web/ops/alerts.aspx?view=2")));
            Assert.False(page.MatchesUrl(new Uri("http://127.0.0.1/web/ops/alerts.aspx")));
            // A page defined without a query matches the path whatever query follows it.
            Assert.True(new PageInfo("all", "ops/alerts.aspx").MatchesUrl(new Uri("http://127.0.0.1/ops/alerts.aspx?any=1")));
        }

        [Fact]
        public void FarmCredentialsCookie_KeepsEveryEntryWithAnEmptyDomainOrPassword()
        {
            FarmCredentialsList saved = new FarmCredentialsList();
            // Domain and password are both empty, which the cookie text must still keep in place.
            saved.Add(new FarmCredentials("farm1", "alice", "", "", true));
            saved.Add(new FarmCredentials("farm2", "bob", "corp", "c2VjcmV0", true));

            FarmCredentialsList loaded = new FarmCredentialsList();
            // Loading the text from ToString and writing it out again gives identical text, and
            // the second entry keeps "corp", so empty fields do not shift the entries after them.
            loaded.LoadFromString(saved.ToString());
            Assert.Equal(saved.ToString(), loaded.ToString());
            Assert.Equal("corp", loaded[1].DomainName);
        }

        [Fact]
        public void QueryStringMonitorSection_PassesOverCommentsAmongItsEntries()
        {
            XmlDocument config = new XmlDocument();
            // Comments appear in both the handlers and the values lists.
            config.LoadXml("<queryStringMonitor enabled='true'><handlers><!-- none --></handlers><values><!-- dept --><add name='deptid' /></values></queryStringMonitor>");
            QSMonitor monitor = (QSMonitor)new QSMonitorSectionHandler().Create(null, null, config.DocumentElement);
            // Only the single add element is counted, so the comment was passed over.
            Assert.Equal(1, monitor.ValueDefs.Count);
        }

        [Fact]
        public void AuthenticationSection_PassesOverCommentsAmongItsEntries()
        {
            XmlDocument config = new XmlDocument();
            config.LoadXml("<authentication loginPage='badconfig.aspx'><ignore><!-- login --><add value='/badconfig.aspx' /></ignore>"
                + "<providers><!-- AD --><add name='AD' displayName='AD' description='AD' entityType='Obrotro.ObtaNo.Web.Security.ADAuthProvider,Obrotro.ObtaNo.Web' loginControl='' userControl='' isCreatable='false' /></providers></authentication>");
            IDictionary auth = (IDictionary)new AuthenticationSectionHandler().Create(null, null, config.DocumentElement);
            // The ignore list holds only the path, and the providers list holds one entry despite
            // the comment before it.
            Assert.Equal(new object[] { "/badconfig.aspx" }, ((ArrayList)auth["ignore"]).ToArray());
            Assert.Equal(1, ((ICollection)auth["providers"]).Count);
        }
    }
}
