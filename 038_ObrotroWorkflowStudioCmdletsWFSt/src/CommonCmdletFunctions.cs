/*
 * Static helpers for the data-store cmdlets: one builds a SQL-backed provider from a database name
 * and a store name, and the rest filter collections of workflow categories, server categories,
 * workflows, servers and users that the caller has already loaded. The list methods apply only the
 * first criterion that is non-null and non-empty, in a fixed order, and return the whole
 * collection when no criterion is given. The single-item methods also stop at the first criterion
 * supplied, but return null when none is given. Every lookup expects the provider from GetProvider
 * as its datastore argument and returns null when that provider is null. Each result is null, not
 * an empty list, when nothing matches, so callers must test for null in every case. Each method
 * brackets its work with TraceEnter and TraceExit on the same trace source.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets;
using DAL;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// Stateless and internal. Every method works only on its arguments, so calls need no set order
    /// beyond obtaining a provider first.
    /// </summary>
    internal static class CommonCmdletFunctions
    {
        #region Methods (9) 

        // Public Methods (9) 

        public static IDALProvider GetProvider(string databaseName, string dataStoreName)
        {
            // Returns a SQLDataProvider, or null when either name is null, empty or only
            // whitespace. For example, databaseName "   " yields null plus an error trace that
            // carries both names. The constructor takes the store name first and the database name
            // second, the reverse of this method's parameter order.
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, databaseName, dataStoreName);

            IDALProvider datastore = null;

            // Trim() serves only the length test. The untrimmed names are what reach the provider
            // constructor.
            if (null == databaseName || databaseName.Trim().Length == 0 || null == dataStoreName || dataStoreName.Trim().Length == 0)
            {
                datastore = null;
            }
            else
            {
                datastore = new SQLDataProvider(dataStoreName, databaseName);
            }

            // The error record includes the rejected names, while the success record logs only a
            // message number.
            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12301, databaseName, dataStoreName);
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13002);
            }

            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return datastore;
        }

        /// <summary>
        /// Filters workflowCats by one criterion, picked in this order: cats (by ID), names,
        /// catIDs, parentIDs, parentCats. Once an earlier argument is non-empty, the later ones are
        /// ignored. With names {"Sales"} and catIDs {5}, only the name filter runs and ID 5 plays
        /// no part. With no criterion every category is returned. The result is null when the
        /// datastore is null or nothing matches.
        /// </summary>
        public static List<WorkflowCategory> GetWorkflowCategories(IDALProvider datastore, WorkflowCategories workflowCats, WorkflowCategory[] cats, string[] names, int?[] catIDs, int?[] parentIDs, WorkflowCategory[] parentCats)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, workflowCats, cats, names, catIDs, parentIDs, parentCats);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            // refCats stays null unless a branch finds at least one category, so an empty
            // workflowCats and a filter with no hits look the same to the caller.
            List<WorkflowCategory> refCats = null;
            // The passed category objects are matched by ID alone, so an input whose Name differs
            // still finds its entry. The returned items are the instances held in workflowCats,
            // not the inputs.
            if (null != cats && cats.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13004);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, cats.Length);

                List<int> oldCatIDs = new List<int>();
                foreach (WorkflowCategory c in cats)
                {
                    oldCatIDs.Add(c.ID);
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13506, c.ID, c.Name);
                }

                // When no category carries one of these IDs, refCats is left null instead of
                // becoming an empty list.
                var targetCats = from n in workflowCats
                                 where oldCatIDs.Contains(n.ID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != names && names.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13008);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, names.Length);

                foreach (string name in names)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13506, null, name);
                }

                // Equality here is whatever the StringComparer class passed to Contains defines.
                // GetWorkflowCategory instead compares names case-insensitively under
                // CurrentUICulture.
                var targetCats = from n in workflowCats
                                 where names.Contains(n.Name, new StringComparer())
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != catIDs && catIDs.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13009);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, catIDs.Length);

                // Each entry is cast to int for the verbose trace, so every catIDs entry must have
                // a value. A null entry throws InvalidOperationException here, before any
                // filtering happens.
                foreach (int? id in catIDs)
                {
                    int ID = (int)id;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13506, ID, null);
                }

                // Each category's int ID is lifted to int? and compared with the array entries.
                var targetCats = from n in workflowCats
                                 where catIDs.Contains(n.ID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != parentIDs && parentIDs.Length > 0)
            {
                // Every parentIDs entry must have a value, because it is cast to int for tracing.
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13010);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, parentIDs.Length);

                foreach (int? id in parentIDs)
                {
                    int ID = (int)id;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13507, ID, null);
                }

                // Selects children of the listed parents. With parentIDs {3}, a category whose
                // ParentID is 3 is returned, while category 3 itself is returned only if its own
                // ParentID is also 3.
                var targetCats = from n in workflowCats
                                 where parentIDs.Contains(n.ParentID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != parentCats && parentCats.Length > 0)
            {
                // The parent category objects are reduced to their IDs, then matched against each
                // category's ParentID, just as in the parentIDs branch.
                List<int> pcatIDs = new List<int>();
                foreach (WorkflowCategory c in parentCats)
                {
                    pcatIDs.Add(c.ID);
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13507, c.ID, c.Name);
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13011);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, parentCats.Length);

                var targetCats = from n in workflowCats
                                 where pcatIDs.Contains(n.ParentID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13012);

                // No criterion was given, so the whole collection is copied into a new list. An
                // empty workflowCats still yields null.
                var targetCats = from n in workflowCats
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }

            // The count is traced only when something was found.
            if (null != refCats)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13006, refCats.Count);
            }
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refCats;
        }

        /// <summary>
        /// Finds one category by the first criterion present: cat (matched by ID), then name, then
        /// catID. When all three are missing, the result is null rather than any category. If cat
        /// is given but its ID is absent, null comes back even when name would match, because later
        /// criteria are not tried. When several categories match, First() returns the earliest one
        /// in workflowCats order.
        /// </summary>
        public static WorkflowCategory GetWorkflowCategory(IDALProvider datastore, WorkflowCategories workflowCats, WorkflowCategory cat, string name, int? catID)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, workflowCats, cat, name, catID);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            WorkflowCategory refCat = null;
            // A supplied category object takes precedence over name and catID, even when those are
            // also given.
            if (null != cat)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13013);

                var targetCats = from n in workflowCats
                                 where n.ID == cat.ID
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCat = targetCats.First();
                }
            }
            else if (null != name && name.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13014);

                // The comparison is case-insensitive under CurrentUICulture, so "sales" finds
                // "Sales". An item with a null Name never compares equal to a non-empty name.
                var targetCats = from n in workflowCats
                                 where string.Compare(n.Name, name, true, CultureInfo.CurrentUICulture) == 0
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCat = targetCats.First();
                }
            }
            else if (catID != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13015);

                // The cast cannot throw here, because this branch is entered only when catID has a
                // value.
                var targetCats = from n in workflowCats
                                 where n.ID == (int)catID
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCat = targetCats.First();
                }
            }

            // Information is traced only on a hit. A miss ends with just the exit trace.
            if (null != refCat)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13016);
            }
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refCat;
        }

        /// <summary>
        /// Applies the same criterion order and null rules as GetWorkflowCategories to serverCats:
        /// cats by ID, then names, catIDs, parentIDs, parentCats, otherwise all. Only the verbose
        /// trace message numbers differ from the workflow version.
        /// </summary>
        public static List<ServerCategory> GetServerCategories(IDALProvider datastore, ServerCategories serverCats, ServerCategory[] cats, string[] names, int?[] catIDs, int?[] parentIDs, ServerCategory[] parentCats)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, serverCats, cats, names, catIDs, parentIDs, parentCats);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            List<ServerCategory> refCats = null;
            if (null != cats && cats.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13004);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, cats.Length);

                List<int> oldCatIDs = new List<int>();
                // Input server categories are matched by ID alone. The returned objects are those
                // held in serverCats.
                foreach (ServerCategory c in cats)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13501, c.ID, c.Name);
                    oldCatIDs.Add(c.ID);
                }

                var targetCats = from n in serverCats
                                 where oldCatIDs.Contains(n.ID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != names && names.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13008);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, names.Length);

                foreach (string name in names)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13501, null, name);
                }

                // Name equality is decided by the StringComparer class, as in the
                // workflow-category list method.
                var targetCats = from n in serverCats
                                 where names.Contains(n.Name, new StringComparer())
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != catIDs && catIDs.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13009);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, catIDs.Length);

                // Every catIDs entry must have a value, because the cast for the trace throws on
                // null.
                foreach (int? id in catIDs)
                {
                    int ID = (int)id;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13501, ID, null);
                }

                var targetCats = from n in serverCats
                                 where catIDs.Contains(n.ID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != parentIDs && parentIDs.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13010);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, parentIDs.Length);

                foreach (int? id in parentIDs)
                {
                    int ID = (int)id;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13508, ID, null);
                }

                // Returns children of the listed parents, not the parents themselves. For
                // parentIDs {1, 2}, any server category whose ParentID is 1 or 2 is selected.
                var targetCats = from n in serverCats
                                 where parentIDs.Contains(n.ParentID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else if (null != parentCats && parentCats.Length > 0)
            {
                // Parent objects become IDs and are then compared with each server category's
                // ParentID.
                List<int> pcatIDs = new List<int>();
                foreach (ServerCategory c in parentCats)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13508, c.ID, c.Name);
                    pcatIDs.Add(c.ID);
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13011);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13005, parentCats.Length);

                var targetCats = from n in serverCats
                                 where pcatIDs.Contains(n.ParentID)
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13012);

                // An empty serverCats leaves refCats null, the same as the no-match case.
                var targetCats = from n in serverCats
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCats = targetCats.ToList();
                }
            }

            if (null != refCats)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13006, refCats.Count);
            }
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refCats;
        }

        /// <summary>
        /// Server-category counterpart of GetWorkflowCategory. It tries cat by ID, then a non-empty
        /// name, then catID, stops at the first one supplied, and returns the first match in
        /// serverCats order. It returns null when nothing is supplied or found.
        /// </summary>
        public static ServerCategory GetServerCategory(IDALProvider datastore, ServerCategories serverCats, ServerCategory cat, string name, int? catID)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, serverCats, cat, name, catID);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            ServerCategory refCat = null;
            if (null != cat)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13013);

                var targetCats = from n in serverCats
                                 where n.ID == cat.ID
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCat = targetCats.First();
                }
            }
            else if (null != name && name.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13014);

                // Case-insensitive comparison under CurrentUICulture. An empty name never reaches
                // this branch.
                var targetCats = from n in serverCats
                                 where string.Compare(n.Name, name, true, CultureInfo.CurrentUICulture) == 0
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCat = targetCats.First();
                }
            }
            else if (catID != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13015);

                var targetCats = from n in serverCats
                                 where n.ID == (int)catID
                                 select n;

                if (null != targetCats && targetCats.Count() > 0)
                {
                    refCat = targetCats.First();
                }
            }

            if (null != refCat)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13016);
            }
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refCat;
        }

        /// <summary>
        /// Filters allWorkflows by the first non-empty criterion, in this order: uaProjects (by
        /// ID), names, projIDs, catIDs, cats, statuses, otherwise all workflows. For instance, with
        /// projIDs {10} and statuses {2}, only workflows with ID 10 are returned, whatever their
        /// status. Null is returned when the datastore is null or when no workflow matches.
        /// </summary>
        public static List<Workflow> GetWorkflowProjects(IDALProvider datastore, Workflows allWorkflows, Workflow[] uaProjects, string[] names, int?[] projIDs, int?[] catIDs, WorkflowCategory[] cats, int?[] statuses)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, allWorkflows, uaProjects, names, projIDs, catIDs, cats, statuses);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            List<Workflow> refWFs = null;
            if (null != uaProjects && uaProjects.Length > 0)
            {
                // Workflow objects from the caller are reduced to IDs, so the result holds the
                // instances from allWorkflows rather than the inputs.
                List<int> pIDs = new List<int>();
                foreach (Workflow wf in uaProjects)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13505, wf.ID, wf.Name);
                    pIDs.Add(wf.ID);
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13042);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13043, uaProjects.Length);

                var targetWFs = from n in allWorkflows
                                where pIDs.Contains(n.ID)
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWFs = targetWFs.ToList();
                }
            }
            else if (null != names && names.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13044);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13043, names.Length);

                foreach (string name in names)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13505, null, name);
                }

                // Workflow names are matched through the StringComparer class, as in the category
                // methods.
                var targetWFs = from n in allWorkflows
                                where names.Contains(n.Name, new StringComparer())
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWFs = targetWFs.ToList();
                }
            }
            else if (null != projIDs && projIDs.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13064);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13043, projIDs.Length);

                // projIDs are workflow IDs. Each entry must have a value, because it is cast to
                // int for tracing.
                foreach (int? id in projIDs)
                {
                    int ID = (int)id;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13505, ID, null);
                }

                var targetWFs = from n in allWorkflows
                                where projIDs.Contains(n.ID)
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWFs = targetWFs.ToList();
                }
            }
            else if (null != catIDs && catIDs.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13045);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13043, catIDs.Length);

                // These are category IDs, compared with each workflow's CategoryID rather than its
                // ID. Each entry must have a value for the trace cast.
                foreach (int? id in catIDs)
                {
                    int ID = (int)id;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13510, ID, null);
                }

                var targetWFs = from n in allWorkflows
                                where catIDs.Contains(n.CategoryID)
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWFs = targetWFs.ToList();
                }
            }
            else if (null != cats && cats.Length > 0)
            {
                // Category objects become a list of int? so they can be compared with each
                // workflow's CategoryID cast to int?. A workflow in category 4 is kept when one of
                // the given categories has ID 4.
                List<int?> wfCatIDs = new List<int?>();
                foreach (WorkflowCategory c in cats)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13510, c.ID, c.Name);
                    wfCatIDs.Add((int?)c.ID);
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13046);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13043, cats.Length);

                var targetWFs = from n in allWorkflows
                                where wfCatIDs.Contains((int?)n.CategoryID)
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWFs = targetWFs.ToList();
                }
            }
            else if (null != statuses && statuses.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13047);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13043, statuses.Length);

                // Statuses are cast to int for tracing, so each entry must have a value. Matching
                // then tests each workflow's Status against the array.
                foreach (int? status in statuses)
                {
                    int Status = (int)status;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13509, Status);
                }

                var targetWFs = from n in allWorkflows
                                where statuses.Contains(n.Status)
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWFs = targetWFs.ToList();
                }
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13048);

                // No criterion was given, so every workflow is returned. An empty allWorkflows
                // yields null.
                var targetWFs = from n in allWorkflows
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWFs = targetWFs.ToList();
                }
            }

            if (null != refWFs)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13049, refWFs.Count);
            }
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refWFs;
        }

        /// <summary>
        /// Returns one workflow, chosen by uaProject (its ID), else by a non-empty name compared
        /// case-insensitively under CurrentUICulture, else by id. Only the first supplied criterion
        /// is tried. With no criterion, no match or a null datastore, the result is null. When
        /// names repeat, First() picks the earliest in allWorkflows.
        /// </summary>
        public static Workflow GetWorkflowProject(IDALProvider datastore, Workflows allWorkflows, Workflow uaProject, string name, int? id)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, allWorkflows, uaProject, name, id);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            Workflow refWF = null;
            // Only the ID of the passed workflow is used. Its other properties play no part in the
            // match.
            if (null != uaProject)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13069);

                var targetWFs = from n in allWorkflows
                                where n.ID == uaProject.ID
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWF = targetWFs.First();
                }
            }
            else if (null != name && name.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13070);

                var targetWFs = from n in allWorkflows
                                where string.Compare(n.Name, name, true, CultureInfo.CurrentUICulture) == 0
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWF = targetWFs.First();
                }
            }
            else if (id != null)
            {
                // The cast cannot throw, because this branch requires id to have a value.
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13071);

                var targetWFs = from n in allWorkflows
                                where n.ID == (int)id
                                select n;

                if (null != targetWFs && targetWFs.Count() > 0)
                {
                    refWF = targetWFs.First();
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refWF;
        }

        /// <summary>
        /// Filters allServers by the first non-empty criterion, in this order: uaServers, names,
        /// catIDs, cats, otherwise all servers. The result is null when the datastore is null or
        /// nothing matches.
        /// </summary>
        public static List<Server> GetWorkflowServers(IDALProvider datastore, Servers allServers, Server[] uaServers, string[] names, int?[] catIDs, ServerCategory[] cats)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, allServers, uaServers, names, catIDs, cats);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            List<Server> refSvs = null;
            // Unlike the other object arguments in this class, servers are matched by Name rather
            // than ID, using the StringComparer class. A passed server whose name is absent from
            // allServers therefore finds nothing.
            if (null != uaServers && uaServers.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13035);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13036, uaServers.Length);

                List<string> serverNames = new List<string>();
                foreach (Server server in uaServers)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13504, server.Name);
                    serverNames.Add(server.Name);
                }

                var targetSvs = from n in allServers
                                where serverNames.Contains(n.Name, new StringComparer())
                                select n;
                if (null != targetSvs && targetSvs.Count() > 0)
                {
                    refSvs = targetSvs.ToList();
                }
            }
            else if (null != names && names.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13037);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13036, names.Length);

                foreach (string name in names)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13504, name);
                }

                // Plain names take the same path as server objects, so both branches select the
                // same servers for the same names.
                var targetSvs = from n in allServers
                                where names.Contains(n.Name, new StringComparer())
                                select n;

                if (null != targetSvs && targetSvs.Count() > 0)
                {
                    refSvs = targetSvs.ToList();
                }
            }
            else if (null != catIDs && catIDs.Length > 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13038);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13036, catIDs.Length);

                // These are server-category IDs, compared with each server's CategoryID. Each
                // entry must have a value, because it is cast to int for tracing.
                foreach (int? id in catIDs)
                {
                    int ID = (int)id;
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13511, ID, null);
                }

                var targetSvs = from n in allServers
                                where catIDs.Contains(n.CategoryID)
                                select n;

                if (null != targetSvs && targetSvs.Count() > 0)
                {
                    refSvs = targetSvs.ToList();
                }
            }
            else if (null != cats && cats.Length > 0)
            {
                // Category objects become int? IDs and are matched against each server's
                // CategoryID cast to int?. A server in category 2 is kept when one of the given
                // categories has ID 2.
                List<int?> svCatIDs = new List<int?>();
                foreach (ServerCategory c in cats)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13511, c.ID, c.Name);
                    svCatIDs.Add((int?)c.ID);
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13039);
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13036, cats.Length);

                var targetSvs = from n in allServers
                                where svCatIDs.Contains((int?)n.CategoryID)
                                select n;

                if (null != targetSvs && targetSvs.Count() > 0)
                {
                    refSvs = targetSvs.ToList();
                }
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13040);

                // No criterion was given, so all servers are returned. An empty allServers yields
                // null.
                var targetSvs = from n in allServers
                                select n;

                if (null != targetSvs && targetSvs.Count() > 0)
                {
                    refSvs = targetSvs.ToList();
                }
            }

            if (null != refSvs)
            {
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13041, refSvs.Count);
            }
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refSvs;
        }

        /// <summary>
        /// Returns the users whose Role is one of tgtRoles, or every user when tgtRoles is null or
        /// empty. When tgtRoles holds one role, only users with exactly that Role value are kept,
        /// compared with the default equality that List.Contains uses for RoleType. Null is
        /// returned for a null datastore, a null allUsers, or when no user qualifies.
        /// </summary>
        public static List<User> GetAssignments(IDALProvider datastore, Users allUsers, List<RoleType> tgtRoles)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS, datastore, allUsers, tgtRoles);

            if (null == datastore)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12302);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            // A null allUsers returns null with only the exit trace and no error record, unlike
            // the null-datastore path above.
            if (null == allUsers)
            {
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return null;
            }

            List<User> refUsers = null;
            // An empty role list is treated like a missing one and selects every user.
            if (null != tgtRoles && tgtRoles.Count > 0)
            {
                var targetUsers = from n in allUsers
                                  where tgtRoles.Contains(n.Role)
                                  select n;

                if (null != targetUsers && targetUsers.Count() > 0)
                {
                    refUsers = targetUsers.ToList();
                }
            }
            else
            {
                var targetUsers = from n in allUsers
                                  select n;

                if (null != targetUsers && targetUsers.Count() > 0)
                {
                    refUsers = targetUsers.ToList();
                }
            }

            // No information message is traced here, so the log shows only entry and exit for this
            // method.
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return refUsers;
        }

        #endregion Methods 
    }
}
