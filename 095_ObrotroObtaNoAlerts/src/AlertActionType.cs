using System;
using System.Runtime.Remoting;

namespace Obrotro.ObtaNo.Alerts
{
    /// <summary>
    /// Represents the data associated with an action type.
    /// </summary>
    public class AlertActionType
    {
        /// <summary>
        /// Both class strings use the form "Class,Assembly" that CreateInstanceOf parses.
        /// </summary>
        private String _actionClass;
        private String _configControl;
        private String _displayName;
        private String _handlerClass;
        private Int32 _id;
        private String _name;
        private Boolean _supportsQueuing;

        /// <summary>
        /// Instantiate an action type
        /// </summary>
        /// <param name="id">Identity</param>
        /// <param name="name">Name of action type</param>
        /// <param name="displayName">Display name of action type</param>
        /// <param name="supportsQueuing">Whether it supports queuing</param>
        /// <param name="actionClass">Action class qualified with assembly name.</param>
        /// <param name="handlerClass">Handler class qualifie with assembly name.</param>
        /// <param name="configControl">Action configuration control path.</param>
        public AlertActionType(
          Int32 id,
          String name,
          String displayName,
          Boolean supportsQueuing,
          String actionClass,
          String handlerClass,
          String configControl)
        {
            this._id = id;
            this._name = name;
            this._displayName = displayName;
            this._supportsQueuing = supportsQueuing;
            this._actionClass = actionClass;
            this._handlerClass = handlerClass;
            this._configControl = configControl;
        }

        /// <summary>
        /// Returns the relative path to the action configuration user control, which is a valid IAlertActionConfiguration.
        /// </summary>
        public String ConfigControl
        {
            get
            {
                return this._configControl;
            }
        }

        /// <summary>
        /// Returns the display name of the action type.
        /// </summary>
        public String DisplayName
        {
            get
            {
                return this._displayName;
            }
        }

        /// <summary>
        /// Returns an integer representing the unique type id.
        /// </summary>
        public Int32 Id
        {
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// Returns the name of the action type.
        /// </summary>
        public String Name
        {
            get
            {
                return this._name;
            }
        }

        /// <summary>
        /// Determines whether the invocation of an action instance can be queued.
        /// </summary>
        public Boolean SupportsQueuing
        {
            get
            {
                return this._supportsQueuing;
            }
        }

        /// <summary>
        /// Creates a new action of this type using default action identity (0).
        /// </summary>
        /// <param name="companyId">Company ID</param>
        /// <param name="companyName">Company name</param>
        /// <param name="personId">Person ID</param>
        public IAlertAction CreateAction(Int32 companyId, String companyName, Int32 personId)
        {
            return this.CreateAction(0, companyId, companyName, personId);
        }

        /// <summary>
        /// Creates a new action of this type using the specified action identity.
        /// </summary>
        /// <param name="actionId">Action identifier.</param>
        /// <param name="companyId">Company ID</param>
        /// <param name="companyName">Company name</param>
        /// <param name="personId">Person ID</param>
        public IAlertAction CreateAction(Int32 actionId, Int32 companyId, String companyName, Int32 personId)
        {
            // The type passes itself to Initialize, so every action it creates knows its type for
            // display, saving and cloning.
            IAlertAction action = CreateInstanceOf<IAlertAction>(this._actionClass);
            action.Initialize(actionId, this, companyId, companyName, personId);
            return action;
        }

        /// <summary>
        /// Creates a new action handler that will invoke this type of action.
        /// </summary>
        public IAlertActionHandler CreateHandler()
        {
            IAlertActionHandler handler = CreateInstanceOf<IAlertActionHandler>(this._handlerClass);
            return handler;
        }

        /// <summary>
        /// Splits "Class,Assembly" on commas. For example, "Ns.MailAction,Ns.Alerts" gives class
        /// "Ns.MailAction" in assembly "Ns.Alerts". Parts after the second comma are ignored. With
        /// no comma the assembly is null, and Activator then searches the calling assembly.
        /// </summary>
        private static I CreateInstanceOf<I>(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Argument must not be null or empty", "name");
            }

            String[] classTypeInfo = name.Split(',');
            String className = classTypeInfo[0];
            String assemblyName = (classTypeInfo.Length > 1) ? classTypeInfo[1] : null;

            ObjectHandle instance = Activator.CreateInstance(assemblyName, className);
            // The cast throws InvalidCastException if the created class does not implement the
            // requested interface.
            return (I)instance.Unwrap();
        }
    }
}
