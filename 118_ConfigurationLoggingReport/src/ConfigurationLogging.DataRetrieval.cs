using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;

using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace ConfigurationLoggingReport
{
	public partial class ConfigurationLogging
	{
		/// <summary>
		/// Reads the chosen farm's configuration log over the span, filtered by user and logged
		/// object: one TADMINEVENT per log entry (the logging's start and clearing), per changed
		/// object and per changed reference list, in time order. An event with properties or
		/// reference changes carries them as nested TPROPERTY rows and a PLINK, the name of its
		/// detail page. Each kind is cut to its recLimits entry unless all entries are shown. A
		/// null return means failure; the reason is logged.
		/// </summary>
		protected override DataSet RetrieveDataSet()
		{
			LogDBConnection ldb = new LogDBConnection();
			try
			{
				LogDBConnection.Init();
				LogDBConnection.m_SchemaInfo.owner         = FarmSelArg.m_SchemaInfoFarmSel.owner;
				LogDBConnection.m_SchemaInfo.databaseType  = FarmSelArg.m_SchemaInfoFarmSel.databaseType;
				LogDBConnection.m_SchemaInfo.farmName      = FarmSelArg.m_SchemaInfoFarmSel.farmName;
				LogDBConnection.m_SchemaInfo.schemaVersion = FarmSelArg.m_SchemaInfoFarmSel.schemaVersion;

				if (ldb.connectToLDB(DBMSInfo.DecryptConnectionString(m_LDB.ConnectionString)) != LogDBConnection.ConfigLogError.success)
				{
					LogError(ProgramResources.GetString("LogDBConnect") + (LogDBConnection.lastEx == null ? "" : "\n" + LogDBConnection.lastEx.Message));
					return null;
				}

				// The stored procedures take no open ends, so "all data" is the span they accept.
				DateTime now = DateTime.Now;
				DateTime start = m_Span.GetStart(now);
				DateTime end = m_Span.GetEnd(now);
				bool allData = (start == DateTime.MinValue);
				if (allData)
				{
					IFormatProvider fpMDY = new CultureInfo("en-US", true);
					start = DateTime.Parse("1/1/2000", fpMDY, DateTimeStyles.AdjustToUniversal);
					end = DateTime.Parse("1/1/2525", fpMDY, DateTimeStyles.AdjustToUniversal);
				}
				int objType = (int)m_loUISel.m_ObjType;
				string objName = m_loUISel.m_ObjName;

				SortedList entries = new SortedList();
				SortedList objects = new SortedList();
				SortedList references = new SortedList();
				if (ldb.FilterLogEntry(start, end, m_UserName, (long)LogEventType.Created, (long)LogEventType.Cleared, 0, 0, ref entries) != LogDBConnection.ConfigLogError.success ||
					ldb.FilterLogObjectMerged(start, end, m_UserName, objType, objName, ref objects) != LogDBConnection.ConfigLogError.success ||
					ldb.FilterLogReference(start, end, m_UserName, objType, objName, ref references) != LogDBConnection.ConfigLogError.success)
				{
					LogError(ProgramResources.GetString("ErrorUnexpectedError") + (LogDBConnection.lastEx == null ? "" : "\n" + LogDBConnection.lastEx.Message));
					return null;
				}

				DataSet ds = new DataSet(RootElementName);
				DataTable parameters = ds.Tables.Add("report-parameters");
				foreach (string column in new string[] { "farm", "start-time", "end-time", "user-name", "object-type", "object-name", "generated-at", "generated-by", "all-entries" })
					parameters.Columns.Add(column, typeof(string));
				parameters.Rows.Add(new object[] { FarmSelArg.ToString(), allData ? ProgramResources.GetString("AllData") : start.ToString(), allData ? ProgramResources.GetString("AllData") : end.ToString(),
					m_UserName, m_loUISel.ToString(), objName, ReportParams.FormatGenerationTime(now), ReportParams.UserString(), showingAllEntries.ToString() });

				DataTable events = ds.Tables.Add("TADMINEVENT");
				foreach (string column in new string[] { "KEY", "DATETIME", "USER", "STATUS", "ACTION", "OBJECTTYPE", "OBJECTNAME", "PLINK" })
					events.Columns.Add(column, typeof(string));
				DataTable properties = ds.Tables.Add("TPROPERTY");
				properties.Columns.Add("KEY", typeof(string));
				properties.Columns.Add("NAME", typeof(string));
				properties.Columns.Add("VALUE", typeof(string));
				ds.Relations.Add("EventProperties", events.Columns["KEY"], properties.Columns["KEY"]).Nested = true;

				SortedList all = new SortedList();
				AddLimited(all, entries, recLimits[0]);
				AddLimited(all, objects, recLimits[1]);
				AddLimited(all, references, recLimits[2]);

				int page = 0;
				foreach (DictionaryEntry item in all)
				{
					AdminEventDetail ev = (AdminEventDetail)item.Value;
					string key = (string)item.Key;
					DataRow row = events.NewRow();
					row["KEY"] = key;
					row["DATETIME"] = ev.Date_Time.ToLocalTime().ToString();
					row["USER"] = ev.LogOnUserName;
					row["STATUS"] = LocalisedEnum(typeof(LogEntryStatus), ev.Status, "Status");
					events.Rows.Add(row);

					if (ev.Object_RecordId == 0 && ev.RefList_RecordID == 0)
					{
						row["ACTION"] = LocalisedEnum(typeof(LogEventType), ev.LogEvent, "LogEvent");
						continue;
					}

					ResourceIDHandler rh = new ResourceIDHandler();
					rh.txtObjectType = GetResFromLOTEnum((LogObjectType)ev.Object_Type);
					rh.txtObjectName = ev.Object_Name;
					row["OBJECTTYPE"] = rh.txtObjectType;
					row["OBJECTNAME"] = ev.Object_Name;
					row["ACTION"] = rh.getFormatResString(ev.Admin_Task_FormatResId) ?? LocalisedEnum(typeof(LogAdminTaskType), ev.Admin_TaskType, "AdminTask");

					int added = AddProperties(properties, key, ev.Property_List);
					if (ev.RefList_RecordID != 0)
					{
						SortedList refs = new SortedList();
						if (ldb.GetReferencesByIDs(ev.LogEntry_RecordID, ev.Object_RecordId, ev.SiteId, ref refs) == LogDBConnection.ConfigLogError.success)
						{
							foreach (ReferenceDetail reference in refs.Values)
							{
								rh.txtObjectType = GetResFromLOTEnum((LogObjectType)reference.RefList_ObjectType);
								added += AddReference(properties, key, rh, reference.RefList_NamesAdded, reference.RefList_FormatResId_Added, "ReferencesAdded");
								added += AddReference(properties, key, rh, reference.RefList_NamesRemoved, reference.RefList_FormatResId_Removed, "ReferencesRemoved");
							}
						}
					}
					if (added > 0)
						row["PLINK"] = "entry" + (++page).ToString(CultureInfo.InvariantCulture) + ".";
				}
				return ds;
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in RetrieveDataSet. Source='" + e.Source + "', Message = '" + e.Message + "'");
				LogError(ProgramResources.GetString("ErrorUnexpectedError") + "\n" + e.Message);
				return null;
			}
			finally
			{
				ldb.disconnFromLDB();
			}
		}

		/// <summary>The first limit entries of one kind, in time order, or all when all entries are shown.</summary>
		private void AddLimited(SortedList all, SortedList source, int limit)
		{
			for (int i = 0; i < source.Count && (showingAllEntries || i < limit); i++)
				all[source.GetKey(i)] = source.GetByIndex(i);
		}

		/// <summary>
		/// A property list is XML rows of a property's name (its resource id, PropResId, or its
		/// text, PropName) and its value columns; text that is not such XML is one property.
		/// </summary>
		private int AddProperties(DataTable properties, string key, string propertyList)
		{
			if (propertyList == null || propertyList.Trim().Length == 0)
				return 0;
			DataSet list = new DataSet();
			try
			{
				list.ReadXml(new StringReader(propertyList), XmlReadMode.InferSchema);
			}
			catch (Exception)
			{
				properties.Rows.Add(new object[] { key, ProgramResources.GetString("Properties"), propertyList });
				return 1;
			}
			ResourceIDHandler rh = new ResourceIDHandler();
			int count = 0;
			foreach (DataTable table in list.Tables)
			{
				if (!table.Columns.Contains("ValStr"))
					continue;
				foreach (string column in new string[] { "ValResId", "ValDateTime", "ValDouble", "ValInteger", "ValBoolean" })
					if (!table.Columns.Contains(column))
						table.Columns.Add(column, typeof(string));
				foreach (DataRow r in table.Rows)
				{
					string name = null;
					if (table.Columns.Contains("PropResId") && r["PropResId"] != DBNull.Value)
						name = rh.getPropertyName(Int64.Parse(r["PropResId"].ToString()));
					if (name == null)
						name = table.Columns.Contains("PropName") ? r["PropName"].ToString() : "";
					properties.Rows.Add(new object[] { key, name, extractPropertyValue(r) });
					count++;
				}
			}
			return count;
		}

		/// <summary>Names added to or removed from a reference list, in the log's own wording when it has one.</summary>
		private int AddReference(DataTable properties, string key, ResourceIDHandler rh, string names, long formatResId, string label)
		{
			if (names == null || names.Length == 0)
				return 0;
			rh.txtObjectName = names;
			string text = rh.getFormatResString(formatResId);
			properties.Rows.Add(new object[] { key, ProgramResources.GetString(label), text ?? names });
			return 1;
		}

		/// <summary>The localised text of an enum value (resource prefix + member name), or the member name.</summary>
		private static string LocalisedEnum(Type enumType, int value, string prefix)
		{
			string name = Enum.GetName(enumType, value) ?? value.ToString(CultureInfo.InvariantCulture);
			return ProgramResources.GetString(prefix + name) ?? name;
		}
	}
}
