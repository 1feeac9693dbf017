using System;
using System.ComponentModel;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.ServerDefaultMonitoring
{
  /// <summary>
  /// This CMO is intended to be displayed only in the tree. Nevertheless, 
  /// it passes all necessary information needed in the current context.
  /// </summary>
  [Serializable()]
  public class ServerDefaultMonCmo : CmoBase
  {
    #region Members
    /// <summary>
    /// The parent farm is serialized with this CMO; the task list is not.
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
        // Always empty, like ServerDefaultMonCmoType.Tasks.
        CollectionOfICmiTask taskCollection = new CollectionOfICmiTask();
        m_tasks = taskCollection;
        return m_tasks;
      }
    }
    #endregion
    #region constructors

    /// <summary>
    /// Creates a server default monitoring CMO based upon existing information
    /// </summary>
    /// <param name="cmo">source CMO</param>
    public ServerDefaultMonCmo(ICmo cmo, Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo parentFarmCmo)
      : base(ServerDefaultMonCmoType.Instance)
    {
      // Only the identity strings of the source CMO are kept. parentFarmCmo is stored as given,
      // without a null check.
      this.m_farmCmo = parentFarmCmo;
      this.m_name = cmo.Name;
      this.m_globalObjectIdentifier = cmo.GlobalObjectIdentifier;
      this.m_localisedDescription = cmo.LocalisedDescription;
    }
    #endregion
  }
}
