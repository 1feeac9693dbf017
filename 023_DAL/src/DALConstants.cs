/*
 * Enumerations shared across the data layer: provider kinds, role types and workflow status codes
 * with fixed integer values.
 */
namespace DAL
{
    public enum DataProvider
    {
        Oracle,
        SqlServer,
        OleDb,
        Odbc,
        File
    }

    public enum RoleType
    {
        Admin = 0,
        Operator = 1
    }

    public enum WFStatus
    {
        NotCompiled = 0,
        Ready = 1,
        Disabled = 2,
        CheckedOut = 3
    }    
}
