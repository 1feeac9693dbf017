/*
 * Defines the CMO type for sessions and a sealed user-session subtype. The session type's
 * constructor registers a fixed list of tasks, each obtained through the task's Instance method
 * keyed on this type object. The user-session subtype exposes one instance created during static
 * initialization.
 */
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Session.Task;

namespace Obrotro.CMI.PSE.Cmo.Session
{
    /// <summary>
    /// Each task is registered in the constructor, so every object of this type, including derived
    /// ones, carries the full list.
    /// </summary>
    public class SessionCmoType : CmoTypeBase
    {
        public SessionCmoType(System.Type actualClassType, CmoTypeName typeName, string globalLocalisedNameKey) : 
            base(actualClassType, typeName, globalLocalisedNameKey)
        {
            // Passing this as the key means ConnectTask and StatusTask hand back one cached task
            // per type object, created on its first request.
            AddTask(ResetTask.Instance(this));
            AddTask(LogoffTask.Instance(this));
            AddTask(ConnectTask.Instance(this));
            AddTask(DisconnectTask.Instance(this));
            AddTask(SendMessageTask.Instance(this));
            AddTask(ShadowTask.Instance(this));
            AddTask(StatusTask.Instance(this));
            AddTask(ClientCacheViewTask.Instance(this));
            AddTask(InfoViewTask.Instance(this));
            AddTask(ModuleViewTask.Instance(this));
            AddTask(ProcessViewTask.Instance(this));
            // The common flag only takes effect when AutoRefreshTask first creates the task for
            // this type; later requests with the same type return the cached task unchanged.
            AddTask(AutoRefreshTask.Instance(this, IsACommonTask.Yes));
        }
    }

    /// <summary>
    /// CMO Type describing Admin user sessions.
    /// </summary>
    public sealed class UserSessionCmoType : SessionCmoType
    {
        /// <summary>
        /// Built when the class is initialized, so Instance never returns null.
        /// </summary>
        private static UserSessionCmoType s_instance = new UserSessionCmoType();

        public UserSessionCmoType() : 
            base(typeof (UserSessionCmo), 
                 CmoTypeName.USERSESSION, 
                 "$UserCmoType")
        { }

        /// <summary>
        /// Singleton accessor.
        /// </summary>
        public static UserSessionCmoType Instance
        {
            get
            {
                return s_instance;
            }
        }
    }
}
