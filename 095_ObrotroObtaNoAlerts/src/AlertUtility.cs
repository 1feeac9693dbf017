/*
 * Shared helpers for alert actions. They flatten action settings to and from strings, encrypt and
 * decrypt setting values with a key read from app settings, cut long values into numbered
 * 255-character pieces and join them back, read typed values from joined settings, and post alerts
 * to a message queue. When saving, action classes call Encrypt and then
 * SplitConfigurationProperty; when loading, they call JoinConfigurationProperties and then
 * Decrypt, so the two sides must stay in step. Queued message bodies are key=value pairs separated
 * by the U+0001 character, and MessageBodyToDictionary reads them back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Messaging;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Security;

namespace Obrotro.ObtaNo.Alerts {
    public static class AlertUtility {
        /// <summary>
        /// Longest piece SplitConfigurationProperty stores under one sub-key; anything longer
        /// carries on in further numbered keys.
        /// </summary>
        private const int MaxConfigurationValueLength = 255;
        /// <summary>
        /// The label lets the queue reader tell a real alert from an action test; the body format
        /// is the same for both.
        /// </summary>
        private const string QueuedAlertLabel = "Alert";
        private const string QueuedAlertActionTestLabel = "ActionTest";
        /// <summary>
        /// Must match the '\x01' that MessageBodyToDictionary splits on, so neither keys nor values
        /// may contain this character.
        /// </summary>
        private const string QueuedAlertPairSeparator = "\x01";

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public static string AlertConsoleUrl {
            get {
                // Relative console page, resolved by UrlBuilder to a full URL; the SCOM handler
                // passes it to the connector as /url.
                return UrlBuilder.BuildFullAppUrl("smgr/alerting/default.aspx");
            }
        }

        private static string AlertQueueName {
            get {
                // Queue path used by PostToAlertQueue, read from the ZTECH_ALERT_QUEUE app setting
                // on each post.
                return EsConfigurationManager.AppSettings["ZTECH_ALERT_QUEUE"];
            }
        }

        private static string HashKey {
            get {
                // Read only when a non-empty value is encrypted or decrypted, so empty settings
                // round-trip without this key.
                string hashKey = EsConfigurationManager.AppSettings["SpectPasswordHash"];
                if (string.IsNullOrEmpty(hashKey)) {
                    throw new ArgumentException("Missing password hash key");
                }
                return hashKey;
            }
        }

        /// <summary>
        /// Writes every value of every key as key=value joined by ';', so a multi-valued key
        /// repeats, e.g. Address=a;Address=b;Subject=s. Keys must not contain '=', and neither keys
        /// nor values may contain ';', or ConvertStringToProperties cannot split them back.
        /// </summary>
        internal static string ConvertPropertiesToString(NameValueCollection properties) {
            List<string> list = new List<string>();
            foreach (string key in properties.Keys) {
                foreach (string value in properties.GetValues(key)) {
                    list.Add(string.Format(CultureInfo.InvariantCulture, "{0}={1}", key, value));
                }
            }
            return string.Join(";", list.ToArray());
        }

        internal static NameValueCollection ConvertStringToProperties(string configuration) {
            NameValueCollection dictionary = new NameValueCollection();
            // Splits at each ';' and then at the first '=', so values may hold '='. Pieces with no
            // '=' (such as an empty string) are dropped, and a repeated key collects several
            // values.
            foreach (string pair in configuration.Split(';')) {
                int index = pair.IndexOf('=');
                if (index >= 0) {
                    dictionary.Add(pair.Substring(0, index), pair.Substring(index + 1));
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Null or empty input gives an empty string without reading HashKey; otherwise a new
        /// RC2Cryptor built from that key does the work.
        /// </summary>
        internal static string Decrypt(string encrypted) {
            string decrypted = string.Empty;
            if (!string.IsNullOrEmpty(encrypted)) {
                RC2Cryptor cryptor = new RC2Cryptor(HashKey, true);
                decrypted = cryptor.Decrypt(encrypted);
            }
            return decrypted;
        }

        /// <summary>
        /// Mirror of Decrypt: null or empty plain text becomes an empty string, which
        /// SplitConfigurationProperty then stores as no keys at all.
        /// </summary>
        internal static string Encrypt(string plainText) {
            string encrypted = string.Empty;
            if (!string.IsNullOrEmpty(plainText)) {
                RC2Cryptor cryptor = new RC2Cryptor(HashKey, true);
                encrypted = cryptor.Encrypt(plainText);
            }
            return encrypted;
        }

        internal static string GetConfigurationValue(string propertyKey, Dictionary<string, string> properties) {
            return GetConfigurationValue(propertyKey, properties, false);
        }

        /// <summary>
        /// For a missing key, throws InvalidOperationException with no message when required, else
        /// returns an empty string. A present key is returned as stored, even when empty.
        /// </summary>
        internal static string GetConfigurationValue(string propertyKey, Dictionary<string, string> properties, bool required) {
            if (properties.ContainsKey(propertyKey)) {
                return properties[propertyKey];
            }
            if (required) {
                throw new InvalidOperationException();
            }
            return string.Empty;
        }

        internal static DateTime GetConfigurationValueDateTime(string propertyKey, Dictionary<string, string> properties) {
            return GetConfigurationValueDateTime(propertyKey, properties, false);
        }

        /// <summary>
        /// An absent or empty value yields DateTime.MinValue; other text is parsed with the
        /// invariant culture, and DateTime.Parse throws FormatException if it does not parse.
        /// </summary>
        internal static DateTime GetConfigurationValueDateTime(string propertyKey, Dictionary<string, string> properties, bool required) {
            string dateString = GetConfigurationValue(propertyKey, properties, required);
            if (!string.IsNullOrEmpty(dateString)) {
                return DateTime.Parse(dateString, CultureInfo.InvariantCulture);
            }
            return DateTime.MinValue;
        }

        internal static int GetConfigurationValueInt(string propertyKey, Dictionary<string, string> properties) {
            return GetConfigurationValueInt(propertyKey, properties, false);
        }

        /// <summary>
        /// An absent or empty value yields 0, so a stored 0 cannot be told apart from unset; text
        /// that is not an integer throws from int.Parse.
        /// </summary>
        internal static int GetConfigurationValueInt(string propertyKey, Dictionary<string, string> properties, bool required) {
            string integerString = GetConfigurationValue(propertyKey, properties, required);
            if (!string.IsNullOrEmpty(integerString)) {
                return int.Parse(integerString, CultureInfo.InvariantCulture);
            }
            return 0;
        }

        /// <summary>
        /// Inverse of SplitConfigurationProperty. Each key is cut at its first '_', and values
        /// sharing a base key are appended in the collection's key order, so Password_000 and
        /// Password_001 become one Password value. Keys without '_' pass through unchanged, and the
        /// indexer returns a multi-valued key's values joined by commas.
        /// </summary>
        internal static Dictionary<string, string> JoinConfigurationProperties(NameValueCollection properties) {
            Dictionary<string, string> joined = new Dictionary<string, string>();
            foreach (string key in properties.Keys) {
                string baseKey = key.Split('_')[0];
                if (joined.ContainsKey(baseKey)) {
                    joined[baseKey] += properties[key];
                } else {
                    joined.Add(baseKey, properties[key]);
                }
            }
            return joined;
        }

        internal static Dictionary<string, string> MessageBodyToDictionary(string messageBody) {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Uses the same separator as QueuedAlertPairSeparator and splits at the first '='; a
            // repeated key keeps its last value.
            foreach (string pair in messageBody.Split('\x01')) {
                int index = pair.IndexOf('=');
                if (index >= 0) {
                    string key = pair.Substring(0, index);
                    string val = pair.Substring(index + 1);

                    dictionary[key] = val;
                }
            }
            return dictionary;
        }

        public static void PostActionTest(Dictionary<string,string> values) {
            PostToAlertQueue(QueuedAlertActionTestLabel, values);
        }

        public static void PostAlert(Dictionary<string, string> values) {
            PostToAlertQueue(QueuedAlertLabel, values);
        }

        /// <summary>
        /// Builds k1=v1, U+0001, k2=v2 and so on in the dictionary's enumeration order, then sends
        /// it as one message with the given label. Both the queue and the message are disposed
        /// after Send.
        /// </summary>
        private static void PostToAlertQueue(string label, Dictionary<string, string> values) {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) {
                pairs.Add(string.Format(CultureInfo.InvariantCulture, "{0}={1}", pair.Key, pair.Value));
            }
            string body = string.Join(QueuedAlertPairSeparator, pairs.ToArray());

            using (MessageQueue queue = new MessageQueue(AlertQueueName)) {
                // ActiveXMessageFormatter writes the string in the format of the MSMQ ActiveX
                // component, so COM-based readers can take the body.
                using (Message message = new Message(body, new ActiveXMessageFormatter())) {
                    message.Label = label;
                    queue.Send(message);
                }
            }
        }

        internal static void SplitConfigurationProperties(NameValueCollection source, NameValueCollection destination) {
            foreach (string key in source.AllKeys) {
                SplitConfigurationProperty(key, source[key], destination);
            }
        }

        /// <summary>
        /// Cuts propertyValue into 255-character pieces under propertyKey_000, _001 and so on. For
        /// 600 characters: 255 go to _000, 255 to _001, then the remaining 90 are under the limit
        /// and go to _002. A value of exactly 255 gives only _000, an empty value adds no keys, and
        /// a null value throws.
        /// </summary>
        internal static void SplitConfigurationProperty(string propertyKey, string propertyValue, NameValueCollection destination) {
            int i = 0;
            while (propertyValue.Length > 0) {
                // PadLeft keeps the counter three digits wide, so i=7 gives _007.
                string subKey = propertyKey + "_" + i.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0');
                if (propertyValue.Length < MaxConfigurationValueLength) {
                    destination.Add(subKey, propertyValue);
                    return;
                } else {
                    string subProp = propertyValue.Substring(0, MaxConfigurationValueLength);
                    destination.Add(subKey, subProp);
                    propertyValue = propertyValue.Substring(MaxConfigurationValueLength);
                }
                i++;
            }
        }
    }
}
