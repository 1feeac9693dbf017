/*
 * Shows a four-page property dialog for a PNAgent client's shortcut settings: start menu, desktop,
 * system tray and shortcut removal. Activate stores the resolved site CMO in the shared instance's
 * site field. The dialog applies changes by calling Commit through a delegate, so Commit has
 * something to apply only after an Activate has set site.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.PNAApplicationShortcuts;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
    public class PNAAppShortcutsTask : AbstractClientConfigTask
    {
        private static PNAAppShortcutsTask s_instance = new PNAAppShortcutsTask();
        /// <summary>
        /// Written by each Activate and read by Commit; because the instance is shared, it holds
        /// the site from the most recent activation.
        /// </summary>
        private IConfigurableCmo site;

        private PNAAppShortcutsTask() : base("$PNA_AppShortcuts_Name", "$PNA_AppShortcuts_Desc")
        {
            CommonTask = true;
            TaskPriority = 2125;
        }

        /// <summary>
        /// Returns false without applying anything if no site has been stored; otherwise applies
        /// the site's changes and returns true.
        /// </summary>
        private bool Commit()
        {
            bool result = false;

            if(site != null)
            {
                site.ApplyChanges();
                result = true;
            }

            return result;
        }

        public override ICmiTask Activate(object context, ICmiExtension extension,
            CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
        {
            IPNAConfiguration sconfig;
            IPNAClientConfiguration cconfig;
            bool success = ConvertToSinglePNASite(theObjects, out this.site, out sconfig, out cconfig);
            if (!success) return null;

            // Keys 1 to 4 fix the page order, because SortedList.Values enumerates in ascending
            // key order.
            SortedList<int, BasicPropertyPage> pages = new SortedList<int, BasicPropertyPage>();
            CategoryPage category = new CategoryPage("PnaShortCutCreation");
            pages.Add(1, new StartMenuPage(category, cconfig));
            pages.Add(2, new DesktopPage(category, cconfig));
            pages.Add(3, new SystemTrayPage(category, cconfig.ShortcutDisplayConfig.SysTrayConfig));
            pages.Add(4, new ShortcutRemoval(cconfig.ShortcutRemovalConfig));

            // The form receives Commit as its commit callback and the client name for display.
            // ShowDialog's result is not checked because committing happens through the callback.
            PropertyDialog form = new AppShortcutsForm(new PropertyDialog.CommitDelegate(Commit), pages.Values, cconfig.Name);
            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);
            form.ShowDialog();

            return null;
        }


        /// <summary>
        /// Instance for PNAAppShortcutsTask.
        /// </summary>
        public static PNAAppShortcutsTask Instance
        {
            get { return s_instance; }
        }
    }
}
