/*
 * Describes alert types to the framework. AlertTypeBase carries a type's class, internal name and
 * localization key, and DiscoveryMiscAlertType is one concrete type exposed as a single shared
 * instance. The localized name is resolved from the "Alert_" resources on every read. The task
 * list starts empty and is left for subclasses to fill through the protected field.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.Alert;
using Obrotro.CMI.WIExt.Cmo.Group;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.Cmo.Alert
{
    public class AlertTypeBase : ICboType
    {
        private readonly Type m_ActualClassType;
        private readonly string m_TypeName;
        private readonly string m_LocalizedTypeNameKey;
        protected CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        protected AlertTypeBase(Type actualClassType, string typeName, string localizedTypeNameKey)
        {
            m_ActualClassType = actualClassType;
            m_TypeName = typeName;
            m_LocalizedTypeNameKey = localizedTypeNameKey;
        }

        #region ICboType Members

        public string Name
        {
            get
            {
                return m_TypeName;
            }
        }

        public string LocalisedName
        {
            get
            {
                return Localizer.Load("Alert_", m_LocalizedTypeNameKey);
            }
        }

        public bool IsCollection
        {
            get
            {
                return false;
            }
        }

        public CollectionOfICmiTask Tasks
        {
            get
            {
                return m_tasks;
            }
        }

        /// <summary>
        /// The class whose instances are alerts of this type, as passed in by the subclass.
        /// </summary>
        public Type Type
        {
            get
            {
                return m_ActualClassType;
            }
        }

        #endregion
    }

    public sealed class DiscoveryMiscAlertType : AlertTypeBase
    {
        /// <summary>
        /// Private, so the static field below holds the only instance, created when the type is
        /// first initialised.
        /// </summary>
        private DiscoveryMiscAlertType()
            : base(typeof(DiscoveryMiscAlert), "DiscoveryMiscAlert", "$Discovery_Other")
        {
        }

        public static DiscoveryMiscAlertType Instance
        {
            get
            {
                return s_instance;
            }
        }

        private static DiscoveryMiscAlertType s_instance = new DiscoveryMiscAlertType();
    }
}
