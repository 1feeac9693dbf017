/*
 * Describes the farm-wide monitoring node type as one shared instance: the static constructor
 * builds it, Instance hands it out, and serialization swaps it for a small helper that resolves
 * back to that same instance when read back. Its task list holds a single entry, the
 * available-alerts task, which is also the only task FarmWideMonCmo.Tasks returns for each node.
 */
using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.FarmWideMonitoring
{
  #region FarmWideMonCmoType

  [Serializable]
  public class FarmWideMonCmoType : ISerializable, ICboType
  {
    #region ISerializable Members

    /// <summary>
    /// Writes no field data and only redirects the serialized type to SerialisationHelper, so the
    /// stream carries no copy of the task list or the localised name.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
    {
      info.SetType(typeof(SerialisationHelper));
    }

    #endregion

    #region Inner class SerialisationHelper
    [Serializable]
    private class SerialisationHelper : IObjectReference
    {
      #region IObjectReference Members

      /// <summary>
      /// The formatter calls this after deserialization; returning the static Instance makes every
      /// deserialized reference point at the one in-process object, so reference comparisons
      /// against Instance still hold.
      /// </summary>
      public object GetRealObject(StreamingContext ctx)
      {
        return FarmWideMonCmoType.Instance;
      }

      #endregion
    }

    #endregion

    #region Static
    private static FarmWideMonCmoType c_instance;
    static FarmWideMonCmoType()
    {
      c_instance = new FarmWideMonCmoType();
    }
    /// <summary>
    /// returns the one and only instance of the application type
    /// </summary>
    public static FarmWideMonCmoType Instance
    {
      get
      {
        return c_instance;
      }
    }
    #endregion

    #region Members
    private CollectionOfICmiTask m_allTasks;
    private string m_localisedName;
    #endregion

    #region constructors
    private FarmWideMonCmoType()
    {
      // The localised display name is looked up once here and cached for as long as the singleton
      // lives.
      this.m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$FarmWideMonitoringConfigTitle");
      this.m_allTasks = new CollectionOfICmiTask();
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.AlertPrototype.AvailableAlertsTask.Instance);
    }
    #endregion

    #region ICboType Members

    /// <summary>
    /// Fixed identifier that stays the same in every language, unlike LocalisedName.
    /// </summary>
    public string Name
    {
      get
      {
        return "FARM_MONITORING";
      }
    }
    /// <summary>
    /// <see cref="ICboType">ICboType</see>
    /// </summary>
    public string LocalisedName
    {
      get
      {
        return m_localisedName;
      }
    }
    /// <summary>
    /// see <link>ICboType</link>
    /// </summary>
    public bool IsCollection
    {
      get
      {
        return false;
      }
    }
    /// <summary>
    /// <see cref="ICboType">ICboType</see>
    /// </summary>
    public CollectionOfICmiTask Tasks
    {
      get
      {
        return m_allTasks;
      }
    }
    /// <summary>
    /// Type of the cmo
    /// </summary>
    public Type Type
    {
      get
      {
        return typeof(FarmWideMonCmo);
      }
    }
    #endregion
  }
  #endregion
}
