/*
 * Describes the monitoring-configuration node type as one shared instance, built by the static
 * constructor and restored to that same instance after deserialization through
 * SerialisationHelper. Its task list is the full catalogue of eight tasks from which
 * MonConfigCmo.Tasks picks per node, and it reports itself as a collection.
 */
using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.MonitoringConfiguration
{
  #region MonConfigCmoType

  [Serializable]
  public class MonConfigCmoType : ISerializable, ICboType
  {
    #region ISerializable Members

    /// <summary>
    /// Stores nothing but the helper type, so deserialization first yields the helper, which the
    /// formatter then replaces with the live singleton.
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
      /// Returning Instance keeps one type object per process, so deserialized CMOs share it with
      /// newly created ones.
      /// </summary>
      public object GetRealObject(StreamingContext ctx)
      {
        return MonConfigCmoType.Instance;
      }

      #endregion
    }

    #endregion

    #region Static
    private static MonConfigCmoType c_instance;
    static MonConfigCmoType()
    {
      c_instance = new MonConfigCmoType();
    }
    /// <summary>
    /// returns the one and only instance of the application type
    /// </summary>
    public static MonConfigCmoType Instance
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
    /// <summary>
    /// Private, so the static constructor is the only place an instance is created.
    /// </summary>
    private MonConfigCmoType()
    {
      this.m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$MonitoringConfiguration");
      // This list covers every task MonConfigCmo.Tasks can return; each entry added there comes
      // from these eight, which keeps the type's catalogue a superset of any node's list.
      this.m_allTasks = new CollectionOfICmiTask();
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration.CreateTask.Instance);
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration.EditTask.Instance);
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration.CopyTask.Instance);
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration.ViewTask.Instance);
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration.DeleteTask.Instance);
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration.EditCredentialsTask.Instance);
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration.SetPasswordTask.Instance);
      this.m_allTasks.Add(Obrotro.CMI.KnowledgeBaseExtension.Tasks.Alert.CopyConfigTask.Instance);
    }
    #endregion

    #region ICboType Members

    public string Name
    {
      get
      {
        return "MONITORING_CONFIG";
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
      // Returns true, like the farm type; the farm-wide and server-default monitoring types both
      // return false.
      get
      {
        return true;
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
        return typeof(MonConfigCmo);
      }
    }
    #endregion
  }
  #endregion
}
