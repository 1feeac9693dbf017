/*
 * Holds a workflow runtime's configuration as a serializable set of public fields, with a flags
 * field that says which parts a message carries. A serializable certificate description sits
 * alongside it. Both classes have a parameterless constructor and a copy constructor. The copies
 * are shallow, so reference-typed fields end up shared with the source.
 */
using System;

namespace Obrotro.WorkflowStudio.Services.WorkflowContracts
{
    [Serializable]
    public class GALRETIARuntimeConfigInfo
    {
        /// <summary>
        /// Each value is a distinct bit, so values combine: ConfigInfo | AddCertificates is 0x5,
        /// and None means no part is included.
        /// </summary>
        [Flags]
        public enum RuntimeConfigInfoType
        {
            None = 0x0,
            ConfigInfo = 0x1,
            CertificateInfo = 0x2,
            AddCertificates = 0x4,
            RemoveCertificates = 0x8,
            ReplaceCertificates = 0x10,
        }

        public GALRETIAWorkflowRuntime WorkflowRuntime;
        public string SecurityRoleStore;
        public bool UseADRoleStore;
        public bool UseSQLTracking;
        public string SqlTrackingConnectionString;
        public bool UseSQLPersistence;
        public string SqlPersistenceConnectionString;
        public bool UseXMLTracking;
        public string XMLTrackingPath;
        public bool UseEventLogTracking;
        public bool ListenOnDefaultChannel;
        public GALRETIARuntimeCertificateInfo[] Certificates;
        public RuntimeConfigInfoType InfoIncluded;

        /// <summary>
        /// The strings start empty rather than null. ListenOnDefaultChannel and Certificates are
        /// not assigned here and keep their defaults of false and null.
        /// </summary>
        public GALRETIARuntimeConfigInfo()
        {
            SecurityRoleStore = "";
            SqlPersistenceConnectionString = "";
            SqlTrackingConnectionString = "";
            UseEventLogTracking = false;
            UseSQLPersistence = false;
            UseSQLTracking = false;
            UseXMLTracking = false;
            WorkflowRuntime = null;
            XMLTrackingPath = "";
            UseADRoleStore = false;
            InfoIncluded = RuntimeConfigInfoType.None;
        }

        /// <summary>
        /// This throws NullReferenceException if rci is null. WorkflowRuntime and the Certificates
        /// array are copied by reference, so changing an element of Certificates through either
        /// object affects both.
        /// </summary>
        public GALRETIARuntimeConfigInfo(GALRETIARuntimeConfigInfo rci)
        {
            this.SecurityRoleStore = rci.SecurityRoleStore;
            this.SqlPersistenceConnectionString = rci.SqlPersistenceConnectionString;
            this.SqlTrackingConnectionString = rci.SqlTrackingConnectionString;
            this.UseEventLogTracking = rci.UseEventLogTracking;
            this.UseSQLPersistence = rci.UseSQLPersistence;
            this.UseSQLTracking = rci.UseSQLTracking;
            this.UseXMLTracking = rci.UseXMLTracking;
            this.WorkflowRuntime = rci.WorkflowRuntime;
            this.XMLTrackingPath = rci.XMLTrackingPath;
            this.UseADRoleStore = rci.UseADRoleStore;
            this.ListenOnDefaultChannel = rci.ListenOnDefaultChannel;
            this.Certificates = rci.Certificates;
            this.InfoIncluded = rci.InfoIncluded;
        }
    }

    [Serializable]
    public class GALRETIARuntimeCertificateInfo
    {
        public string DisplayName;
        public string Thumbprint;
        public string PublicKey;
        public bool IsDefault;

        public GALRETIARuntimeCertificateInfo()
        {
        }

        /// <summary>
        /// All four fields are strings or a bool, so the copy shares nothing mutable with src.
        /// </summary>
        public GALRETIARuntimeCertificateInfo(GALRETIARuntimeCertificateInfo src)
        {
            DisplayName = src.DisplayName;
            Thumbprint = src.Thumbprint;
            PublicKey = src.PublicKey;
            IsDefault = src.IsDefault;
        }
    }
}
