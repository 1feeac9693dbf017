using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using Obrotro.ObtaNo.BusinessLogic;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web.Browse
{
    /// <summary>
    /// This is a class with helper functions for retrieving the
    /// various data used in the browse pages.
    /// </summary>
    public sealed class BrowseHelper
    {
        /// <summary>
        /// Query-string key that BrowseFilter.ToString drops when it copies the remaining values.
        /// </summary>
        public const string BackQSKey = "browseqs";
        
        /// <summary>
        /// Retrieves the available facet box terms and report counts.
        /// </summary>
        /// <param name="facet">The facet to list the terms of.</param>
        /// <returns>A reader over the terms and their report counts.</returns>
        public static IDataReader GetFacetBoxTerms(BrowseFacet facet)
        {
            // Uses the current user's session, so the identity must be a CoreIdentity.
            UserSession session = ((CoreIdentity)HttpContext.Current.User.Identity).Session;
            return GetFacetBoxTerms(session.Person.PID, session.Company.CompID, facet);
            
        }
        public static IDataReader GetFacetBoxTerms(int pid, int compID, BrowseFacet facet)
        {
            SqlParameter[] parameters;
            DBHelper db = new DBHelper();
            string query = GetFacetBoxTermsQueryAndParams(pid, compID, facet, out parameters);
            // The caller is responsible for disposing the returned reader.
            return db.ExecuteReader(CommandType.Text, query, parameters);
        }

        /// <summary>
        /// Retrieves the SQL query used to retrieve the facet box terms
        /// and the parameters for use in the query.
        /// </summary>
        /// <param name="pid">Person id.</param>
        /// <param name="compID">Company id.</param>
        /// <param name="facet">The facet to list the terms of.</param>
        /// <param name="parameters">Returns array of SQL parameters supplied in the query.</param>
        /// <returns>The SQL query.</returns>
        private static string GetFacetBoxTermsQueryAndParams(int pid, int compID, BrowseFacet facet, out SqlParameter[] parameters)
        {
            BrowseFilter filter = new BrowseFilter();
            BrowseFilterTerm filterTerm = filter.Terms.GetBrowseFilterTermByFacetID(facet.FacetID);

            // The facet's selected term becomes the starting point, so the box lists that term's
            // children. With no selection it lists the facet root's children.
            int termid = (filterTerm != null) ? filterTerm.TermID : facet.RootTermID;

            //	Create the other parameter array.
            ArrayList paramList = new ArrayList();
            paramList.Add(DataUtility.MP("@pid", SqlDbType.Int, 0, pid));
            paramList.Add(DataUtility.MP("@compid", SqlDbType.Int, 0, compID));
            paramList.Add(DataUtility.MP("@root_termid", SqlDbType.Int, 0, termid));
            paramList.Add(DataUtility.MP("@features", SqlDbType.Int, 0, (int)DBConfig.CurrentFeatures));
            paramList.Add(DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode));

            //	Determine the other term joins and parameters.
            int paramCount = 1;
            StringBuilder termFilterJoins = new StringBuilder();
            foreach (BrowseFilterTerm otherTerm in filter.Terms)
            {
                // This facet's own selection already sets @root_termid, so only the other facets
                // add joins. For example, terms (2,10), (3,20) and (4,30) with facet 3 give
                // @other_termid1=10 and @other_termid2=30, joined as tf1 and tf2.
                if (otherTerm.FacetID != facet.FacetID)
                {
                    string paramName = String.Format("@other_termid{0}", paramCount);
                    paramList.Add(DataUtility.MP(paramName, SqlDbType.Int, 0, otherTerm.TermID));
                    termFilterJoins.AppendFormat(_termFilterJoin, paramCount);
                    paramCount++;
                }
            }

            //	Determine the keyword where clause and parameters.
            paramCount = 1;
            // Keyword numbering restarts at 1 because it uses its own name prefix. "disk" becomes
            // "%disk%" for a contains match. Each keyword adds an ANDed clause, so a report must
            // match all keywords.
            StringBuilder filterKeywordWheres = new StringBuilder();
            foreach (string keyword in filter.Keywords)
            {
                string filterValue = String.Format("%{0}%", keyword);
                string paramName = String.Format("@keyword{0}", paramCount);
                paramList.Add(DataUtility.MP(paramName, SqlDbType.NVarChar, 255, filterValue));
                filterKeywordWheres.AppendFormat(_keywordFilterWhere, paramCount);
                paramCount++;
            }

            //	Determine the report query label filter join.
            string reportLabelFilterJoin = String.Empty;
            // The label joins are added only with keywords, because the keyword clause refers to
            // the rla and rll aliases.
            if (filterKeywordWheres.Length > 0)
                reportLabelFilterJoin = _labelFilterJoin;

            //	Create the parameter value array.
            parameters = new SqlParameter[paramList.Count];
            // The format slots are: {0} label join, {1} term joins, {2} keyword clauses. Parameter
            // names must match the numbers written into those fragments.
            paramList.CopyTo(parameters);

            //	Create the tag query.
            return String.Format(_facetBoxQueryFormat, reportLabelFilterJoin, termFilterJoins.ToString(), filterKeywordWheres);
        }
        private static readonly string _facetBoxQueryFormat = @"
        select ugly.parent_termid as termid, btl.term_name_localized, count(distinct map.repid) as reports
        from (
	        select bti.termid as parent_termid, bt.termid as child_termid
	        from browse_term bt,
		        (select * from udf_core_browse_term_immediate_subs(@root_termid)) bti
	        where bt.facetid = bti.facetid
		        and bt.lft between bti.lft and bti.rgt 
	        ) ugly
	        join browse_term_locale btl on (btl.termid = ugly.parent_termid)
	        join browse_term_report_map map on (map.termid = ugly.child_termid)
	        join (
                select r.repid 
                from report r
                    join report_locale rl on (rl.repid = r.repid)
	                join browse_term_report_map rm on (rm.repid = r.repid)
	                left join report_perm_map rpm on (rpm.repid = r.repid)
                    {0}
                    {1}	
                where r.repid not in (select repid from report_perm_map where permid not in (select * from udf_core_permission_get_all_person_perms(@pid, @compid)))
                    and (r.compid is null or (r.compid = @compid))
	                and ((r.private = 0) or (r.pid = @pid))
                    and ((r.req_features = 0) or ((r.req_features & @features) != 0))
                    and r.report_path is not null
                    and rl.two_letter_code = @two_letter_code
                    {2}
                group by r.repid
                ) pr on (pr.repid = map.repid)
        where btl.two_letter_code = @two_letter_code
        group by ugly.parent_termid, btl.term_name_localized
        order by btl.term_name_localized
        ";

        /// <summary>
        /// Retrieves the available report listing.
        /// This uses the values in the UserIdentity and UserSession objects.
        /// </summary>
        /// <returns>The report listing.</returns>
        public static DataTable GetReportList()
        {
            // Uses the current user's session, so the identity must be a CoreIdentity.
            UserSession session = ((CoreIdentity)HttpContext.Current.User.Identity).Session;
            return GetReportList(session.Person.PID, session.Company.CompID);
        }

        /// <summary>
        /// Retrieves the available report listing.
        /// </summary>
        /// <param name="pid">Person id.</param>
        /// <param name="compID">Company id.</param>
        /// <returns>The report listing.</returns>
        public static DataTable GetReportList(int pid, int compID)
        {
            SqlParameter[] parameters;
            DBHelper db = new DBHelper();
            string query = GetReportListQueryAndParams(pid, compID, out parameters);
            return db.ExecuteDataTable(CommandType.Text, query, parameters);
        }

        /// <summary>
        /// Retrieves the SQL query used to retrieve report listing data and the
        /// parameters for use in the query.
        /// </summary>
        /// <param name="pid">Person id.</param>
        /// <param name="compID">Company id.</param>
        /// <param name="parameters">Returns array of SQL parameters supplied in the query.</param>
        /// <returns>The SQL query.</returns>
        private static string GetReportListQueryAndParams(int pid, int compID, out SqlParameter[] parameters)
        {
            //	Create the other parameter array.
            ArrayList paramList = new ArrayList();
            // The report list applies the same visibility rules as the facet box query. Grouping
            // by repid collapses the duplicate rows produced by the map and label joins.
            paramList.Add(DataUtility.MP("@pid", SqlDbType.Int, 0, pid));
            paramList.Add(DataUtility.MP("@compid", SqlDbType.Int, 0, compID));
            paramList.Add(DataUtility.MP("@features", SqlDbType.Int, 0, (int)DBConfig.CurrentFeatures));
            paramList.Add(DataUtility.MP("@two_letter_code", SqlDbType.NChar, 2, DataUtility.TwoLetterCode));

            BrowseFilter filter = new BrowseFilter();

            // Build out the repid filter by joining with rm.
            int paramCount = 1;
            StringBuilder termFilterJoins = new StringBuilder();
            // Every selected term is applied here, each as its own join. A report must therefore
            // sit under every selected term, for example under both @other_termid1 and
            // @other_termid2.
            foreach (BrowseFilterTerm term in filter.Terms)
            {
                string paramName = String.Format("@other_termid{0}", paramCount);
                paramList.Add(DataUtility.MP(paramName, SqlDbType.Int, 0, term.TermID));
                termFilterJoins.AppendFormat(_termFilterJoin, paramCount);
                paramCount++;
            }

            //  Determine the keyword where clause and parameters.
            paramCount = 1;
            StringBuilder filterKeywordWheres = new StringBuilder();
            // A keyword matches the localized report name or description, or the label text in the
            // current language. Only labels with the flag bit tested in the clause count.
            foreach (string keyword in filter.Keywords)
            {
                string filterValue = String.Format("%{0}%", keyword);
                string paramName = String.Format("@keyword{0}", paramCount);
                paramList.Add(DataUtility.MP(paramName, SqlDbType.NVarChar, 255, filterValue));
                filterKeywordWheres.AppendFormat(_keywordFilterWhere, paramCount);
                paramCount++;
            }

            //  Determine the report query label filter join.
            string reportLabelFilterJoin = String.Empty;
            if (filterKeywordWheres.Length > 0)
                reportLabelFilterJoin = _labelFilterJoin;

            //	Create the parameter value array.
            parameters = new SqlParameter[paramList.Count];
            paramList.CopyTo(parameters);

            //	Create the tag query.
            return String.Format(_reportListQueryFormat, reportLabelFilterJoin, termFilterJoins.ToString(), filterKeywordWheres);
        }

        // Define the keyword filter expression.
        private static readonly string _keywordFilterWhere = @"
			and rla.flags & 0x0100 > 0
			and rll.two_letter_code = @two_letter_code
            and (((rl.report_name_localized like @keyword{0}) or (rl.report_desc_localized like @keyword{0}))
                or ((rll.description like @keyword{0}) or (rll.long_description like @keyword{0})))
        ";

        // Define the report label join to force the RDL and other SSRS only reports
        // to be excluded from the listing.
        private static readonly string _labelFilterJoin = @"
	        left join report_label_map rlm on (rlm.repid = r.repid)
	        left join report_label rla on (rla.rlid = rlm.rlid)
	        left join report_label_locale rll on (rll.rlid = rla.rlid)
        ";

        // The query used to retrieve the report list.
        // Parameter 0 = filter join for report label and keyword queries
        // Parameter 1 = filter join for repid mapped term
        // Parameter 2 = filter criteria
        private static readonly string _reportListQueryFormat = @"
        select r.repid, rl.report_name_localized, rl.report_desc_localized, r.report_file, r.report_type, r.report_path, 
	        r.pid, r.compid, r.private, r.custom, rs.rs_reportid, rs.rs_folder, p.fname + ' ' + p.lname as author
        from report r
	        join report_locale rl on (rl.repid = r.repid)
            join browse_term_report_map bm on (bm.repid = r.repid)
            left join person p on (p.pid = r.pid)
	        left join report_perm_map rpm on (rpm.repid = r.repid)
            {0}
            {1}
            left join rs_report rs on (rs.repid = r.repid)
        where r.repid not in (select repid from report_perm_map where permid not in (select * from udf_core_permission_get_all_person_perms(@pid, @compid)))
	        and (r.compid is null or (r.compid = @compid))
	        and ((r.private = 0) or (r.pid = @pid))
            and ((r.req_features = 0) or ((r.req_features & @features) != 0))
            and r.report_path is not null
	        and rl.two_letter_code = @two_letter_code
            {2}
        group by r.repid, rl.report_name_localized, rl.report_desc_localized, r.report_file, r.report_type, r.report_path, 
	        r.pid, r.compid, r.private, r.custom, rs.rs_reportid, rs.rs_folder, p.fname + ' ' + p.lname
        order by rl.report_name_localized
        ";
        
        // Define the term filter join expression.
        private static readonly string _termFilterJoin = @"
        join (
		    select repid
		    from browse_term_report_map
		    where termid in (select termid from udf_core_browse_term_subs(@other_termid{0}))
		) tf{0} on (tf{0}.repid = r.repid)
        ";
    }
}
