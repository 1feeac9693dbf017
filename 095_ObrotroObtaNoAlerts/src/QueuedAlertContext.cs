/*
 * COM-visible record of one queued alert action: which action and configuration to run, the
 * culture, and a run of alert ids counted since Initialize. Initialize opens the run and stamps
 * the start time, AddAlert extends the run, and IsExpired reports when Timeout minutes have passed
 * since that stamp.
 */
using System;
using System.Runtime.InteropServices;

namespace Obrotro.ObtaNo.Alerts {
    /// <summary>
    /// ClassInterfaceType.None exposes only IQueuedAlertContext to COM callers, who create the
    /// object through the ProgId below.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None),  ComVisible(true)]
    [ProgId("Obrotro.ObtaNo.Alerts.QueuedAlertContext")]
    public class QueuedAlertContext : IQueuedAlertContext {
        private string _actionConfiguration;
        private int _actionTypeId;
        private int _alertCount;
        private string _cultureName;
        private int _dActionId;
        private int _firstAlertId;
        private int _lastAlertId;
        private DateTime _startTime;
        private int _timeout;

        public string ActionConfiguration {
            get {
                return _actionConfiguration;
            }
            set {
                _actionConfiguration = value;
            }
        }

        public int ActionTypeId {
            get {
                return _actionTypeId;
            }
            set {
                _actionTypeId = value;
            }
        }

        /// <summary>
        /// Moves LastAlertId and increments the count without touching FirstAlertId or the start
        /// time, so adding alerts does not push back expiry.
        /// </summary>
        public void AddAlert(int alertId) {
            _lastAlertId = alertId;
            _alertCount++;
        }

        public int AlertCount {
            get {
                return _alertCount;
            }
        }

        public string CultureName {
            get {
                return _cultureName;
            }
            set {
                _cultureName = value;
            }
        }

        public int DActionId {
            get {
                return _dActionId;
            }
            set {
                _dActionId = value;
            }
        }

        public int FirstAlertId {
            get {
                return _firstAlertId;
            }
            set {
                _firstAlertId = value;
            }
        }

        /// <summary>
        /// Must be called first: it sets first and last to the same id, sets the count to 1, and
        /// starts the clock from DateTime.Now.
        /// </summary>
        public void Initialize(int actionId, int actionTypeId, string actionConfiguration, int firstAlertId, int timeout, string cultureName) {
            _dActionId = actionId;
            _actionTypeId = actionTypeId;
            _actionConfiguration = actionConfiguration;
            _firstAlertId = firstAlertId;
            _lastAlertId = firstAlertId;
            _timeout = timeout;
            _cultureName = cultureName;
            _startTime = DateTime.Now;
            _alertCount = 1;
        }

        public bool IsExpired {
            get {
                // Timeout is in minutes: with 5, the context expires once more than 300 seconds
                // have passed. Without Initialize the start time is DateTime.MinValue, so the
                // context reads as expired.
                return (DateTime.Now - _startTime).TotalSeconds > (_timeout * 60);
            }
        }

        public int LastAlertId {
            get {
                return _lastAlertId;
            }
            set {
                _lastAlertId = value;
            }
        }
        public int Timeout {
            get {
                return _timeout;
            }
            set {
                _timeout = value;
            }
        }
    }
}
