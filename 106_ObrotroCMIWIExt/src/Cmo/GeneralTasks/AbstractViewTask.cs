/*
 * Base class for view-type tasks: it turns localization keys into the task name and description,
 * reports no icons, no search and no new-window behavior, and gives TaskType View. Both Activate
 * overloads do nothing and return null, because the view comes from the abstract
 * CreateViewControl. IsVisible accepts only a non-null configurable whose version WIManagement
 * supports, and subclasses can narrow or replace this rule.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.WIExt.Resources;

using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.GeneralTasks
{
    public abstract class AbstractViewTask : IWIExtTask
    {
        /// <summary>
        /// Each key is resolved on every read through the "Task_" resource prefix, so changing the
        /// localizer's resources changes the text without rebuilding the task.
        /// </summary>
        private string m_NameLocaliseKey;
        private string m_DescriptionLocaliseKey;
        private string m_MenuLocationLocaliseKey;

        public AbstractViewTask(string nameLocaliseKey, string descriptionLocaliseKey)
        {
            this.m_NameLocaliseKey = nameLocaliseKey;
            this.m_DescriptionLocaliseKey = descriptionLocaliseKey;
        }

        #region ICmiTask Members

        public string LocalisedName
        {
            get { return Localizer.Load("Task_", m_NameLocaliseKey); }
        }

        public string LocalisedDescription
        {
            get { return Localizer.Load("Task_", m_DescriptionLocaliseKey); }
        }

        public System.Drawing.Image SmallIcon
        {
            get { return null; }
        }

        public System.Drawing.Image LargeIcon
        {
            get { return null; }
        }

        /// <summary>
        /// View tasks are single-select, and no setter is provided here.
        /// </summary>
        public bool MultiSelectAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// Defaults to a common task until a subclass sets it otherwise.
        /// </summary>
        private bool m_IsCommon = true;
        public bool CommonTask
        {
            get
            {
                return m_IsCommon;
            }
            set
            {
                m_IsCommon = value;
            }
        }

        /// <summary>
        /// Default priority used when a subclass sets none.
        /// </summary>
        private int m_Priority = 1000;
        public int TaskPriority
        {
            get
            {
                return m_Priority;
            }
            set
            {
                m_Priority = value;
            }
        }

        public string MenuLocationLocalisedName
        {
            get 
            {
                // Returns an empty string, not null, when no menu location key is set.
                if (m_MenuLocationLocaliseKey != null)
                {
                    return Localizer.Load("TaskSubMenu_", m_MenuLocationLocaliseKey);
                }
                else
                {
                    return "";
                }
            }
        }

        public string MMCNewMenuName
        {
            get { return null; }
        }

        public virtual TaskType TaskType
        {
            get { return TaskType.View; }
        }

        public ICannedSearch SearchQuery
        {
            get
            {
                return null;
            }
        }

        public object SearchOperand
        {
            get
            {
                return null;
            }
        }

        public bool OpensInNewWindows
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// Performs no action; views come from CreateViewControl.
        /// </summary>
        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
        {
            return null;
        }

        #endregion

        #region IWIExtTask Members

        public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {           
            return null;
        }

        /// <summary>
        /// Returns false for null, so a subclass that calls this base method first needs no null
        /// check of its own.
        /// </summary>
        public virtual bool IsVisible(IConfigurable configurable)
        {
            return  ((configurable != null) && WIManagement.IsSupportedVersion(configurable.Version));
        }
        #endregion

        /// <summary>
        /// Each subclass builds the control shown for the selected objects.
        /// </summary>
        public abstract UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos);
    }
}
