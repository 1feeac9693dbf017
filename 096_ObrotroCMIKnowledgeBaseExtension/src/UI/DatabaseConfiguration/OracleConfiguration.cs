/*
 * A Windows Forms control for editing an Oracle user name, password and save-password flag writes
 * each edit straight into a DBCredentials object it holds. Static helpers find the Oracle home
 * folder in the registry and scan its tnsnames.ora file into host, service and port entries,
 * returned as service names sorted without regard to case. GetServiceNames calls
 * GetOracleConnectionInfo, which passes each block with balanced parentheses to ParseTNSEntry. The
 * control should receive its credentials through the DBCredentials setter before Load, because
 * Load copies the values into the fields and only then starts tracking password edits.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI;
using OracleClient = System.Data.OracleClient;


using System.Text;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration 
{
	/// <summary>
    /// ClassOracleCredentials
	/// </summary>
	internal class OracleCredentials : UserControl
	{
		private System.Windows.Forms.TextBox u_passwordTxt;
		private System.Windows.Forms.TextBox u_userNameTxt;
		private System.Windows.Forms.Label u_passwordLbl;
		private System.Windows.Forms.Label u_userNameLbl;
		private System.Windows.Forms.CheckBox u_SaveCheckBox;
		private System.ComponentModel.Container components = null;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
        /// <summary>
        /// The credential object the control edits in place. It starts empty and is replaced only
        /// through the DBCredentials setter; every handler writes into whichever object is current.
        /// </summary>
        private DBCredentials m_DBCredentials = new DBCredentials();

		public OracleCredentials()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleCredentials));
            this.u_passwordTxt = new System.Windows.Forms.TextBox();
            this.u_userNameTxt = new System.Windows.Forms.TextBox();
            this.u_passwordLbl = new System.Windows.Forms.Label();
            this.u_userNameLbl = new System.Windows.Forms.Label();
            this.u_SaveCheckBox = new System.Windows.Forms.CheckBox();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_passwordTxt
            // 
            resources.ApplyResources(this.u_passwordTxt, "u_passwordTxt");
            this.u_passwordTxt.Name = "u_passwordTxt";
            // 
            // u_userNameTxt
            // 
            resources.ApplyResources(this.u_userNameTxt, "u_userNameTxt");
            this.u_userNameTxt.Name = "u_userNameTxt";
            this.u_userNameTxt.TextChanged += new System.EventHandler(this.u_userNameTxt_TextChanged);
            // 
            // u_passwordLbl
            // 
            resources.ApplyResources(this.u_passwordLbl, "u_passwordLbl");
            this.u_passwordLbl.Name = "u_passwordLbl";
            // 
            // u_userNameLbl
            // 
            resources.ApplyResources(this.u_userNameLbl, "u_userNameLbl");
            this.u_userNameLbl.Name = "u_userNameLbl";
            // 
            // u_SaveCheckBox
            // 
            resources.ApplyResources(this.u_SaveCheckBox, "u_SaveCheckBox");
            this.u_SaveCheckBox.Name = "u_SaveCheckBox";
            this.u_SaveCheckBox.CheckedChanged += new System.EventHandler(this.u_SaveCheckBox_CheckedChanged);
            // 
            // tLabel1
            // 
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.MultiLine = true;
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UnTruncatedToolTipText = null;
            // 
            // OracleCredentials
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tLabel1);
            this.Controls.Add(this.u_SaveCheckBox);
            this.Controls.Add(this.u_userNameTxt);
            this.Controls.Add(this.u_userNameLbl);
            this.Controls.Add(this.u_passwordTxt);
            this.Controls.Add(this.u_passwordLbl);
            this.Name = "OracleCredentials";
            this.Load += new System.EventHandler(this.OracleCredentials_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// This property is write-only, and a null value is ignored, so m_DBCredentials is never
        /// null. Set it before Load, or the fields will not show its values.
        /// </summary>
        public DBCredentials DBCredentials 
        {
            set 
            {
                if (value != null) 
                {
                    m_DBCredentials = value;
                }
            }
        }

        private void u_userNameTxt_TextChanged(object sender, System.EventArgs e)
        {
            // Each text change copies the whole box text, so the stored user name always matches
            // the box.
            m_DBCredentials.UserName = u_userNameTxt.Text;
        }

        private void u_passwordTxt_TextChanged(object sender, System.EventArgs e)
        {
            // This handler is hooked at the end of OracleCredentials_Load, not in
            // InitializeComponent, so the spaces written at load never replace the stored
            // password.
            m_DBCredentials.Password = u_passwordTxt.Text;
        }

        private void u_SaveCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_DBCredentials.SavePassword = u_SaveCheckBox.Checked;
        }

        private void OracleCredentials_Load(object sender, System.EventArgs e)
        {
            u_userNameTxt.Text = m_DBCredentials.UserName;
            // The real password is never shown. If one is stored, a run of spaces fills the box so
            // it looks non-empty, and the stored value stays unchanged until the user types.
            if (m_DBCredentials.Password != null && m_DBCredentials.Password.Length > 0)
            {
                u_passwordTxt.Text = "            ";
            }
            u_SaveCheckBox.Checked = m_DBCredentials.SavePassword;
            // Hooking the handler after the spaces are written keeps them out of Password. Any
            // later edit replaces the whole password with the box text, spaces included.
            u_passwordTxt.TextChanged += new System.EventHandler(u_passwordTxt_TextChanged);
        }

        public string UserName
        {
            get
            {
                return u_userNameTxt.Text;
            }
        }

        /// <summary>
        /// Handlers are attached directly to the user name box, so the sender they receive is that
        /// TextBox, not this control.
        /// </summary>
        public event System.EventHandler UserNameChanged
        {
            add
            {
                this.u_userNameTxt.TextChanged += value;
            }
            remove
            {
                this.u_userNameTxt.TextChanged -= value;
            }
        }

        /// <summary>
        /// Each set adds the value in front of the current names, and repeated sets stack. For
        /// example, "A" then "B" turns "name" into "B A name".
        /// </summary>
        public string AccessibleContext 
        {
            set 
            {
                u_passwordTxt.AccessibleName = value + " " + u_passwordTxt.AccessibleName;
                u_userNameTxt.AccessibleName = value + " " + u_userNameTxt.AccessibleName;
                u_SaveCheckBox.AccessibleName = value + " " + u_SaveCheckBox.AccessibleName;
                tLabel1.AccessibleName = value + " " + tLabel1.AccessibleName;
            }
        }

        /// <summary>
        /// The handler goes on all three input controls. If it is added before Load, it also fires
        /// for the values and spaces that Load writes into the fields.
        /// </summary>
        public event System.EventHandler AnythingChanged
        {
            add
            {
                this.u_userNameTxt.TextChanged += value;
                this.u_passwordTxt.TextChanged += value;
                this.u_SaveCheckBox.CheckedChanged += value;
            }
            remove
            {
                this.u_userNameTxt.TextChanged -= value;
                this.u_passwordTxt.TextChanged -= value;
                this.u_SaveCheckBox.CheckedChanged -= value;
            }
        }
	}

    /// <summary>
    /// This class encapsulates methods to retrieve Oracle service names
    /// used by an Oracle database.
    /// </summary>
    public sealed class OracleServiceNames
    {
        /// <summary>
        /// The private constructor means the class is never instantiated; only its static members
        /// are used.
        /// </summary>
        private OracleServiceNames() { }
        /// <summary>
        /// This function parses the input string and extracts the host name and service name.
        /// </summary>
        /// <param name="tnsStr"> The input string to parse.</param>
        /// <returns>A TNSEntry object containing HostName, ServiceName components extracted from input string.</returns>
        private static TNSEntry ParseTNSEntry(string tnsStr)
        {
            // SERVICE_NAME, HOST and PORT are all required, and if any is missing the method
            // returns null and the caller drops the block. Each pattern takes the first match, up
            // to whitespace or ')'. For example, "(HOST = db1)(PORT = 1521)(SERVICE_NAME = orcl)"
            // gives db1, 1521 and orcl.
            TNSEntry entry = new TNSEntry();            
            try
            {
                Regex serviceNameRegEx = new Regex(@"SERVICE_NAME\s*=\s*([^\s)]+)");
                Regex hostNameRegEx = new Regex(@"HOST\s*=\s*([^\s)]+)");
                Regex portRegEx = new Regex(@"PORT\s*=\s*([^\s)]+)");
                Match serviceNameMatch;
                Match hostNameMatch;
                Match portMatch;
                serviceNameMatch = serviceNameRegEx.Match(tnsStr);
                if (serviceNameMatch.Success == true)
                {
                    entry.ServiceName = serviceNameMatch.Groups[1].Value;
                }
                else
                {
                    // Regex match failed, no entry.
                    return null;
                }
                hostNameMatch = hostNameRegEx.Match(tnsStr);
                if (hostNameMatch.Success == true)
                {
                    entry.HostName = hostNameMatch.Groups[1].Value;
                }
                else
                {
                    // Regex match failed, no entry.
                    return null;
                }
                portMatch = portRegEx.Match(tnsStr);
                if (portMatch.Success)
                {
                    // If the PORT text is not a number, Int32.Parse throws. The empty catch then
                    // returns the entry with its host and service set and Port left at 0.
                    entry.Port = Int32.Parse(portMatch.Groups[1].Value);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
            }
            return entry;
        }
        /// <summary>
        /// This function parses the Oracle Net Config (tnsnames.ora) file disovers the Oracle connection information.
        /// Oracle connection informartion may include multiple host names, Oracle instances. The function returns
        /// an list containing the Oracle connection information it can find.
        /// </summary>
        /// <returns>ArrayList containing the connection information. Each element is a <see cref="TNSEntry"/> object.</returns>
        public static ArrayList GetOracleConnectionInfo()
        {
            // Every failure below is swallowed, so callers get an empty or partial list rather
            // than an exception.
            ArrayList entries = new ArrayList();
            string oraHome = null;
            try
            {
                // The first try reads Oracle_Home directly under Software\Oracle. A missing key or
                // value throws inside the try, and oraHome stays null.
                oraHome = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Oracle").GetValue("Oracle_Home").ToString();
            }
            catch (Exception)
            {
            }
            if (oraHome == null)
            {
                // The fallback takes the first KEY_ subkey, in registry enumeration order, that
                // has an Oracle_Home value. A subkey without one throws, is skipped, and the loop
                // continues.
                try
                {
                    RegistryKey systemHive;
                    systemHive = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Oracle");
                    String[] subkeys = systemHive.GetSubKeyNames();
                    foreach (String subKeyStr in subkeys)
                    {
                        Regex oraKeyRegEx = new Regex(@"^KEY_");
                        if (oraKeyRegEx.Match(subKeyStr).Success == true)
                        {
                            try
                            {
                                oraHome = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Oracle\" + subKeyStr).GetValue("Oracle_Home").ToString();
                                break;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            if (oraHome == null)
            {
                return entries;
            }
            try
            {
                // The file is looked for only at this fixed path under the home folder.
                string tnsnamesPath = oraHome + @"\network\admin\tnsnames.ora";
                using (StreamReader reader = File.OpenText(tnsnamesPath))
                {
                    string ln = "";
                    StringBuilder sb = new StringBuilder();
                    int openParenthesesCount = 0, closeParenthesesCount = 0;
                    while ((ln = reader.ReadLine()) != null)
                    {
                        // Only lines whose first character is '#' are skipped. An indented comment
                        // is kept and its parentheses are counted.
                        if (ln.StartsWith("#") == false)
                        {
                            // The leading space keeps words from neighbouring lines apart once the
                            // lines are joined.
                            sb.Append(" " + ln);
                            // Count the number of opening and closing parentheses 
                            // present in the string.
                            // If the both the counts are equal and greater than 0
                            // then the current string is a valid Oracle connection string
                            // (maybe).
                            for (int i = 0; i < ln.Length; i++)
                            {
                                if (ln[i] == '(')
                                {
                                    openParenthesesCount++;
                                }
                                if (ln[i] == ')')
                                {
                                    closeParenthesesCount++;
                                }
                            }
                            // The counts add up across lines, so a name line like "ORCL =" with no
                            // parentheses stays in the buffer. It joins the lines after it until
                            // the closing count equals the opening count, and the whole joined
                            // block is then parsed.
                            if (openParenthesesCount > 0 && openParenthesesCount == closeParenthesesCount)
                            {
                                TNSEntry tnsEntry = ParseTNSEntry(sb.ToString());
                                if (tnsEntry != null)
                                {
                                    entries.Add(tnsEntry);
                                }
                                // The buffer and counts are reset whether or not parsing
                                // succeeded. Unbalanced text left at the end of the file is never
                                // parsed.
                                sb = new StringBuilder();
                                openParenthesesCount = 0;
                                closeParenthesesCount = 0;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // If reading fails partway through, the entries collected before the failure are still
            // returned.
            return entries;
        }
        /// <summary>
        /// This function returns a list of Oracle service names.
        /// </summary>
        /// <returns>An array of <see cref="System.String"/> containing Oracle service names.</returns>
        public static string[] GetServiceNames()
        {
            ArrayList tnsEntries = GetOracleConnectionInfo();
            // Sort uses TNSEntry.CompareTo, so entries are ordered by service name without regard
            // to case. Duplicates are kept.
            tnsEntries.Sort();
            string[] arrElements = new string[tnsEntries.Count];
            int i = 0;
            foreach (TNSEntry tnsEntry in tnsEntries)
            {
                // Only service names are copied out, and host and port are dropped. The same
                // service listed in two blocks appears twice.
                arrElements[i++] = tnsEntry.ServiceName;
            }
            return arrElements;
        }
    }
    /// <summary>
    /// This class encapsulates the information pertaining to a Oracle connection (Net Service Name).
    /// </summary>
    class TNSEntry : System.IComparable
    {
        private string m_hostName;
        private string m_serviceName;
        private int m_port;
        /// <summary>
        /// Host name where the Oracle server is running.
        /// </summary>
        public string HostName
        {
            get
            {
                return m_hostName;
            }
            set
            {
                m_hostName = value;
            }
        }
        /// <summary>
        /// Oracle Net Service Name.
        /// </summary>
        public string ServiceName
        {
            get
            {
                return m_serviceName;
            }
            set
            {
                m_serviceName = value;
            }
        }
        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns> String in the form "ServerName: &lt;ServiceName&gt; , Host: &lt;HostName&gt;:&lt;Port&gt;"</returns>
        public override string ToString()
        {
            // The port prints as 0 when its value could not be parsed.
            return "ServerName: " + m_serviceName + " , Host: " + m_hostName + ":" + m_port;
        }
        /// <summary>
        /// Port number to which the Oracle server listens.
        /// </summary>
        public int Port
        {
            get
            {
                return m_port;
            }
            set
            {
                m_port = value;
            }
        }
        #region IComparable Members

        public int CompareTo(object obj)
        {
            // An argument that is null or not a TNSEntry gives null here and leads to
            // ArgumentException.
            TNSEntry tnsEntry = obj as TNSEntry;
            if (tnsEntry != null)
            {
                // Both names are upper-cased first, so "orcl" and "ORCL" compare equal.
                return this.m_serviceName.ToUpper().CompareTo(tnsEntry.m_serviceName.ToUpper());
            }
            else
            {
                throw new ArgumentException();
            }
        }

        #endregion
    }
}
