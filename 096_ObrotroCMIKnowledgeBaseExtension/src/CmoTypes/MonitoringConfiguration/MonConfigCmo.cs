/*
 * Represents the monitoring-configuration node under a farm and works out, each time Tasks is
 * read, which database-configuration and alert tasks to offer. The decision reads the parent
 * farm's AlertScope: the administrator's privileges, the farm's company database configuration and
 * its database type, and the other farms the CMI extension has discovered. Name, identifier and
 * description are copied from the source CMO once at construction, while the farm is kept as a
 * reference, so the task list follows the farm's current state on every read.
 */
using System;
using MetaFrameCOM;
using System.ComponentModel;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using static Obrotro.CMI.KnowledgeBaseExtension.Types.DBConnection;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration
{
  /// <summary>
  /// This CMO is intended to be displayed only in the tree. Nevertheless, 
  /// it passes all necessary information needed in the current context.
  /// </summary>
  [Serializable()]
  public class MonConfigCmo : CmoBase
  {
    #region Members
    /// <summary>
    /// Parent farm; every decision in Tasks goes through its AlertScope, so it must not be null by
    /// the time Tasks is read.
    /// </summary>
    private Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo m_farmCmo;
    private string m_name;
    private string m_globalObjectIdentifier;
    private string m_localisedDescription;
    [NonSerialized()]
    private CollectionOfICmiTask m_tasks;
    #endregion

    #region properties
    /// <summary>
    /// Provides access to information valid for all servers within the farm
    /// </summary>
    public Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo FarmCmo
    {
      get
      {
        return m_farmCmo;
      }
    }
    #endregion

    #region CmoBase overrides
    /// <summary>
    /// Name of cmo as it appears in the tree
    /// </summary>
    /// <value></value>
    public override string Name
    {
      get
      {
        return m_name;
      }
    }
    /// <summary>
    /// Description of cmo as it appears in the tree
    /// </summary>
    /// <value></value>
    public override string LocalisedDescription
    {
      get
      {
        return m_localisedDescription;
      }
    }
    /// <summary>
    /// see CmoBase
    /// </summary>
    /// <value></value>
    public override string GlobalObjectIdentifier
    {
      get
      {
        return m_globalObjectIdentifier;
      }
    }
    /// <summary>
    /// see CmoBase
    /// </summary>
    /// <value></value>
    public override CollectionOfICmiTask Tasks
    {
      get
      {
        // Built fresh on every read and stored in m_tasks; if the scope, its company database or
        // its CMI extension is missing, the list comes back empty.
        CollectionOfICmiTask returnList = new CollectionOfICmiTask();
        if ((this.m_farmCmo.AlertScope != null) && (this.m_farmCmo.AlertScope.CompanyDatabase != null) && (this.m_farmCmo.AlertScope.CMIExtension != null))
        {
          if (this.m_farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameAdminPrivilege.MetaFrameAdminPrivilege_CopyDBConfiguration))
          {
            CMIExtension cmiext = this.m_farmCmo.AlertScope.CMIExtension;
            // CopyConfigTask is offered when at least one other discovered farm, compared by
            // reference, has an alert scope whose administrator may read alert configuration; the
            // break stops at the first match so the task is added at most once.
            foreach (CmoTreeNode node in cmiext.DiscoveredFarms.Values)
            {
              Cmo innerFarm = node.Cmo as Cmo;

              if ((innerFarm != this.m_farmCmo) && (innerFarm.AlertScope != null) && (innerFarm.AlertScope.AdministratorInformation != null) && innerFarm.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameAdminPrivilege.MetaFrameAdminPrivilege_ReadAlertConfiguration))
              {
                returnList.Add(CopyConfigTask.Instance);
                break;
              }
            }
          }

          // View needs an existing configuration plus read privilege; the extra credential task
          // then depends on the database type: SQL Server gets EditCredentials, Oracle gets
          // SetPassword, and any other type gets neither.
          if ((this.m_farmCmo.AlertScope.CompanyDatabase.DBConfig != null) && this.m_farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameAdminPrivilege.MetaFrameAdminPrivilege_ReadDBConfiguration))
          {
            returnList.Add(ViewTask.Instance);
            if (this.m_farmCmo.AlertScope.CompanyDatabase.DBConfig.DBConnectionType == DatabaseType.SQLSERVER)
            {
              returnList.Add(EditCredentialsTask.Instance);
            }
            else if (this.m_farmCmo.AlertScope.CompanyDatabase.DBConfig.DBConnectionType == DatabaseType.ORACLE8I)
            {
              returnList.Add(SetPasswordTask.Instance);
            }
          }
          if (this.m_farmCmo.AlertScope.AdministratorInformation.HasPrivilege(MetaFrameAdminPrivilege.MetaFrameAdminPrivilege_WriteDBConfiguration))
          {
            // With write privilege, a farm without a configuration is offered Create, while a farm
            // that has one is offered Edit and Delete instead.
            if (this.m_farmCmo.AlertScope.CompanyDatabase.DBConfig == null)
            {
              returnList.Add(CreateTask.Instance);
            }
            else
            {
              returnList.Add(EditTask.Instance);
              returnList.Add(DeleteTask.Instance);
            }

            bool copyEnabled = false;
            CMIExtension cmiext = this.m_farmCmo.AlertScope.CMIExtension;
            // Copy needs another farm, compared by identifier here, that already has a database
            // configuration to copy from. Example: farm A has a SQL Server configuration, the
            // administrator holds read and write privileges, and farm B is also configured, giving
            // View, EditCredentials, Edit, Delete and Copy.
            foreach (CmoTreeNode node in cmiext.DiscoveredFarms.Values)
            {
              Cmo innerFarm = node.Cmo as Cmo;

              if ((innerFarm.GlobalObjectIdentifier != this.m_farmCmo.GlobalObjectIdentifier) && (innerFarm.AlertScope != null) && (innerFarm.AlertScope.CompanyDatabase != null) && (innerFarm.AlertScope.CompanyDatabase.DBConfig != null))
              {
                copyEnabled = true;
                break;
              }
            }
            if (copyEnabled)
            {
              returnList.Add(CopyTask.Instance);
            }
          }
        }
        this.m_tasks = returnList;
        return this.m_tasks;
      }
    }
    #endregion
    #region constructors

    /// <summary>
    /// Creates a monitoring configuration CMO based upon existing information
    /// </summary>
    /// <param name="cmo">source CMO</param>
    public MonConfigCmo(ICmo cmo, Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo parentFarmCmo)
      : base(MonConfigCmoType.Instance)
    {
      this.m_farmCmo = parentFarmCmo;
      this.m_name = cmo.Name;
      this.m_globalObjectIdentifier = cmo.GlobalObjectIdentifier;
      this.m_localisedDescription = cmo.LocalisedDescription;
    }
    #endregion
  }
}
