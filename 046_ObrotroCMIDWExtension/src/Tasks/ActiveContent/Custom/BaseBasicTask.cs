/*
 * Base for custom active content tasks listed under their own menu location and ranked below the
 * built-in tasks by a subclass-supplied offset. Its default settings are a placeholder, and
 * Activate returns null unless a subclass overrides them.
 */
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom
{
    public class BaseBasicTask : BaseTask, IBasicActiveContentTask
    {
        private int priorityOffset;
        public BaseBasicTask(string displayNameID, string descriptionID, int priorityOffset) : base(displayNameID, descriptionID)
        {
            this.priorityOffset = priorityOffset;
        }
        // this default should be overridden by sub classes
        public override object ActiveContentSettings
        {
            get
            {
                // A new placeholder with empty counter names is built on every read, and the
                // setter discards any assigned value.
                MetricCounter counter = new MetricCounter("", "", "");
                ActiveContentBarSettings activeContentBarSettings = 
                    new ActiveContentBarSettings(counter, DefaultSingleBarColor, 
                    MetricScale.Default, "", "", DefaultRefreshInterval, MetricValueFormat.FormatType.Percentage);


                return new ActiveContentSettings(activeContentBarSettings);
            }
            set
            {
            }
        }

        public override int TaskPriority
        {
            // Example: an offset of 3 gives 5497. Any offset above -600 keeps the result below the
            // built-in 6100 and 6200.
            get { return 5500 - priorityOffset; }
        }

        /// <summary>
        /// Loaded once, when the class is first used, and shared by every custom task.
        /// </summary>
        private static readonly string menuLocalisedName = LocalisedString.Load("$CustomActiveContentMenuLocation");

        public override string MenuLocationLocalisedName
        {
            get
            {
                return menuLocalisedName;
            }
        }

        public virtual IActiveContentTask Activate(CollectionOfICmo scopeCmos, object context)
        {
            return null;
        }
    }
}
