/*
 * Builds a report of whether each selected server has memory optimization enabled, and whether
 * that value is the server's own or taken from the farm. RetrieveDataSet orders the server names
 * and reaches the farm object through COM on the first server that answers. It reads the
 * farm-level setting and each selected server's setting, and AddServer turns each pair into one
 * row. A report-parameters table follows. FarmParams checks for a single farm and makes it the
 * scope of the server selection, so validation also sets up the server choice.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using MetaFrameCOM;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;
using PolicyReport;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

namespace DLLOptimization
{
	/// <summary>
	/// DLL (memory) optimization report: for each chosen server of the farm, whether memory
	/// optimization is enabled, and whether that is the server's own setting or the farm's that it
	/// inherits. The settings are read from the farm itself.
	/// </summary>
	[Serializable]
	[ReportType]
	[Description("ReportName", "ReportDescription")]
	public class DLLOptimization : DataSetReportType, ISerializable
	{
		private const int c_CurrentVersion = 1;
		/// <summary>
		/// Flag AddServer tests to decide that a server takes the farm's value.
		/// </summary>
		private const int MemoryOptInheritFromFarm = 0x1000000;
		/// <summary>
		/// Bit 0 is the server's own on/off value when it does not inherit.
		/// </summary>
		private const int MemoryOptEnabled = 1;

		private ObjectSingleSelection m_Farm = new ObjectSingleSelection();
		private ObjectSelection m_MFCOMServerSelection = new ObjectSelection();
		private int m_Version = c_CurrentVersion;

		private static ResourceManager c_Resources =
			new ResourceManager("DLLOptimization.Localisation.LocalisedStrings", Assembly.GetExecutingAssembly());

		// DefaultFormat takes the first entry, so HTML is the default.
		private static IReportFormat[] c_AllFormats = new IReportFormat[] { HTMLFormat.Instance, CSVFormat.Instance };

		public DLLOptimization()
		{
			m_MFCOMServerSelection.FilterType = FilterType.None;
		}

		public DLLOptimization(SerializationInfo info, StreamingContext context)
		{
			// Stays 1 if the stream lacks m_Version. A missing field stops reading but keeps the
			// fields read before it.
			m_Version = 1;
			try
			{
				m_Farm = (ObjectSingleSelection)info.GetValue("m_Farm", typeof(ObjectSingleSelection));
				m_MFCOMServerSelection = (ObjectSelection)info.GetValue("m_MFCOMServerSelection", typeof(ObjectSelection));
				m_Version = info.GetInt32("m_Version");
			}
			catch (SerializationException)
			{
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_Farm", m_Farm);
			info.AddValue("m_MFCOMServerSelection", m_MFCOMServerSelection);
			info.AddValue("m_Version", c_CurrentVersion);
		}

		public static ResourceManager Resources
		{
			get { return c_Resources; }
		}

		[ArgumentCategory(typeof(FarmParams)), ArgumentOrdinal(10),
		 Description("FarmSelectionName", "FarmSelectionDescription"),
		 SelectionType("FARM"), FilteredType("FARM")]
		public ObjectSingleSelection Farm
		{
			get { return m_Farm; }
			set { m_Farm = value; }
		}

		[ArgumentCategory(typeof(ServerParams)), ArgumentOrdinal(30),
		 Description("MFCOMServersName", "MFCOMServersDescription"),
		 SelectionType("SERVER"), SelectionType("SERVERFOLDER"), FilteredType("SERVER")]
		public ObjectSelection MFCOMServerSelection
		{
			get { return m_MFCOMServerSelection; }
			set { m_MFCOMServerSelection = value; }
		}

		public override string Render(Stream dataSet, string path, IReportFormat format)
		{
			// The cast throws for any format that does not implement IDLLOptimizationFormat.
			return ((IDLLOptimizationFormat)format).RenderDLLOptimization(dataSet, path, this);
		}

		/// <summary>
		/// The farm, then the servers; a blocking error is returned at once, otherwise the first
		/// continuable one (or null).
		/// </summary>
		public override ValidationError Validate()
		{
			ValidationError retVal = null;
			foreach (ICategoryDescriptor category in new ICategoryDescriptor[] { new FarmParams(), new ServerParams() })
			{
				ValidationError error = category.Validate(this);
				if (error != null)
				{
					// Example: a continuable farm error followed by a blocking server error
					// returns the server error.
					if (!error.CanContinue)
						return error;
					if (retVal == null)
						retVal = error;
				}
			}
			return retVal;
		}

		public override IReportFormat DefaultFormat
		{
			get { return c_AllFormats[0]; }
		}

		public override IReportFormat[] Formats
		{
			get { return c_AllFormats; }
		}

		protected override string RootElementName
		{
			get { return "dll-optimization-output"; }
		}

		protected override DataSet RetrieveDataSet()
		{
			try
			{
				if (!ReportParams.SelectionsStillValid(new ObjectSelection[] { m_Farm, m_MFCOMServerSelection }))
				{
					LogError(Resources.GetString("ErrorInvalidSpec"));
					return null;
				}

				DataSet ds = new DataSet(RootElementName);
				DataTable servers = ds.Tables.Add("memory-optimization");
				servers.Columns.Add("Server", typeof(string));
				servers.Columns.Add("MemoryOptimization", typeof(string));
				servers.Columns.Add("SettingFrom", typeof(string));

				// The local server is asked first, as the validation does.
				ArrayList names = new ArrayList();
				// Example: on a machine named "A", selecting B, A, C gives the order A, B, C. The
				// comparison is exact, so "a" is not treated as local.
				foreach (SelectedObject server in m_MFCOMServerSelection.FilteredSelection)
				{
					if (Environment.MachineName.Equals(server.Name))
						names.Insert(0, server.Name);
					else
						names.Add(server.Name);
				}

				// Set only after a full farm read, after which the loop stops, so at most one
				// server's view of the farm is used.
				bool read = false;
				foreach (string serverName in names)
				{
					// A fresh ComMgr for each attempt, disposed whether the attempt succeeds,
					// throws or breaks out.
					using (ComMgr comMgr = new ComMgr())
					{
						try
						{
							// The true argument makes a missing ProgID throw rather than return
							// null; the catch below then moves on to the next server.
							Type farmType = Type.GetTypeFromProgID("MetaFrameCOM.MetaFrameFarm", serverName, true);
							IMetaFrameFarm6 farm = Activator.CreateInstance(farmType) as IMetaFrameFarm6;
							// A farm object without the expected interface also moves on to the
							// next server.
							if (farm == null)
								continue;
							ComUtil.SetClientSecurity(farm, typeof(IMetaFrameFarm6), comMgr);
							farm.Initialize(MetaFrameObjectType.MetaFrameWinFarmObject);
							IMetaFrameServerResMgmt farmResMgmt = farm.ServerResMgmt as IMetaFrameServerResMgmt;
							ComUtil.SetClientSecurity(farmResMgmt, typeof(IMetaFrameServerResMgmt), comMgr);
							// Walks every server the farm lists and keeps only those in names, so
							// a selected server the farm does not list gets no row.
							foreach (IMetaFrameServer5 s in ComUtil.SetSecurityForList(farm.Servers, typeof(IMetaFrameServers), typeof(IMetaFrameServer5), comMgr))
							{
								if (!names.Contains(s.ServerName))
									continue;
								IMetaFrameServerResMgmt resMgmt = s.ServerResMgmt as IMetaFrameServerResMgmt;
								ComUtil.SetClientSecurity(resMgmt, typeof(IMetaFrameServerResMgmt), comMgr);
								// Each server's value is paired with the farm's, which AddServer
								// uses when the server inherits.
								AddServer(servers, s.ServerName, resMgmt.MemoryOptEnable, farmResMgmt.MemoryOptEnable);
							}
							read = true;
							break;
						}
						catch (COMException)
						{
						}
						catch (SystemException)
						{
						}
					}
				}
				// If no server yielded the farm, the report fails with ErrorNoFarm and no data set
				// is returned.
				if (!read)
				{
					LogError(Resources.GetString("ErrorNoFarm"));
					return null;
				}

				DataTable parameters = ds.Tables.Add("report-parameters");
				parameters.Columns.Add("rpt-ver", typeof(int));
				parameters.Columns.Add("farm", typeof(string));
				parameters.Columns.Add("generated-at", typeof(string));
				parameters.Columns.Add("generated-by", typeof(string));
				// Values follow the column order above, with rpt-ver fixed at 1.
				parameters.Rows.Add(new object[] { 1, m_Farm.FilteredSelection[0].Name, ReportParams.FormatGenerationTime(DateTime.Now), ReportParams.UserString() });
				return ds;
			}
			catch (Exception e)
			{
				LogError(Resources.GetString("ErrorUnexpectedError") + "\n" + e.Message);
				return null;
			}
		}

		/// <summary>
		/// One server's row. A server set to inherit (0x1000000, whatever its low bit) takes the
		/// farm's value, where any nonzero value is enabled; otherwise bit 0 is the server's own.
		/// </summary>
		internal static void AddServer(DataTable servers, string serverName, MetaFrameTriValue serverValue, MetaFrameTriValue farmValue)
		{
			// Example: serverValue 0x1000001 with farmValue 0 gives fromFarm true and Disabled.
			// serverValue 1 gives ServerSetting and Enabled, whatever the farm value.
			bool fromFarm = ((int)serverValue & MemoryOptInheritFromFarm) == MemoryOptInheritFromFarm;
			bool enabled = fromFarm ? (int)farmValue != 0 : ((int)serverValue & MemoryOptEnabled) == MemoryOptEnabled;
			servers.Rows.Add(new object[] { serverName,
				Resources.GetString(enabled ? "Enabled" : "Disabled"),
				Resources.GetString(fromFarm ? "FarmSetting" : "ServerSetting") });
		}
	}

	[WizardDescription("FarmCategory_WizardName", "FarmCategory_WizardDescription", StepDescriptionID = "FarmCategory_WizardStepDescription")]
	[EditorDescription("FarmCategory_EditorName", "FarmCategory_EditorDescription")]
	public class FarmParams : ICategoryDescriptor
	{
		int ICategoryDescriptor.Order
		{
			get { return 10; }
		}

		/// <summary>Exactly one farm; it becomes the scope of the server selection.</summary>
		ValidationError ICategoryDescriptor.Validate(IReportType toValidate)
		{
			// Any other report type gets an error that names no property.
			DLLOptimization report = toValidate as DLLOptimization;
			if (report == null)
				return new ValidationError(null, DLLOptimization.Resources.GetString("ErrorInvalidReportType"));
			SelectedObject[] selections = report.Farm.FilteredSelection;
			// Zero or several farms fail, and the error carries the Farm property's descriptor.
			if (selections.Length != 1)
				return new ValidationError(TypeDescriptor.GetProperties(report)["Farm"], DLLOptimization.Resources.GetString("ErrorMustChooseOneFarm"));
			report.MFCOMServerSelection.Scope = selections[0];
			return null;
		}
	}
}
