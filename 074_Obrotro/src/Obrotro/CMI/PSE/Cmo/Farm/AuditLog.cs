using System;
using System.Globalization;
using System.Windows.Forms;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Cmo.Farm.CustomTypes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;
using ReadOnlyAttribute = System.ComponentModel.ReadOnlyAttribute;
using TypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;
using ExpandableObjectConverterAttribute = System.ComponentModel.ExpandableObjectConverter;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Controls;
using Obrotro.CMI.PSE.Cmo.Farm.AuditLog.Wizard;
using Obrotro.WinFormsControls.Forms;
namespace Obrotro.CMI.PSE.Cmo.Farm
{
    /// <summary>
    /// A model class that represents SqlServer settings in read-only mode
    /// </summary>
    [ReadOnly(true)]
    [TypeConverter(
        typeof(ExpandableObjectConverterAttribute))]
    public class SQLServerReadOnlyPropertyModel
    {
        /// <summary>
        /// This is the common database configuration to be used in the properties
        /// editor.
        /// </summary>
        private DBConfiguration m_dbConfig;

        /// <summary>
        /// This is the SQL username that the database configuration object
        /// will authenticate itself with the database.
        /// </summary>
        private string m_username;

        /// <summary>
        /// The default constructor initializes the database configuration using
        /// the configuration logging object passed. The logging object will be
        /// used every time a database attribute is changed to record the information 
        /// in the logs.
        /// </summary>
        /// <param name="configLog">The object used to log configuration changes.</param>
        public SQLServerReadOnlyPropertyModel(IConfigurationLoggingInfo configLog)
        {
            // Fail at construction: both the user name and the database configuration are read
            // from configLog, and every property depends on them.
            if(configLog == null)
            {
                throw new ArgumentNullException("configLog");
            }

            // Captured once here. A later change to configLog.Username does not show on this
            // model.
            m_username = configLog.Username;
            // Every displayed value reads through this one configuration object. The model has no
            // setters and never writes back to it.
            m_dbConfig = Obrotro.CMI.PSE.Core.ServiceManager.Services.Database.GetDBConfiguration(configLog);
        }

        /// <summary>
        ///  SQL username used for the database authentication.
        /// </summary>
        [FarmDisplayableProperty("SQL_Username", "Database")]
        public string Username
        {
            get { return m_username; }
        }


        /// <summary>
        /// The name of the SQL database server instance that hosts the database
        /// configured.
        /// </summary>
        [FarmDisplayableProperty("SQL_DatabaseServer", "Database")]
        public string DatabaseServer
        {
            get { return Dbc.SqlServerName; }
        }

        /// <summary>
        /// The SQL database configured to save the log records.
        /// </summary>
        [FarmDisplayableProperty("SQL_Database", "Database")]
        public string Database
        {
            get {return Dbc.SqlDatabaseName; }
        }

        /// <summary>
        /// Advanced option that drives the connection timeout window.
        /// </summary>
        [FarmDisplayableProperty("SQL_ConnectionTimeout", "Database")]
        public string ConnectionTimeout
        {
            get
            {
                // The unit text comes from the localized format resource. The raw number is
                // formatted with the current culture. If the resource format has no placeholder,
                // string.Format ignores the value.
                string format = ResString.Get(
                    PSESubsystem.Farm, "$Database_ConnectionTimeout");
                return string.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    Dbc.SqlServerAdvancedOptions.ConnectionTimeout);
            }
        }

