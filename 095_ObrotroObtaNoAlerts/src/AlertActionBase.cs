/*
 * Holds the state shared by every alert action: identity, owning company and person, action type,
 * culture, name and queue timeout. Derived classes supply their type-specific configuration
 * through the two abstract property-collection methods. An instance is normally made by
 * AlertActionType.CreateAction, which builds the concrete class by reflection and then calls
 * Initialize to set the identity fields; Culture, Name and QueueTimeout are assigned afterwards
 * through their setters. Clone relies on that same path, and the string overload of
 * LoadFromProperties converts its text to a collection and hands it to the abstract overload.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Globalization;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Facilitates the creation of new action configuration by providing default behaviors common to all actions.  New
    /// action types should derive from this class.
    /// </summary>
    public abstract class AlertActionBase : IAlertAction
    {
        /// <summary>
        /// Backing fields for the IAlertAction properties. Initialize sets the type, company, id
        /// and person fields together, and the setters below can change any of them later.
        /// </summary>
        private AlertActionType _actionType;
        private Int32 _companyId;
        private String _companyName;
        private CultureInfo _culture;
        private Int32 _id;
        private String _name;
        private Int32 _personId;
        private Int32 _queueTimeout;

        /// <summary>
        /// Populates an instance of an action with property values provided by a collection.
        /// </summary>
        /// <param name="properties">
        /// Collection of properties used to populate an instance of an action.
        /// </param>
        public abstract void LoadFromProperties(NameValueCollection properties);

        /// <summary>
        /// Persists properties for storage by returning them in a collection.
        /// </summary>
        /// <param name="properties">
        /// Collection of properties to be persisted.
        /// </param>
        public abstract void SaveToProperties(NameValueCollection properties);

        /// <inheritdoc />
        public AlertActionType ActionType
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
            }
        }

        /// <inheritdoc />
        public Int32 CompanyId
        {
            get
            {
                return _companyId;
            }
            set
            {
                _companyId = value;
            }
        }

        /// <inheritdoc />
        public String CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
            }
        }


        /// <inheritdoc />
        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                _culture = value;
            }
        }

        /// <inheritdoc />
        public Int32 Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <inheritdoc />
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <inheritdoc />
        public Int32 PersonId
        {
            get
            {
                return _personId;
            }
            set
            {
                _personId = value;
            }
        }

        /// <inheritdoc />
        public Int32 QueueTimeout
        {
            get
            {
                return _queueTimeout;
            }
            set
            {
                _queueTimeout = value;
            }
        }

        /// <inheritdoc />
        public virtual Object Clone()
        {
            // Going through the action type creates a new object of the same concrete class with
            // the same id, company and person, rather than a memberwise copy; only base-class
            // state is copied here.
            IAlertAction clone = _actionType.CreateAction(_id, _companyId, _companyName, _personId);
            if (_culture != null)
            {
                // CultureInfo.Clone yields a separate, writable culture object, so changes made on
                // the copy do not reach this instance.
                clone.Culture = (CultureInfo)_culture.Clone();
            }
            if (_name != null)
            {
                clone.Name = (String)_name.Clone();
            }
            clone.QueueTimeout = _queueTimeout;

            return clone;
        }

        /// <inheritdoc />
        public virtual void GetDisplayProperties(Dictionary<String, String> properties)
        {
            // Dictionary.Add throws ArgumentException if a key is already present, so the caller's
            // dictionary must not yet hold these keys; Culture must be non-null because its
            // DisplayName is read here.
            properties.Add(Properties.Alerts.AlertActionBase_NameKey, Name);
            properties.Add(Properties.Alerts.AlertActionBase_TypeKey, ActionType.DisplayName);
            properties.Add(Properties.Alerts.AlertActionBase_LanguageKey, Culture.DisplayName);

            // The queueing row appears only for action types that support queuing. A timeout of 15
            // is formatted into the minutes text as 15, while 0 or any negative value shows the
            // disabled text.
            if (ActionType.SupportsQueuing)
            {
                String queueSetting = String.Empty;
                if (QueueTimeout > 0)
                {
                    queueSetting = String.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Alerts.AlertActionBase_QueueMinutes,
                        QueueTimeout);
                }
                else
                {
                    queueSetting = Properties.Alerts.AlertActionBase_QueueDisabled;
                }

                properties.Add(Properties.Alerts.AlertActionBase_QueueingKey, queueSetting);
            }            
        }

        /// <inheritdoc />
        public virtual void Initialize(
          Int32 id,
          AlertActionType actionType,
          Int32 companyId,
          String companyName,
          Int32 personId)
        {
            // Culture, Name and QueueTimeout are left untouched, so right after CreateAction they
            // still hold null, null and 0 until they are set.
            _id = id;
            _actionType = actionType;
            _companyId = companyId;
            _companyName = companyName;
            _personId = personId;
        }

        /// <inheritdoc />
        public virtual void LoadFromProperties(String properties)
        {
            LoadFromProperties(AlertUtility.ConvertStringToProperties(properties));
        }
    }
}
