/*
 * Lets the user pick data-collection scripts on a wizard page, and models each script as a
 * ScriptFile parsed from tagged comment lines. On the page's first paint, every .vbs file in the
 * script directory is parsed. Files with the required tags become unchecked list entries; the
 * others produce an error box. Checking items enables Next. Moving on copies the checked
 * ScriptFile objects into the parent wizard, keyed by file name, and makes sure the data directory
 * holds one subdirectory per server. ScriptFile later runs its script through CScript.exe and
 * resolves localized names, descriptions and numbered error texts, falling back to the script's
 * default language.
 */
namespace Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo {
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Text;
	using System.Security;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Diagnostics;
	using System.Threading;

	using Obrotro.CMI.CdfExtension.Resources;
	using Obrotro.CMI.CdfExtension.Dialog;
	using Obrotro.WinFormsControls.Wizard;


	/// <summary>
	/// The checked items of this page are the ScriptFile objects that the collection step takes
	/// over from OnWizardNext; Next stays disabled until at least one is checked.
	/// </summary>
	public class CollectInfo_SelectTasks : WizardPage {
		/// <summary>
		/// Set by the first Paint so the script list is loaded only once, on first display rather
		/// than in the constructor.
		/// </summary>
		private bool m_bInitialized;
		private System.Windows.Forms.Button m_bttnSelectAll;
		private System.Windows.Forms.Button m_bttnSelectNone;
		private System.Windows.Forms.Label m_txtMainDesc;
		private System.Windows.Forms.Label m_txtExplaination;
		private System.Windows.Forms.Label m_txtDesc;
		private System.Windows.Forms.CheckedListBox m_chkbxList;
		/// <summary>
		/// Becomes true only after the data directory and all server subdirectories were created;
		/// while false, each press of Next tries the creation again.
		/// </summary>
		private bool m_bLogFileDirectoryExists;
		private System.ComponentModel.Container components;

		public CollectInfo_SelectTasks()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// set up our group of buttons that act as a radio buttonset
			ButtonBase[] buttons = {m_bttnSelectAll, m_bttnSelectNone};
			ButtonHandler.CreateButtonGroup( buttons );

			PageTitle = Localizer.Load( "CDF_COLLECT_INFO_", "$PAGE1_TITLE" );
			PageDescription = Localizer.Load( "CDF_COLLECT_INFO_", "$PAGE1_PAGE_DESC" );
			PageStepDescription = Localizer.Load( "CDF_COLLECT_INFO_", "$PAGE1_STEP_DESC" );
			// With CheckOnClick, a single click both selects an item and toggles its check, so
			// SelectedValueChanged and ItemCheck both fire from the same click.
			m_chkbxList.CheckOnClick = true;
			m_chkbxList.SelectedValueChanged += new EventHandler(m_chkbxList_SelectedValueChanged);
			Paint += new PaintEventHandler(CollectInfo_SelectTasks_Paint);
			m_chkbxList.ItemCheck += new ItemCheckEventHandler(m_chkbxList_ItemCheck);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Live view of the checked entries; each one is a ScriptFile added by
        /// InitializeCollectInfoObjects.
        /// </summary>
        public ICollection SelectedItems
        {
            get
            {
                return m_chkbxList.CheckedItems;
            }
        }

