using Obrotro.WI.Configuration.Logging;

namespace Obrotro.WI.ConfigLibraryImpl.Logging
{
    /// <summary>
    /// How often a repeated entry is written to the log: at most DuplicateLogLimit times within
    /// DuplicateLogInterval seconds. The defaults are those the parser falls back to (60 and 10).
    /// </summary>
    public class DiagnosticLogging : IDiagnosticLogging
    {
        private int duplicateLogInterval = 60;
        private int duplicateLogLimit = 10;

        public int DuplicateLogInterval
        {
            get { return duplicateLogInterval; }
            set { duplicateLogInterval = value; }
        }

        public int DuplicateLogLimit
        {
            get { return duplicateLogLimit; }
            set { duplicateLogLimit = value; }
        }
    }
}
