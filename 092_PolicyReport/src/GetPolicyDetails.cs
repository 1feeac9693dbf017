/*
 * Builds a policy report for a farm reached through the MetaFrameCOM library. FillResultSet tries
 * the selected servers in turn, the local machine first, and stops at the first one whose policies
 * can all be read. The results go into two DataTables in the caller's DataSet: PolicyTable has one
 * row per policy, and UserPolicyTable has many rows per policy, linked by a shared POLICY_ID. Each
 * UserPolicyTable row holds a setting label, a rule status and a value text. The Fill* methods
 * rely on field state that must be set up first: localized strings and lookup tables, column
 * indexes, and the farm's zone list. If no server works, or the farm has no policies, the two
 * tables are replaced by one Error table holding a message.
 */
using System;
using System.Reflection;
using System.Text;
using System.Data;
using System.Collections;
using System.Resources;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using MetaFrameCOM;

namespace PolicyReport
{
  /// <summary>
  /// Keeps all working state in fields. Each FillResultSet call rebuilds the strings, lookup tables
  /// and DataTables. m_ServerList is the exception: once created, later calls on the same instance
  /// reuse it.
  /// </summary>
  public class GetPolicyDetails
  {
    /// <summary>
    /// Created by InitializeDataTables and added to the results DataSet, so the caller sees every
    /// row written here.
    /// </summary>
    private System.Data.DataTable m_policyTbl;
    /// <summary>
    /// Column positions in PolicyTable, captured as the columns are added so rows can be filled by
    /// index.
    /// </summary>
    private int m_pKeyIdx;
    private int m_nameIdx;
    private int m_descIdx;
    private int m_prioIdx;
    private int m_enabIdx;
    /// <summary>
    /// Holds every setting and filter row, each tagged with the POLICY_ID of its policy in
    /// m_policyTbl.
    /// </summary>
    private System.Data.DataTable m_userPolicyTable;
    /// <summary>
    /// Column positions in UserPolicyTable: POLICY_ID, UserPolicy label, RuleStatus and Value, in
    /// that order.
    /// </summary>
    private int m_fKeyIdx;
    private int m_userIdx;
    private int m_ruleIdx;
    private int m_valuIdx;
    /// <summary>
    /// Maps the four MetaFramePolicyConfig values to localized status labels. A value outside those
    /// four looks up null.
    /// </summary>
    private System.Collections.Hashtable m_policyCfg;
    /// <summary>
    /// Maps each virtual channel class to the localized prefix used in bandwidth row labels.
    /// </summary>
    private System.Collections.Hashtable m_vcClasses;
    /// <summary>
    /// Maps MetaFrameVCMapping values (disabled, enabled, read-only) to the labels used in the
    /// client drive mapping row.
    /// </summary>
    private System.Collections.Hashtable m_policyVCMapping;
    /// <summary>
    /// Maps zone preference codes, held as the strings "0" to "11", to localized group labels.
    /// </summary>
    private System.Collections.Hashtable m_zonePrefMapping;
    /// <summary>
    /// Zone names of the farm being read. Rebuilt on each server attempt, before any policy is
    /// walked, and used to seed the zone preference row.
    /// </summary>
    private System.Collections.ArrayList m_allZones;
    /// <summary>
    /// Localized texts loaded by InitializeMemberVariables. configuredPercent is a format string
    /// filled with two arguments (percentage and derived limit); unconfiguredPercent takes only the
    /// percentage.
    /// </summary>
    private string KbPerSecond;
    private string bandwidthLimitRule;
    private string bandwidthPercentageLimitRule;
    private string unconfiguredPercent;
    private string configuredPercent;
    private string notConfigured;
    /// <summary>
    /// Written into Value, and in one filter row into RuleStatus, when a rule has no detail to
    /// show.
    /// </summary>
    private string blank;
    private string enabled;
    private string disabled;
    private string unknown;
    /// <summary>
    /// Created on first need in FillInPolicyFilterData with that call's farm and ComMgr, then
    /// reused by every later policy on this instance.
    /// </summary>
    private ServerList m_ServerList;
    /// <summary>
    /// On return, results holds either PolicyTable and UserPolicyTable, or only an Error table.
    /// results must not already hold tables with those two names, because DataSet.Tables.Add
    /// rejects duplicate names. hideUnconfigured drops every UserPolicyTable row whose RuleStatus
    /// is the localized "not configured" text.
    /// </summary>
    internal void FillResultSet(DataSetReportType report,
                                DataSet results,
                                Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSelection mfcomServerSelection,
                                bool hideUnconfigured)
    {

      // Set only after one server's whole policy loop finishes. It stops the server loop, and it
      // decides between normal output and the Error table.
      bool success = false;

      // Must run before anything else: every Fill* method reads the localized strings and lookup
      // tables it sets.
      InitializeMemberVariables();

      // The two tables are created once per call and kept for every server attempt. A failed
      // attempt clears their rows instead of replacing them, so the DataSet always holds these
      // same objects.
      InitializeDataTables(ref m_policyTbl, ref m_userPolicyTable);
      results.Tables.Add(m_policyTbl);
      results.Tables.Add(m_userPolicyTable);

      // Get information from all the selected servers
      Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject[] serverList = mfcomServerSelection.FilteredSelection;

      // do the local server first because selecting the zone based preferred dedcated servers assumes
      // getting connected to local farm first.
      ArrayList serverNames = new ArrayList(serverList.Length);
      // string.Equals is ordinal and case-sensitive, so a selected name differing only in case
      // from the machine name is not moved to the front.
      string localName = System.Environment.MachineName;
      // Example: a selection of [A, LOCAL, B] on machine LOCAL gives [LOCAL, A, B]. If several
      // entries match, each is inserted at index 0, so they end up in reverse order.
      foreach (Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.SelectedObject server in serverList)
      {
        if (localName.Equals(server.Name))
        {
          serverNames.Insert(0, server.Name);
        }
        else
        {
          serverNames.Add(server.Name);
        }
      }
      serverList = null;  // all done with this
      
      // Servers are tried in order. After a full read succeeds, no further server is contacted.
      foreach (string serverName in serverNames)
      {
        // Each attempt gets its own ComMgr for the security calls, and the finally block disposes
        // it.
        ComMgr obrotroCom = new ComMgr();
        try
        {
          // With throwOnError set, an unknown ProgID or unreachable server raises an exception.
          // The COM and cast errors that can occur here derive from SystemException, so the outer
          // handler catches them and the loop moves to the next server.
          Type type = Type.GetTypeFromProgID("MetaFrameCOM.MetaFrameFarm", serverName, true);
          object mfObj = System.Activator.CreateInstance(type);

          // use common interface available between win and unix else downcast to supporting interface
          IMetaFrameFarm3 mfFarm = (IMetaFrameFarm3)mfObj;
          // Security is applied to the farm proxy before any other call is made on it.
          ComUtil.SetClientSecurity(mfFarm, typeof(IMetaFrameFarm3), obrotroCom);

          // Initialize is called before Zones or WinFarmObject3 are read.
          mfFarm.Initialize(MetaFrameObjectType.mfObjectFarm); // winstation server only
          // SetSecurityForList returns the zone objects as an object array. Each one is cast to
          // IMetaFrameZone3 below; a failed cast is an InvalidCastException and lands in the outer
          // handler.
          object[] results2 = ComUtil.SetSecurityForList(mfFarm.Zones, typeof(IMetaFrameZones), typeof(MetaFrameCOM.MetaFrameZone), obrotroCom);
          int tempCount = results2.Length;
          // Replaces any zone list left from an earlier attempt, so zone rows only name zones of
          // the farm now being read.
          m_allZones = new ArrayList(tempCount);
          foreach (IMetaFrameZone3 zone in results2) { m_allZones.Add(zone.ZoneName); }

          // will throw an exception if the server does not implement winstation server
          IMetaFrameWinFarm3 winFarm = mfFarm.WinFarmObject3; 
          // Failures up to this point skip the inner handler. The outer SystemException handler
          // clears the tables instead.
          IMetaFramePolicies policies = winFarm.get_Policies(MetaFrameObjectType.mfObjectPolicy);
          // Any failure while reading policies lands in the handler below. success stays
          // false, so the loop moves on to the next server. The tables are cleared on this
          // path.
          try
          {
            // Policies are numbered 0, 1, 2 … in enumeration order. The third policy gets key 2 in
            // both tables, which is what links its PolicyTable row to its UserPolicyTable rows.
            // The count restarts on each server, which is harmless because a failed attempt leaves
            // both tables empty.
            int pKey = 0;
            System.Collections.IEnumerator policyEnumerator = ComUtil.SetSecurityForList(policies, typeof(IMetaFramePolicies), typeof(IMetaFramePolicy5), obrotroCom).GetEnumerator();
            while (policyEnumerator.MoveNext())
            {
              IMetaFramePolicy5 aPolicy = (IMetaFramePolicy5)policyEnumerator.Current;
              // This call order also sets the row order for each policy: the PolicyTable row, then
              // the setting rows, then the filter rows.
              FillInPolicyData(aPolicy, pKey);
              FillInPolicySettings(aPolicy, pKey);
              FillInPolicyFilterData(aPolicy, pKey, mfFarm, obrotroCom);

              // Select scans the whole table, but rows from earlier policies that matched were
              // already deleted and accepted, so only the current policy's rows are removed.
              if (hideUnconfigured)
              {
                // remove rows with the "not configured" rule status value
                string filter = "RuleStatus = '" + notConfigured.Replace("'", "''") + "'";
                System.Data.DataRow[] rows = m_userPolicyTable.Select(filter);
                foreach (System.Data.DataRow row in rows)
                {
                  // Delete only marks the row. The AcceptChanges below removes it from the table.
                  row.Delete();
                }
              }
              // Runs after every policy, even without hideUnconfigured. It commits the added rows
              // (leaving them Unchanged) as well as the deletions.
              m_userPolicyTable.AcceptChanges();

              pKey++;
            }
            // Reached only if every policy of this farm was read without an exception.
            success = true;
          }
          catch (Exception error)
          {
            // ignore problems while reading the policies to this point
            m_policyTbl.Rows.Clear();
            m_userPolicyTable.Rows.Clear();
          }
        }
        catch (System.SystemException)
        {
          // every few runs the connect to the obrotro farm fails, clear RS, try next farm
          results.Tables["PolicyTable"].Rows.Clear();
          // Looks the tables up by name. These are the same objects as m_policyTbl and
          // m_userPolicyTable, so the next server starts from empty tables.
          results.Tables["UserPolicyTable"].Rows.Clear();
        }
        finally
        {
		  // Disposes this attempt's ComMgr whether the attempt succeeded or failed, before the
		  // next server is tried.
		  if (obrotroCom != null)
			  obrotroCom.Dispose();
        }
        // The first successful farm ends the search. Its rows are the only data in the report.
        if (success)
          break; // if there is data, dont connect to any more farms                        

      } // end foreach (string serverName in serverNames)

      // if no success connecting to any farm, indicate this
      if (!success)
      {
        // Removes both data tables, so a caller sees only the Error table. It holds one string
        // column, Text, with one row.
        results.Tables.Clear();
        System.Data.DataTable z = new System.Data.DataTable("Error");
        z.Columns.Add("Text", typeof(string));
        string strError = PolicyReport.Resources.GetString("FailedToConnect");
        // The DataRow only carries the values: r is never added to z. LoadDataRow with
        // fAcceptChanges true inserts them as a new row in the Unchanged state.
        System.Data.DataRow r = z.NewRow();
        r["Text"] = strError;
        z.LoadDataRow(r.ItemArray, true);                 
        results.Tables.Add(z);                
        // The same localized message goes into the table and to the report's error log.
        report.LogError(strError);
        return;
      }

      // if results table is empty, alert user
      if (results.Tables["PolicyTable"].Rows.Count == 0 && 
          results.Tables["UserPolicyTable"].Rows.Count == 0)
      {
        // Reached only after a success. FillInPolicyData adds a PolicyTable row for every policy,
        // so both tables are empty only when the farm returned no policies. The message is logged
        // as a warning, not an error.
        results.Tables.Clear();
        System.Data.DataTable z = new System.Data.DataTable("Error");
        z.Columns.Add("Text", typeof(string));
        string strError = PolicyReport.Resources.GetString("ErrorNoDataToReport");
        System.Data.DataRow r = z.NewRow();
        r["Text"] = strError;
        z.LoadDataRow(r.ItemArray, true);
        results.Tables.Add(z);
        report.LogWarning(strError);
      }
    }
    /// <summary>
    /// Adds the single summary row for one policy, keyed by the same value the setting and filter
    /// rows get.
    /// </summary>
    internal void FillInPolicyData(IMetaFramePolicy5 policy, int key)
    {
      System.Data.DataRow r = m_policyTbl.NewRow();
      r[m_pKeyIdx] = key;
      r[m_nameIdx] = policy.name;
      // A null or empty description is shown as the localized blank-cell text rather than an empty
      // cell.
      if ((policy.Description == null) || (policy.Description == ""))
        r[m_descIdx] = blank;
      else
        r[m_descIdx] = policy.Description;
      // Priority goes into a string column, so the DataTable stores its text form.
      r[m_prioIdx] = policy.Priority;
      // Only an Enabled value of exactly 1 shows as enabled. Zero or any other number shows as
      // disabled.
      r[m_enabIdx] = (policy.Enabled == 1) ? enabled : disabled;
      m_policyTbl.Rows.Add(r);
    }
    /// <summary>
    /// LoadData must run before the SessionPolicy, SessionPolicy2, SessionPolicy3 and UserPolicy2
    /// reads in the four section methods.
    /// </summary>
    internal void FillInPolicySettings(IMetaFramePolicy5 policy, int key)
    {
      // preload the policy content, skip the applications content
      policy.LoadData(1);

      // The sections run in this order, so a policy's rows appear as bandwidth, then client
      // devices, then security, then user workspace.
      FillInBandwidthPolices(policy, key);
      FillInClientDevicePolices(policy, key);
      FillInSecurityPolicies(policy, key);
      FillInUserWorkspacePolicies(policy, key);

    }
    /// <summary>
    /// Adds the session and user workspace rows. The shadowing rows from FillInShadowPolices are
    /// inserted between content redirection and the link speed rows.
    /// </summary>
    internal void FillInUserWorkspacePolicies(IMetaFramePolicy5 policy, int key)
    {
      System.Data.DataRow r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("LimitConcurrentSessionsRule"); // 1
      // The rule status comes from SessionPolicy, but the limit itself is read from UserPolicy2.
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.UserSessionRule];
      if (policy.SessionPolicy.UserSessionRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
        r[m_valuIdx] = policy.UserPolicy2.ConcurrentSessionsLimit;
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ZonePreferenceFailoverRule"); // 2
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.ZonePreferenceRule];
      if (policy.SessionPolicy.ZonePreferenceRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // Foreach zone is policy, if not otherwise configured set it to NoPreference
        SortedList zpo = new SortedList(m_allZones.Count);
        // Every known zone starts as "no preference", so zones missing from the policy's order
        // list still appear in the value.
        string strNoPref = PolicyReport.Resources.GetString("ZonePref_NoPreference");
        // SortedList.Add rejects duplicate keys. A repeated zone name throws, which ends this
        // server's attempt through the inner handler.
        foreach (string zname in m_allZones) { zpo.Add(zname, strNoPref); }

        IMetaFrameMultiString2 zoneOrder = policy.SessionPolicy.ZonePreferenceOrder;
        int count = zoneOrder.Count;
        // With an empty order list the value is just the no-preference text, not a list naming
        // each zone.
        if (count > 0)
        {
          for (int i = 0; i < count; i++)
          {
            IMetaFrameMultiString2 cols = zoneOrder.get_ItemEx(i);
            // Entry i has the zone name at position 0, and its preference code comes from
            // get_Item(i). Example: zones East and West with one entry (West, "1") give "East :
            // <no preference>, West : <primary group>". A zone not in m_allZones is added by the
            // indexer.
            zpo[cols.get_Item(0)] = m_zonePrefMapping[zoneOrder.get_Item(i)];
          }

          StringBuilder pzo = new StringBuilder();
          // SortedList keys are sorted, so zones are listed alphabetically rather than in
          // preference order.
          foreach (string zname in zpo.Keys)
          {
            if (pzo.Length > 0)
              pzo.Append(", ");
            // An unmapped code looks up null, which AppendFormat renders as empty text after the
            // colon.
            pzo.AppendFormat("{0} : {1}", zname, zpo[zname]);
          }
          r[m_valuIdx] = pzo.ToString();
        }
        else
        {
          r[m_valuIdx] = strNoPref;
        }
      }
      else
      {
        r[m_valuIdx] = blank;
      }
      m_userPolicyTable.Rows.Add(r);

