/*
 * Supplies one shared progress object for things with nothing in progress. All values are fixed,
 * the commands do nothing, and the PropertyChanged accessors keep no handler, so no handler is
 * ever held or called.
 */
using System.ComponentModel;
using System.Xml;

namespace Dazzle.Model
{
    /// <summary>
    /// The progress of nothing: not in progress, no error. Its values never change, so it raises
    /// no events.
    /// </summary>
    public sealed class NullProgressInfo : IProgressInfo
    {
        /// <summary>
        /// The only instance, since the constructor is private, so callers can compare a progress
        /// object against Singleton.
        /// </summary>
        public static readonly NullProgressInfo Singleton = new NullProgressInfo();

        private NullProgressInfo()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }

        public double Percentage { get { return 0; } }
        public bool InProgress { get { return false; } }
        public ProgressErrorType ErrorType { get { return ProgressErrorType.None; } }
        public JobType Job { get { return JobType.None; } }

        public void CancelAllErrors()
        {
        }

        public void Retry()
        {
        }

        public void DbDumpChild(XmlElement parent, string options)
        {
            // Dumps through DbDumpSelf, which writes only InProgress as "False".
            DbDumpSelf(parent.AppendChild("NullProgress"), options);
        }

        public void DbDumpSelf(XmlElement e, string options)
        {
            e.SetAttribute("InProgress", "False");
        }
    }
}
