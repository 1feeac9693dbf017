using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Caching;
using Obrotro.ObtaNo.BusinessLogic;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// The site's cache: sessions, people, companies and the department and group lists, kept in
    /// the ASP.NET cache. Entries set with a time span expire when unused for that long.
    /// </summary>
    public static class CacheUtility
    {
        private const string CompanyKeyFormat = "Company_{0}";
        private const string PersonKeyFormat = "Person_{0}";
        private const string DeptKeyFormat = "Depts_{0}";
        private const string GroupKeyFormat = "Groups_{0}";
        private const string DeptRenderFormatKey = "DEPT_RENDER_FORMAT";

        private static Cache Cache
        {
            get { return HttpRuntime.Cache; }
        }

        /// <summary>
        /// How long an unused session stays cached: the configured session timeout.
        /// </summary>
        public static TimeSpan SessionTimeout
        {
            get
            {
                HttpContext context = HttpContext.Current;
                int minutes = (context != null && context.Session != null) ? context.Session.Timeout : 20;
                return TimeSpan.FromMinutes(minutes);
            }
        }

        public static object Get(string key)
        {
            return string.IsNullOrEmpty(key) ? null : Cache.Get(key);
        }

        public static void Set(string key, object value)
        {
            Cache.Insert(key, value);
        }

        public static void Set(string key, object value, TimeSpan slidingExpiration)
        {
            Cache.Insert(key, value, null, Cache.NoAbsoluteExpiration, slidingExpiration);
        }

        public static void Set(string key, object value, CacheDependency dependency)
        {
            Cache.Insert(key, value, dependency);
        }

        public static void Clear(string key)
        {
            if (!string.IsNullOrEmpty(key))
                Cache.Remove(key);
        }

        public static Company GetCompanyCache(int compID)
        {
            string key = string.Format(CompanyKeyFormat, compID);
            Company company = (Company)Get(key);
            if (company == null)
            {
                company = EntityManager.Instance.GetCompany(compID);
                if (company != null)
                    Set(key, company, SessionTimeout);
            }
            return company;
        }

        public static Person GetPersonCache(int pid)
        {
            string key = string.Format(PersonKeyFormat, pid);
            Person person = (Person)Get(key);
            if (person == null)
            {
                person = EntityManager.Instance.GetPerson(pid);
                if (person != null)
                    Set(key, person, SessionTimeout);
            }
            return person;
        }

        /// <summary>
        /// Drops the cached person, so the next read loads the changed record.
        /// </summary>
        public static void ClearPersonCache(int pid)
        {
            Clear(string.Format(PersonKeyFormat, pid));
        }

        /// <summary>
        /// The departments of the current user's company, sorted by path.
        /// </summary>
        public static DataTable GetDeptCache()
        {
            int compID = CurrentCompID;
            string key = string.Format(DeptKeyFormat, compID);
            DataTable table = (DataTable)Get(key);
            if (table == null)
            {
                table = new DBHelper().ExecuteDataTable("core_dept_get_depts", DataUtility.MP("@compid", SqlDbType.Int, 0, compID));
                Set(key, table, SessionTimeout);
            }
            return table;
        }

        /// <summary>
        /// The device groups of the current user's company.
        /// </summary>
        public static DataTable GetGroupCache()
        {
            int compID = CurrentCompID;
            string key = string.Format(GroupKeyFormat, compID);
            DataTable table = (DataTable)Get(key);
            if (table == null)
            {
                table = new DBHelper().ExecuteDataTable("core_group_get_groups", DataUtility.MP("@compid", SqlDbType.Int, 0, compID));
                Set(key, table, SessionTimeout);
            }
            return table;
        }

        /// <summary>
        /// How departments are shown in pickers ("full" for paths), from the configuration.
        /// </summary>
        public static string GetDeptRenderFormat()
        {
            return AppUtility.GetApplicationString(DeptRenderFormatKey, string.Empty);
        }

        /// <summary>
        /// Reloads the database configuration into the application variables.
        /// </summary>
        public static void ReloadDBConfig()
        {
            foreach (DictionaryEntry entry in new DBConfig().Load())
            {
                AppUtility.SetApplicationVar((string)entry.Key, entry.Value);
            }
        }

        private static int CurrentCompID
        {
            get { return (int)((CoreIdentity)HttpContext.Current.User.Identity).Session[CookieKeys.CompID]; }
        }
    }
}
