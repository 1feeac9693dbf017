/*
 * Supplies three wizard and editor categories for the report: database, farm and report details.
 * Each category has a sort order and a Validate step, and its attributes name the resource strings
 * shown for it. Every Validate first requires the report to be a ConfigurationLogging; any other
 * object gets the localized invalid-report-type message. The farm and details steps copy the
 * selected farm's schema fields into the static LogDBConnection.m_SchemaInfo, which is shared
 * state that both of them overwrite. The details step then opens the log database, counts matching
 * rows and closes the connection. It returns a flagged result when any count is above a limit read
 * from the registry.
 */
namespace ConfigurationLoggingReport
{
    using System;
    using System.Text;
    using System.Globalization;
    using System.Data;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using Obrotro.CMI.ReportCentre.Interface;
    using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
        
    #region Database Category
    /// <summary>
    /// Defines the Wizard for the database step
    /// </summary>
    [WizardDescriptionAttribute( "DBCategory_WizardName",
                              "DBCategory_WizardDescription",
                              StepDescriptionID = "DBCategory_WizardStepDescription")]

    [EditorDescriptionAttribute("DBCategory_EditorName",
                              "DBCategory_EditorDescription")]

    public class LDBParams : ICategoryDescriptor
    {
        /// <summary>
        /// Sort key among the report's categories; the database, farm and details steps use 10, 20
        /// and 40.
        /// </summary>
        int ICategoryDescriptor.Order
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Checks only the report type. Null or any other type gets the localized invalid-type
        /// error, and a ConfigurationLogging passes with null.
        /// </summary>
        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
               ValidationError BusinessTier = new ValidationError(null,"BOMB ON LDB PARAM VALIDATION");
               ConfigurationLogging RealReport = toValidate as ConfigurationLogging;

