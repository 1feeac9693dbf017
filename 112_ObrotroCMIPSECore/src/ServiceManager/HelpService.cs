/*
 * Picks the compiled HTML help file for the current extension mode when the service starts, and
 * opens topics in it through registered frameworks. The file is looked up first in a subfolder
 * named for the UI language and then in the install folder. Initialization fails when neither copy
 * exists. ShowHelp always goes through the first registered framework, and the framework list is
 * locked while help is shown, while a framework is unregistered and while the service unloads.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.PSE.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public class HelpService : ServiceBase, IHelpService
    {
        private const string PseHelpFile = "asc_help_pse.chm";
        private const string RadeHelpFile = "asc_help_rade.chm";
        private string m_helpFilePath;
        private List<ICmiFramework> m_frameworks = new List<ICmiFramework>();

        protected override bool InitializeServiceImp()
        {
            ExtensionMode extMode = CMIExtension.ExtensionMode;
            // Tarpon mode gets the rade help file, and every other mode gets the pse one.
            if (extMode == ExtensionMode.Tarpon)
            {
                HelpFile = GetLocalizedHelpFile(RadeHelpFile);
            }
            else
            {
                HelpFile = GetLocalizedHelpFile(PseHelpFile);
            }

            // GetLocalizedHelpFile returns an empty string when no copy is found, so that case
            // makes initialization report failure.
            return string.IsNullOrEmpty(HelpFile) == false;
        }

        protected override void UnloadServiceImp()
        {
            lock (m_frameworks) { m_frameworks.Clear(); }
        }

        /// <summary>
        /// Shows help relevent to the contol
        /// </summary>
        /// <param name="parent">
        /// A <see cref="Control"/> control used to get a message box if needed
        /// </param>
        /// <param name="topic">
        /// A <see cref="System.String"/> help topic to show
        /// </param>
        public void ShowHelp(Control parent, string topic)
        {
            // The list index used below needs at least one registered framework.
            Tracer.Main.Assert(m_frameworks.Count > 0, "HelpService used without being initialized");

            // Checking the file again at call time lets the user see an error message instead of a
            // failed help call.
            if( System.IO.File.Exists(HelpFile) == false)
            {
                Services.Message.ShowError(parent, "$HelpFileNotFound");
                return;
            }
            
            // Go to the top of the HTML help window stack
            lock (m_frameworks)
            {
                try
                {
                    // The topic follows a "::" separator, so the framework receives text such as
                    // "<help file path>::<topic>".
                    m_frameworks[0].ShowHelp(HelpFile + "::" + topic);
                }
                catch (ArgumentException ex)
                {
                    // When the framework rejects the topic with an ArgumentException, it is logged
                    // and help is opened again with an empty string.
                    Services.Exception.DumpException(ex);
                    m_frameworks[0].ShowHelp("");
                }
            }
        }

        /// <summary>
        /// Returns the HTML help file in use (or null)
        /// </summary>
        public string HelpFile
        {
            get { return m_helpFilePath; }
            private set { m_helpFilePath = value; }
        }
        

        public void RegisterFramework(ICmiFramework framework)
        {
            m_frameworks.Add(framework);
        }

        public void UnregisterFramework(ICmiFramework framework)
        {
            lock (m_frameworks) { m_frameworks.Remove(framework); }
        }

        private static string GetLocalizedHelpFile(string filename)
        {
            string toxicPath = Obrotro.CMI.CmiLib.Utils.HelpFileInstallPath;
            // With an English UI, the first candidate is the install path, then "en", then the
            // file name.
            string basePath = Path.Combine(toxicPath, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            string langPath = Path.Combine(basePath, filename);
            if (System.IO.File.Exists(langPath) == false)
            {
                // Try standing path instead
                langPath = Path.Combine(toxicPath, filename);
                if (System.IO.File.Exists(langPath) == false)
                {
                    Tracer.Main.Warning("HelpService: Can't find asc_help_pse.chm in " + toxicPath);
                    return "";
                }
            }

            return langPath;
        }

    }
}
