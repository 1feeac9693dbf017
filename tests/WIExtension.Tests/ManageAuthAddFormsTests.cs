using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms;
using Xunit;

namespace WIExtension.Tests
{
    public class ManageAuthAddFormsTests
    {
        /// <summary>
        /// Domain Restriction's Add..., the NDS settings' context and LDAP server Add... each open over their dialog, titled
        /// for what they add, with the box labelled and named by its label.
        /// </summary>
        [Fact]
        public void AddDialogsAreTitledAndLabelledForWhatTheyAddAndOpenOverTheirDialog()
        {
            StringCollection none = new StringCollection();
            Form[] forms = { new AddDomainForm(none, ""), new AddContextForm(none, ""), new AddLookupServerForm(none, "") };

            Assert.Equal(new[] { "Add Domain", "Add Context", "Add LDAP Server" }, forms.Select(f => f.Text));
            string[] labels = { "Domain name:", "NDS context:", "LDAP server URL:" };
            Assert.Equal(labels, forms.Select(f => f.Controls.Find("u_valueLabel", true).Single().Text));
            Assert.Equal(labels, forms.Select(f => f.Controls.Find("u_valueBox", true).Single().AccessibleName));
            Assert.All(forms, f => Assert.Equal(FormStartPosition.CenterParent, f.StartPosition));
            Assert.Equal("Edit Domain", new EditDomainForm(none, "dom1").Text);
        }
    }
}