               if (RealReport == null)
                       return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("ErrorInvalidReportType"));
               else
                       return null;
        }
    }
    #endregion Database Category

    #region Farm Category

    /// <summary>
    /// Defines the Wizard for the farm step
    /// </summary>
    [WizardDescriptionAttribute("FarmCategory_WizardName",
                            "FarmCategory_WizardDescription",
                            StepDescriptionID = "FarmCategory_WizardStep")]

    [EditorDescriptionAttribute("FarmCategory_EditorName",
                            "FarmCategory_EditorDescription")]

    public class FarmCategory : ICategoryDescriptor
    {
        /// <summary>
        /// Order 20 ranks this step between the database step (10) and the details step (40).
        /// </summary>
        int ICategoryDescriptor.Order
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// Copies the chosen farm's four schema fields into the shared static record field by
        /// field, so the record object is kept and only its values change. FarmSelArg and its
        /// m_SchemaInfoFarmSel must be non-null here, or the access throws.
        /// </summary>
        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ConfigurationLogging RealReport = toValidate as ConfigurationLogging;

            if (RealReport == null)
                return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("ErrorInvalidReportType"));
            
            LogDBConnection.m_SchemaInfo.owner          = RealReport.FarmSelArg.m_SchemaInfoFarmSel.owner;         
            LogDBConnection.m_SchemaInfo.databaseType   = RealReport.FarmSelArg.m_SchemaInfoFarmSel.databaseType;  
            LogDBConnection.m_SchemaInfo.farmName       = RealReport.FarmSelArg.m_SchemaInfoFarmSel.farmName;      
            LogDBConnection.m_SchemaInfo.schemaVersion  = RealReport.FarmSelArg.m_SchemaInfoFarmSel.schemaVersion; 
 
            ValidationError BusinessTier = new ValidationError(null, " ");          

            return null;
        }

    }
     #endregion Farm Category

    #region Report Details Category

    /// <summary>
    /// Defines the Wizard for the details step
    /// </summary>
    [WizardDescriptionAttribute("DetailsCategory_WizardName",
                            "DetailsCategory_WizardDescription",
                            StepDescriptionID = "DetailsCategory_WizardStepDescription")]

    [EditorDescriptionAttribute("DetailsCategory_EditorName",
                            "DetailsCategory_EditorDescription")]

    public class ReportSelectionParams : ICategoryDescriptor
    {
        /// <summary>
        /// Order 40 ranks the details step after the database and farm steps.
        /// </summary>
        int ICategoryDescriptor.Order
        {
            get
            {
                return 40;
            }
        }

        /// <summary>
        /// Checks the detail fields, then queries the log database for row counts. A failed
        /// connection returns an error, while counts above the limits return a result built with an
        /// extra true argument.
        /// </summary>
        ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
        {
            ConfigurationLogging RealReport = toValidate as ConfigurationLogging;

            if (RealReport == null)
                return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("ErrorInvalidReportType"));
            
            // A name longer than 258 characters is rejected. m_ObjName must be non-null here,
            // while UserName may be null and then skips its check.
            if ( RealReport.LogObjSelArg.m_ObjName.Length > 258)
                return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("ItemNameTooLong"));

            if ( RealReport.UserName != null && RealReport.UserName.Length > 258 )
                return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("UserNameTooLong"));

            // Both ends of the span are resolved against the current time. An end earlier than the
            // start is an error; equal ends pass.
            DateTime dStart = RealReport.Span.GetStart( DateTime.Now );
            DateTime dEnd   = RealReport.Span.GetEnd( DateTime.Now );

            if ( dEnd < dStart )
                return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("ErrorBadEndDate"));
            
            //SP doesn't allow these values to be empty so assign it a year range rather than 
            //DateTime.MinValue
            if ( dStart == System.DateTime.MinValue ) 
            {
                // Parsing with the en-US culture fixes month/day order on any machine locale, and
                // AdjustToUniversal yields UTC values. dEnd is replaced as well, whatever end the
                // span gave.
                IFormatProvider fpMDY       = new System.Globalization.CultureInfo("en-US", true);
                dStart = DateTime.Parse("1/1/2000", fpMDY, DateTimeStyles.AdjustToUniversal) ;
                dEnd = DateTime.Parse("1/1/2525", fpMDY, DateTimeStyles.AdjustToUniversal ) ;
            }
            //Also the LogObjName needs to be null not Empty, we'll clean it once we use it in the query.
            String strUserName      = RealReport.UserName;
            // These values, with the date range, are the filters passed to GetCounts below.
            ConfigurationLogging.LogObjectType  eObjType  = RealReport.LogObjSelArg.m_ObjType;
            String strObjName       = RealReport.LogObjSelArg.m_ObjName;

            LogDBConnection.ConfigLogError err;
            // A new connection object for each validation; it is connected here and disconnected
            // before the limit check.
            LogDBConnection ldb = new LogDBConnection();
            
            // Same copy as in FarmCategory, repeated so the shared static schema record holds this
            // report's farm before connecting, whichever step ran last.
            LogDBConnection.m_SchemaInfo.owner          = RealReport.FarmSelArg.m_SchemaInfoFarmSel.owner;         
            LogDBConnection.m_SchemaInfo.databaseType   = RealReport.FarmSelArg.m_SchemaInfoFarmSel.databaseType;  
            LogDBConnection.m_SchemaInfo.farmName       = RealReport.FarmSelArg.m_SchemaInfoFarmSel.farmName;      
            LogDBConnection.m_SchemaInfo.schemaVersion  = RealReport.FarmSelArg.m_SchemaInfoFarmSel.schemaVersion; 

            // The stored connection string is decrypted before use. On failure the user sees only
            // the LogDBConnect message and the method returns, so no counts are queried.
            err = ldb.connectToLDB(DBMSInfo.DecryptConnectionString( RealReport.LDB.ConnectionString ));

            if ( err != LogDBConnection.ConfigLogError.success )
            {
                Trace.WriteLine("ReportSelectionParams.Validate: Received logdberror from connectToLDB().");
                String strConnError = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ConfigurationLogging.ProgramResources.GetString("LogDBConnect");
                strConnError += "\n" + LogDBConnection.lastEx.Message;
                return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("LogDBConnect") );
            }

            // Each result slot is checked against the limit at the same index: 0 against
            // LogEntryTestCount, 1 against LogObjectTestCount and 2 against LogReferenceTestCount,
            // with defaults 500, 100 and 100.
            int[] iResultEntries = new int[3];
            int[] iReportEntries = {500, 100, 100};

            // Registry.GetValue returns the given default when the value is missing and null when
            // the key is missing, and the ?? covers the null case, so each limit falls back to its
            // default. A stored value that is not an integer makes Int32.Parse throw.
            object aLogEntry = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Obrotro\ReportCenter\ConfigurationLoggingReport", "LogEntryTestCount", "500") ?? "500";
            object aLogObjectCnt = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Obrotro\ReportCenter\ConfigurationLoggingReport", "LogObjectTestCount", "100") ?? "100";
            object aLogRefCnt = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Obrotro\ReportCenter\ConfigurationLoggingReport", "LogReferenceTestCount", "100") ?? "100";
            iReportEntries[0] = Int32.Parse(aLogEntry.ToString());
            iReportEntries[1] = Int32.Parse(aLogObjectCnt.ToString());
            iReportEntries[2] = Int32.Parse(aLogRefCnt.ToString());
            
            // Fills iResultEntries through the ref argument using the date range, user name,
            // object type and object name.
            err = ldb.GetCounts( dStart, dEnd, strUserName, 1,2,0,0,(int)eObjType, strObjName, ref iResultEntries); 
            
            if ( err != LogDBConnection.ConfigLogError.success )
            {
                String strCountError = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ConfigurationLogging.ProgramResources.GetString("ErrorGetCountsSP");
                strCountError += "\n" + LogDBConnection.lastEx.Message;
            }

            // The connection is closed whether or not the count query succeeded, and neither a
            // count failure nor a disconnect failure ends the method early. The check below uses
            // whatever iResultEntries then holds.
            err = ldb.disconnFromLDB();

            if ( err != LogDBConnection.ConfigLogError.success )
            {
                String strConnError = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ConfigurationLogging.ProgramResources.GetString("ErrorGetCountsSP");
                strConnError += "\n" + LogDBConnection.lastEx.Message;              
            }


            // One count above its limit is enough. With limits 500, 100, 100 and counts 650, 40,
            // 10, slot 0 exceeds; counts exactly at their limits pass.
            if ( iResultEntries[0] > iReportEntries[0] ||
                 iResultEntries[1] > iReportEntries[1] ||
                 iResultEntries[2] > iReportEntries[2] )
            {
                return new ValidationError(null, ConfigurationLogging.ProgramResources.GetString("WarningReportResources") , true );
            }

            // Null means every check passed.
            return null;
        }
    }
#endregion Report Details Category

}
