/*
 * Log database kinds, with None as the zero default.
 */
namespace ConfigurationLoggingReport
{
    public enum LogDatabaseType
    {
        None = 0,
        SQLServer = 1,
        Oracle = 2,
        DB2 = 3
    }
}
