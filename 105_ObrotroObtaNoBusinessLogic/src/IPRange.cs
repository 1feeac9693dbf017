/*
 * Plain data holder for a named range whose start and end are kept as 64-bit integers, tied to a
 * company ID and a PID, with a creation time. Setters store values as given, so any ordering
 * between IPStart and IPEnd is left to callers.
 */
namespace Obrotro.ObtaNo.BusinessLogic {
    using System;

    public class IPRange {
        private int _compid;
        private DateTime _created;
        private int _rangeID;
        private long _ipend;
        private long _ipstart;
        private string _name;
        private int _pid;

        public IPRange() {
        }

        /// <summary>
        /// Sets only the range ID; other fields keep defaults: zero, a null Name, and
        /// DateTime.MinValue for Created.
        /// </summary>
        public IPRange(int rangeID) {
            _rangeID = rangeID;
        }

        public int CompID {
            get {
                return _compid;
            }
            set {
                _compid = value;
            }
        }

        public DateTime Created {
            get {
                return _created;
            }
            set {
                _created = value;
            }
        }

        /// <summary>
        /// Start and end use long rather than int; nothing here converts them to or from an address
        /// form.
        /// </summary>
        public long IPStart {
            get {
                return _ipstart;
            }
            set {
                _ipstart = value;
            }
        }

        public long IPEnd {
            get {
                return _ipend;
            }
            set {
                _ipend = value;
            }
        }

        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }

        public int PID {
            get {
                return _pid;
            }
            set {
                _pid = value;
            }
        }

        public int RangeID {
            get {
                return _rangeID;
            }
            set {
                _rangeID = value;
            }
        }
    }
}
