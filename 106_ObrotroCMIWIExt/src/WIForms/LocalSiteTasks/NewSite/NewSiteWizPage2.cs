using Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager;
using Obrotro.WI.ConfigLibraryImpl.Management;
using Obrotro.WI.Configuration;
using Obrotro.WI.Management;
using Obrotro.WI.Management.Deployer;
using Obrotro.WinFormsControls.Forms;
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    /// <summary>
    /// Summary description for NewSiteWizPage2.
    /// </summary>
    public class NewSiteWizPage2 : Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase
    {
        #region Constants.

        private const String APPLY_PAGE_NAME = "reloadConfiguration.aspx";          // Name of the page that reloads the configuration.
        private const String DEFAULT_PAGE_NAME	= "";							    // Default page name.

        /// <summary>
        /// Shared budget for both search loops in GenerateSitePath. The counter carries over from
        /// the first loop into the second, and once it runs out the suggested path is left empty.
        /// </summary>
        private const int MAX_RENAME_LOOPS = 50;                                    // How many attempts before we give up.
        /// <summary>
        /// The length warning appears once the path text reaches this many characters, so exactly
        /// 60 already triggers it.
        /// </summary>
        private const int MAX_PATH_LENGTH = 60;
        #endregion // Constants.

		#region Member variables.

        private NewSiteWizardInfo        m_WizInfo;
        private Boolean                  m_FirstShow = true;                        // The first show of the wizard.

        // set when the site type changes, so that the site path is generated again.
        private Boolean                  m_SiteTypeChanged = true;              
        
        /// <summary>
        /// Stays null until SuggestFullURL succeeds once. A later failed query keeps the previous
        /// root.
        /// </summary>
        private String                   m_LikelyApplyChangesURLRoot;
        /// <summary>
        /// Cached by UpdateApplyURL and reused for the login URL on Forward, so it reflects the
        /// last time the apply URL was rebuilt.
        /// </summary>
        private String                   m_NormedUserTypedPath;
        /// <summary>
        /// Set by every TextChanged, including programmatic ones. GenerateSitePath clears it after
        /// writing its own suggestion.
        /// </summary>
        private bool                     m_iisPathFieldEdited;                      // true, if the user has typed himself into the field.

		private NewSiteWizard40		     m_WizBase;	

		#endregion //Member variables.

        #region Controls.

        private System.Windows.Forms.CheckBox u_defaultPageCheckBox;
        private System.Windows.Forms.TextBox u_iisPathTextBox;
        private System.Windows.Forms.Label u_iisPathLabel;
        private System.Windows.Forms.ComboBox u_iisSiteComboBox;
        private System.Windows.Forms.CheckBox u_UseIISSitePathApplyURLCheckbox;
        private System.Windows.Forms.Label u_applyChangesURLLabel;
        private System.Windows.Forms.TextBox u_applyChangesURLTextBox;
        private System.Windows.Forms.GroupBox u_ApplyChangesGroupbox;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_msgPathLengthWarning;
        private System.Windows.Forms.Label u_iisSiteLabel;

        #endregion // Controls.

        private NewSiteWizPage2() 
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public NewSiteWizPage2(NewSiteWizard40 parent)
        {
            InitializeComponent();
            MaintainAccessibility();
            m_WizInfo = parent.NewSiteWizardInfo;
            m_WizBase = parent;
            
            if (m_WizBase.IsVersion50orLater())
            {
                u_ApplyChangesGroupbox.Visible = false;
            }

            // The handler only raises a flag; the path is regenerated on the next activation of
            // this page.
            m_WizInfo.TypeChanged += new InfoChangedArgs(SiteTypeChanged);
        }

		public override void PageActivate( Obrotro.CMI.CmiInterface.EditorNavigation activationMode )
        {
            // If the site lookup throws, m_FirstShow stays true, so the next activation tries the
            // lookup again.
            if ( m_FirstShow )
            {
                // Update the IIS Sites drop-down to contain all IIS Sites on the Machine.

                m_WizBase.Enabled = false;
                Cursor cursor_old = m_WizBase.Cursor;
                m_WizBase.Cursor = Cursors.WaitCursor;
                m_WizBase.Update( );

                try 
                {
                    // get all the web server sites we can find.
                    IDeploymentManager dm = WIManagement.GetInstance().DeploymentManager;
                    
                    // and copy them to the management object, so the combo box can pick them up.
                    System.Collections.ArrayList list = new System.Collections.ArrayList();
                    foreach (IWebServerSite wss in dm.WebSites)
                    {
                        list.Add(wss);
                    }
                    // The combo box is filled in this same order, so its SelectedIndex indexes
                    // directly into this array.
                    m_WizInfo.IISSites = (IWebServerSite[]) list.ToArray(typeof(IWebServerSite));

                }
                catch ( LocalSiteManagerException le )
                {
                    m_WizBase.Enabled = true;
                    m_WizBase.Cursor = cursor_old;
                    m_WizBase.ErrorHappened( le.Error );
                    return; // Return without making page visible.
                }

                // Update the initial settings of the page.

                // Add the localised IIS Sites to the IIS Site combo box.
                ComboBox.ObjectCollection webSiteCollection = u_iisSiteComboBox.Items;
                webSiteCollection.Clear( );

                foreach ( IWebServerSite webSite in m_WizInfo.IISSites )
                {
                    webSiteCollection.Add( webSite.Description );
                }

                // Select the first website in the list.
                m_WizInfo.WebSite = m_WizInfo.IISSites[0];
                u_applyChangesURLTextBox.ReadOnly = true;
                // After Clear the index is -1, so this fires SelectedIndexChanged. That handler
                // sets WebSite, generates a path and queries the apply URL root.
                u_iisSiteComboBox.SelectedIndex = 0;
                // Cleared because the handler has already generated a path, so the check below
                // does not generate it a second time.
                m_SiteTypeChanged = false;
                m_FirstShow = false;

                m_WizBase.Enabled = true;
                m_WizBase.Cursor = cursor_old;
                this.Cursor = cursor_old;
            }

            // recalculate the path once the site type has changed.
            if (m_SiteTypeChanged)
            {
                GenerateSitePath();
                m_SiteTypeChanged = false;
            }

            // The checkbox may stay checked while disabled; PageValidate ignores it in that state.
            u_defaultPageCheckBox.Enabled = ( m_WizInfo.Type == SiteType.XenAppService ); // Allow access to Default Page ONLY for the XA site type.
            
            UpdateControlStates(); // Bring the wizard into a sane state.
        }

        /// <summary>
        /// Guesses a path for the initial site.
        /// The default intial guess is /Obrotro/XenApp, /Obrotro/PNAgent or /Obrotro/CMGuest, depending on the type.
        /// However, if there's already a site with this guess, suggest /Obrotro/XenApp1 etc.
        /// </summary>
        private void GenerateSitePath()
        {
            // Only paths on the selected web site count, so WebSite must be set before this runs.
            StringCollection strings = GetNearbySitePathArray();
            
            // get reasonable guess for this type of site.
            String guess=null;
            if ( SiteType.XenAppService == m_WizInfo.Type ) 
            {
				guess = Validator.NormaliseSitePath("/Obrotro/XenApp/");
			} 
            else if ( SiteType.NFuseService == m_WizInfo.Type ) 
            {
                guess =  Validator.NormaliseSitePath("/Obrotro/PNAgent/");
			}
			else if (SiteType.ClientServices == m_WizInfo.Type) 
            {
				guess =  Validator.NormaliseSitePath("/Obrotro/CMGuest/");
			}

            
            String newPath = guess;            // we work with this, adding and changing. Finally, use it if we're good.
                     
            int numPos = -1;                    // point in string where we generate index.
            int numDigit = -1;                  // number of the new site that we suggest.
            bool rootTaken = false;             // true, if the path matches a whole path that's already taken.

            // lose it if this path is supercontained.
            int i;
            for ( i=0; i<MAX_RENAME_LOOPS; i++) 
            {
                int supPos;
                // A taken path is a prefix of newPath, so newPath would sit inside it. The number
                // goes at supPos, just before the final slash of that path once its trailing
                // digits are stripped.
                if( FirstContainingPath(newPath, strings, out supPos) == null ) 
                {
                    break;
                }
                else 
                {
                    // path matches the whole of a path that's already taken, but
                    // we still need to loose the last part, we don't want more sites nested inside.
                    if( supPos == 0 ) 
                    {
                        // supPos 0 means the containing path reduces to "/". A site at the
                        // web-site root contains every path, so no renaming can avoid it.
                        newPath = "";
                        rootTaken = true;
                        break;
                    }
                    else 
                    {
                        if( supPos != numPos ) 
                        {
                            // different length, start counting again.
                            numDigit = 1;
                            guess = newPath;
                        }
                        numPos = supPos;
                        // Example: with "/R/X/" taken, supPos is 4 and "/R/X/" becomes "/R/X1/".
                        // If that is taken too, LoseDigits gives the same position and the next
                        // try is "/R/X2/". If "/R/" is taken instead, supPos is 2 and "/R/X/"
                        // becomes "/R1/X/".
                        newPath = guess.Substring(0,numPos) + numDigit + guess.Substring(numPos);
                        numDigit++;
                    }        
                }
            }
            
            if( !rootTaken )
            {
                // then make sure digit is after all other digits.
                // if different, start counting again.
                int newNumPos = LoseDigits(newPath).Length -1;
                if( newNumPos != numPos ) 
                {
                    numPos = newNumPos;
                    numDigit = 1;
                    guess = newPath;
                }

                // Rejects candidates that would contain an existing site, meaning an existing path
                // that starts with newPath. Numbers are added until no such path remains.
                while ( i < MAX_RENAME_LOOPS &&
                        ContainedPath(newPath, strings) != null )
                {
                    // we are cutting inside of paths. bad!
                    newPath = guess.Substring(0,numPos) + numDigit + guess.Substring(numPos);
                    numDigit++;
                    i++;
                }
            }

            // and set...
            if( i < MAX_RENAME_LOOPS )
            {
                m_WizInfo.Path = newPath;
            }
            else 
            {
                // Reached when either loop used up the MAX_RENAME_LOOPS attempts.
                m_WizInfo.Path = "";
            }
            // Fires TextChanged, which refreshes the apply URL and the Next button and sets
            // m_iisPathFieldEdited.
            u_iisPathTextBox.Text = m_WizInfo.Path;
            // Must follow the Text assignment. Otherwise the generated text would count as a user
            // edit, and later web-site changes would stop regenerating the path.
            m_iisPathFieldEdited = false;
        }

        /// <summary>
        /// Looks up the site paths of all the other sites.
        /// But only for the sites on the chosen IIS site.
        /// </summary>
        /// <returns>a collection of paths</returns>
        private StringCollection GetNearbySitePathArray()
        {
            // get paths of all the sites on the same IIS Site.
            StringCollection sites = new StringCollection();
            foreach( IConfigurableSite s in WIManagement.GetInstance().AllSites )
            {
                ISiteDeployment deployer = s.Deployer;
                if ( deployer != null )
                {
                    IWebServerSite iis = deployer.WebServerSite;
                    // Sites without a deployer are skipped. Web sites are matched by ID.
                    if( iis.ID == m_WizInfo.WebSite.ID ) 
                    {
                        string sitePath = deployer.SitePath;
                        // Normalised so that comparisons with the normalised candidate line up.
                        string normSite = Validator.NormaliseSitePath(sitePath);
                        sites.Add(normSite);
                    }       
                }
            }
            
            return sites;
        }

        /// <summary>
        /// Gets rid of digits at the end of the path.
        /// This is helpful for getting a unique index when there are 
        /// already other indices on there.
        /// </summary>
        /// <param name="path">a path</param>
        /// <returns>the path  with any digits removed (may return the same string).
        /// </returns>
        private string LoseDigits( string path )
        {
            // Example: "/R/X12/" gives "/R/X/", and "/" gives "/". The result's length minus one
            // is the index of its final slash, which is where a number is inserted.
            string guess = path.TrimEnd('/');
            return guess.TrimEnd('0','1','2','3','4','5','6','7','8','9') + "/";
        }

        /// <summary>
        /// Find the path that contains part of this path.
        /// i.e: /clever/something/new
        /// would return /clever
        /// </summary>
        /// <param name="ourpath">the path</param>
        /// <param name="paths">where to search</param>
        /// <param name="index">where in the string the other path matches</param>
        /// <returns>another path that it matches part of, or null if none</returns>
        private string FirstContainingPath( string ourpath,  StringCollection paths, out int index ) 
        {
            index = -1;
            string found=null;
            foreach ( string path in paths)
            {
                // Case-insensitive prefix test, so an equal path also matches.
                if( ourpath.ToLower().StartsWith(path.ToLower()) )
                {
                    found =path;
                    // get the smallest position at which it matches
                    int tempIndex = LoseDigits(path).Length-1;
                    if( index==-1 || tempIndex < index ) 
                    {
                        index = tempIndex;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Find the path that is contained in this path.
        /// i.e: given /clever/path
        /// will return /clever/path/example
        /// </summary>
        /// <param name="ourpath">the path</param>
        /// <param name="paths">where to search</param>
        /// <returns>another path that it is contained in, or null if none</returns>
        private string ContainedPath( string ourpath, StringCollection paths ) 
        {
            string found=null;
            foreach ( string path in paths)
            {
                // The reverse test: an existing path lying beneath ourpath, or equal to it.
                if( path.ToLower().StartsWith(ourpath.ToLower()) )
                {
                    found =path;
                }
             }
            return found;
        }

        /// <summary>
        /// Sets the correct apply URL, based on whether we're checking a box, and whether we've ever calculated the path.
        /// </summary>
        /// <param name="updateRoot">whether we need to query the SM.</param>
        private void UpdateApplyURL( bool updateRoot )
        {
            // With the checkbox cleared, the typed apply URL is left alone and the cached root and
            // path are not refreshed.
            if ( u_UseIISSitePathApplyURLCheckbox.Checked )
            {
                if ( updateRoot )
                {
                    Cursor oldCursor = Cursor;
                    Cursor = Cursors.WaitCursor;

                    try 
                    {
                        // get the general guess for this IIS site.
                        IWebServerSite WS = m_WizInfo.WebSite;
                        string Path = "/";
                        IDeploymentManager dm = WIManagement.GetInstance().DeploymentManager;
                        // Queried only for the web-site root "/"; the site path is appended
                        // afterwards.
                        m_LikelyApplyChangesURLRoot = dm.SuggestFullURL(WS, Path);

                        // strip the last forward slash off.
                        m_LikelyApplyChangesURLRoot = m_LikelyApplyChangesURLRoot.TrimEnd('/');
                    }
                    catch ( LocalSiteManagerException le )
                    {
                        // On failure the previous root is kept. If there is none, the URL box is
                        // emptied below.
                        m_WizBase.ErrorHappened( le.Error );
                    }
                    
                    Cursor = oldCursor;
                }


                // no root could be determined, so leave the URL empty.
                if ( m_LikelyApplyChangesURLRoot == null )
                {
                    u_applyChangesURLTextBox.Text = "";
                }
                else
                {
                    // Construct full guess.for apply URL.
                    m_NormedUserTypedPath = Validator.NormaliseAndEncodeSiteURL(u_iisPathTextBox.Text);
                    u_applyChangesURLTextBox.Text = m_LikelyApplyChangesURLRoot + m_NormedUserTypedPath + APPLY_PAGE_NAME;
                }
            }
        }

		/// <summary>
		/// Referenced by the next and back buttons to allow for navigation actions.
		/// </summary>
		/// <param name="navigation">Identifies the navigation action.</param>
		/// <returns><c>True</c> if the page validates.</returns>
        public override bool PageValidate( Obrotro.CMI.CmiInterface.EditorNavigation navigation )
        {
            Boolean pageIsValid = true;

            if ( navigation == Obrotro.CMI.CmiInterface.EditorNavigation.Forward )
            {
                pageIsValid = ValidateInput(); // Touch-down validation for the page.
		
                if ( pageIsValid ) // Update the object with the new information.
                {
                    // Also requires Enabled, so a box left checked for the XenApp type is not
                    // applied to other types.
                    m_WizInfo.MakeDefault = u_defaultPageCheckBox.Checked && u_defaultPageCheckBox.Enabled;
                    m_WizInfo.ApplyChangesURL = u_applyChangesURLTextBox.Text;
                    m_WizInfo.Path = u_iisPathTextBox.Text;
                    // Built from the root and path cached by UpdateApplyURL, not recomputed here.
                    m_WizInfo.LoginURL = m_LikelyApplyChangesURLRoot + m_NormedUserTypedPath + DEFAULT_PAGE_NAME;
				}
            }

            // Next is re-enabled on every call, including failed validation and Back.
            m_WizBase.EnableButton( Obrotro.CMI.CmiInterface.EditorButton.Next, true );
            return pageIsValid;
        }

        /// <summary>
        /// Maintains the accessible names for the controls on the page.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_iisSiteComboBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisSiteLabel.Text);
            u_iisPathTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisPathLabel.Text);
            u_applyChangesURLTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_applyChangesURLLabel.Text);
        }

        /// <summary>
        /// When the likely result is specified, make sure that URLs restult in valid paths, ie:
        /// don't supercontain, contain, don't etc.
        /// </summary>
        /// <returns>true, if the path is valid</returns>
        private Boolean ValidateInput( )
        {
            Boolean valid = true;
            
            StringCollection paths = GetNearbySitePathArray();
            string normed = Validator.NormaliseSitePath(u_iisPathTextBox.Text);
            // Writing the normalised text back fires TextChanged. That marks the field as
            // user-edited, so later web-site changes keep this path.
            u_iisPathTextBox.Text = normed;

            // is the path valid at all?
            valid = Validator.IsValidSitePath(normed);
            if( !valid )
            { 
                MessageBoxHelper.WarningBox("$LocalSiteTask_InvalidSitePathName");
            }

            // is it exactly the same as another path?
            if( valid ) 
            {               
                foreach ( string path in paths)
                {
                    // Duplicates are detected regardless of case.
                    if( normed.ToLower().Equals(path.ToLower()) )
                    {
                        MessageBoxHelper.WarningBox("$LocalSiteAlreadyExists");
                        valid = false;
                        break;
                    }
                }
            }

            // is this a subfolder of another site, or vice versa?
            if( valid ) 
            {               
                int index;
                // Exact duplicates were already rejected, so a match here means one path nests
                // inside the other.
                String found = FirstContainingPath(normed, paths, out index);
                String contained = ContainedPath(normed, paths);
                if( found != null || contained != null ) 
                {
                    MessageBoxHelper.WarningBox("$LocalSiteWithinSiteError", found==null?contained:found);
                    valid = false;
                }
            }

            // check that apply change url is valid
            if ( !Validator.IsValidUpdateUrl(u_applyChangesURLTextBox.Text) )
            {
                // This check runs even when a path check already failed, so two warnings can
                // appear in a row.
                MessageBoxHelper.WarningBox("$ApplyChangesURL");
                valid = false;
            }

            // can't put sites in the IIS site root, it's never quite what the operator meant.
            if ( valid && normed.Equals("/") )
            {
                // Only reached when every other check passed. Answering with the second button
                // rejects the root path.
                CtxButton button = MessageBoxHelper.YesNoBox("$SiteInIISSiteRoot");
                if ( button == CtxButton.Button2 )
                {
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Updates the states of the various wizard controls and page controls.
        /// </summary>
        private void UpdateControlStates()
        {
            // The apply URL must be non-blank even when its group box is hidden for version 5.0 or
            // later.
            Boolean fields_valid = !UIStringsHelper.IsTrimmedEmpty(u_iisPathTextBox.Text) &&
                                   !UIStringsHelper.IsTrimmedEmpty(u_applyChangesURLTextBox.Text);
            m_WizBase.EnableButton( Obrotro.CMI.CmiInterface.EditorButton.Next, fields_valid );

            // enable the warning message only if the path exceeds a preference size.
            u_msgPathLengthWarning.Enabled = (u_iisPathTextBox.Text.Length) >= MAX_PATH_LENGTH;
        }

        private void SiteTypeChanged()
        {
            m_SiteTypeChanged = true;
        }

        #region Event handler methods.

        private void u_CustomApplyURLCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if ( u_UseIISSitePathApplyURLCheckbox.Checked )
            {
                // Checking the box replaces any typed URL with a freshly queried one.
                u_applyChangesURLTextBox.ReadOnly = true;
                UpdateApplyURL( true );
            }
            else
            {
                u_applyChangesURLTextBox.ReadOnly = false;
            }
        }

        private void u_iisPathTextBox_TextChanged( object sender, EventArgs e )
        {
            m_iisPathFieldEdited = true;
            UpdateApplyURL( false );
            UpdateControlStates( );
        }

        private void u_iisSiteComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Must precede GenerateSitePath, which filters existing paths by this web site.
            m_WizInfo.WebSite = m_WizInfo.IISSites[u_iisSiteComboBox.SelectedIndex];
            if ( !m_iisPathFieldEdited )
            {
                // The text written here fires UpdateApplyURL(false) with the old root. The call
                // below re-queries the root for the new web site.
                GenerateSitePath();
            }
                
            UpdateApplyURL( true );
        }

        private void u_applyChangesURLTextBox_TextChanged( object sender, EventArgs e )
        {
            UpdateControlStates( );
        }

        #endregion // Event handler methods.

        #region WindowsFormDesignerGenerated
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (NewSiteWizPage2));
            this.u_defaultPageCheckBox = new System.Windows.Forms.CheckBox();
            this.u_iisPathTextBox = new System.Windows.Forms.TextBox();
            this.u_iisPathLabel = new System.Windows.Forms.Label();
            this.u_iisSiteComboBox = new System.Windows.Forms.ComboBox();
            this.u_iisSiteLabel = new System.Windows.Forms.Label();
            this.u_UseIISSitePathApplyURLCheckbox = new System.Windows.Forms.CheckBox();
            this.u_applyChangesURLLabel = new System.Windows.Forms.Label();
            this.u_applyChangesURLTextBox = new System.Windows.Forms.TextBox();
            this.u_ApplyChangesGroupbox = new System.Windows.Forms.GroupBox();
            this.u_msgPathLengthWarning = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_ApplyChangesGroupbox.SuspendLayout();
            this.SuspendLayout();
            //
            // u_defaultPageCheckBox
            //
            resources.ApplyResources(this.u_defaultPageCheckBox, "u_defaultPageCheckBox");
            this.u_defaultPageCheckBox.Name = "u_defaultPageCheckBox";
            //
            // u_iisPathTextBox
            //
            resources.ApplyResources(this.u_iisPathTextBox, "u_iisPathTextBox");
            this.u_iisPathTextBox.Name = "u_iisPathTextBox";
            this.u_iisPathTextBox.TextChanged += new System.EventHandler(this.u_iisPathTextBox_TextChanged);
            //
            // u_iisPathLabel
            //
            resources.ApplyResources(this.u_iisPathLabel, "u_iisPathLabel");
            this.u_iisPathLabel.Name = "u_iisPathLabel";
            //
            // u_iisSiteComboBox
            //
            resources.ApplyResources(this.u_iisSiteComboBox, "u_iisSiteComboBox");
            this.u_iisSiteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_iisSiteComboBox.Name = "u_iisSiteComboBox";
            this.u_iisSiteComboBox.SelectedIndexChanged += new System.EventHandler(this.u_iisSiteComboBox_SelectedIndexChanged);
            //
            // u_iisSiteLabel
            //
            resources.ApplyResources(this.u_iisSiteLabel, "u_iisSiteLabel");
            this.u_iisSiteLabel.Name = "u_iisSiteLabel";
            //
            // u_UseIISSitePathApplyURLCheckbox
            //
            this.u_UseIISSitePathApplyURLCheckbox.Checked = true;
            this.u_UseIISSitePathApplyURLCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_UseIISSitePathApplyURLCheckbox, "u_UseIISSitePathApplyURLCheckbox");
            this.u_UseIISSitePathApplyURLCheckbox.Name = "u_UseIISSitePathApplyURLCheckbox";
            this.u_UseIISSitePathApplyURLCheckbox.CheckedChanged += new System.EventHandler(this.u_CustomApplyURLCheckBox_CheckedChanged);
            //
            // u_applyChangesURLLabel
            //
            resources.ApplyResources(this.u_applyChangesURLLabel, "u_applyChangesURLLabel");
            this.u_applyChangesURLLabel.Name = "u_applyChangesURLLabel";
            //
            // u_applyChangesURLTextBox
            //
            resources.ApplyResources(this.u_applyChangesURLTextBox, "u_applyChangesURLTextBox");
            this.u_applyChangesURLTextBox.Name = "u_applyChangesURLTextBox";
            this.u_applyChangesURLTextBox.TextChanged += new System.EventHandler(this.u_applyChangesURLTextBox_TextChanged);
            //
            // u_ApplyChangesGroupbox
            //
            resources.ApplyResources(this.u_ApplyChangesGroupbox, "u_ApplyChangesGroupbox");
            this.u_ApplyChangesGroupbox.Controls.Add(this.u_applyChangesURLTextBox);
            this.u_ApplyChangesGroupbox.Controls.Add(this.u_applyChangesURLLabel);
            this.u_ApplyChangesGroupbox.Controls.Add(this.u_UseIISSitePathApplyURLCheckbox);
            this.u_ApplyChangesGroupbox.Name = "u_ApplyChangesGroupbox";
            this.u_ApplyChangesGroupbox.TabStop = false;
            //
            // u_msgPathLengthWarning
            //
            resources.ApplyResources(this.u_msgPathLengthWarning, "u_msgPathLengthWarning");
            this.u_msgPathLengthWarning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_msgPathLengthWarning.Name = "u_msgPathLengthWarning";
            //
            // NewSiteWizPage2
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_msgPathLengthWarning);
            this.Controls.Add(this.u_ApplyChangesGroupbox);
            this.Controls.Add(this.u_defaultPageCheckBox);
            this.Controls.Add(this.u_iisPathTextBox);
            this.Controls.Add(this.u_iisPathLabel);
            this.Controls.Add(this.u_iisSiteComboBox);
            this.Controls.Add(this.u_iisSiteLabel);
            this.Name = "NewSiteWizPage2";
            this.u_ApplyChangesGroupbox.ResumeLayout(false);
            this.u_ApplyChangesGroupbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
