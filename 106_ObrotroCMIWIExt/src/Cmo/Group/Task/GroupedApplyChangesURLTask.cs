/*
 * Adds a group-level task that opens a dialog for editing a group's apply-changes URL and, when
 * the dialog returns OK, tells the framework that the group changed. Two singleton instances
 * exist, and they differ only in the CommonTask flag passed to the constructor. Activate acts on
 * the first effective CMO, and only when it is a GroupCmo; IsVisible limits the task to group
 * configurables.
 */
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ApplyChangesURL;
using Obrotro.WI.Management;

namespace Obrotro.CMI.WIExt.Cmo.Group.Task
{
	public class GroupedApplyChangesURLTask : AbstractBasicTask
	{
        private GroupedApplyChangesURLTask(bool common)
            : base("$ModifyApplyChangesURLForGroup_Name", "$ModifyApplyChangesURLForGroup_Desc")
        {
            TaskPriority = 5005;
			CommonTask = common;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
		{
			// This is called on right mouse click
			GroupCmo theOne = null;

			// The selection is first mapped through GetEffectiveCmos. A null or empty result
			// leaves theOne null, so no dialog opens.
			theObjects = GetEffectiveCmos(extension, theObjects);
			if (theObjects != null && theObjects.Count > 0)
			{
				theOne = theObjects[0] as GroupCmo;
			}
			if (theOne != null)
			{
				EditGroupApplyChangesURL editApplyChangesURLForm = new EditGroupApplyChangesURL(theOne);

				// Register the form for context sensitive help
                HelpExtender<HelpTopic>.RegisterActiveForm(editApplyChangesURLForm, framework);

				DialogResult result = editApplyChangesURLForm.ShowDialog();

				if (result == DialogResult.OK)
				{
			        // The change is reported with AllChanged on the CMO the dialog edited, through
			        // NoteCmoChanged rather than DiscoverCmoTree as used by the membership tasks.
			        framework.NoteCmoChanged(theObjects[0],  NotificationFlags.AllChanged);
				}

			}

            return null;
        }

		public override bool IsVisible(IConfigurable configurable)
        {
			bool retval = base.IsVisible(configurable);
			if (retval)
			{
				// The base visibility check must pass first, and then only group configurables
				// qualify, so a plain site never shows this task.
				retval = configurable is IConfigurableGroup;
			}
			return retval;
        }

        public static GroupedApplyChangesURLTask Instance
        {
            get { return s_instance; }
        }

        private static GroupedApplyChangesURLTask s_instance = new GroupedApplyChangesURLTask(false);

		public static GroupedApplyChangesURLTask InstanceCommon
		{
			get { return s_instanceCommon; }
		}

		private static GroupedApplyChangesURLTask s_instanceCommon = new GroupedApplyChangesURLTask(true);

    }
}