      //ContentRedirectionRule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ContentRedirectionRule"); // 3
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.SCRRule];
      if (policy.SessionPolicy.SCRRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // Any nonzero UseSCR counts as using redirection.
        if (policy.SessionPolicy.UseSCR != 0)
          r[m_valuIdx] = PolicyReport.Resources.GetString("UseServerClientRedirection");
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotUseServerClientRedirection");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //shadow password management & streams....
      FillInShadowPolices(policy, key);

      //"do not estimate client's link connection speed"
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      // These rows carry only a status. Their Value is always the blank text.
      r[m_userIdx] = PolicyReport.Resources.GetString("DoNotEstimateCLTRule"); // 88
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.EstimateCLTRule)];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //"do not use client's link connection speed"
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("DoNotUseCLTRule"); // 89
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.UseCLTRule)];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //CentralCredentialStoreRule 
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("CentralCredentialStoreRule"); // 306
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy3.MPMStoreRule)];
      // The store path is written whatever the rule status is, unlike most rows, which blank the
      // value when the rule is not enabled.
      r[m_valuIdx] = policy.SessionPolicy3.MPMStoreUNC;
      m_userPolicyTable.Rows.Add(r);

      //DoNotUsePasswordManagerRule 
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("DoNotUsePasswordManagerRule"); // 305
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy3.MPMUsageRule)];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // StreamedAppsDeliveryProtocolRule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ConfigureStreamedAppsDeliveryProtocolRule"); // 743
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy3.StreamedAppDeliveryRule)];
      // Only the not-configured status gives a blank value. Enabled, disabled or unknown all go on
      // to the option test, where exactly 2 picks ForceServerAccess and any other value picks
      // ForceStreamedDelivery.
      if (MetaFramePolicyConfig.mfPolicyConfigNotConfigured == policy.SessionPolicy3.StreamedAppDeliveryRule)
      { // policy not configured
        r[m_valuIdx] = blank;
      }
      else if (2 == policy.SessionPolicy3.StreamedAppDeliveryOption)
      {
        r[m_valuIdx] = PolicyReport.Resources.GetString("ForceServerAccess");
      }
      else
      {
        r[m_valuIdx] = PolicyReport.Resources.GetString("ForceStreamedDelivery");
      }
      m_userPolicyTable.Rows.Add(r);
    }
    /// <summary>
    /// Adds the shadowing rows. The account list rows are added only when shadowing is enabled and
    /// the list is non-empty.
    /// </summary>
    internal void FillInShadowPolices(IMetaFramePolicy5 policy, int key)
    {
      System.Data.DataRow r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ShadowingConfigurationRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.ShadowRule)];
      if (policy.SessionPolicy.ShadowRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.AllowShadow != 0)
        {
          // Flags are appended to the base text with " : " between them. Allowed with both flags
          // gives "<allowed> : <must notify> : <no input>".
          System.Text.StringBuilder configDetail = new System.Text.StringBuilder();
          configDetail.Append(PolicyReport.Resources.GetString("ShadowingAllowed"));
          if (policy.SessionPolicy.MustNotifyShadowee != 0)
            configDetail.AppendFormat(" : {0}", PolicyReport.Resources.GetString("ShadowMustNotify"));
          if (policy.SessionPolicy.DisableShadowerInput != 0)
            configDetail.AppendFormat(" : {0}", PolicyReport.Resources.GetString("ShadowNoInput"));
          r[m_valuIdx] = configDetail.ToString();
        }
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("ShadowingNotAllowed");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // The permissions row is always added, with status only.
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ShadowUserPermissionsRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.ShadowUsersRule)];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      if (policy.SessionPolicy.ShadowRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        MetaFrameMyAccounts accounts = policy.SessionPolicy.AllowedShadowAccounts;
        if (accounts != null && accounts.Count > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("ShadowingAllowedAccounts");
          // The status is fixed to the enabled label because these rows exist only when shadowing
          // is enabled.
          r[m_ruleIdx] = m_policyCfg[MetaFramePolicyConfig.mfPolicyConfigEnabled];
          foreach (IMetaFrameMyAccount account in accounts)
          {
            r[m_valuIdx] += account.AAName + "\\" + account.AccountName + " ";
          }
          m_userPolicyTable.Rows.Add(r);
        }
        accounts = policy.SessionPolicy.DeniedShadowAccounts;
        if (accounts != null && accounts.Count > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("ShadowingDeniedAccounts");
          r[m_ruleIdx] = m_policyCfg[MetaFramePolicyConfig.mfPolicyConfigEnabled];
          foreach (IMetaFrameMyAccount account in accounts)
          {
            r[m_valuIdx] += account.AAName + "\\" + account.AccountName + " ";
          }
          m_userPolicyTable.Rows.Add(r);
        }
      }
    }
    /// <summary>
    /// Adds the whole-session limit, then two rows for each virtual channel, then the visual and
    /// compression rows.
    /// </summary>
    internal void FillInBandwidthPolices(IMetaFramePolicy5 policy, int key)
    {
      System.Data.DataRow r;

      // Stays 0 unless the session limit is enabled. Zero means the percentage rows cannot show a
      // derived figure.
      int bwLimitOfAllVCs = 0;

      //Entire Session BW Limit
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("EntireSessionBWLimitRule");
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.SessionBandwidthRule];
      if (policy.SessionPolicy.SessionBandwidthRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // The limit number is followed by the localized unit text, such as "1000 <KbPerSecond>".
        r[m_valuIdx] = policy.SessionPolicy.SessionBandwidthLimit + " " + KbPerSecond;
        bwLimitOfAllVCs = policy.SessionPolicy.SessionBandwidthLimit;
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);
      //VC bandwidth limits
      System.Array eachVC = policy.SessionPolicy.VCPolicies;
      // The foreach casts each array element to IMetaFrameVCPolicy2. An element of another type
      // throws, ending this server's attempt.
      foreach (IMetaFrameVCPolicy2 vc in eachVC)
      {
        // BW Limit for each VC
        r = m_userPolicyTable.NewRow();
        r[m_fKeyIdx] = key;
        // The label is the class prefix plus the rule text. A class missing from m_vcClasses looks
        // up null, so the label starts with just the space.
        r[m_userIdx] = m_vcClasses[vc.VCClass] + " " + bandwidthLimitRule;
        r[m_ruleIdx] = m_policyCfg[vc.BandwidthPolicy];
        if (vc.BandwidthPolicy == MetaFramePolicyConfig.mfPolicyConfigEnabled)
          r[m_valuIdx] = vc.BandwidthLimit + " " + KbPerSecond;
        else
          r[m_valuIdx] = blank;
        m_userPolicyTable.Rows.Add(r);

        // BW percentage limit for each VC
        IMetaFrameVCPolicy2 vc2 = vc as IMetaFrameVCPolicy2;
        if (vc2 != null)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = m_vcClasses[vc2.VCClass] + " " + bandwidthPercentageLimitRule;
          r[m_ruleIdx] = m_policyCfg[vc2.BandwidthPercentagePolicy];
          if (vc2.BandwidthPercentagePolicy == MetaFramePolicyConfig.mfPolicyConfigEnabled)
          {
            // The derived limit uses integer arithmetic, multiplying before dividing. A 1000
            // session limit and 25 percent give 250; a 30 limit and 33 percent give 9.
            if (bwLimitOfAllVCs > 0)
              r[m_valuIdx] = string.Format(configuredPercent, vc2.BandwidthPercentageLimit, bwLimitOfAllVCs * vc2.BandwidthPercentageLimit / 100);
            else
              r[m_valuIdx] = string.Format(unconfiguredPercent, vc2.BandwidthPercentageLimit);
          }
          else
            r[m_valuIdx] = blank;
          m_userPolicyTable.Rows.Add(r);
        }
      } // end foreach VCPolicy

      //SSIALossyCompressionRule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("SSIALossyCompressionRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.SSIALossyCompRule)];
      if (policy.SessionPolicy.SSIALossyCompRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.EnableSSIALossyComp != 0)
        {
          // Compression level and threshold are formatted only when lossy compression is enabled
          // under an enabled rule. Otherwise the value is the "do not use" text or blank.
          string lossyCompression = "";
          if (policy.SessionPolicy.SSIALossyCompLevel == MetaFrameCompressionLevel.mfClidentCompHigh)
            lossyCompression = PolicyReport.Resources.GetString("HighCompression");
          else if (policy.SessionPolicy.SSIALossyCompLevel == MetaFrameCompressionLevel.mfClidentCompMedium)
            lossyCompression = PolicyReport.Resources.GetString("MediumCompression");
          else if (policy.SessionPolicy.SSIALossyCompLevel == MetaFrameCompressionLevel.mfClidentCompLow)
            lossyCompression = PolicyReport.Resources.GetString("LowCompression");
          else
            lossyCompression = unknown;
          if (policy.SessionPolicy.EnableLossyCompThreshold != 0)
          {
            // Integer division truncates: 56000 becomes 56 and 999 becomes 0.
            int compressThreshold = policy.SessionPolicy.LossyCompThreshold / 1000;
            r[m_valuIdx] = string.Format(PolicyReport.Resources.GetString("RestrictCompressionThreshold"), lossyCompression, compressThreshold);
          }
          else
          {
            // With no threshold set, the value is just the compression level text.
            r[m_valuIdx] = lossyCompression;
          }
        }
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotUseSSIALossyCompression");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //Window drag & Wallpaper rules
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("WallpaperRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.WallpaperRule)];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // The wallpaper and menu animation rows carry only a status.
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("MenuAnimationsRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.MenuAnimationRule)];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("WindowDraggingRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.DragWithContentsRule)];
      // Dragging with contents shows enabled or disabled text only under an enabled rule.
      if (policy.SessionPolicy.DragWithContentsRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.EnableDragWithContents != 0)
          r[m_valuIdx] = PolicyReport.Resources.GetString("EnableDragWithContents");
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("DisableDragWithContents");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);            
    }
    /// <summary>
    /// Adds rows for client devices: audio, drives, printers, TWAIN, clipboard and ports, in that
    /// order.
    /// </summary>
    internal void FillInClientDevicePolices(IMetaFramePolicy5 policy, int key)
    {
      System.Data.DataRow r;

      // Disable ACU RULE
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("DisableACURule");
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.ACURule];
      // The rule status alone tells the user whether auto client update is disabled.
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // Client Microphones Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ClientMicrophonesRule");
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.MicrophoneRule];
      if (policy.SessionPolicy.MicrophoneRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.EnableMicrophone != 0)
          r[m_valuIdx] = PolicyReport.Resources.GetString("UseClientMicrophones");
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotUseClientMicrophones");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);              

      //Client Audio Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ClientAudioRule"); // 9
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.SoundQualityRule];
      if (policy.SessionPolicy.SoundQualityRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.SoundQualitySetting == MetaFrameSoundQuality.mfHighSoundOn)
          r[m_valuIdx] = PolicyReport.Resources.GetString("HighSoundQuality");
        else if (policy.SessionPolicy.SoundQualitySetting == MetaFrameSoundQuality.mfMedSoundOn)
          r[m_valuIdx] = PolicyReport.Resources.GetString("MediumSoundQuality");
        else if (policy.SessionPolicy.SoundQualitySetting == MetaFrameSoundQuality.mfLowSoundOn)
          r[m_valuIdx] = PolicyReport.Resources.GetString("LowSoundQuality");
        else
          r[m_valuIdx] = unknown;
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // Client Speakers Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("SpeakersRule"); // 10
      // This status field is itself the rule. Enabled means mapping is turned off, so it shows
      // DisableAudioMapping. Disabled shows EnableAudioMapping. Any other status gives blank.
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.DisableClientAudioMapping];
      if (policy.SessionPolicy.DisableClientAudioMapping == MetaFramePolicyConfig.mfPolicyConfigEnabled)
        r[m_valuIdx] = PolicyReport.Resources.GetString("DisableAudioMapping");
      else if (policy.SessionPolicy.DisableClientAudioMapping == MetaFramePolicyConfig.mfPolicyConfigDisabled)
        r[m_valuIdx] = PolicyReport.Resources.GetString("EnableAudioMapping");
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // Client Drive Connection Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ClientDriveConnectionRule"); // 11
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.ConnectCDRule];
      if (policy.SessionPolicy.ConnectCDRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // Any nonzero ConnectCDAtLogon counts as connecting drives at logon.
        if (policy.SessionPolicy.ConnectCDAtLogon != 0)
          r[m_valuIdx] = PolicyReport.Resources.GetString("ConnectDrivesAtLogon");
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotConnectDrivesAtLogon");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //Client Drive Mappings Rule
      r = m_userPolicyTable.NewRow();
      // Set first so the value stays blank when the rule is not enabled, or when no client drive
      // channel is found among the VC policies.
      r[m_valuIdx] = blank;
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ClientDriveMappingsRule");  //12
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.DisableClientDriveMapping)];
      if (policy.SessionPolicy.DisableClientDriveMapping == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // VCPolicies is cast to Array for enumeration. Only the first client-drive class entry is
        // used: break stops the scan.
        foreach (IMetaFrameVCPolicy2 vc in (System.Array)policy.SessionPolicy.VCPolicies)
          if (vc.VCClass == MetaFrameVCClass.mfCDVCClass)
          {
            IMetaFrameCDPolicy cd = vc.CDPolicy;
            // Each drive type is labelled with its mapping text. A mapping value missing from
            // m_policyVCMapping looks up null, leaving that label with nothing after it.
            r[m_valuIdx] = PolicyReport.Resources.GetString("FloppyDriveMapping") + " " + m_policyVCMapping[cd.FloppyMapping] + ", " +
              PolicyReport.Resources.GetString("HardDriveMapping") + " " + m_policyVCMapping[cd.HardDiskMapping] + ", " +
              PolicyReport.Resources.GetString("CDROMDriveMapping") + " " + m_policyVCMapping[cd.CDROMMapping] + ", " +
              PolicyReport.Resources.GetString("ClientNetworkDriveMapping") + " " + m_policyVCMapping[cd.NetDriveMapping];
            break;
          }
      }
      m_userPolicyTable.Rows.Add(r);

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("AsyncDiskWritesRule");
      // The async writes setting is treated directly as a rule status, with no detail value.
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy2.CDMAsyncWrites];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //Auto Create Printers Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("AutoCreatePrintersRule"); // 13
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.ConnectCPRule];
      if (policy.SessionPolicy.ConnectCPRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.ConnectCPAtLogon != 0)
        {
          // Device types other than all, default-only or local-only show as unknown.
          if (policy.SessionPolicy.ConnectCPDeviceType == MetaFrameACCPDeviceType.mfACCPAll)
            r[m_valuIdx] = PolicyReport.Resources.GetString("AutoCreateAllClientPrinters");
          else if (policy.SessionPolicy.ConnectCPDeviceType == MetaFrameACCPDeviceType.mfACCPPrinterDefault)
            r[m_valuIdx] = PolicyReport.Resources.GetString("AutoCreateOnlyDefaultClientPrinter");
          else if (policy.SessionPolicy.ConnectCPDeviceType == MetaFrameACCPDeviceType.mfACCPPrinterLocal)
            r[m_valuIdx] = PolicyReport.Resources.GetString("AutoCreateOnlyLocalClientPrinters");
          else
            r[m_valuIdx] = unknown;
        }
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotAutoCreateClientPrinters");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("LegacyClientPrintersRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy3.LegacyClientPrintersRule)];
      if (policy.SessionPolicy3.LegacyClientPrintersRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // Exactly 1 gives the dynamic printer text. Any other value gives the old-style text.
        if (1 == policy.SessionPolicy3.LegacyClientPrinters)
        {
          r[m_valuIdx] = PolicyReport.Resources.GetString("CreateDynamicPrinters");
        }
        else
        {
          r[m_valuIdx] = PolicyReport.Resources.GetString("CreateOldStylePrinters");
        }
      }
      else
      {
        r[m_valuIdx] = blank;
      }
      m_userPolicyTable.Rows.Add(r);

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("PrinterPropertiesRetentionRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy3.ModifiedPrinterPropertiesRule)];
      if (policy.SessionPolicy3.ModifiedPrinterPropertiesRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        string strVal;
        // The switch picks a resource key rather than the text, and the lookup follows. Any value
        // other than the two named cases maps to the held-in-profile key.
        switch (policy.SessionPolicy3.ModifiedPrinterProperties)
        {
          case MetaFrameModifiedPrinterProperties.mfMPSaveOnClient:
            strVal = "PrinterPropertiesSavedOnClient";
            break;
          case MetaFrameModifiedPrinterProperties.mfMPRetainInUserProfile:
            strVal = "PrinterPropertiesRetainedInUserProfile";
            break;
          default:
            strVal = "PrinterPropertiesHeldInProfile";
            break;
        }
        r[m_valuIdx] = PolicyReport.Resources.GetString(strVal);
      }
      else
      {
        r[m_valuIdx] = blank;
      }
      m_userPolicyTable.Rows.Add(r);

      //Default Printer Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("DefaultPrinterRule"); // 14
      // As with audio mapping, this status field is the rule. The detail comes from
      // EnableDefaultToMainCP, where any nonzero value means default to the client's main printer.
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.DefaultToMainClientPrinter];
      if (policy.SessionPolicy.DefaultToMainClientPrinter == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.EnableDefaultToMainCP != 0)
          r[m_valuIdx] = PolicyReport.Resources.GetString("DefaultToClientMainPrinter");
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotDefaultToClientMainPrinter");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //Client Printer Driver Selection Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ClientPrinterDriverSelectionRule"); // 15
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy.CLPDriverRule];
      if (policy.SessionPolicy.CLPDriverRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // Driver types other than native-only, universal-only or native-first show as unknown.
        if (policy.SessionPolicy.CLPDriverType == MetaFrameACCPDriverClass.mfPDCNativeOnly)
          r[m_valuIdx] = PolicyReport.Resources.GetString("NativeDriversOnly");
        else if (policy.SessionPolicy.CLPDriverType == MetaFrameACCPDriverClass.mfPDCUpdriverOnly)
          r[m_valuIdx] = PolicyReport.Resources.GetString("UniversalDriverOnly");
        else if (policy.SessionPolicy.CLPDriverType == MetaFrameACCPDriverClass.mfPDCNativeFirst)
          r[m_valuIdx] = PolicyReport.Resources.GetString("TryNativeThenUniversalDriver");
        else
          r[m_valuIdx] = unknown;
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //Native Printer Driver Auto Install Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("NativePrinterDriverAutoInstallRule"); // 16
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy2.PrintDriverAutoInstallRule];
      if (policy.SessionPolicy2.PrintDriverAutoInstallRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // Only 1 and 0 have texts. Any other value shows as unknown.
        if (1 == policy.SessionPolicy2.PrintDriverAutoInstall)
          r[m_valuIdx] = PolicyReport.Resources.GetString("InstallWindowsNativeDriversAsNeeded");
        else if (0 == policy.SessionPolicy2.PrintDriverAutoInstall)
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotAutomaticallyInstallDrivers");
        else
          r[m_valuIdx] = unknown;
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // SessionPrintersRule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("SessionPrintersRule");
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy3.SessionPrintersRule];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //Client Printing Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ClientPrintingRule"); // 20  
      // The UserPolicy2 value is used directly as the status, with no detail value.
      r[m_ruleIdx] = m_policyCfg[policy.UserPolicy2.DisableClientPrinterMapping];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //Network Printer Job Routing Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("NetworkPrinterJobRoutingRule"); // 21
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.PrintJobRoutingRule)];
      if (policy.SessionPolicy.PrintJobRoutingRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        // Any nonzero PrintFromServer sends jobs from server to printer. Zero routes them through
        // the client.
        if (policy.SessionPolicy.PrintFromServer != 0)
          r[m_valuIdx] = PolicyReport.Resources.GetString("PrintJobServerToPrinter");
        else
          r[m_valuIdx] = PolicyReport.Resources.GetString("PrintJobThroughClient");
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      #region TWAIN
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ConfigureTWAINRedirectionPolicy");
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy3.TWAINRedirectionRule];
      // Redirection with compression on, low level, reads "<allow> : <use compression> : <low>".
      // An unmatched level leaves off the level part.
      if (policy.SessionPolicy3.TWAINRedirectionRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy3.AllowTWAINRedirection != 0)
        {
          StringBuilder value = new StringBuilder();
          value.Append(PolicyReport.Resources.GetString("AllowTWAINRedirection"));
          if (policy.SessionPolicy3.UseTWAINCompression != 0)
          {
            value.AppendFormat(" : {0}", PolicyReport.Resources.GetString("UseTWAINCompression"));
            string CompLevelString;
            switch (policy.SessionPolicy3.TWAINCompressionLevel)
            {
              case MetaFrameCompressionLevel.mfClidentCompLow:
                CompLevelString = "LowTWAINCompression";
                break;
              case MetaFrameCompressionLevel.mfClidentCompMedium:
                CompLevelString = "MediumTWAINCompression";
                break;
              case MetaFrameCompressionLevel.mfClidentCompHigh:
                CompLevelString = "HighTWAINCompression";
                break;
              default:
                CompLevelString = "";
                break;
            }
            if ("" != CompLevelString)
            {
              value.AppendFormat(" : {0}", PolicyReport.Resources.GetString(CompLevelString));
            }
          }
          else
          {
            value.AppendFormat(" : {0}", PolicyReport.Resources.GetString("DoNotUseTWAINCompression"));
          }
          // The value is assigned the StringBuilder itself, not its ToString() result.
          r[m_valuIdx] = value;
        }
        else
        {
          r[m_valuIdx] = PolicyReport.Resources.GetString("DoNotAllowTWAINRedirection");
        }
      }
      // Unlike most rows, Value is not set when the rule is not enabled, so the cell stays DBNull
      // instead of showing the blank text.
      m_userPolicyTable.Rows.Add(r);
      #endregion
      //Clipboard Mapping Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("ClipboardMappingRule"); // 22 
      // Clipboard, OEM channel, COM port, LPT port and PDA device rows all carry only a status.
      r[m_ruleIdx] = m_policyCfg[(policy.UserPolicy2.DisableClientClipboardMapping)];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //OEM VC Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("OEMVCRule"); // 23
      r[m_ruleIdx] = m_policyCfg[policy.UserPolicy2.DisableOEMVirtualChannels];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      //COM Mapping Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("COMMappingRule"); // 24
      r[m_ruleIdx] = m_policyCfg[policy.UserPolicy2.DisableClientCOMPortMapping];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);
      
      //LPT Mapping Rule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("LPTMappingRule"); // 25
      r[m_ruleIdx] = m_policyCfg[policy.UserPolicy2.DisableClientLPTPortMapping];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      // PDADevicesRule
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("PDADevicesRule");
      r[m_ruleIdx] = m_policyCfg[policy.SessionPolicy2.PDADevicesRule];
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

    } // END FillInClientDevicePolices
    /// <summary>
    /// Adds one row for the required encryption level. Levels other than the five listed show as
    /// unknown.
    /// </summary>
    internal void FillInSecurityPolicies(IMetaFramePolicy5 policy, int key)
    {
      // SecureICAEncryptionRule
      System.Data.DataRow r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("SecureICAEncryptionRule");
      r[m_ruleIdx] = m_policyCfg[(policy.SessionPolicy.EncryptionLevelRule)];
      if (policy.SessionPolicy.EncryptionLevelRule == MetaFramePolicyConfig.mfPolicyConfigEnabled)
      {
        if (policy.SessionPolicy.RequiredEncryptionLevel == MFWinEncryptionLevel.mfEncryptionRC5128Bit)
          r[m_valuIdx] = PolicyReport.Resources.GetString("RC5-128bit");
        else if (policy.SessionPolicy.RequiredEncryptionLevel == MFWinEncryptionLevel.mfEncryptionRC556Bit)
          r[m_valuIdx] = PolicyReport.Resources.GetString("RC5-56bit");
        else if (policy.SessionPolicy.RequiredEncryptionLevel == MFWinEncryptionLevel.mfEncryptionRC540Bit)
          r[m_valuIdx] = PolicyReport.Resources.GetString("RC5-40bit");
        else if (policy.SessionPolicy.RequiredEncryptionLevel == MFWinEncryptionLevel.mfEncryptionRC5128BitLL)
          r[m_valuIdx] = PolicyReport.Resources.GetString("RC5-128bitLogonOnly");
        else if (policy.SessionPolicy.RequiredEncryptionLevel == MFWinEncryptionLevel.mfEncryptionBasic)
          r[m_valuIdx] = PolicyReport.Resources.GetString("Basic");
        else
          r[m_valuIdx] = unknown;
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);
    }
    /// <summary>
    /// Appends the filter rows after the setting rows for the same key. Each filter type gets a
    /// status row, plus detail rows when that filter is applied.
    /// </summary>
    internal void FillInPolicyFilterData(IMetaFramePolicy5 policy, int key, IMetaFrameFarm3 farm, ComMgr comMgr)
    {
      // LoadFilterData must run before PolicyFilter2 is read.
      policy.LoadFilterData(1);

      IMetaFramePolicyFilter2 filter = policy.PolicyFilter2;
      // Security is set on the filter proxy before its properties are read.
      ComUtil.SetClientSecurity(filter, typeof(IMetaFramePolicyFilter2), comMgr);
      System.Data.DataRow r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("FilterBasedOnAccessControl"); // 33
      // A filter that is not applied shows the not-configured text, not the disabled text, so
      // hideUnconfigured removes these rows.
      r[m_ruleIdx] = (filter.ApplyAccessControlFilter != 0) ? enabled : notConfigured;
      if (filter.ApplyAccessControlFilter != 0)
      {
        StringBuilder sb = new StringBuilder();
        // The flag is tested bit by bit. The any-gateway bit wins over the specified-gateway bit
        // because of the else-if. If both bits and the specified bit are set, the value is "<all
        // other> <any gateway>".
        if (((int)filter.AccessConditionFlag & (int)MetaFrameFilterAccessControlSpecified.mfFilterAccessControlSpecified) != 0)
          sb.Append(PolicyReport.Resources.GetString("ApplyToAllOtherConnections"));
        if (((int)filter.AccessConditionFlag &
              (int)MetaFrameFilterAccessControlSpecified.mfFilterAccessControlOnlyViaAnyAccessGateway) != 0)
          sb.AppendFormat(" {0}", PolicyReport.Resources.GetString("ApplyToAnyAccessGatewayConnection"));
        else if (((int)filter.AccessConditionFlag &
                  (int)MetaFrameFilterAccessControlSpecified.mfFilterAccessControlOnlyViaSpecifiedAccessGateway) != 0)
          sb.AppendFormat(" {0}", PolicyReport.Resources.GetString("ApplyToSpecificAccessGatewayConnections"));
        r[m_valuIdx] = sb;
      }
      else
        r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);
      // This test stands alone, so the criteria row is added whenever the specified-gateway bit is
      // set, even if the any-gateway text was chosen above.
      if (filter.ApplyAccessControlFilter != 0 && ((int)filter.AccessConditionFlag &
            (int)MetaFrameFilterAccessControlSpecified.mfFilterAccessControlOnlyViaSpecifiedAccessGateway) != 0)
      {
        StringBuilder sb = new StringBuilder();
        r = m_userPolicyTable.NewRow();
        r[m_fKeyIdx] = key;
        r[m_userIdx] = PolicyReport.Resources.GetString("FilterBasedOnAccessControl"); // 33
        r[m_ruleIdx] = PolicyReport.Resources.GetString("FilterCriteria");
        // Conditions are joined with spaces, leaving a trailing space.
        foreach (string agatewayStrings in (System.Array)filter.AccessSessionConditions) sb.AppendFormat("{0} ", agatewayStrings);
        r[m_valuIdx] = sb;
        m_userPolicyTable.Rows.Add(r);
      }

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("FilterByServer"); // 31
      // The server filter's status row always has a blank value. Included and excluded servers
      // follow in their own rows.
      r[m_ruleIdx] = (filter.ApplyServerFilter != 0) ? enabled : notConfigured;
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);

      if (filter.ApplyServerFilter != 0)
      {
        // Each include or exclude entry is tested against both types, and only folder and server
        // objects are collected.
        Type mfFolderType = typeof(IMetaFrameFolder4); // new V2 class type
        Type mfServerType = typeof(IMetaFrameServer); // no V2 class exists for IMetaFrameServer       

        System.Collections.ArrayList incFolders = new ArrayList();
        System.Collections.ArrayList incServers = new ArrayList();
        System.Collections.ArrayList excFolders = new ArrayList();
        System.Collections.ArrayList excServers = new ArrayList();

        // Included entries use else-if, so an object matching both types is counted as a folder
        // only.
        if (filter.IncludeServers != null && filter.IncludeServers.Length > 0)
        {
          System.Collections.IEnumerator includedEnumerator = ((Array)filter.IncludeServers).GetEnumerator();
          while (includedEnumerator.MoveNext())
          {
            // they claim that the foldername & servername are part of IFarmComponent interface 
            // could not just use the one to cover both types, just a waste of time casting
            if (mfFolderType.IsInstanceOfType(includedEnumerator.Current))
            {
              IMetaFrameFolder4 folder = (IMetaFrameFolder4)includedEnumerator.Current;
              // Security is set on each folder proxy before FolderName is read. Server entries are
              // read without that call.
              ComUtil.SetClientSecurity(folder, typeof(IMetaFrameFolder4), comMgr);
              incFolders.Add(folder.FolderName);
            }
            else if (mfServerType.IsInstanceOfType(includedEnumerator.Current))
            {
              IMetaFrameServer server = (IMetaFrameServer)includedEnumerator.Current;
              incServers.Add(server.ServerName);
            }
          }
        }
        if (filter.ExcludeServers != null && filter.ExcludeServers.Length > 0)
        {
          System.Collections.IEnumerator excludedEnumerator = ((Array)filter.ExcludeServers).GetEnumerator();
          while (excludedEnumerator.MoveNext())
          {
            if (mfFolderType.IsInstanceOfType(excludedEnumerator.Current))
            {
              IMetaFrameFolder4 folder = (IMetaFrameFolder4)excludedEnumerator.Current;
              ComUtil.SetClientSecurity(folder, typeof(IMetaFrameFolder4), comMgr);
              excFolders.Add(folder.FolderName);
            }
            // Excluded entries use two separate ifs, so an object matching both types is added to
            // both lists.
            if (mfServerType.IsInstanceOfType(excludedEnumerator.Current))
            {
              IMetaFrameServer server = (IMetaFrameServer)excludedEnumerator.Current;
              excServers.Add(server.ServerName);
            }
          }
        }

        // The ServerList keeps the farm and ComMgr of the call that created it. Later policies and
        // later calls on this instance reuse that same object.
        if (this.m_ServerList == null)
        {
          this.m_ServerList = new ServerList(farm, comMgr);
        }
        // This policy's four lists are passed in before IncludedServers and ExcludedServers are
        // read below.
        m_ServerList.SetFilters(incFolders, incServers, excFolders, excServers);

        r = m_userPolicyTable.NewRow();
        r[m_fKeyIdx] = key;
        r[m_userIdx] = PolicyReport.Resources.GetString("FilterServersIncluded"); // 32
        r[m_ruleIdx] = enabled;
        // An empty result shows the blank text instead of an empty value.
        if (m_ServerList.IncludedServers.Length > 0)
          r[m_valuIdx] = (m_ServerList.IncludedServers);
        else
          r[m_valuIdx] = blank;
        m_userPolicyTable.Rows.Add(r);
        r = m_userPolicyTable.NewRow();
        r[m_fKeyIdx] = key;
        r[m_userIdx] = PolicyReport.Resources.GetString("FilterServersExcluded"); // 33
        r[m_ruleIdx] = enabled;
        if (m_ServerList.ExcludedServers.Length > 0)
          r[m_valuIdx] = (m_ServerList.ExcludedServers);
        else
          r[m_valuIdx] = blank;
        m_userPolicyTable.Rows.Add(r);
      }

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("FilterByUser"); // 34
      // The user filter's status row always has a blank value.
      r[m_ruleIdx] = (filter.ApplyUserFilter != 0) ? enabled : notConfigured;
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);
      if (filter.ApplyUserFilter != 0)
      {
        // The allowed and denied rows are added only when their lists are non-empty. Account names
        // are joined as DOMAIN\name with trailing spaces.
        MetaFrameMyAccounts accounts = filter.AllowedAccounts;
        MetaFrameMyAccounts deniedAccounts;

        if (accounts != null && accounts.Count > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("FilterUsersAllowed");
          r[m_ruleIdx] = enabled;
          foreach (IMetaFrameMyAccount account in accounts)
          {
            r[m_valuIdx] += account.AAName + "\\" + account.AccountName + " ";
          }
          m_userPolicyTable.Rows.Add(r);
        }
        deniedAccounts = filter.DeniedAccounts;
        if (deniedAccounts != null && deniedAccounts.Count > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("FilterUsersDenied");
          r[m_ruleIdx] = enabled;
          foreach (IMetaFrameMyAccount account in deniedAccounts)
          {
            r[m_valuIdx] += account.AAName + "\\" + account.AccountName + " ";
          }
          m_userPolicyTable.Rows.Add(r);
        }
        r = m_userPolicyTable.NewRow();
        r[m_fKeyIdx] = key;
        r[m_userIdx] = PolicyReport.Resources.GetString("FilterUsersApplyAnon");
        // The anonymous and explicit rows are always added when the user filter applies, showing
        // enabled or disabled.
        r[m_ruleIdx] = (filter.AllowAnonymousUsers != 0) ? enabled : disabled;
        r[m_valuIdx] = blank;
        m_userPolicyTable.Rows.Add(r);
        r = m_userPolicyTable.NewRow();
        r[m_fKeyIdx] = key;
        r[m_userIdx] = PolicyReport.Resources.GetString("FilterUsersApplyExplicit");
        r[m_ruleIdx] = (filter.AllowExplicitUsers != 0) ? enabled : disabled;
        r[m_valuIdx] = blank;
        m_userPolicyTable.Rows.Add(r);
      }

      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("FilterByClientIP"); // 35
      // The client IP filter's status row always has a blank value.
      r[m_ruleIdx] = (filter.ApplyClientIPFilter != 0) ? enabled : notConfigured;
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);
      if (filter.ApplyClientIPFilter != 0)
      {
        if (filter.AllowedClientIPAddrs != null && filter.AllowedClientIPAddrs.Length > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("FilterClientIPAllowed");
          r[m_ruleIdx] = enabled;
          // Addresses are joined with spaces, leaving a trailing space.
          foreach (string s in (Array)filter.AllowedClientIPAddrs) r[m_valuIdx] += s + " ";
          m_userPolicyTable.Rows.Add(r);
        }
        if (filter.DeniedClientIPAddrs != null && filter.DeniedClientIPAddrs.Length > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("FilterClientIPDenied");
          r[m_ruleIdx] = enabled;
          foreach (string s in (Array)filter.DeniedClientIPAddrs) r[m_valuIdx] += s + " ";
          m_userPolicyTable.Rows.Add(r);
        }
      }
      r = m_userPolicyTable.NewRow();
      r[m_fKeyIdx] = key;
      r[m_userIdx] = PolicyReport.Resources.GetString("FilterByClientName"); // 36
      // The client name filter follows the same pattern as the IP filter.
      r[m_ruleIdx] = (filter.ApplyClientNameFilter != 0) ? enabled : notConfigured;
      r[m_valuIdx] = blank;
      m_userPolicyTable.Rows.Add(r);
      if (filter.ApplyClientNameFilter != 0)
      {
        if (filter.AllowedClientNames != null && filter.AllowedClientNames.Length > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("FilterClientNameAllowed");
          r[m_ruleIdx] = enabled;
          foreach (string s in (Array)filter.AllowedClientNames)
            r[m_valuIdx] += s + " ";
          m_userPolicyTable.Rows.Add(r);
        }
        if (filter.DeniedClientNames != null && filter.DeniedClientNames.Length > 0)
        {
          r = m_userPolicyTable.NewRow();
          r[m_fKeyIdx] = key;
          r[m_userIdx] = PolicyReport.Resources.GetString("FilterClientNameDenied");
          // The denied-names row gets the blank text in RuleStatus, while the allowed-names row
          // gets the enabled text.
          r[m_ruleIdx] = blank;
          foreach (string s in (Array)filter.DeniedClientNames) 
            r[m_valuIdx] += s + " ";
          m_userPolicyTable.Rows.Add(r);                    
        }
      }
    }
    /// <summary>
    /// Creates both tables and records each column's index in the fields that every Fill* method
    /// writes through.
    /// </summary>
    internal void InitializeDataTables(ref System.Data.DataTable policyTable, ref System.Data.DataTable userPolicyTable)
    {
      policyTable = new System.Data.DataTable("PolicyTable");
      // Columns.Add returns the new column, and IndexOf gives its position, 0 to 4 in order.
      m_pKeyIdx = policyTable.Columns.IndexOf(policyTable.Columns.Add("POLICY_ID", typeof(int)));
      m_nameIdx = policyTable.Columns.IndexOf(policyTable.Columns.Add("Name", typeof(string)));
      m_descIdx = policyTable.Columns.IndexOf(policyTable.Columns.Add("Description", typeof(string)));
      m_prioIdx = policyTable.Columns.IndexOf(policyTable.Columns.Add("Priority", typeof(string)));
      m_enabIdx = policyTable.Columns.IndexOf(policyTable.Columns.Add("Enabled", typeof(string)));

      //this one contains all the data but it must be associated to the other one by the pKey column
      userPolicyTable = new System.Data.DataTable("UserPolicyTable");
      // POLICY_ID matches the PolicyTable key column by name and type, so the two tables can be
      // related on it.
      m_fKeyIdx = userPolicyTable.Columns.IndexOf(userPolicyTable.Columns.Add("POLICY_ID", typeof(int)));
      m_userIdx = userPolicyTable.Columns.IndexOf(userPolicyTable.Columns.Add("UserPolicy", typeof(string)));
      // The "RuleStatus" name is also written into the hideUnconfigured filter in FillResultSet,
      // so renaming this column breaks that Select.
      m_ruleIdx = userPolicyTable.Columns.IndexOf(userPolicyTable.Columns.Add("RuleStatus", typeof(string)));
      m_valuIdx = userPolicyTable.Columns.IndexOf(userPolicyTable.Columns.Add("Value", typeof(string)));
    }
    /// <summary>
    /// Loads every localized text once per FillResultSet call, then builds the lookup tables from
    /// them. The tables reuse the same enabled, disabled and unknown strings.
    /// </summary>
    internal void InitializeMemberVariables()
    {
      notConfigured = PolicyReport.Resources.GetString("NotConfigured");
      blank = PolicyReport.Resources.GetString("BlankCell");
      enabled = PolicyReport.Resources.GetString("Enabled");
      disabled = PolicyReport.Resources.GetString("Disabled");
      unknown = PolicyReport.Resources.GetString("Unknown");

      KbPerSecond = PolicyReport.Resources.GetString("KbPerSecond");
      bandwidthLimitRule = PolicyReport.Resources.GetString("BandwidthLimitRule");
      bandwidthPercentageLimitRule = PolicyReport.Resources.GetString("BandwidthPercentageLimitRule");
      configuredPercent = PolicyReport.Resources.GetString("ConfiguredPercent");
      unconfiguredPercent = PolicyReport.Resources.GetString("UnconfiguredPercent");

      // A new Hashtable on each call, keyed by boxed enum values, so lookups match only values of
      // the same enum type.
      m_policyCfg = new System.Collections.Hashtable();
      m_policyCfg.Add(MetaFramePolicyConfig.mfPolicyConfigDisabled, disabled);
      m_policyCfg.Add(MetaFramePolicyConfig.mfPolicyConfigEnabled, enabled);
      m_policyCfg.Add(MetaFramePolicyConfig.mfPolicyConfigNotConfigured, notConfigured);
      m_policyCfg.Add(MetaFramePolicyConfig.mfPolicyConfigUnknown, unknown);

      m_policyVCMapping = new System.Collections.Hashtable();
      m_policyVCMapping.Add(MetaFrameVCMapping.mfVCMappingDisabled,  disabled);
      m_policyVCMapping.Add(MetaFrameVCMapping.mfVCMappingEnabled, enabled);
      m_policyVCMapping.Add(MetaFrameVCMapping.mfVCMappingReadOnly, PolicyReport.Resources.GetString("ReadOnly"));

      //load from string to support all locales
      m_vcClasses = new System.Collections.Hashtable();
      // Classes without an entry give a null prefix in the bandwidth row labels.
      m_vcClasses.Add(MetaFrameVCClass.mfAudioVCClass, PolicyReport.Resources.GetString("Audio VC"));
      m_vcClasses.Add(MetaFrameVCClass.mfClipboardVCClass, PolicyReport.Resources.GetString("Clipboard VC"));
      m_vcClasses.Add(MetaFrameVCClass.mfComVCClass, PolicyReport.Resources.GetString("COM VC"));
      m_vcClasses.Add(MetaFrameVCClass.mfCDVCClass, PolicyReport.Resources.GetString("ClientDrives VC"));
      m_vcClasses.Add(MetaFrameVCClass.mfLptVCClass, PolicyReport.Resources.GetString("LPT VC"));
      m_vcClasses.Add(MetaFrameVCClass.mfOemVCClass, PolicyReport.Resources.GetString("OEM VC"));
      m_vcClasses.Add(MetaFrameVCClass.mfCpmVCClass, PolicyReport.Resources.GetString("Printing VC"));
      m_vcClasses.Add(MetaFrameVCClass.mfTWAINVCClass, PolicyReport.Resources.GetString("TWAIN VC"));

      // load from string to support all locales
      m_zonePrefMapping = new System.Collections.Hashtable();
      // The keys are strings, so the codes read from the zone order list find a label only with
      // exactly this text, "0" through "11".
      m_zonePrefMapping.Add("0", PolicyReport.Resources.GetString("ZonePref_DoNotConnect"));
      m_zonePrefMapping.Add("1", PolicyReport.Resources.GetString("ZonePref_PrimaryGroup"));
      m_zonePrefMapping.Add("2", PolicyReport.Resources.GetString("ZonePref_BackupGroup1"));
      m_zonePrefMapping.Add("3", PolicyReport.Resources.GetString("ZonePref_BackupGroup2"));
      m_zonePrefMapping.Add("4", PolicyReport.Resources.GetString("ZonePref_BackupGroup3"));
      m_zonePrefMapping.Add("5", PolicyReport.Resources.GetString("ZonePref_BackupGroup4"));
      m_zonePrefMapping.Add("6", PolicyReport.Resources.GetString("ZonePref_BackupGroup5"));
      m_zonePrefMapping.Add("7", PolicyReport.Resources.GetString("ZonePref_BackupGroup6"));
      m_zonePrefMapping.Add("8", PolicyReport.Resources.GetString("ZonePref_BackupGroup7"));
      m_zonePrefMapping.Add("9", PolicyReport.Resources.GetString("ZonePref_BackupGroup8"));
      m_zonePrefMapping.Add("10", PolicyReport.Resources.GetString("ZonePref_BackupGroup9"));
      m_zonePrefMapping.Add("11", PolicyReport.Resources.GetString("ZonePref_BackupGroup10"));
    }
  }
}
