/*
 * Email alert action holding a list of addresses and a subject. It saves them to and loads them
 * from a NameValueCollection, adds them to a display dictionary, and copies them in Clone. Save
 * and load both demand at least one address and a non-empty subject, throwing
 * NotSupportedException otherwise. Values are stored as plain text, with one Address entry per
 * recipient.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Alerts {
    public class EmailAlertAction : AlertActionBase {
        internal const string AddressPropertyKey = "Address";
        internal const string SubjectPropertyKey = "Subject";
        private Collection<string> _addresses;
        private string _subject;

        /// <summary>
        /// Created on first read, so callers never see null and can add to it directly.
        /// </summary>
        public Collection<string> Addresses {
            get {
                if (_addresses == null) {
                    _addresses = new Collection<string>();
                }
                return _addresses;
            }
        }

        /// <summary>
        /// Comma-separated for callers, while GetDisplayProperties joins the same list with ';'.
        /// </summary>
        public string JoinedAddresses {
            get {
                string[] addresses = new string[Addresses.Count];
                Addresses.CopyTo(addresses, 0);
                return string.Join(",", addresses);
            }
        }

        public string Subject {
            get { return _subject; }
            set { _subject = value; }
        }

        /// <summary>
        /// Copies each address into the clone's own Addresses collection and carries the subject
        /// across.
        /// </summary>
        public override object Clone() {
            EmailAlertAction clone = (EmailAlertAction)base.Clone();
            if (_addresses != null) {
                foreach (string address in _addresses) {
                    clone.Addresses.Add(address);
                }
            }
            if (_subject != null) {
                clone._subject = (string)_subject.Clone();
            }
            return clone;
        }

        public override void GetDisplayProperties(System.Collections.Generic.Dictionary<string, string> properties) {
            base.GetDisplayProperties(properties);

            string[] addresses = new string[Addresses.Count];
            Addresses.CopyTo(addresses, 0);
            properties.Add(Properties.Alerts.EmailAlertAction_AddressKey, string.Join(";", addresses));

            properties.Add(Properties.Alerts.EmailAlertAction_SubjectKey, Subject);
        }

        /// <summary>
        /// Appends to Addresses without clearing it, so loading into a used instance keeps earlier
        /// addresses. Fields are assigned before the checks, so a failed load leaves them set.
        /// </summary>
        public override void LoadFromProperties(NameValueCollection properties) {
            string[] values = properties.GetValues(AddressPropertyKey);
            if (values != null) {
                foreach (string value in values) {
                    Addresses.Add(value);
                }
            }

            Subject = properties[SubjectPropertyKey];

            if (Addresses.Count == 0) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Subject)) {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Checks run before anything is added, so a failed save leaves properties untouched.
        /// </summary>
        public override void SaveToProperties(NameValueCollection properties) {
            if (Addresses.Count == 0) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Subject)) {
                throw new NotSupportedException();
            }
            foreach (string address in Addresses) {
                properties.Add(AddressPropertyKey, address);
            }
            properties.Add(SubjectPropertyKey, Subject);
        }
    }
}
