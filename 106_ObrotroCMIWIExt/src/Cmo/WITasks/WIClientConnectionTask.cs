using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigurationImpl;
using Obrotro.WI.Management;

using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ClientConnection;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.Cmo.WITasks
{
    /// <summary>
    /// Client connection defnition task
    /// </summary>
    public class WIClientConnectionTask : AbstractSettingsTask
    {
        #region Private Members ...
        /// <summary>
        /// Global site object
        /// </summary>
        private IConfigurableCmo m_site;

        /// <summary>
        /// Global configuration transaction object
        /// </summary>
        private ITransaction<IWIConfiguration> m_configTransaction;
        #endregion

        #region Constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        private WIClientConnectionTask() : base("$MCMWI_ClientConnection_Name", "$MCMWI_ClientConnection_Desc")
        {
            this.CommonTask = true;
            this.TaskPriority = 2105;
        }
        #endregion

        #region implementation of abstract methods ...
        /// <summary>
        /// The site and transaction are stored in fields of the shared instance so that Commit,
        /// called back from the dialog, can reach them. Each activation replaces them.
        /// </summary>
        public override ICmiTask Activate(Object context, ICmiExtension cmiextension, CollectionOfICmo theObjects
                                          , StringCollection origPath, ICmiFramework2 framework)
        {
            IWIConfiguration configuration;
            bool bSuccess = ConvertToSingleWISite(theObjects, out m_site, out configuration);

            if (!bSuccess)
            {
                return (null);
            }
            
            m_configTransaction = new Transaction<IWIConfiguration>(configuration);
            // The checkpoint is taken before the pages are built on the transaction, which gives
            // the rollback after the dialog a point to return to.
            m_configTransaction.CreateCheckpoint();

            IList<BasicPropertyPage> pages = new WIClientConnectionPageBuilder(m_configTransaction).BuildPages();

            ClientConnectionProperties form = new ClientConnectionProperties(
                                                            new Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog.CommitDelegate(this.Commit),
                                                            pages, 
                                                            m_site.Name);

            HelpExtender<HelpTopic>.RegisterActiveForm(form, framework);
            // The dialog result is ignored. Saving happens through Commit while the dialog is
            // open, and the rollback afterwards discards only edits made since the last
            // checkpoint.
            form.ShowDialog();

            /* No need to display information about not applicable settings in the changes summary */
            m_configTransaction.Rollback();

            return (null);
        }

        /// <summary>
        /// Commit callback for the form
        /// </summary>
        /// <returns></returns>
        private bool Commit()
        {
            /* This site may contain settings which are not applicable */
            /* Commit these sections too as user can still change them */
            bool result = false;

            // Commit can run more than once per dialog. Each run commits, applies the changes to
            // the site, and takes a new checkpoint, so the later rollback keeps what was
            // committed.
            if (m_configTransaction != null)
            {
                result = m_configTransaction.Commit();
                m_site.ApplyChanges();
                m_configTransaction.CreateCheckpoint();
            }

            return (result);
        }

        /// <summary>
        /// Override base method
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public override Boolean IsVisible(IConfigurable site)
        {
            return base.IsVisible(site);
        }

        /// <summary>
        /// Static WIClientConnectionTask instance
        /// </summary>
        private static WIClientConnectionTask s_instance = new WIClientConnectionTask();

        /// <summary>
        /// Gets the static WIClientConnectionTask instance
        /// </summary>
        public static WIClientConnectionTask Instance
        {
            get
            {
                return s_instance;
            }
        }
        #endregion
    }
}