		/// <summary>
		/// Fills the checked list from the script directory. The product language picks which
		/// localized name and description each ScriptFile shows. A missing setting gives English,
		/// and an unrecognized code also ends as English, because GetLanguageFromString sets en
		/// before returning false.
		/// </summary>
		private void InitializeCollectInfoObjects() {
			//
			// Check the product.ini for the default language the product is currently being run in
			//
			string productLanguage = Localizer.Load( "CDF_PRODUCT_", "$LANGUAGE" );
			ScriptFile.Language language;
			if( productLanguage == null ) {
				language = ScriptFile.Language.en;
			} else {
				ScriptFile.GetLanguageFromString( productLanguage, out language );
			}

            //
            // Read in the file names to add into the tasks list.
            //
            String scriptPath = WizCollectSystemInfo.GetScriptFilePath();
            // Only a security error or an overlong path is caught here; any other exception, such
            // as one from opening a script inside ParseFile, propagates to the caller.
            try
            {

                DirectoryInfo scriptDir = new DirectoryInfo(scriptPath);
                if (scriptDir.Exists)
                {
                    FileInfo[] files = scriptDir.GetFiles("*.vbs");

                    foreach (FileInfo fileInfo in files)
                    {
                        ScriptFile scriptFile = new ScriptFile(fileInfo, language);
                        // ParseFile returns false when the default-language tag, the version tag,
                        // or the name or description in the default language is missing; such
                        // files are reported and left out of the list.
                        if (scriptFile.ParseFile())
                        {
                            // Added unchecked, so the user starts with nothing selected and Next
                            // stays disabled until something is checked.
                            m_chkbxList.Items.Add(scriptFile, false);
                        }
                        else
                        {
                            // In the case that there isn't a comment inside of the script file
                            //    which explains what it does.  We can exist gracefully and do not
                            //    populate a tasks into to the checkbox list.
                            CtxMsgBox.ShowError(this,
                                "CDF_COLLECT_INFO_", "$PAGE1_ERROR_SCRIPTFILE",
                                scriptFile.FileName);
                        }
                    }
                }
                else
                {
                    CtxMsgBox.ShowError(this,
                        "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRNOTFOUND",
                        scriptPath);
                }

            }
            catch (SecurityException)
            {
                CtxMsgBox.ShowError(this,
                    "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRSECURITY",
                    scriptPath);
            }
            catch (PathTooLongException)
            {
                CtxMsgBox.ShowError(this,
                    "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRNAMETOOLONG",
                    scriptPath);
            }
		}


        /// <summary>
        /// The parent wizard's ScriptFiles is cleared and rebuilt from the current checks on every
        /// Next, so going back and changing the selection replaces the earlier list rather than
        /// adding to it.
        /// </summary>
        public override bool OnWizardNext()
        {
            //
            // Build a list of selected scripts
            //

            //
            // Initialize the script file list to have no scripts.
            //
            ((WizCollectSystemInfo) ParentWizard).ScriptFiles.Clear();
            foreach (ScriptFile file in m_chkbxList.CheckedItems)
            {
                ((WizCollectSystemInfo) ParentWizard).ScriptFiles.Add(file.FileName, file);
            }

            //
            // Ensure the log file directory exists
            //
            if (!m_bLogFileDirectoryExists)
            {
                String path = ((WizCollectSystemInfo) ParentWizard).CdfExtension.PersistInfo.DataPath;
                try
                {
                    DirectoryInfo di = new DirectoryInfo(path);
                    if (!di.Exists)
                    {
                        di.Create();
                    }

                    Obrotro.CMI.CmiInterface.CollectionOfICmo servers =
                        ((WizCollectSystemInfo) ParentWizard).Servers;
                    // LogFile later takes each log's server name from its parent directory name,
                    // so these folder names are what tie collected logs back to servers.
                    foreach (Obrotro.CMI.CmiInterface.ICmo obj in servers)
                    {
                        di.CreateSubdirectory(obj.Name);
                    }
                    // Set only after every creation succeeded. If any step throws, the error is
                    // shown, the flag stays false and the next Next retries; base.OnWizardNext
                    // still runs either way.
                    m_bLogFileDirectoryExists = true;
                }
                catch (SecurityException)
                {
                    CtxMsgBox.ShowError(this,
                        "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRSECURITY",
                        path);
                }
                catch (PathTooLongException)
                {
                    CtxMsgBox.ShowError(this,
                        "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRNAMETOOLONG",
                        path);
                }
                catch (System.IO.IOException)
                {
                    CtxMsgBox.ShowError(this,
                        "CDF_COLLECT_INFO_", "$PAGE1_ERROR_LOGDIR_CREATE",
                        path);
                }

            }

            return base.OnWizardNext();
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectInfo_SelectTasks));
			this.m_bttnSelectAll = new System.Windows.Forms.Button();
			this.m_bttnSelectNone = new System.Windows.Forms.Button();
			this.m_chkbxList = new System.Windows.Forms.CheckedListBox();
			this.m_txtMainDesc = new System.Windows.Forms.Label();
			this.m_txtExplaination = new System.Windows.Forms.Label();
			this.m_txtDesc = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_bttnSelectAll
			// 
			resources.ApplyResources(this.m_bttnSelectAll, "m_bttnSelectAll");
			this.m_bttnSelectAll.Name = "m_bttnSelectAll";
			this.m_bttnSelectAll.Click += new System.EventHandler(this.ButtonAddModules_Click);
			// 
			// m_bttnSelectNone
			// 
			resources.ApplyResources(this.m_bttnSelectNone, "m_bttnSelectNone");
			this.m_bttnSelectNone.Name = "m_bttnSelectNone";
			this.m_bttnSelectNone.Click += new System.EventHandler(this.m_bttnSelectNone_Click);
			// 
			// m_chkbxList
			// 
			resources.ApplyResources(this.m_chkbxList, "m_chkbxList");
			this.m_chkbxList.Name = "m_chkbxList";
			// 
			// m_txtMainDesc
			// 
			resources.ApplyResources(this.m_txtMainDesc, "m_txtMainDesc");
			this.m_txtMainDesc.Name = "m_txtMainDesc";
			// 
			// m_txtExplaination
			// 
			resources.ApplyResources(this.m_txtExplaination, "m_txtExplaination");
			this.m_txtExplaination.Name = "m_txtExplaination";
			// 
			// m_txtDesc
			// 
			resources.ApplyResources(this.m_txtDesc, "m_txtDesc");
			this.m_txtDesc.Name = "m_txtDesc";
			// 
			// CollectInfo_SelectTasks
			// 
			this.Controls.Add(this.m_bttnSelectAll);
			this.Controls.Add(this.m_bttnSelectNone);
			this.Controls.Add(this.m_chkbxList);
			this.Controls.Add(this.m_txtMainDesc);
			this.Controls.Add(this.m_txtExplaination);
			this.Controls.Add(this.m_txtDesc);
			this.Name = "CollectInfo_SelectTasks";
			this.ParentSize = Obrotro.WinFormsControls.Wizard.WizardSize.Custom;
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Checks every item. Each SetItemCheckState raises ItemCheck, which enables Next; on an
		/// empty list nothing happens and Next stays disabled.
		/// </summary>
		private void ButtonAddModules_Click( object sender, EventArgs e ) {
			for(int i = 0; i < m_chkbxList.Items.Count; i++) {
                m_chkbxList.SetItemCheckState(i, CheckState.Checked);

			}
		}

