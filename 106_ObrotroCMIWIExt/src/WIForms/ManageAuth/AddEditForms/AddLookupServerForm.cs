using System.Collections.Specialized;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for adding lookup servers.
    /// </summary>
    public class AddLookupServerForm : AddTextEntryForm
    {
        public AddLookupServerForm()
        {
            ApplyResources(typeof(AddLookupServerForm));
        }

        /// <param name="all">The lookup servers already in the list.</param>
        /// <param name="server">The value being edited, or empty for a new one.</param>
        public AddLookupServerForm(StringCollection all, string server)
            : base(all, server)
        {
            ApplyResources(typeof(AddLookupServerForm));
        }

        /// <summary>
        /// The value entered, once the dialog has closed with OK.
        /// </summary>
        internal string URL
        {
            get { return Value; }
        }

        protected override bool IsValid(string value)
        {
            return Validator.IsValidLDAPServerURL(value);
        }

        protected override string InvalidMessage
        {
            get { return "$ManageAuth_InvalidLookupServer"; }
        }

        protected override string DuplicateMessage
        {
            get { return "$ManageAuth_LookupServerAlreadyExists"; }
        }
    }
}
