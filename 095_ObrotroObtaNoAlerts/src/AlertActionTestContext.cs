/*
 * Carries what a handler needs to run a test of an alert action, in a form that can travel as a
 * flat string dictionary. One constructor captures an IAlertAction, keeping its names, ids and
 * culture name, and flattens its type-specific settings into a single configuration string.
 * Serialize writes these seven values under fixed keys, and Deserialize or InitWithMessageBody
 * reads them back into a fresh instance made with the parameterless constructor. Integer values
 * are written and parsed with the invariant culture so both sides agree on the text form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Provides a general implementation of IAlertActionTestContext that serializes and deserializes instances as 
    /// well as constructing an instance from an IAlertAction.
    /// </summary>
    [ProgId("Obrotro.ObtaNo.Alerts.AlertActionTestContext"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class AlertActionTestContext : IAlertActionTestContext
    {
        /// <summary>
        /// Keys shared by Serialize and Deserialize; the two methods must use the same key for each
        /// value for it to round-trip.
        /// </summary>
        private const String ActionName_PropertyKey = "ActionName";
        private const String ActionType_PropertyKey = "ActionType";
        private const String CompanyId_PropertyKey = "CompID";
        private const String CompanyName_PropertyKey = "CompName";
        private const String Configuration_PropertyKey = "ConfigStr";
        private const String CultureName_PropertyKey = "CultureName";
        private const String PersonId_PropertyKey = "PID";

        private String _actionName;
        private Int32 _actionTypeId;
        private Int32 _companyId;
        private String _companyName;
        private String _configuration;
        private String _cultureName;
        private Int32 _personId;

        /// <summary>
        /// Initializes an uninitialized instance
        /// </summary>
        public AlertActionTestContext()
        {
        }

        /// <summary>
        /// Constructs an instance of the context from an action.
        /// </summary>
        /// <param name="action">
        /// Context that will be represented by the instance.
        /// </param>
        public AlertActionTestContext(IAlertAction action)
        {
            // ActionType and Culture must be non-null on the action, since their Id and Name are
            // read directly. Only the type id and culture name are kept, not the objects
            // themselves.
            this._actionName = action.Name;
            this._actionTypeId = action.ActionType.Id;
            this._companyId = action.CompanyId;
            this._companyName = action.CompanyName;
            this._cultureName = action.Culture.Name;
            this._personId = action.PersonId;

            // The action writes its own settings into the collection, which is then turned into
            // one string so the whole configuration travels as the single ConfigStr value.
            NameValueCollection properties = new NameValueCollection();
            action.SaveToProperties(properties);
            this._configuration = AlertUtility.ConvertPropertiesToString(properties);
        }

        /// <inheritdoc />
        public void Deserialize(Dictionary<String, String> properties)
        {
            this._actionName = AlertUtility.GetConfigurationValue(ActionName_PropertyKey, properties, true);
            // Int32.Parse with the invariant culture turns "42" into 42, but throws
            // FormatException on text that is not an integer and OverflowException beyond the
            // Int32 range. A malformed message therefore stops deserialization partway, leaving
            // the fields read so far already changed.
            this._actionTypeId = Int32.Parse(
              AlertUtility.GetConfigurationValue(ActionType_PropertyKey, properties, true), 
              CultureInfo.InvariantCulture);
            this._companyId = Int32.Parse(
              AlertUtility.GetConfigurationValue(CompanyId_PropertyKey, properties, true),
              CultureInfo.InvariantCulture);
            this._companyName = AlertUtility.GetConfigurationValue(CompanyName_PropertyKey, properties, true);
            this._configuration = AlertUtility.GetConfigurationValue(Configuration_PropertyKey, properties, true);
            this._cultureName = AlertUtility.GetConfigurationValue(CultureName_PropertyKey, properties, true);
            this._personId = Int32.Parse(
              AlertUtility.GetConfigurationValue(PersonId_PropertyKey, properties, true),
              CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public void Serialize(Dictionary<String, String> properties)
        {
            // Dictionary.Add throws ArgumentException on a key that is already present, so the
            // target must not yet contain any of these seven keys; the order of the adds does not
            // affect lookups.
            properties.Add(
              ActionName_PropertyKey,
              this.ActionName);
            // Invariant formatting writes 1234 as "1234" with no group separator, matching the
            // invariant parse in Deserialize whatever the current culture is.
            properties.Add(
              ActionType_PropertyKey,
              this.ActionTypeId.ToString(CultureInfo.InvariantCulture));
            properties.Add(
              CompanyId_PropertyKey,
              this.CompanyId.ToString(CultureInfo.InvariantCulture));
            properties.Add(
              CompanyName_PropertyKey,
              this.CompanyName);
            properties.Add(
              CultureName_PropertyKey,
              this.CultureName);
            properties.Add(
              PersonId_PropertyKey,
              this.PersonId.ToString(CultureInfo.InvariantCulture));
            properties.Add(
              Configuration_PropertyKey,
              this.Configuration);
        }

        /// <inheritdoc />
        public String ActionName
        {
            get
            {
                return this._actionName;
            }
            set
            {
                this._actionName = value;
            }
        }

        /// <inheritdoc />
        public Int32 ActionTypeId
        {
            get
            {
                return this._actionTypeId;
            }
            set
            {
                this._actionTypeId = value;
            }
        }

        /// <inheritdoc />
        public Int32 CompanyId
        {
            get
            {
                return this._companyId;
            }
            set
            {
                this._companyId = value;
            }
        }

        /// <inheritdoc />
        public String CompanyName
        {
            get
            {
                return this._companyName;
            }
            set
            {
                this._companyName = value;
            }
        }

        /// <inheritdoc />
        public String Configuration
        {
            get
            {
                return this._configuration;
            }
            set
            {
                this._configuration = value;
            }
        }

        /// <inheritdoc />
        public String CultureName
        {
            get
            {
                return this._cultureName;
            }
            set
            {
                this._cultureName = value;
            }
        }

        /// <inheritdoc />
        public void InitWithMessageBody(String messageBody)
        {
            // The raw message body is first split into a key/value dictionary and then read by
            // Deserialize, which overwrites every field of this instance.
            Dictionary<String, String> properties = AlertUtility.MessageBodyToDictionary(messageBody);
            this.Deserialize(properties);
        }

        /// <inheritdoc />
        public Int32 PersonId
        {
            get
            {
                return this._personId;
            }
            set
            {
                this._personId = value;
            }
        }
    }
}