		/// <summary>
		/// Unchecks each checked item; the ItemCheck raised for the last one disables Next.
		/// </summary>
		private void m_bttnSelectNone_Click(object sender, EventArgs e) {
			foreach(int i in m_chkbxList.CheckedIndices ) {
                m_chkbxList.SetItemCheckState(i, CheckState.Unchecked);
			}
		}

		private void m_chkbxList_SelectedValueChanged(object sender, EventArgs e) {
			// The selected item is the ScriptFile itself, so the text shown is its description in
			// the product language, or in the script's default language when that is missing.
			ScriptFile sf = (ScriptFile) m_chkbxList.SelectedItem;
			m_txtExplaination.Text = sf.GetDescription();

		}


		private void CollectInfo_SelectTasks_Paint(object sender, PaintEventArgs e) {
			if( !m_bInitialized) {
                m_bInitialized = true;

				//We need to disable this "next" as they haven't selected anything yet.
				ParentWizard.SetNextEnabled(false);
				// Next is disabled before loading, because every script is added unchecked.
				InitializeCollectInfoObjects();
			}
		}

		/// <summary>
		/// ItemCheck fires before the new state is applied, so CheckedItems still reflects the old
		/// state. A count of 1 together with Unchecked means the last checked item is being
		/// cleared. Example: with two checked, unchecking one sees a count of 2 and Next stays
		/// enabled; unchecking the other then sees 1 and Next is disabled.
		/// </summary>
		private void m_chkbxList_ItemCheck( object sender, ItemCheckEventArgs e) {
			// Disable the next button if there are no items checked
			if( e.NewValue == CheckState.Unchecked && m_chkbxList.CheckedItems.Count == 1) {
				ParentWizard.SetNextEnabled(false);
			} else {
				ParentWizard.SetNextEnabled(true);
			}
		}

        protected override void OnHelpRequested(System.Windows.Forms.HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);

