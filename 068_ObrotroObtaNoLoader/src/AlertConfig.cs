/*
 * Holds one alert configuration record, made of an alert configuration id, an alert type id and a
 * rule-keys string, as read-write properties over private fields with no validation.
 */
using System.Xml.Serialization;

namespace Obrotro.ObtaNo.Loader
{
    public class AlertConfig
    {
        private int _AlertConfigID;
        private int _AlertTypeID;
        private string _RuleKeys;

        public AlertConfig()
        {
        }

        public int AlertConfigID
        {
            set { _AlertConfigID = value; }
            get { return _AlertConfigID; }
        }

        public int AlertTypeID
        {
            set { _AlertTypeID = value; }
            get { return _AlertTypeID; }
        }

        public string RuleKeys
        {
            set { _RuleKeys = value; }
            get { return _RuleKeys; }
        }
    }
}
