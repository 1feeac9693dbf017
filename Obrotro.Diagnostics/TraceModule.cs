using System;

namespace Obrotro.Diagnostics
{
    /// <summary>
    /// Names a trace module: the key its trace source goes by and the module's Guid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class TracingModuleAttribute : Attribute
    {
        private readonly string m_moduleKey;
        private readonly Guid m_moduleGuid;

        public TracingModuleAttribute(string moduleKey, string moduleGuid)
        {
            m_moduleKey = moduleKey;
            m_moduleGuid = new Guid(moduleGuid);
        }

        public string ModuleKey
        {
            get { return m_moduleKey; }
        }

        public Guid ModuleGuid
        {
            get { return m_moduleGuid; }
        }
    }

    /// <summary>
    /// Base of a component's trace module. A subclass carries a <see cref="TracingModuleAttribute"/>;
    /// a <see cref="Trace"/> made for the subclass writes under the attribute's key.
    /// </summary>
    public class TraceModule
    {
        /// <summary>
        /// The key of the module type: its attribute's key, or the type's name when it has none.
        /// </summary>
        public static string GetModuleKey(Type traceModuleType)
        {
            if (traceModuleType == null)
            {
                throw new ArgumentNullException("traceModuleType");
            }

            TracingModuleAttribute attribute = (TracingModuleAttribute)Attribute.GetCustomAttribute(traceModuleType, typeof(TracingModuleAttribute));
            return attribute != null ? attribute.ModuleKey : traceModuleType.Name;
        }
    }
}
