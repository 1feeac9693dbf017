/*
 * Speeds up column display by loading CPS-SDK property groups in bulk when the framework raises
 * its prefetch event for a batch of CMOs. At startup it reflects over five CMO types and builds,
 * per type, a table from localized column name to the backend property group bit masks behind that
 * column. The event handler groups the batch by farm, collects the SDK objects behind session,
 * server and application CMOs, and passes each farm's collection to PreLoad. PreLoad turns the
 * requested column names into one group mask and asks the collection to load those groups. The
 * table must be built before the event fires, because every lookup indexes it by type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Reflection;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.CommonUI;

using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Utils.PrefetchCmos
{
    /// <summary>
    /// Attach onto Framework3 PrefetchCMO event to prefetch specified CPS-SDK
    /// GroupIDs mapped to columns when CMOs are asynchronously retrieved
    /// from low-level SDK layers.
    /// </summary>
    internal class PrefetchCmosHelper
    {
        /// <summary>
        /// Filled once by Initialize; each entry maps a CMO type to its column-name table. Every
        /// later lookup indexes this by type, so a type missing here raises KeyNotFoundException.
        /// </summary>
        private DictionaryOfCmoTypeToGroupIdsMapping m_cmoTypeToGroupIdsMapping = new DictionaryOfCmoTypeToGroupIdsMapping();

        /// <summary>
        /// Initialize the helper
        /// </summary>
        /// <param name="framework">PSE framework</param>
        public void Initialize(ICmiFramework3 framework)
        {
            // Builds the table before subscribing, so the handler never runs against an empty
            // mapping.
            LoadCpsSdkGroupIdsMetaData();
            framework.PrefetchCMOs += OnFrameworkPrefetchCMOs;
        }

        #region Accessors

        internal DictionaryOfCmoTypeToGroupIdsMapping CmoTypeToGroupIdsMapping
        {
            get { return m_cmoTypeToGroupIdsMapping; }
        }

        #endregion

        #region prefetch CPS-SDK Property Groups
        private void LoadCpsSdkGroupIdsMetaData()
        {
            BuildPropertyGroupIdsTableFor(typeof(UserSessionCmo));
            BuildPropertyGroupIdsTableFor(typeof(ServerSessionCmo));
            BuildPropertyGroupIdsTableFor(typeof(ServerCmo));
            BuildPropertyGroupIdsTableFor(typeof(ServerDetailsCmo));
            BuildPropertyGroupIdsTableFor(typeof(AppCmo));
        }

        /// <summary>
        /// Each public instance property with at least one DelegatingPropertyAttribute adds one
        /// column entry. Dictionary.Add throws if two properties share a localized column name, or
        /// if the same CMO type is built twice.
        /// </summary>
        private void BuildPropertyGroupIdsTableFor(Type cmoType)
        {
            DictionaryOfColumnNameToGroupIds entries = new DictionaryOfColumnNameToGroupIds();

            PropertyInfo[] pis = cmoType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo pi in pis)
            {
                object[] attrs = pi.GetCustomAttributes(typeof(DelegatingPropertyAttribute), false);
                if (attrs.Length > 0)
                {
                    List<int> groupIds = new List<int>();
                    // One mask per delegating attribute. It ORs the group ids of the backend
                    // property's non-default PropertyGroupAttributes, so groups 0x4 and 0x10 give
                    // 0x14. A backend property whose groups are all default gives 0, which later
                    // means nothing to load.
                    foreach (DelegatingPropertyAttribute attr in attrs)
                    {
                        PropertyInfo backendPropertyInfo = attr.BackEndType.GetProperty(attr.BackEndPropertyName);
                        attrs = backendPropertyInfo.GetCustomAttributes(typeof(Obrotro.CpsSdk.Base.PropertyGroupAttribute), false);
                        int id = 0;
                        foreach (Obrotro.CpsSdk.Base.PropertyGroupAttribute a in attrs)
                        {
                            if (!a.Default)
                            {
                                id = a.GroupId | id;
                            }
                        }
                        groupIds.Add(id);
                    }

                    attrs = pi.GetCustomAttributes(typeof(CmiDetailColumnAttribute), true);
                    // Assumes every delegating property also carries a CmiDetailColumnAttribute;
                    // otherwise indexing the empty array throws.
                    CmiDetailColumnAttribute attr2 = (CmiDetailColumnAttribute)attrs[0];
                    string columnName = ResString.GetColumnName(attr2.ColumnLocalisedNameID);

                    entries.Add(columnName, groupIds);
                }
            }

            m_cmoTypeToGroupIdsMapping.Add(cmoType, entries);
        }

        private void OnFrameworkPrefetchCMOs(object sender, PrefetchEventArgs args)
        {
            // Nothing to do for an empty batch.
            if (args.Cmos.Count == 0)
            {
                return;
            }
            // Only the first CMO's type name is checked, so the whole batch is accepted or skipped
            // on that one item.
            string cmoTypeName = args.Cmos[0].CboType.Name;
            if (cmoTypeName != CmoTypeName.USERSESSION.ToString()
                && cmoTypeName != CmoTypeName.SERVERSESSION.ToString()
                && cmoTypeName != CmoTypeName.SERVER.ToString()
                && cmoTypeName != CmoTypeName.MFAPP.ToString())
            {
                return;
            }
            Type cmoType = args.Cmos[0].GetType();

            // Each farm gets its own collections and its own PreLoad call, because each farm's SDK
            // objects are loaded separately.
            IDictionary<string, CollectionOfICmo> cmosByFarm = CmosByFarm.Sort(args.Cmos);
            foreach (CollectionOfICmo a in cmosByFarm.Values)
            {
                ILoadable loadable = null;
                bool foundLoadableObject = false;

                SessionCollection sessionCollection = new SessionCollection();
                ServerCollection serverCollection = new ServerCollection();
                AppCollection appCollection = new AppCollection();

                int groupsLoaded = 0;
                for (int index = 0; index < a.Count; index++)
                {
                    ICmo i = a[index];
                    if (typeof(SessionCmo).IsAssignableFrom(i.GetType()))
                    {
                        SessionCmo sessionCmo = i as SessionCmo;
                        // Keeps the first nonzero GroupsLoaded value seen in this farm's items as
                        // the mask of groups already present.
                        if (groupsLoaded == 0)
                        {
                            groupsLoaded = sessionCmo.CpsSession.GroupsLoaded;
                        }
                        sessionCollection.Add(sessionCmo.CpsSession);
                        loadable = sessionCollection;
                        // Session CMOs all go into one collection, but the mapping is chosen by
                        // subtype. The last matching item decides which type's table is used.
                        if (typeof(UserSessionCmo).IsAssignableFrom(i.GetType()))
                        {
                            cmoType = typeof(UserSessionCmo);
                        }
                        else
                        {
                            cmoType = typeof(ServerSessionCmo);
                        }
                        foundLoadableObject = true;
                    }
                    else if (typeof(ServerCmo).IsAssignableFrom(i.GetType()))
                    {
                        ServerCmo serverCmo = i as ServerCmo;
                        if (groupsLoaded == 0)
                        {
                            groupsLoaded = serverCmo.CpsServer.GroupsLoaded;
                        }
                        serverCollection.Add(serverCmo.CpsServer);
                        loadable = serverCollection;
                        cmoType = i.GetType();
                        foundLoadableObject = true;
                    }
                    else if (typeof(AppCmo).IsAssignableFrom(i.GetType()))
                    {
                        AppCmo appCmo = i as AppCmo;
                        if (groupsLoaded == 0)
                        {
                            groupsLoaded = appCmo.CpsApp.GroupsLoaded;
                        }
                        appCollection.Add(appCmo.CpsApp);
                        loadable = appCollection;
                        cmoType = i.GetType();
                        foundLoadableObject = true;
                    }
                }

                // Farms whose items are none of the three handled kinds are skipped.
                if (foundLoadableObject)
                {
                    PreLoad(cmoType, args.Properties, loadable, groupsLoaded);
                }
            }
        }

        public void PreLoad(Type cmoType, StringCollection properties, ILoadable loadable, int loadedGroups)
        {
            PreLoad(loadable, GetCpsSdkGroupIds(cmoType, properties, loadedGroups));
        }

        public void PreLoad(Type cmoType, StringCollection properties, ILoadable loadable)
        {
            PreLoad(loadable, GetCpsSdkGroupIds(cmoType, properties));
        }

        /// <summary>
        /// Catches and dumps every exception, so a failed prefetch never reaches the framework's
        /// event raiser.
        /// </summary>
        public static void PreLoad(ILoadable loadable, int groupIds)
        {
            try
            {
                loadable.LoadPropertyGroups(groupIds);
            }
            catch (System.Exception e)
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
            }
        }

        /// <summary>
        /// Gets the CpsSdk groupIds for a specific CMO type.
        /// </summary>
        /// <param name="cmoType">The CMO type.</param>
        /// <param name="properties">List of properties</param>
        /// <param name="groupsLoaded">An int representing property groups already loaded.</param>
        /// <returns>Int representation of groupids.</returns>
        public int GetCpsSdkGroupIds(Type cmoType, StringCollection properties, int groupsLoaded)
        {
            // The returned mask includes every bit of groupsLoaded, plus the bits added below.
            DictionaryOfColumnNameToGroupIds cmoTypeEntries = m_cmoTypeToGroupIdsMapping[cmoType];
            int groupsLoadedOrLoading = groupsLoaded;

            // Column names with no entry for this type are ignored.
            foreach (string columnName in properties)
            {
                List<int> groupIds;
                if (cmoTypeEntries.TryGetValue(columnName, out groupIds))
                {
                    foreach(int groupId in groupIds)
                    {
                        // A group id counts as loaded if it shares any bit with groupsLoaded. For
                        // one that doesn't, only its lowest set bit is added. For example, loaded
                        // 0x1 and id 0x14 yield 0x5. Id 0x3 with loaded 0x1 adds nothing.
                        if ((groupId != 0) && ((groupId & groupsLoaded) == 0))
                        {
                            for (int i = 0; i < 32; ++ i)
                            {
                                int bitset = groupId & (1 << i);
                                if (bitset != 0)
                                {
                                    groupsLoadedOrLoading |= bitset;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return groupsLoadedOrLoading;
        }

        /// <summary>
        /// Gets the CpsSdk groupIds for a specific CMO type.
        /// </summary>
        /// <param name="cmoType">The CMO type.</param>
        /// <param name="properties">List of properties</param>
        /// <returns>Int representation of groupids.</returns>
        public int GetCpsSdkGroupIds(Type cmoType, StringCollection properties)
        {
            return GetCpsSdkGroupIds(cmoType, properties, 0);
        }

        /// <summary>
        /// Checks to see if the column has associated properties that have been loaded.
        /// </summary>
        /// <param name="cmoType">CMO type</param>
        /// <param name="columnName">Column name</param>
        /// <param name="groupsLoaded">Int representing the groups which have been loaded.</param>
        /// <returns></returns>
        public bool IsCpsSdkGroupIdsLoaded(Type cmoType, string columnName, int groupsLoaded)
        {
            // Same type lookup as above; throws for an unregistered type.
            DictionaryOfColumnNameToGroupIds cmoTypeEntries = m_cmoTypeToGroupIdsMapping[cmoType];
            List<int> groupIds;
            if (cmoTypeEntries.TryGetValue(columnName, out groupIds))
            {
                foreach (int groupId in groupIds)
                {
                    // Uses the same overlap rule as GetCpsSdkGroupIds. A zero id needs nothing, so
                    // a column whose ids are all zero reports true.
                    if ((groupId != 0) && ((groupId & groupsLoaded) == 0))
                    {
                        return false;
                    }
                }
                return true;                
            }

            // A column missing from the table is reported as not loaded.
            return false;
        }
        #endregion

        /// <summary>
        /// Localized column name to one group mask per delegating attribute on that column's
        /// property.
        /// </summary>
        public class DictionaryOfColumnNameToGroupIds : Dictionary<string, List<int>> {}

        public class DictionaryOfCmoTypeToGroupIdsMapping : Dictionary<Type, DictionaryOfColumnNameToGroupIds> {}
    }
}
