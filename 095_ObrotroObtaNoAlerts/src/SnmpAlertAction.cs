/*
 * SNMP alert action holding a community string and a destination, saved and loaded as plain
 * NameValueCollection entries. Both are required: save checks them before writing, while load
 * assigns them and then checks. Either one being null or empty throws NotSupportedException.
 */
using System;
using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Alerts {
    public class SnmpAlertAction : AlertActionBase {
        internal const string CommunityPropertyKey = "Community";
        internal const string DestinationPropertyKey = "Destination";

        private string _community;
        private string _destination;

        public string Community {
            get { return _community; }
            set { _community = value; }
        }

        public string Destination {
            get { return _destination; }
            set { _destination = value; }
        }

        /// <summary>
        /// Copies both strings onto the object returned by base.Clone.
        /// </summary>
        public override object Clone() {
            SnmpAlertAction clone = (SnmpAlertAction)base.Clone();
            if (_community != null) {
                clone._community = (string)_community.Clone();
            }
            if (_destination != null) {
                clone._destination = (string)_destination.Clone();
            }
            return clone;
        }

        public override void GetDisplayProperties(System.Collections.Generic.Dictionary<string, string> properties) {
            base.GetDisplayProperties(properties);

            properties.Add(Properties.Alerts.SnmpAlertAction_CommunityKey, Community);
            properties.Add(Properties.Alerts.SnmpAlertAction_DestinationKey, Destination);
        }

        /// <summary>
        /// A missing key reads as null and fails the check; the fields keep whatever was read even
        /// when the load throws.
        /// </summary>
        public override void LoadFromProperties(NameValueCollection properties) {
            Community = properties[CommunityPropertyKey];
            Destination = properties[DestinationPropertyKey];
            if (string.IsNullOrEmpty(Community)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Destination)) {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Nothing is added unless both values are present.
        /// </summary>
        public override void SaveToProperties(NameValueCollection properties) {
            if (string.IsNullOrEmpty(Community)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Destination)) {
                throw new NotSupportedException();
            }
            properties.Add(CommunityPropertyKey, Community);
            properties.Add(DestinationPropertyKey, Destination);
        }
    }
}
