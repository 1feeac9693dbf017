/*
 * Exports a PNA site's configuration text to files the user picks. Activate collects the site's
 * own configuration under the fixed name WebInterface.conf, plus each client configuration under
 * its own name, then shows ConfigChooserForm. A single chosen name goes to SaveAs, a save dialog
 * whose filter depends on the file extension. Several chosen names go to SaveMulti, which writes
 * them all into one picked folder through Save and asks before replacing an existing file.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.CMI.WIExt.WIForms.ImportExport;
using Obrotro.CMI.WIExt.WIForms;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.Cmo.PNASite.Task
{
    /// <summary>
    /// model task for exporting the selected PNA site as an XML file
    /// </summary>
    public class ExportPNAConfTask : AbstractSettingsTask
    {
		public static ExportPNAConfTask Instance
		{
			get
			{
				return s_instance;
			}
		}
		/// <summary>
		/// Single shared task instance returned by Instance; the constructor is private.
		/// </summary>
		private static ExportPNAConfTask s_instance = new ExportPNAConfTask();

        /// <summary>
        /// Constructor
        /// </summary>
		private ExportPNAConfTask() : base( "$ExportSiteConfig_Name", "$ExportSiteConfig_Desc")	
        {
            TaskPriority = 5045;
        }

        public static string WIConfFileFilter
        {
            get {return Localizer.Load("ExtGlobal_", "$ConfFilesFilter") + "|" + Localizer.Load("ExtGlobal_", "$AllFilesFilter");}
        }

        public static string PNAClientFileFilter
        {
            get { return Localizer.Load("ExtGlobal_", "$XMLFilesFilter") + "|" + Localizer.Load("ExtGlobal_", "$AllFilesFilter"); }
        }

        /// <summary>
        /// Calls WI Framework API to export the selected site - including the client config files
        /// - and lets the user choose which configurations to export; a single one is saved
        /// through a save file dialog, several are saved to a chosen folder
        /// </summary>
        /// <param name="context"></param>
        /// <param name="extension">the CMI object parameters</param>
        /// <param name="theObjects"></param>
        /// <returns>null</returns>
        public override ICmiTask Activate(Object context, ICmiExtension extension, 
                                        CollectionOfICmo theObjects, StringCollection path, 
                                        ICmiFramework2 framework)
        {
            IConfigurableCmo siteObject; IPNAConfiguration config;
            
            // When the selection cannot be resolved to one PNA site and its configuration, the
            // task returns null at once.
            bool validated = ConvertToSinglePNASite(theObjects, out siteObject, out config);
            if (!validated) return null;

            // configs maps each file name to its exported text, while names keeps the order shown
            // to the user, with the site file first.
            Hashtable configs = new Hashtable();
            StringCollection names = new StringCollection();

            string configText;
            config.ExportConfiguration(out configText);
            // The site configuration is stored under the fixed file name WebInterface.conf, and
            // that name is what later makes SaveAs pick the .conf filter for it.
            configs.Add("WebInterface.conf", configText);
            names.Add("WebInterface.conf");

            // Each client configuration reuses the same out variable, so its text is added to
            // configs straight away, before the next export overwrites the variable.
            foreach (IPNAClientConfiguration clientConfig in config.ClientConfigurations)
            {
                clientConfig.ExportConfiguration(out configText);
                configs.Add(clientConfig.Name, configText);
                names.Add(clientConfig.Name);
            }

            {
                ConfigChooserForm frm = new ConfigChooserForm(siteObject.Name, names);
                Forms.Controls.HelpExtender<HelpTopic>.RegisterActiveForm(frm, framework);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // names is replaced by the user's selection; an empty selection writes
                    // nothing.
                    names = frm.SelectedNames;
                    if (names.Count == 1)
                    {
                        string name = names[0];
                        // Case is ignored, so config.xml and CONFIG.XML both count as XML.
                        // WebInterface.conf does not, so it gets the site filter and title.
                        bool isXML = name.ToUpper().EndsWith(".XML");
                        SaveAs(name, (string)configs[name], isXML);
                    } 
                    else if (names.Count > 1)
                    {
                        SaveMulti(names, configs);
                    }
                }
            }
            return null;
		}


        /// <summary>
        /// Asks once for a folder and writes each selected configuration there under its own file
        /// name. Cancelling the folder dialog writes nothing.
        /// </summary>
        private void SaveMulti(StringCollection names, System.Collections.IDictionary configs)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            folderBrowser.Description = Resources.Localizer.Load("WIForms_", "$FolderBrowserDescription_ExportConfigurations");
            DialogResult result = folderBrowser.ShowDialog();

            if (result == DialogResult.OK)
            {
                foreach (string name in names)
                {
                    // Example: the folder Export and the name config.xml give Export\config.xml.
                    string filepath = folderBrowser.SelectedPath + "\\" + name;
                    if (File.Exists(filepath))
                    {
                        // Each existing file gets its own prompt. Answering No skips only that
                        // file, and the loop moves on to the next name.
                        CtxButton overwrite = MessageBoxHelper.YesNoBox("$Export_ReplaceFileYN",filepath);
                        if (overwrite == CtxButton.Yes)
                        {
                            Save(filepath, (string) configs[name]);
                        }
                    }
                    else
                    {
                        Save(filepath, (string) configs[name]);
                    }
                }
            }
        }

        /// <summary>
        /// Creates or truncates the file and writes the text as UTF-8. Any failure shows one error
        /// box instead of propagating.
        /// </summary>
        private void Save(string filename, string configText)
        {
            try
            {
                Stream stream = File.Open(filename, FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.UTF8);
                writer.Write(configText);
                writer.Close();
            }
            catch
            {
                MessageBoxHelper.ErrorBox("$ExportFile");
            }
        }

        /// <summary>
        /// Lets the user pick the target for a single configuration, starting from its own name.
        /// isXML chooses between the XML and .conf filters and dialog titles.
        /// </summary>
        private void SaveAs(string name, string configText, bool isXML)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.AddExtension = true;
            saveFileDialog.FileName = name;
            if (isXML) 
            {
                saveFileDialog.Filter = PNAClientFileFilter;
                saveFileDialog.Title = Localizer.Load("WIForms_", "$ExportClientConf_SaveDialog_Caption");
            }
            else
            {
                saveFileDialog.Filter = WIConfFileFilter;
                saveFileDialog.Title = Localizer.Load("WIForms_", "$ExportSiteConf_SaveDialog_Caption");
            }
            // The dialog itself asks before overwriting, so, unlike SaveMulti, no extra message
            // box is needed here.
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.ValidateNames = true;

            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    // OpenFile opens the chosen file for writing. An error here or while writing
                    // shows the export error box.
                    Stream stream = saveFileDialog.OpenFile();
                    StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.UTF8);
                    writer.Write(configText);
                    writer.Close();
                }
                catch
                {
                    MessageBoxHelper.ErrorBox("$ExportFile");
                }
            }
        }
    }

}
