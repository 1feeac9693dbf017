/*
 * Tests helpers from the common library by their visible results. The cases cover condition text
 * judged by GlobalUtilities, spotting binding text, reading and writing password info, localized
 * display names and duplicate removal in WFStoreDB. Each test builds its own objects, so no state
 * is shared and the order of tests does not matter.
 */
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Common;
using Xunit;

namespace WorkflowStudio.Common.Tests
{
    public class ConditionTests
    {
        [Fact]
        public void IfConditionComparesNumbersAsNumbers()
        {
            // "010" equals "10" only when both sides are read as numbers; compared as text, the
            // leading zero would make them differ.
            Assert.True(GlobalUtilities.IsConditionTrue("010 -eq 10"));
            // As text, "9" sorts after "10", so a false result shows that the comparison is
            // numeric.
            Assert.False(GlobalUtilities.IsConditionTrue("9 -gt 10"));
        }

        [Fact]
        public void IfConditionComparesTextIgnoringCase()
        {
            Assert.True(GlobalUtilities.IsConditionTrue("\"abc\" = \"ABC\""));
            // The operands are unquoted here, yet they still compare without case, so "<>" between
            // abc and ABC is false.
            Assert.False(GlobalUtilities.IsConditionTrue("abc <> ABC"));
            // Ordering of text also ignores case: beta comes after alpha, so -gt holds even though
            // the right side is in capitals.
            Assert.True(GlobalUtilities.IsConditionTrue("beta -gt ALPHA"));
            Assert.True(GlobalUtilities.IsConditionTrue("abc == ABC"));
        }

        [Fact]
        public void IfConditionMatchesContainsAndLike()
        {
            Assert.True(GlobalUtilities.IsConditionTrue("Workflow1 -Contains flow"));
            Assert.True(GlobalUtilities.IsConditionTrue("Workflow1 -Like work*"));
            Assert.False(GlobalUtilities.IsConditionTrue("Workflow1 -NotContains flow"));
        }

        [Fact]
        public void BindingTextIsFoundInsideAString()
        {
            Assert.True(GlobalUtilities.StringContainsBindingString("Hello [Activity=send1, Path=Output.Name]!"));
            // Text with only an Activity part does not count as binding text, while the full form
            // above also carries a Path part.
            Assert.False(GlobalUtilities.StringContainsBindingString("[Activity=send1]"));
        }
    }

    public class PasswordTests
    {
        [Fact]
        public void PlainTextIsKeptAsReference()
        {
            EncryptedPasswordInfo info = new EncryptedPasswordInfo();
            // SetData returns false for text it cannot read as encrypted data, keeps the text
            // unchanged and leaves the type NotSet.
            Assert.False(info.SetData("secret-ref"));
            Assert.Equal(CTXPasswordEncryptionType.NotSet, info.encryptionType);
            Assert.Equal("secret-ref", info.ToString());
            // When the type is NotSet, GetPasswordValue returns the typed value rather than the
            // stored reference.
            Assert.Equal("typed", GlobalUtilities.GetPasswordValue("typed", info));
        }

        [Fact]
        public void EncryptedPasswordSurvivesItsXmlForm()
        {
            EncryptedPasswordInfo info = new EncryptedPasswordInfo();
            info.SetPassword("P@ssw0rd");
            string xml = info.GetString();
            // The XML form must not carry the plain password anywhere in its text.
            Assert.DoesNotContain("P@ssw0rd", xml);

            EncryptedPasswordInfo read = new EncryptedPasswordInfo();
            Assert.True(read.SetData(xml));
            // For encrypted info the first argument is ignored, and the decrypted password is
            // returned.
            Assert.Equal("P@ssw0rd", GlobalUtilities.GetPasswordValue("ignored", read));
        }
    }

    public class LocalizationTests
    {
        [Fact]
        public void DisplayNameComesFromTheCallersPropertiesResources()
        {
            Assert.Equal("Server name", new LocDisplayNameAttribute("PropName_Server", typeof(LocalizationTests)).DisplayName);
            // A key with no resource entry is shown as the key itself.
            Assert.Equal("PropName_Missing", new LocDisplayNameAttribute("PropName_Missing", typeof(LocalizationTests)).DisplayName);
        }
    }

    public class StoreTests
    {
        [Fact]
        public void DuplicatesAreRemovedInFirstSeenOrder()
        {
            List<string> unique = new WFStoreDB().RemoveDuplicates(new List<string> { "a", "B", "a", "b" });
            // Matching is case sensitive, so "B" and "b" both stay while the second "a" is
            // dropped; the first-seen order is kept.
            Assert.Equal(new[] { "a", "B", "b" }, unique);
        }
    }
}
