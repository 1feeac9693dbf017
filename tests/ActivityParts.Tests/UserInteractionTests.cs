using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2;
using Xunit;

namespace ActivityParts.Tests
{
    // The user-interaction activities (030): the property-grid converters of their enums and the
    // option list's column sorter.
    public class UserInteractionTests
    {
        [Fact]
        public void EnumsShowTheirDisplayTextAndReadItBackInAnyCase()
        {
            TypeConverter icon = TypeDescriptor.GetConverter(typeof(GALRETIAMessageBoxIcon));
            string shown = icon.ConvertToString(GALRETIAMessageBoxIcon.Warning);
            Assert.False(string.IsNullOrEmpty(shown));
            Assert.Equal(GALRETIAMessageBoxIcon.Warning, icon.ConvertFromString(shown.ToUpperInvariant()));

            TypeConverter buttons = TypeDescriptor.GetConverter(typeof(FAMessageBoxButtons));
            Assert.Equal(FAMessageBoxButtons.YesNoCancel, buttons.ConvertFromString(buttons.ConvertToString(FAMessageBoxButtons.YesNoCancel)));
            // Text that is no display string falls back to the member names.
            Assert.Equal(FAMessageBoxButtons.OKCancel, buttons.ConvertFromString("OKCancel"));
            Assert.Equal(MessagePriority.Low, TypeDescriptor.GetConverter(typeof(MessagePriority)).ConvertFromString("low"));
        }

        [Fact]
        public void ColumnSorterComparesTheChosenColumnAsCaseInsensitiveText()
        {
            ListViewItem a = new ListViewItem(new[] { "b", "apple" });
            ListViewItem b = new ListViewItem(new[] { "a", "Banana" });
            ListViewColumnSorter sorter = new ListViewColumnSorter();
            Assert.Equal(0, sorter.Compare(a, b));
            sorter.SortColumn = 1;
            sorter.Order = SortOrder.Ascending;
            Assert.True(sorter.Compare(a, b) < 0);
            sorter.Order = SortOrder.Descending;
            Assert.True(sorter.Compare(a, b) > 0);
            // Numbers compare as text: ascending puts "10" before "9".
            sorter.Order = SortOrder.Ascending;
            Assert.True(sorter.Compare(new ListViewItem(new[] { "", "9" }), new ListViewItem(new[] { "", "10" })) > 0);
        }
    }
}