        /// <summary>
        /// Advanced option that describes the packet size used to
        /// communicate between the PSE DB client and the SQL server.
        /// </summary>
        [FarmDisplayableProperty("SQL_PacketSize", "Database")]
        public string PacketSize
        {
            get
            {
                string format = ResString.Get(
                    PSESubsystem.Farm, "$Database_PacketSize");
                return string.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    Dbc.SqlServerAdvancedOptions.PacketSize);
            }
        }

        /// <summary>
        /// Advanced option that drives if we will use an encrypted chanel.
        /// </summary>
        [FarmDisplayableProperty("SQL_UseEncryption", "Database")]
        public string UseEncryption
        {
            // These flags are returned as localized text rather than bool, so the property grid
            // shows words. The text is looked up on every read.
            get { return Dbc.SqlServerAdvancedOptions.UseEncryption ? Yes : No; }
        }

        /// <summary>
        /// Advanced option that drives if we want to reset each pooled connection.
        /// </summary>
        [FarmDisplayableProperty("SQL_ConnectionReset", "Database")]
        public string ConnectionReset
        {
            get { return Dbc.SqlServerAdvancedOptions.ConnectionReset ? Yes : No; }
        }


        /// <summary>
        /// Advanced option that drives the use of connection pooling.
        /// </summary>
        [FarmDisplayableProperty("SQL_ConnectionPoolEnabled", "Database")]
        public string ConnectionPoolEnabled
        {
            get { return Dbc.SqlServerAdvancedOptions.ConnectionPooling ? Yes : No; }
        }

        /// <summary>
        /// If connection pooling is enabled, this is the minimum number of connections that
        /// the DB client will have open to the database connected server.
        /// </summary>
        [FarmDisplayableProperty(
            "SQL_MinimumPoolSize", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public int MinimumPoolSize
        {
            // The getter returns the stored value even when pooling is off. Whether it is shown is
            // left to the dynamic and DependsOn attributes.
            get { return Dbc.SqlServerAdvancedOptions.MinPoolSize; }
        }

        /// <summary>
        /// If connection pooling is enabled, this is the maximum number of connections that
        /// the DB client will have open to the database connected server.
        /// </summary>
        [FarmDisplayableProperty("SQL_MaximumPoolSize", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public int MaximumPoolSize
        {
            get { return Dbc.SqlServerAdvancedOptions.MaxPoolSize; }
        }

        /// <summary>
        /// If connection pooling is enabled this is the approximate time
        /// that a pooled connection will exist before it is closed.
        /// </summary>
        [FarmDisplayableProperty(
            "SQL_ConnectionLifeTime", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public string ConnectionLifeTime
        {
            get
            {
                string format = ResString.Get(
                    PSESubsystem.Farm, "$Database_LifeTime");
                return string.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    Dbc.SqlServerAdvancedOptions.ConnectionLifetime);
            }
        }

        /// <summary>
        /// If connection pooling is enabled determines if the specified connection
        /// is enlisted in the current transaction.
        /// </summary>
        [FarmDisplayableProperty(
            "SQL_Enlist", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public string Enlist
        {
            get { return Dbc.SqlServerAdvancedOptions.Enlist ? Yes : No;}
        }


        /// <summary>
        /// Returns the connection string used by the DB client to connect to the database.
        /// </summary>
        /// <returns>The connection string for the database configured.</returns>
        public override string ToString()
        {
            // With ExpandableObjectConverter, the collapsed row in the property grid shows this
            // ToString text. So the row shows whatever GetConnectionString returns.
            return Dbc.GetConnectionString();
        }

       

        /// <summary>
        /// Gets the database configuration object referenced.
        /// </summary>
        private DBConfiguration Dbc
        {
            get
            {
                return m_dbConfig;
            }
        }

        #region local helper messages for the YesNo values
        /// <summary>
        /// These are not cached, so a change of resource culture shows up on the next read.
        /// </summary>
        static private string Yes
        {
            get
            {
                return ResString.GetGlobal("$Yes");
            }
        }

        static private string No
        {
            get
            {
                return ResString.GetGlobal("$No");
            }
        }
        #endregion local helper messages for the YesNo values
    }

    /// <summary>
    /// A model class that represents the Oracle settings in read-only mode
    /// </summary>
    [ReadOnly(true)]
    [TypeConverter(
        typeof(ExpandableObjectConverterAttribute))]
        public class OracleReadOnlyPropertyModel
    {
        /// <summary>
        /// This is the common database configuration to be used in the properties
        /// editor.
        /// </summary>
        private DBConfiguration m_dbConfig;

        /// <summary>
        /// This is the Oracle username that the database configuration object
        /// will authenticate itself with the database.
        /// </summary>
        private string m_username;

        /// <summary>
        /// The default constructor initializes the database configuration using
        /// the configuration logging object passed. The logging object will be
        /// used every time a database attribute is changed to record the information 
        /// in the logs.
        /// </summary>
        /// <param name="configLog">The object used to log configuration changes.</param>
        public OracleReadOnlyPropertyModel(IConfigurationLoggingInfo configLog)
        {
            // Fail at construction: both the user name and the database configuration are read
            // from configLog, and every property depends on them.
            if (configLog == null)
            {
                throw new ArgumentNullException("configLog");
            }

            // Captured once here. A later change to configLog.Username does not show on this
            // model.
            m_username = configLog.Username;
            // Every displayed value reads through this one configuration object. The model has no
            // setters and never writes back to it.
            m_dbConfig = Obrotro.CMI.PSE.Core.ServiceManager.Services.Database.GetDBConfiguration(configLog);
        }

        /// <summary>
        ///  Oracle username used for the database authentication.
        /// </summary>
        [FarmDisplayableProperty("Oracle_Username", "Database")]
        public string Username
        {
            get { return m_username; }
        }


        /// <summary>
        /// The Oracle database name that hosts the database
        /// configured.
        /// </summary>
        [FarmDisplayableProperty("Oracle_NetServerName", "Database")]
        public string NetServerName
        {
            // Comes from OracleServiceName, even though the display key says NetServerName.
            get { return Dbc.OracleServiceName; }
        }
        
        /// <summary>
        /// Oracle advanced option that drives Unicode support.
        /// </summary>
        [FarmDisplayableProperty("Oracle_Unicode", "Database")]
        public string Unicode
        {
            get { return Dbc.OracleAdvancedOptions.Unicode ? Yes : No; }
        }
        
        /// <summary>
        /// Oracle advanced option that drives the use of connection pooling.
        /// </summary>
        [FarmDisplayableProperty("Oracle_ConnectionPoolEnabled", "Database")]
        public string ConnectionPoolEnabled
        {
            get { return Dbc.OracleAdvancedOptions.ConnectionPooling ? Yes : No; }
        }

        /// <summary>
        /// If connection pooling is enabled, this is the minimum number of connections that
        /// the DB client will have open to the database connected server.
        /// </summary>
        [FarmDisplayableProperty(
            "Oracle_MinimumPoolSize", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public int MinimumPoolSize
        {
            // The getter returns the stored value even when pooling is off. Whether it is shown is
            // left to the dynamic and DependsOn attributes.
            get { return Dbc.OracleAdvancedOptions.MinPoolSize; }
        }

        /// <summary>
        /// If connection pooling is enabled, this is the maximum number of connections that
        /// the DB client will have open to the database connected server.
        /// </summary>
        [FarmDisplayableProperty("Oracle_MaximumPoolSize", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public int MaximumPoolSize
        {
            get { return Dbc.OracleAdvancedOptions.MaxPoolSize; }
        }

        /// <summary>
        /// If connection pooling is enabled this is the approximate time
        /// that a pooled connection will exist before it is closed.
        /// </summary>
        [FarmDisplayableProperty(
            "Oracle_ConnectionLifeTime", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public string ConnectionLifeTime
        {
            get
            {
                string format = ResString.Get(
                    PSESubsystem.Farm, "$Database_LifeTime");
                return string.Format(
                    CultureInfo.CurrentCulture,
                    format,
                    Dbc.OracleAdvancedOptions.ConnectionLifetime);
            }
        }

        /// <summary>
        /// If connection pooling is enabled determines if the specified connection
        /// is enlisted in the current transaction.
        /// </summary>
        [FarmDisplayableProperty(
            "Oracle_Enlist", "Database", IsDynamic = true)]
        [DependsOn("ConnectionPoolEnabled")]
        public string Enlist
        {
            get { return Dbc.OracleAdvancedOptions.Enlist ? Yes : No; }
        }

        /// <summary>
        /// Returns the connection string used by the DB client to connect to the database.
        /// </summary>
        /// <returns>The connection string for the database configured.</returns>
        public override string ToString()
        {
            // With ExpandableObjectConverter, the collapsed row in the property grid shows this
            // ToString text. So the row shows whatever GetConnectionString returns.
            return Dbc.GetConnectionString();
        }

      
        /// <summary>
        /// Gets the database configuration object referenced.
        /// </summary>
        private DBConfiguration Dbc
        {
            get
            {
                return m_dbConfig;
            }
        }

        #region local helper messages for the YesNo values
        static private string Yes
        {
            get
            {
                return ResString.GetGlobal("$Yes");
            }
        }

        static private string No
        {
            get
            {
                return ResString.GetGlobal("$No");
            }
        }
        #endregion local helper messages for the YesNo values
    }
}