            CdfExtension.Framework.ShowHelp(null);
        }
	}

	/////////////////////////////////////////////////////////////
	//
	// ScriptFile
	//
	/////////////////////////////////////////////////////////////
	public class ScriptFile {
		/// <summary>
		/// Two-letter codes, matched case-insensitively by GetLanguageFromString, that also form
		/// the suffix of localized tags, such as _DE.
		/// </summary>
		public enum Language {
			de,
			en,
			es,
			fr,
			ja
		}
		private Language m_currentLanguage;
		/// <summary>
		/// Records whether CDFSCRIPT_DEFAULT_LANG was read. m_defaultScriptLanguage alone starts as
		/// de, the enum's first value, so it cannot show that.
		/// </summary>
		private bool m_bDefaultScriptLanguageSet;
		private Language m_defaultScriptLanguage;
		private FileInfo m_file;
		/// <summary>
		/// Keyed by Language, one entry per CDFSCRIPT_NAME_xx tag; a later tag for the same
		/// language overwrites the earlier one.
		/// </summary>
		private ListDictionary m_displayName;
		private ListDictionary m_description;
		private string m_version;
		/// <summary>
		/// Per-language error tables keyed by the int error number taken from CDFSCRIPT_ERRORn_xx
		/// tags.
		/// </summary>
		private HybridDictionary m_errorMessage_de;
		private HybridDictionary m_errorMessage_en;
		private HybridDictionary m_errorMessage_es;
		private HybridDictionary m_errorMessage_fr;
		private HybridDictionary m_errorMessage_ja;

		/// <summary>
		/// Only stores the file and language and allocates the tables; nothing is read from disk
		/// until ParseFile.
		/// </summary>
		public ScriptFile(FileInfo file, Language loc) {
			m_currentLanguage = loc;
			m_file = file;
			m_errorMessage_de = new HybridDictionary();
			m_errorMessage_en = new HybridDictionary();
			m_errorMessage_es = new HybridDictionary();
			m_errorMessage_fr = new HybridDictionary();
			m_errorMessage_ja = new HybridDictionary();
			m_displayName = new ListDictionary();
			m_description = new ListDictionary();
		}

		public Language CurrentLanguage {
			get { return m_currentLanguage; }
			set { m_currentLanguage = value; }
		}

		public string FileName {
			get { return m_file.Name; }
		}

		public string Version {
			get { return m_version; }
		}

		/// <summary>
		/// No fallback: returns null when that language had no name tag.
		/// </summary>
		public string GetScriptDisplayName(Language loc) {
			return (string) m_displayName[loc];
		}

		/// <summary>
		/// Falls back to the script's default language when the current one has no name. After a
		/// successful ParseFile, the default-language name is known to exist.
		/// </summary>
		public string GetScriptDisplayName() {
			string s = (string) m_displayName[m_currentLanguage];
			if( s == null)
				s = (string) m_displayName[m_defaultScriptLanguage];
			return s;
		}

		public string GetDescription(Language loc) {
			return (string) m_description[loc];
		}

		public string GetDescription() {
			string s = (string) m_description[m_currentLanguage];
			if( s == null)
				s = (string) m_description[m_defaultScriptLanguage];
			return s;
		}

		/// <summary>
		/// Scans the file line by line for VBScript comment tags. A line counts only if its first
		/// character is an apostrophe and it contains CDFSCRIPT_ after that. The key runs from
		/// CDFSCRIPT_ to the first '=' after it, and the value is the rest of the line; both are
		/// trimmed. Example: ' CDFSCRIPT_NAME_FR = Disques gives the key CDFSCRIPT_NAME_FR and the
		/// value Disques.
		/// </summary>
		public bool ParseFile() {
			StreamReader reader = new StreamReader(m_file.OpenRead(), System.Text.Encoding.Default);
			String line;

			//
			// These fields must exist in the file.
			//      CDFSCRIPT_VER=
			//      CDFSCRIPT_DEFAULT_LANG=
			//
			while( (line = reader.ReadLine()) != null ) {
				// go to the next line if this one is empty
				if( line.Length == 0)
					continue;

				// read from the first position to see if we found the embedded
				// command there.
				if( line[0] == '\'') {

					//
					// Find the key and value for the parameter entry
					//
					int cdfscript = line.IndexOf("CDFSCRIPT_");
					// The marker search is case-sensitive, so CDFSCRIPT_ must be upper case in the
					// file; the ToUpper below only normalizes the rest of the key.
					if( cdfscript > 0 ) {
						int pos = line.IndexOf( "=", cdfscript );
						if( pos != -1) {
							string param = line.Substring(cdfscript, pos-cdfscript);
							param = param.TrimEnd(null);
							string val = line.Substring( pos+1);
							if(val != null) {
								val = val.TrimStart(null);
								val = val.TrimEnd(null);

								// A tag with an empty value is ignored entirely.
								if( val.Length > 0) {
									//set the parameter to upper case
									param = param.ToUpper();

									//
									// Find remaining params
									//
									if( param == "CDFSCRIPT_VER") {
										m_version = val;
									} else if (param == "CDFSCRIPT_DEFAULT_LANG") {
										// An unrecognized code still marks the default as set,
										// with en as the language.
										GetLanguageFromString(val, out m_defaultScriptLanguage);
										m_bDefaultScriptLanguageSet = true;
									} else {
										//
										// Find the appropriate key/values.  To find the key, 
										// Look for the last underscore character.  We find error message keys via
										// the substring "CDFSCRIPT_ERROR"
										//
										int lastUnderscore = param.LastIndexOf("_");

										// A key ending in an underscore has no language suffix and
										// is skipped, as is a key whose suffix is not a known
										// language code.
										if (!param.EndsWith("_"))
										{
											// Example: CDFSCRIPT_DESCRIPTION_EN gives the suffix
											// EN, the English table and the base name
											// CDFSCRIPT_DESCRIPTION.
											string extension = param.Substring(lastUnderscore + 1);

											Language lang;
											HybridDictionary errMsg;
											if (GetLanguageFromString(extension, out lang, out errMsg)) {
												// Get the lookup name
												param = param.Substring(0, lastUnderscore);

												// the display name
												// the description
												// the error message dictionary
												if (param == "CDFSCRIPT_NAME") {
												   m_displayName[lang] = val;
										   
												} else if(param == "CDFSCRIPT_DESCRIPTION") {
												   m_description[lang] = val;
										   
												} else {
												   // See if the error message has our key extension
												   int errIndex = param.IndexOf("CDFSCRIPT_ERROR");
												   if( errIndex != -1) {
													   // The error number is whatever follows
													   // "CDFSCRIPT_ERROR", so "CDFSCRIPT_ERROR12_DE"
													   // stores entry 12 in the German table. A suffix that
													   // is not a decimal Int32 is ignored like other
													   // unusable tags.
													   String errNumStr = param.Substring("CDFSCRIPT_ERROR".Length);
													   int errNum;
													   if( errNumStr.Length > 0 && Int32.TryParse(errNumStr, out errNum)) {
														   errMsg[errNum] = val;
											   
													   }
												   }
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// Success depends only on which tags were seen; everything else in the file is
			// ignored.
			return CheckScriptFileClassRequirements();
		}

		/// <summary>
		/// Requires the version tag, the default-language tag, and a name and description in that
		/// default language; other languages are optional.
		/// </summary>
		protected bool CheckScriptFileClassRequirements() {
			if( !m_bDefaultScriptLanguageSet ||
			    m_version == null) {
				return false;
			}

			if( m_displayName[m_defaultScriptLanguage] == null ||
			    m_description[m_defaultScriptLanguage] == null) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Case-insensitive match of a two-letter code. With no match, lang is en and false is
		/// returned, so callers that ignore the result get English.
		/// </summary>
		public static bool GetLanguageFromString( string str, out Language lang ) {
			str = str.ToUpper();
			switch(str) {
				case "DE":
						lang = Language.de;
						return true;
				case "EN":
						lang = Language.en;
						return true;
				case "ES":
						lang = Language.es;
						return true;
				case "FR":
						lang = Language.fr;
						return true;
				case "JA":
						lang = Language.ja;
						return true;

			}
			lang = Language.en;
			return false;
		}

		protected bool GetLanguageFromString(string str, out Language lang, out HybridDictionary err) {
			if( GetLanguageFromString( str, out lang)) {
				return GetErrDictionaryFromLang( lang, out err);
			}
			err = null;
			return false;
		}

		/// <summary>
		/// The default branch is reached only by an int cast to Language outside the five named
		/// values.
		/// </summary>
		protected bool GetErrDictionaryFromLang(Language lang, out HybridDictionary err) {
			switch(lang) {
				case Language.de:
						err = m_errorMessage_de;
						break;
				case Language.en:
						err = m_errorMessage_en;
						break;
				case Language.es:
						err = m_errorMessage_es;
						break;
				case Language.fr:
						err = m_errorMessage_fr;
						break;
				case Language.ja:
						err = m_errorMessage_ja;
						break;
				default:
						err = null;
						return false;
			}

			return true;
		}

        /// <summary>
        /// Runs the script with CScript.exe in batch mode without the logo banner, passing the
        /// quoted server and log path as its two arguments, and blocks until it exits. Every two
        /// seconds it checks cancelPressed without waiting. Once the event is signaled, it sets
        /// canceled and kills the process, and the loop ends when the process has exited. Returns
        /// the script's exit code.
        /// </summary>
        public int Run(string server, string logFilePath, 
            System.Threading.ManualResetEvent cancelPressed, out bool canceled)
        {
            canceled = false;

            String proc = "CScript.exe"; 
            String arg = "\"" + m_file.FullName + "\" //Nologo //B " + QuoteArgument(server) + " " + QuoteArgument(logFilePath);
            Process execITS = new System.Diagnostics.Process();
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = proc;
            psi.Arguments = arg;
            psi.WindowStyle = ProcessWindowStyle.Hidden;

            execITS.StartInfo = psi;
            execITS.Start();

            while (!execITS.WaitForExit(2000))
            {
                // Check if the cancel button is pressed.
                //
                if (cancelPressed.WaitOne(0, false))
                {
                    canceled = true;
                    execITS.Kill();
                }
            }
            return execITS.ExitCode;
        }

        /// <summary>
        /// Null becomes empty and embedded quotes are dropped, so the value stays a single
        /// argument: a"b becomes "ab".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }


		/// <summary>
		/// Lookup order: the requested language, then the script's default language, then a
		/// localized not-found text holding the number. An empty entry counts as missing.
		/// </summary>
		public string GetErrorString(int errorNum, Language loc) {
			HybridDictionary err;

			if( !GetErrDictionaryFromLang(loc, out err)) {
				return GetDefaultErrorString(errorNum);
			}

			string str = (string)err[errorNum];
			if( str == null || str.Length == 0 ) {
				return GetDefaultErrorString(errorNum);
			}
			
			return str;
		}

		/// <summary>
		/// Same fallback chain, starting from CurrentLanguage.
		/// </summary>
		public string GetErrorString(int errorNum) {
			HybridDictionary err;

			if( !GetErrDictionaryFromLang(m_currentLanguage, out err)) {
				return GetDefaultErrorString(errorNum);
			}

			string str = (string)err[errorNum];
			if( str == null || str.Length == 0 ) {
				return GetDefaultErrorString(errorNum);
			}
			
			return str;
		}

		private string GetDefaultErrorString(int errorNum) {
			HybridDictionary err;

			if( !GetErrDictionaryFromLang(m_defaultScriptLanguage, out err)) {
				return GetErrorNotFoundString(errorNum);
			}

			string str = (string)err[errorNum];
			if( str == null || str.Length == 0 ) {
				return GetErrorNotFoundString(errorNum);
			}
			
			return str;
		}

		/// <summary>
		/// The localized template is formatted with the error number as its only argument.
		/// </summary>
		private string GetErrorNotFoundString(int errorNum) {
			string error = Localizer.Load( "CDF_COLLECT_INFO_", "$SCRIPT_NO_ERR_MSG" );
			error = string.Format(error, errorNum);
			return error;
		}

		/// <summary>
		/// CheckedListBox shows each entry's ToString, so this is the list text; it uses the same
		/// fallback as GetScriptDisplayName().
		/// </summary>
		public override string ToString() {
			string s = (string) m_displayName[m_currentLanguage];
			if( s == null)
				s = (string) m_displayName[m_defaultScriptLanguage];
			return s;
		}

	}
}
