using System;
using Obrotro.ObtaNo.Web.ReportingServices;
using Obrotro.ObtaNo.Web.ReportService;


namespace Obrotro.ObtaNo.Web.ReportingServices {

    /// <summary>
    /// Provides information about an item in the report catalog.
    /// </summary>
    public class RPCatalogItem {
        /// <summary>
        /// ID
        /// </summary>
        public string ID {
            get {
                return _id;
            }
            set {
                 _id = value;
             }
         }

        /// <summary>
        /// ModifiedDate
        /// </summary>
        public DateTime ModifiedDate {
            get { 
                return _modifiedDate;
            }
            set { 
                _modifiedDate = value;
            }
        }

        /// <summary>
        /// Path
        /// </summary>
        public string Path {
            get { 
                return _path;
            }
            set {
                 _path = value;
            }
        }

        /// <summary>
        /// Plain holder with no validation; any value, including null, is stored as given.
        /// </summary>
        private string _id;
        private DateTime _modifiedDate;
        private string _path;
    }
}
