/*
 * Checks the display-text converters that TypeDescriptor finds for four enumerations from three
 * activity libraries. Each test fetches a converter, turns members into their shown text and
 * parses text back into members. Parsing is tried with changed case and with full round trips, so
 * a converter whose two directions disagree fails here.
 */
using System.ComponentModel;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking;
using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;
using Xunit;

namespace ActivityLibraries2.Tests
{
    // The property grid shows these enumerations through the converters their [TypeConverter]
    // attributes name; the text comes from each library's own resources.
    public class ConverterTests
    {
        [Fact]
        public void MathOperandShowsResourceTextAndParsesItBackIgnoringCase()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(EnumOperand));

            Assert.Equal("Modulus", converter.ConvertToString(EnumOperand.Modulus));
            // Parsing ignores case, so "pOWER" still gives Power.
            Assert.Equal(EnumOperand.Power, converter.ConvertFromString("pOWER"));
            // Round trip: whatever text Subtract is shown as must parse back to Subtract.
            Assert.Equal(EnumOperand.Subtract, converter.ConvertFromString(converter.ConvertToString(EnumOperand.Subtract)));
        }

        [Fact]
        public void MathOperandOutsideTheMembersShowsEmpty()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(EnumOperand));

            // A value that matches no member is shown as empty text, not as its number; 42 is only
            // a value outside the members.
            Assert.Equal("", converter.ConvertToString((EnumOperand)42));
        }

        [Fact]
        public void GroupScopeRoundTripsThroughItsDisplayText()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(GroupScopeType));

            // Each scope must have non-empty text, and that text in upper case must parse back to
            // the same scope, so the three texts must also differ when case is ignored.
            foreach (GroupScopeType scope in new[] { GroupScopeType.DomainLocal, GroupScopeType.Global, GroupScopeType.Universal })
            {
                string text = converter.ConvertToString(scope);
                Assert.False(string.IsNullOrEmpty(text));
                Assert.Equal(scope, converter.ConvertFromString(text.ToUpperInvariant()));
            }
        }

        [Fact]
        public void PasswordStartRuleReadsItsDisplayText()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(PswdMustStartType));

            // Members with underscores are shown as words: lower_case_letter becomes "Lower Case
            // Letter", and "Special Character" parses back to Special_Character.
            Assert.Equal("Lower Case Letter", converter.ConvertToString(PswdMustStartType.lower_case_letter));
            Assert.Equal(PswdMustStartType.Special_Character, converter.ConvertFromString("Special Character"));
        }

        [Fact]
        public void ShutdownReasonParsesItsDisplayText()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(ShutdownReasonType));

            // The shown text is a category and a reason joined by ": ", and parsing needs that
            // full text, as "Operating System: Security fix" gives OSSecurityFix.
            Assert.Equal("Hardware: Maintenance", converter.ConvertToString(ShutdownReasonType.HardwareMainenance));
            Assert.Equal(ShutdownReasonType.OSSecurityFix, converter.ConvertFromString("Operating System: Security fix"));
        }
    }
}
