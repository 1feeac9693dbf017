using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Tasks
{
    namespace Legacy
    {
        /// <summary>
        /// Abstract base class for (ACTIVE CONTENT) TASKS that are legacy.
        /// This class will be removed when all active content tasks have been
        /// converted.
        /// </summary>
        public abstract class BaseTask : ICmiTask
        {
            /// <summary>
            /// Filled once in the constructor, so the text stays in the language that was loaded at
            /// construction.
            /// </summary>
            private string m_DisplayName;
            private string m_Description;

            /// <summary>
            /// Returns true iff this task can be invoked for the given objects.
            /// The framework also invokes this method on objects which the task
            /// declares it does not apply to, so do not assume that the objects in
            /// cboCollection are all of the same type.
            /// </summary>
            public bool IsRelated(CollectionOfICboType cboCollection)
            {
                // Returns true for every collection, so every subclass is offered for any mix of
                // object types.
                return true;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public BaseTask(string displayNameID, string descriptionID)
            {
                // Both arguments are resource keys such as "$LegacyToolsName"; they are resolved
                // here, once.
                m_DisplayName = LocalisedString.Load(displayNameID);
                m_Description = LocalisedString.Load(descriptionID);
            }

            /// <summary>
            /// Returns the name of the task for display in the GUI
            /// </summary>
            public string LocalisedName
            {
                get
                {
                    return m_DisplayName;
                }
            }

            /// <summary>
            /// Returns the description of the task for display in the GUI
            /// </summary>
            public string LocalisedDescription
            {
                get
                {
                    return m_Description;
                }
            }

            /// <summary>
            /// Gets the localized name of the menu location for the task.
            /// This is the name of a category ("location") of tasks for the inner information window within this DWPlugin.
            /// This name will be rendered at the header for this category, under which the task that this interface belongs to
            /// will render itself.
            /// In previous sdks, this was the first "token" in the task name itself.
            /// </summary>
            public virtual string MenuLocationLocalisedName
            {
                get
                {
                    // Subclasses override this to place the task under a named header.
                    return "";
                }
            }

            /// <summary>
            /// Returns the small icon (16x16)
            /// </summary>
            public virtual Image SmallIcon
            {
                get
                {
                    // No small icon by default. Subclasses override this to supply a 16x16 image.
                    return null;
                }
            }

            /// <summary>
            /// Returns the large icon (32x32)
            /// </summary>
            public virtual Image LargeIcon
            {
                get
                {
                    // No large icon by default. Subclasses override this to supply a 32x32 image.
                    return null;
                }
            }

            /// <summary>
            /// When there are multiple CMOs selected, if MultiSelectAllowed is enabled and this
            /// task is selected, the task designated by "Activate(CollectionOfICmo scopeCmos, object context)" 
            /// will be called, otherwise, if MultiSelectAllowed is not enabled, this task will 
            /// be called as many times as there are CMOs in the selected scope, with each 
            /// individual CMO passed in the "Activate(CollectionOfICmo scopeCmos, object context) calls
            /// </summary>
            public virtual bool MultiSelectAllowed
            {
                get
                {
                    // False, so under the rule above the task is activated once for each selected
                    // CMO.
                    return false;
                }
            }

            /// <summary>
            /// Returns true iff this task is a common task
            /// </summary>
            public virtual bool CommonTask
            {
                get
                {
                    // Every subclass is a common task unless it overrides this.
                    return true;
                }
            }

            /// <summary>
            /// Priority of the task on the action menu
            /// The higher the number, the more likely the task will appear at the
            /// top of the action menu.
            /// </summary>
            public virtual int TaskPriority
            {
                get
                {
                    // Default priority. LightBoard and RMServerLog pass the same 4050 to their own
                    // base.
                    return 4050;
                }
            }            

            /// <summary>
            /// Returns the type of task - or how the task is initiated.
            /// </summary>
            public virtual TaskType TaskType
            {
                get
                {
                    // Info by default. MetricGraph overrides this with the same value.
                    return TaskType.Info;
                }
            }

            /// <summary>
            /// The name to be used if performing a search that results in the
            /// display of a control provided by this task.
            /// </summary>
            public virtual string SearchTypeName
            {
                get
                {
                    // No search name by default. Override together with SearchQuery if the task's
                    // control comes from a search.
                    return "";
                }
            }

            /// <summary>
            /// Invokes the task
            /// </summary>
            /// <param name="context">Can be of any type. Its use is up to you, but it can be used to indicate where the task was selected, eg MMC(Task / View), TaskPad</param>
            /// <param name="theObjects">The objects to which the task is being activated for, the framework passes your task all objects which match the task's SupportedCmoTypes()</param>
            /// <param name="iCmiExtension">To allow tasks to call any function in the extension itself (instead of delegation)</param>
            public virtual ICmiTask Activate(object context, ICmiExtension iCmiExtension, CollectionOfICmo theObjects)
            {
                // The default does nothing and returns null. Tasks that act must override this.
                return null;
            }

            /// <summary>
            /// Returns a ViewTask control to be used to display information about the 
            /// task
            /// </summary>
            /// <param name="theCmos">The objects (of a single type) which are related to this task</param>
            public virtual UserControl CreateViewControl(ICmiExtension iCmiExtension, CollectionOfICmo theCmos)
            {
                // No view control by default. View tasks override this.
                return null;
            }

            /// <summary>
            /// Specifies whether the task activates might show some UI,
            /// so its results may need to show in a separate window
            /// </summary>
            public virtual bool OpensInNewWindows
            {
                get
                {
                    // False by default. LegacyTask overrides it to true because it launches
                    // another console.
                    return false;
                }
            }

            /// <summary>
            /// Override this property to return the name of whatever IMenu item should 
            /// appear on the new menu of the tree type you support.
            /// Return null if you do not implement or want a new menu
            /// </summary>
            public virtual string MMCNewMenuName
            {
                get
                {
                    // Null means no item is added to the new menu.
                    return null;
                }
            }

            /// <summary>
            /// Specifies the search query to be invoked for this task
            /// Returns null if this task is not based on a search
            /// </summary>
            public virtual ICannedSearch SearchQuery
            {
                get
                {
                    // Null means this task is not based on a search.
                    return null;
                }
            }

            /// <summary>
            /// When an ISearchQuery is assigned to the SearchQuery property
            /// this property contains the search operand.     
            /// </summary>
            public virtual object SearchOperand
            {
                get
                {
                    // Only meaningful when SearchQuery is not null.
                    return null;
                }
            }
        }
    }
}
