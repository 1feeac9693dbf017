using System;
using Obrotro.CMI.CmiLib;
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
    /// <summary>
    /// model task for exporting the client config file as an XML file
    /// </summary>
    public class ExportClientConfTask : AbstractClientConfigTask
    {
		public static ExportClientConfTask Instance
		{
			get
			{
				return s_instance;
			}
		}
		private static ExportClientConfTask s_instance = new ExportClientConfTask();

		/// <summary>
		/// Constructor
		/// </summary>
		private ExportClientConfTask() : base( "$ExportPNAClientConfig_Name", "$ExportPNAClientConfig_Desc")	
        {
            TaskPriority = 5025;
        }

        public static string PNAClientConfFileFilter
        {
            // Joins two resources with "|". Each resource is one "description|pattern" pair in the
            // dialog filter syntax.
            get {return Localizer.Load("ExtGlobal_", "$XMLFilesFilter") + "|" + Localizer.Load("ExtGlobal_", "$AllFilesFilter");}
        }

        /// <summary>
        /// Calls WI Framework API to export the selected client config file
        /// and lets the user save it through a save file dialog
        /// </summary>
        /// <param name="context"></param>
        /// <param name="extension">the CMI object parameters</param>
        /// <param name="theObjects"></param>
        /// <returns>null</returns>
        public override ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo theObjects,
            StringCollection path, ICmiFramework2 framework)
        {
            IConfigurableCmo parent; IPNAConfiguration config; IPNAClientConfiguration clientConfig;

            // Does nothing unless the selection resolves to one site, its PNA configuration and
            // the client config.
            bool validated = ConvertToSinglePNASite(theObjects, out parent, out config, out clientConfig);
            if (!validated) return null;
                
            string configText;            
            // The text is exported before the dialog opens, so it is produced even if the user
            // cancels.
            clientConfig.ExportConfiguration(out configText);         
                
			string caption = Localizer.Load("WIForms_", "$ExportClientConf_SaveDialog_Caption");

            // The suggested file name is the config's own name. The text is written as UTF-8.
            SaveFileDialogHelper.Launch(caption, clientConfig.Name, PNAClientConfFileFilter, configText, System.Text.Encoding.UTF8);
			
			return null;
		}
    }
}
