/*
 * Describes the server default monitoring node type as one shared instance, created by the static
 * constructor and restored to itself on deserialization through SerialisationHelper. It offers no
 * tasks: its task list stays empty, matching ServerDefaultMonCmo.Tasks, which returns a fresh
 * empty collection for each node.
 */
using System;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.ServerDefaultMonitoring
{
  #region ServerDefaultMonCmoType

  [Serializable]
  public class ServerDefaultMonCmoType : ISerializable, ICboType
  {
    #region ISerializable Members

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
    {
      // Only the helper's type goes into the stream, with no field data.
      info.SetType(typeof(SerialisationHelper));
    }

    #endregion

    #region Inner class SerialisationHelper
    [Serializable]
    private class SerialisationHelper : IObjectReference
    {
      #region IObjectReference Members

      public object GetRealObject(StreamingContext ctx)
      {
        // Deserialization hands back the existing Instance, so reading a stream does not create a
        // second copy of this type.
        return ServerDefaultMonCmoType.Instance;
      }

      #endregion
    }

    #endregion

    #region Static
    private static ServerDefaultMonCmoType c_instance;
    static ServerDefaultMonCmoType()
    {
      // Runs once, before Instance is first read, so Instance is never null when accessed.
      c_instance = new ServerDefaultMonCmoType();
    }
    /// <summary>
    /// returns the one and only instance of the application type
    /// </summary>
    public static ServerDefaultMonCmoType Instance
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
    private ServerDefaultMonCmoType()
    {
      this.m_localisedName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ServerDefaultMonitoringConfigTitle");
      // Left empty, and the Tasks property returns this same empty list object to every caller.
      this.m_allTasks = new CollectionOfICmiTask();
    }
    #endregion

    #region ICboType Members

    public string Name
    {
      get
      {
        // Fixed identifier that does not change with language, unlike LocalisedName.
        return "SERVER_DEFAULT_MONITORING";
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
        // Returns false, as the farm-wide monitoring type does; the farm and
        // monitoring-configuration types return true.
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
        return typeof(ServerDefaultMonCmo);
      }
    }
    #endregion
  }
  #endregion
}
