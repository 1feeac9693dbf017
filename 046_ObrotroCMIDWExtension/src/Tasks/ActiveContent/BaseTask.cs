/*
 * Common base for active content tasks that show metric bars for server CMOs. It loads the
 * localised name and description, and gives every instance one shared CMO type mask holding only
 * the server CMO type. It also supplies the legend control and the edit dialogs. Editing converts
 * the stored settings, picks the single-bar or dual-bar dialog by bar count, and writes converted
 * settings back only when the user confirms. Subclasses provide the settings, the priority and, in
 * the shown ones, a fixed Guid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Permissions;
using ServerCmoType = Obrotro.CMI.DWExtension.CmoTypes.Server.CmoType;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent
{
    [Serializable]
    public abstract class BaseTask :  IUniqueActiveContentTask
    {
        #region Constants
        public const int DefaultRefreshInterval = 60;
        /// <summary>
        /// Single-bar tasks rank above dual-bar ones (6200 against 6100); the custom tasks in
        /// BaseBasicTask use 5500 minus an offset.
        /// </summary>
        public const int SingleActiveContentTaskPriority = 6200;
        public const int DualActiveContentTaskPriority = 6100;
        public static readonly Color DefaultSingleBarColor = Color.Blue;
        public static readonly Color DefaultLhsBarColor = Color.Blue;
        public static readonly Color DefaultRhsBarColor = Color.Red;
        #endregion

        #region Fields
        /// <summary>
        /// Static, so one collection is shared by all tasks and returned by CmoTypeMask; anything
        /// added to it affects every task.
        /// </summary>
        private static CollectionOfICboType s_TypeMask = new CollectionOfICboType();
        //Let's hope the resource loading code doesn't depend on cmi to be running
        private static readonly String s_MenuLocalisedName =
            Obrotro.CMI.DWExtension.Localisation.LocalisedString.Load("$ActiveContentMenuLocation");
        private string m_DisplayName;
        private string m_Description;
        private Guid m_guid;
        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless constructor runs first and fills the shared type mask; the two IDs are
        /// then resolved to localised text once per instance.
        /// </summary>
        public BaseTask(String displayNameID, String descriptionID)
            : this()
        {
            m_DisplayName = LocalisedString.Load(displayNameID);
            m_Description = LocalisedString.Load(descriptionID);
            // Creates a new random Guid for each instance, so the value differs between runs.
            // CPULoad, CPULoadMemory, DiskSpace and Memory override Guid with a fixed value.
            m_guid = Guid.NewGuid();
        }

        protected BaseTask()
        {
            // Filled only on the first construction; later instances find Count above zero and
            // leave the mask alone.
            if (s_TypeMask.Count == 0)
            {
                s_TypeMask.Add(ServerCmoType.Instance); //the default Cmo is the server Cmo
            }
        }
        #endregion

        #region IActiveContentTask implementation

        public abstract object ActiveContentSettings{get; set;}

        public String LocalisedName { get { return m_DisplayName; } }
        public String LocalisedDescription { get { return m_Description; } }
        public Image SmallIcon { get { return null; } }
        public Image LargeIcon { get { return null; } }

        public virtual String MenuLocationLocalisedName
        {
            get { return s_MenuLocalisedName; }
        }

        public abstract int TaskPriority { get; }

        public CollectionOfICboType CmoTypeMask
        {
            get { return s_TypeMask; }
        }

        public virtual Guid Guid
        {
            get { return m_guid; }
        }

        public Control GetActiveContentLegend(ICmiExtension cmiExtension, object activeContentSettings)
        {
            ActiveContentSettings activeContentSettingsInstance = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(activeContentSettings);
            // The extension must be a DWCmiExtension, otherwise the cast throws
            // InvalidCastException.
            return new ServerActiveContentLegend(((DWCmiExtension)cmiExtension).Framework, activeContentSettingsInstance);
        }

        public bool EditActiveContentSettings(ICmiExtension iCmiExtension, ref object activeContentSettings)
        {
            ActiveContentSettings activeContentSettingsInstance = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(activeContentSettings);
            // If the settings convert to null, the method returns false and leaves the ref
            // argument unchanged.
            if (activeContentSettingsInstance != null)
            {
                // Exactly one bar opens the single-bar editor; any other count, two in the shown
                // tasks, opens the dual-bar editor.
                if (activeContentSettingsInstance.Bars == 1)
                    {
                        EditSingleActiveContent editSingleActiveContent =
                            new EditSingleActiveContent(((DWCmiExtension)iCmiExtension).Framework, activeContentSettingsInstance);
                        if (editSingleActiveContent.ShowDialog() == DialogResult.OK)
                        {
                            activeContentSettings = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(editSingleActiveContent.ActiveContentSettings);
                            return true;
                        }
                    }
                    else
                    {
                        EditDualActiveContent editDualActiveContent =
                            new EditDualActiveContent(((DWCmiExtension)iCmiExtension).Framework, activeContentSettingsInstance);
                        if (editDualActiveContent.ShowDialog() == DialogResult.OK)
                        {
                            activeContentSettings = Obrotro.CMI.DWExtension.Types.ActiveContentSettings.Convert(editDualActiveContent.ActiveContentSettings);
                            return true;
                        }
                    }                
            }
            // Also reached on cancel, with the ref argument untouched, so callers should keep the
            // new settings only when true is returned.
            return false;
        }

        public bool ShowEditLink
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Replaces the name loaded by the constructor; the next method does the same for the
        /// description.
        /// </summary>
        protected void SetLocalisedMenuName(String name)
        {
            m_DisplayName = name;
        }

        protected void SetLocaslisedMenuDescription(String description)
        {
            m_Description = description;
        }
    }
}
