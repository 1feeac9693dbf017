/*
 * Pairs a display string and a description with a LogObjectType value for list display. Such pairs
 * are ordered with NONE first and the rest by display text.
 */
namespace ConfigurationLoggingReport
{
    using System;
    using Obrotro.CMI.ReportCentre.Interface;

    public class LogObjTypHelper : IComparable
    {
        private string lotDisplayed;
        private ConfigurationLogging.LogObjectType lotEnum;
        private string lotDesc;
        
        public LogObjTypHelper(string strDisplayed, ConfigurationLogging.LogObjectType eLOT, string desc)
        {
            this.lotDisplayed = strDisplayed;
            this.lotEnum = eLOT;
            lotDesc = desc ;
        }
        public string Displayed
        {
            get
            {
                return this.lotDisplayed;
            }
        }
        public ConfigurationLogging.LogObjectType Actual
        {
            get
            {
                return this.lotEnum;
            }
        }
        /// <summary>
        /// Gives "&lt;Displayed&gt; - &lt;member name&gt;"; an enum value with no defined member
        /// shows its number instead.
        /// </summary>
        public override string ToString()
        {
            string s = Enum.ToObject(typeof(ConfigurationLogging.LogObjectType), this.Actual).ToString();
            return Displayed + " - " + s;
        }
 		
        public string Desc
        {
            get
            {
                return this.lotDesc;
            }
        }
        #region IComparable Members

        /// <summary>
        /// A null or non-helper argument compares equal. Equal enum values compare equal even when
        /// their text differs, and NONE sorts before every other value.
        /// </summary>
        public int  CompareTo(object obj)
        {
            LogObjTypHelper lot = obj as LogObjTypHelper;
            
            if ( lot == null )
                return 0;
            
            if ( this.Actual == lot.Actual )
                return 0;
            
            if ( this.Actual == ConfigurationLogging.LogObjectType.NONE )
                return -1;
            
            if ( lot.Actual == ConfigurationLogging.LogObjectType.NONE )
                return 1;

            //perform strict comparison otherwise.
            //string comparison must be done such that the *'s don't count in the comparison
            string thisName = this.Displayed;
            string otherName = lot.Displayed;
            
            // One leading asterisk is dropped from each name before comparing. For example,
            // "*Site" against "Page" compares "Site" with "Page" and returns a positive value.
            // Displayed must be non-null.
            if ( thisName.StartsWith("*") )
                thisName = thisName.Substring(1);
            
            if ( otherName.StartsWith("*") )
                otherName = otherName.Substring(1);

            // The comparison is culture-sensitive, so the order can change with the current thread
            // culture.
            return String.Compare( thisName, otherName, StringComparison.CurrentCulture );
        }

        #endregion

    }

}
