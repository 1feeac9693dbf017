/*
 * Four report output kinds, implicitly 0 to 3, default ReportingServices.
 */
using System.Web;

        public enum ReportType
        {
            ReportingServices,
            Html,
            Excel,
            Flash
        }
