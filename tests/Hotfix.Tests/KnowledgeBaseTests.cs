/*
 * Checks rules of the knowledge base extension: filling article parameters from alert values,
 * sorting articles, folding time periods into units, building SMA error details, keeping the
 * article list order, reading stored database credentials, and the text of the conflict dialog.
 * Tests that read localised text call LocalisedString.Register first, so Load can find the
 * strings.
 */
using System;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace Hotfix.Tests
{
    // The knowledge base extension's own rules: article parameters, article order, time periods
    // and the SMA error details.
    public class KnowledgeBaseTests
    {
        [Fact]
        public void ArticleParametersAreFilledInFromTheAlert()
        {
            // A placeholder holds its parameter number followed by fallback text. Number 1 takes
            // the first value, here "SRV1", and number 2 takes "Z2".
            string article = @"Server \{Parameter 1the server\} lost zone \{Parameter 2the zone\}.";

            Assert.Equal("Server SRV1 lost zone Z2.", SmaAlertPrototypeCmo.ApplyParameters(article, new string[] { "SRV1", "Z2" }));
        }

        [Fact]
        public void ArticleParametersWithoutValuesKeepTheirPlaceholderText()
        {
            string article = @"Server \{Parameter 1the server\} is down.";

            // With no values at all, each placeholder is replaced by its own fallback text.
            Assert.Equal("Server the server is down.", SmaAlertPrototypeCmo.ApplyParameters(article, null));
        }

        [Fact]
        public void ArticlesWithTheHighestOrderComeFirstAndNullsBeforeAll()
        {
            KnowledgeArticle low = new KnowledgeArticle();
            low.OrderIndex = 1;
            KnowledgeArticle high = new KnowledgeArticle();
            high.OrderIndex = 5;
            KnowledgeArticle[] articles = { low, null, high };

            // The comparer sorts by descending OrderIndex, so 5 comes before 1, and it places a
            // null article before every real one.
            Array.Sort(articles, new KnowledgeArticleOrderComparer());

            Assert.Equal(new KnowledgeArticle[] { null, high, low }, articles);
        }

        [Fact]
        public void TimePeriodsFoldIntoTheLargestUnitThatDividesThemExactly()
        {
            // 7200 seconds divides evenly by 3600, so it is kept as 2 hours. 90 seconds does not
            // divide evenly by 60, so it stays in seconds.
            TimePeriod twoHours = TimePeriod.FromSeconds(7200);
            TimePeriod ninetySeconds = TimePeriod.FromSeconds(90);

            Assert.Equal(TimePeriod.TimeUnit.Hour, twoHours.Unit);
            Assert.Equal(2, twoHours.Value);
            Assert.Equal(TimePeriod.TimeUnit.Second, ninetySeconds.Unit);
            // 604800 seconds, seven days' worth, converts back to the same number of seconds
            // whatever unit it was folded into.
            Assert.Equal(604800, TimePeriod.FromSeconds(604800).ToSeconds());
        }

        [Fact]
        public void SmaUnavailableDetailsNameTheFarmAndTheLocalisedReason()
        {
            // Register is needed before Details is built, since Details looks up the localised
            // reason.
            LocalisedString.Register();
            SmaUnavailableException exception = new SmaUnavailableException();
            exception.AffectedFarm = "Farm1";

            string details = exception.Details;

            Assert.Contains("Farm1", details);
            Assert.Contains(LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$SmaUnavailable_Reason"), details);
            // The details must contain no text starting with "(string".
            Assert.DoesNotContain("(string", details);
        }

        [Fact]
        public void ArticleListKeepsTheOrderAndKnowsNeighbours()
        {
            KnowledgeArticle first = new KnowledgeArticle();
            first.OrderIndex = 3;
            KnowledgeArticle second = new KnowledgeArticle();
            second.OrderIndex = 2;
            KnowledgeArticle third = new KnowledgeArticle();
            third.OrderIndex = 1;

            using (KnowledgeArticleCollectionControl list = new KnowledgeArticleCollectionControl())
            {
                // Articles are added out of order, then Sort puts them in descending OrderIndex:
                // 3, 2, 1.
                list.AddArticle(third, false);
                list.AddArticle(first, false);
                list.AddArticle(second, false);
                list.Sort();

                Assert.Equal(new KnowledgeArticle[] { first, second, third }, list.Articles);
                // The first article has no previous article and the last has no next one. Both
                // cases give null rather than throwing.
                Assert.Null(list.PreviousArticle(first));
                Assert.Same(second, list.NextArticle(first));
                Assert.Null(list.NextArticle(third));

                // After the middle article is removed, its neighbours point to each other.
                list.RemoveArticle(second);
                Assert.Same(third, list.NextArticle(first));
            }
        }

        [Fact]
        public void StoredOracleCredentialsReadBackAsTheyWereSaved()
        {
            // Saved without the password, only the Save Password flag follows the user name.
            DBCredentials withoutPassword = DBCredentials.Parse("Data Source=ORCL;User ID=kb;Save Password=False;Database Connection Type=DatabaseType.ORACLE8I;");
            // The quoted password contains a ";" and a doubled "=". It is read as one value, and
            // the "==" comes back as a single "=".
            DBCredentials withPassword = DBCredentials.Parse("Data Source=ORCL;User ID=kb;Password=\"a==b;c\";Save Password=True;Database Connection Type=DatabaseType.ORACLE8I;");

            Assert.Equal("kb", withoutPassword.UserName);
            Assert.False(withoutPassword.SavePassword);
            // With no Password key, the password is left at the value a new DBCredentials has.
            Assert.Equal(new DBCredentials().Password, withoutPassword.Password);
            Assert.Equal("a=b;c", withPassword.Password);
        }

        [Fact]
        public void AConflictWithADeletedArticleSaysItWasDeleted()
        {
            LocalisedString.Register();
            KnowledgeArticle mine = new KnowledgeArticle();
            mine.Article = @"{\rtf1 mine}";
            KnowledgeArticle theirs = new KnowledgeArticle();
            theirs.Article = @"{\rtf1 theirs}";
            theirs.Domain = "DOM";
            theirs.Username = "other";
            theirs.Deleted = true;

            // Their copy is marked deleted, so the message uses the deleted-article text and fills
            // in their domain and user name.
            using (ConflictResolutionDialog dialog = new ConflictResolutionDialog(null, null, mine, theirs, 1000))
            {
                string message = ((TLabel)dialog.Controls.Find("u_label1", true)[0]).UText;
                Assert.Equal(string.Format(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConflictChangesDeleted1"), "DOM", "other"), message);
            }
        }
    }
}
