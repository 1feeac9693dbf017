/*
 * Collects server, product, version and hotfix-count filter values and applies them to a
 * collection of hotfix summary objects. A caller passes the full collection to ResetInitialCmos,
 * which fills each combo box with the distinct values found in it and computes a first filtered
 * result. The OK button checks the count text, filters again and closes with DialogResult.OK,
 * after which FilteredCmos holds the items that passed. The result collection is created once in
 * the constructor and is cleared and refilled on each filter run.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Cmi = Obrotro.CMI.CmiInterface;
using Hfx = Obrotro.CMI.HotfixExtension;
using Hfc = Obrotro.CMI.HotfixExtension.Cmos.HotfixSummary;

namespace Obrotro.CMI.HotfixExtension.Dialogs {
/// <summary>
/// Dialog for filtering hotfix summary items.
/// </summary>
public class ApplyFiltersSummary : System.Windows.Forms.Form {
    private System.Windows.Forms.Button m_buttonOK;
    private System.Windows.Forms.Button m_buttonCancel;
    private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
    private Obrotro.WinFormsControls.Forms.TLabel m_tLabelDescription;
    private System.Windows.Forms.ComboBox m_cmboProduct;
    private System.Windows.Forms.Label m_labelProduct;
    private System.Windows.Forms.ComboBox m_cmboServer;
    private System.Windows.Forms.Label m_labelServer;
    private System.Windows.Forms.ComboBox m_cmboCountOperator;
    private System.Windows.Forms.ComboBox m_cmboHotfixCount;
    private System.Windows.Forms.Label m_labelHotfixCount;
    private System.Windows.Forms.ComboBox m_cmboVersion;
    private System.Windows.Forms.Label m_labelVersion;

    /// <summary>
    /// Source collection set by ResetInitialCmos; FilterCmos walks it, so it must be set before the
    /// OK button is pressed.
    /// </summary>
    private Cmi.CollectionOfICmo m_initialCmos        = null;

    /// <summary>
    ///     Filtered Cmo
    /// </summary>
    private Cmi.CollectionOfICmo m_filteredCmos       = null;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    //=====================================================================
    public ApplyFiltersSummary() {
        InitializeComponent();

        m_cmboServer.MaxLength = 16;
        ButtonHandler.HookAllButtons(this);

        // Selecting the first entry gives the count comparison an operator from the start;
        // FilterCmos matches the shown text literally against the six operator strings.
        m_cmboCountOperator.SelectedIndex = 0;

        m_filteredCmos = new Cmi.CollectionOfICmo();
        m_initialCmos  = null;
    }
    /// <summary>
    /// Gathers the distinct values of each field and loads them into the four combo boxes; returns
    /// false only when no source collection has been set. Every item is cast to HotfixSummaryCmo,
    /// so any other ICmo type throws.
    /// </summary>
    private bool ParseInitialCmos() {
        if (m_initialCmos == null)
            return false;

        HybridDictionary serverDic  = new HybridDictionary();
        HybridDictionary productDic = new HybridDictionary();
        HybridDictionary versionDic = new HybridDictionary();
        HybridDictionary countDic   = new HybridDictionary();

        Hfc.HotfixSummaryCmo cmo;
        foreach(Cmi.ICmo item in m_initialCmos) {
            cmo = (Hfc.HotfixSummaryCmo)item;
            // Keying each dictionary by the value itself removes duplicates: three items on server
            // A and one on server B give two entries.
            if (serverDic[cmo.ServerName] == null)
                serverDic[cmo.ServerName] = cmo.ServerName;
                
            if (productDic[cmo.ProductName] == null)
                productDic[cmo.ProductName] = cmo.ProductName;

            if (versionDic[cmo.Version] == null)
                versionDic[cmo.Version] = cmo.Version;

            // The key is the int count but the stored value is its string, which lets the CopyTo
            // into a string array below succeed.
            if (countDic[cmo.HotfixCount] == null)
                countDic[cmo.HotfixCount] = cmo.HotfixCount.ToString();
        }

        // Values come out in dictionary order; only the server combo has Sorted set, so the other
        // lists are not sorted.
        string[] items = new string[serverDic.Values.Count];
        serverDic.Values.CopyTo(items, 0);
        m_cmboServer.Items.Clear();
        m_cmboServer.Items.AddRange(items); 

        items = new string[productDic.Values.Count];
        productDic.Values.CopyTo(items, 0);
        m_cmboProduct.Items.Clear();
        m_cmboProduct.Items.AddRange(items);

        items = new string[versionDic.Values.Count];
        versionDic.Values.CopyTo(items, 0);
        m_cmboVersion.Items.Clear();
        m_cmboVersion.Items.AddRange(items);

        items = new string[countDic.Values.Count];
        countDic.Values.CopyTo(items, 0);
        m_cmboHotfixCount.Items.Clear();
        m_cmboHotfixCount.Items.AddRange(items);

        return true;
    }
    /// <summary>
    /// Stores the collection, rebuilds the drop-down lists, then filters, in that order, because
    /// FilterCmos reads m_initialCmos. When every filter box is blank, every item passes and
    /// FilteredCmos starts out holding the whole input.
    /// </summary>
    public bool ResetInitialCmos(Cmi.CollectionOfICmo cmos) {
        this.m_initialCmos = cmos;
        bool ret = ParseInitialCmos();
        if (ret == false)
            return false;

        FilterCmos();
        return true;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
        if( disposing ) {
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyFiltersSummary));
        this.m_buttonOK = new System.Windows.Forms.Button();
        this.m_buttonCancel = new System.Windows.Forms.Button();
        this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
        this.m_tLabelDescription = new Obrotro.WinFormsControls.Forms.TLabel();
        this.m_cmboCountOperator = new System.Windows.Forms.ComboBox();
        this.m_cmboHotfixCount = new System.Windows.Forms.ComboBox();
        this.m_labelHotfixCount = new System.Windows.Forms.Label();
        this.m_cmboProduct = new System.Windows.Forms.ComboBox();
        this.m_labelProduct = new System.Windows.Forms.Label();
        this.m_cmboVersion = new System.Windows.Forms.ComboBox();
        this.m_labelVersion = new System.Windows.Forms.Label();
        this.m_cmboServer = new System.Windows.Forms.ComboBox();
        this.m_labelServer = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // m_buttonOK
        // 
        resources.ApplyResources(this.m_buttonOK, "m_buttonOK");
        this.m_buttonOK.Name = "m_buttonOK";
        this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
        // 
        // m_buttonCancel
        // 
        this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
        this.m_buttonCancel.Name = "m_buttonCancel";
        // 
        // tLabel1
        // 
        this.tLabel1.AccessibleName = null;
        this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
        this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
        resources.ApplyResources(this.tLabel1, "tLabel1");
        this.tLabel1.Name = "tLabel1";
        this.tLabel1.TruncatedToolTipText = null;
        this.tLabel1.UnTruncatedToolTipText = null;
        this.tLabel1.WordWarp = false;
        //
        // m_tLabelDescription
        //
        this.m_tLabelDescription.AccessibleName = null;
        this.m_tLabelDescription.BackColor = System.Drawing.SystemColors.Control;
        this.m_tLabelDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
        resources.ApplyResources(this.m_tLabelDescription, "m_tLabelDescription");
        this.m_tLabelDescription.Name = "m_tLabelDescription";
        this.m_tLabelDescription.TruncatedToolTipText = null;
        this.m_tLabelDescription.UnTruncatedToolTipText = null;
        // 
        // m_cmboCountOperator
        // 
        resources.ApplyResources(this.m_cmboCountOperator, "m_cmboCountOperator");
        this.m_cmboCountOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.m_cmboCountOperator.Items.AddRange(new object[] {
                                                                 resources.GetString("m_cmboCountOperator.Items"),
                                                                 resources.GetString("m_cmboCountOperator.Items1"),
                                                                 resources.GetString("m_cmboCountOperator.Items2"),
                                                                 resources.GetString("m_cmboCountOperator.Items3"),
                                                                 resources.GetString("m_cmboCountOperator.Items4"),
                                                                 resources.GetString("m_cmboCountOperator.Items5")});
        this.m_cmboCountOperator.Name = "m_cmboCountOperator";
        // 
        // m_cmboHotfixCount
        // 
        resources.ApplyResources(this.m_cmboHotfixCount, "m_cmboHotfixCount");
        this.m_cmboHotfixCount.DropDownWidth = 112;
        this.m_cmboHotfixCount.Name = "m_cmboHotfixCount";
        // 
        // m_labelHotfixCount
        // 
        resources.ApplyResources(this.m_labelHotfixCount, "m_labelHotfixCount");
        this.m_labelHotfixCount.Name = "m_labelHotfixCount";
        // 
        // m_cmboProduct
        // 
        resources.ApplyResources(this.m_cmboProduct, "m_cmboProduct");
        this.m_cmboProduct.DropDownWidth = 400;
        this.m_cmboProduct.Name = "m_cmboProduct";
        // 
        // m_labelProduct
        // 
        resources.ApplyResources(this.m_labelProduct, "m_labelProduct");
        this.m_labelProduct.Name = "m_labelProduct";
        // 
        // m_cmboVersion
        // 
        resources.ApplyResources(this.m_cmboVersion, "m_cmboVersion");
        this.m_cmboVersion.DropDownWidth = 152;
        this.m_cmboVersion.Name = "m_cmboVersion";
        // 
        // m_labelVersion
        // 
        resources.ApplyResources(this.m_labelVersion, "m_labelVersion");
        this.m_labelVersion.Name = "m_labelVersion";
        // 
        // m_cmboServer
        // 
        resources.ApplyResources(this.m_cmboServer, "m_cmboServer");
        this.m_cmboServer.DropDownWidth = 152;
        this.m_cmboServer.Name = "m_cmboServer";
        this.m_cmboServer.Sorted = true;
        // 
        // m_labelServer
        // 
        resources.ApplyResources(this.m_labelServer, "m_labelServer");
        this.m_labelServer.Name = "m_labelServer";
        // 
        // ApplyFiltersSummary
        // 
        this.AcceptButton = this.m_buttonOK;
        resources.ApplyResources(this, "$this");
        this.CancelButton = this.m_buttonCancel;
        this.Controls.Add(this.m_cmboCountOperator);
        this.Controls.Add(this.m_cmboHotfixCount);
        this.Controls.Add(this.m_labelHotfixCount);
        this.Controls.Add(this.m_cmboProduct);
        this.Controls.Add(this.m_labelProduct);
        this.Controls.Add(this.m_cmboVersion);
        this.Controls.Add(this.m_labelVersion);
        this.Controls.Add(this.m_cmboServer);
        this.Controls.Add(this.m_labelServer);
        this.Controls.Add(this.tLabel1);
        this.Controls.Add(this.m_tLabelDescription);
        this.Controls.Add(this.m_buttonOK);
        this.Controls.Add(this.m_buttonCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ApplyFiltersSummary";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ApplyFiltersSummary_HelpRequested);
        this.ResumeLayout(false);

    }
    #endregion
    /// <summary>
    /// Invalid count text shows a localised message and returns without setting DialogResult, so
    /// the dialog stays open. For example, "12" and " 7 " pass, while "abc" and "1.5" fail.
    /// </summary>
    private void m_buttonOK_Click(object sender, System.EventArgs e)
    {
        if (m_cmboHotfixCount.Text.Trim().Length != 0) {
            try {
                Convert.ToInt32(m_cmboHotfixCount.Text);
            }
            catch(Exception ex) {
                Hfx.HotfixExtension.Trace.LogErrMsg(ex.ToString());

                string msg   = Hfx.Localisation.LocalisedString.Load("Hotfix_Cmo_",
                    "$ErrorInvalidHotfixCountField");
                string title = Hfx.Localisation.LocalisedString.Load("Hotfix_Global_",
                    "$ErrorTitle");
                Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(msg, title,
                    Obrotro.WinFormsControls.Forms.CtxButton.Ok, MessageBoxIcon.Exclamation);
                return;
            }            
        }

        // Filtering again picks up any edits the user made after ResetInitialCmos.
        FilterCmos();

        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    /// <summary>
    ///     Filter Cmo according settings of the dialog
    /// </summary>
    private void FilterCmos() {
        // Clearing first means that count text which fails to parse leaves an empty result rather
        // than a stale one.
        m_filteredCmos.Clear();
        int hotfixCount = 0;
        if (this.m_cmboHotfixCount.Text.Trim().Length != 0) {
            try {
                hotfixCount = Convert.ToInt32(m_cmboHotfixCount.Text);
            }
            catch(Exception) {
                return;
            }            
        }

        string strFilterWildcard;
        // A blank box leaves its comparer null, which puts no limit on that field; non-blank text
        // becomes a wildcard pattern.
        Hfx.Search.WildCardCompare servert = null;
        strFilterWildcard = m_cmboServer.Text.Trim();
        if (strFilterWildcard.Length != 0)
            servert = new Hfx.Search.WildCardCompare(strFilterWildcard);

        Hfx.Search.WildCardCompare productt = null;
        strFilterWildcard = m_cmboProduct.Text.Trim();
        if (strFilterWildcard.Length != 0)
            productt = new Hfx.Search.WildCardCompare(strFilterWildcard);

        Hfx.Search.WildCardCompare versiont = null;
        strFilterWildcard = m_cmboVersion.Text.Trim();
        if (strFilterWildcard.Length != 0)
            versiont = new Hfx.Search.WildCardCompare(strFilterWildcard);

        Hfc.HotfixSummaryCmo hsCmo;
        bool matched;
        int itemCount;
        foreach(Cmi.ICmo item in m_initialCmos) {
            hsCmo = (Hfc.HotfixSummaryCmo)item;

            matched = true;

            // The checks are nested, so a field is tested only after the earlier ones matched; an
            // item is kept only when every non-blank filter accepts it.
            if (servert != null) {
                matched = servert.Compare(hsCmo.ServerName, false);
            }

            if (matched == true) {
                if (productt != null) {
                    matched = productt.Compare(hsCmo.ProductName, false);
                }

                if (matched == true) {
                    if (versiont != null) {
                        matched = versiont.Compare(hsCmo.Version, false);
                    }

                    if (matched == true) {
                        if (m_cmboHotfixCount.Text.Trim().Length != 0) {
                            //check the count
                            itemCount = hsCmo.HotfixCount;

                            // "><" means not equal. If the operator text matches no case, matched
                            // keeps its earlier value and the count is ignored. With "<=" and
                            // count 3, items with 0 to 3 hotfixes stay and one with 4 is dropped.
                            switch(m_cmboCountOperator.Text) {
                            case "=" :  
                                matched = (itemCount == hotfixCount);   
                                break;
                            case "><" : 
                                matched = (itemCount != hotfixCount);   
                                break;
                            case "<" : 
                                matched = (itemCount < hotfixCount);    
                                break;
                            case "<=" : 
                                matched = (itemCount <= hotfixCount);   
                                break;
                            case ">" : 
                                matched = (itemCount > hotfixCount);    
                                break;
                            case ">=" :
                                matched = (itemCount >= hotfixCount);   
                                break;
                            }
                        }                    
                    }
                }            
            }

            if (matched == true) {
                m_filteredCmos.Add(item);
            }
        }
    }
    /// <summary>
    /// Returns the same instance that each filter run clears, so a reference held by a caller
    /// changes on the next ResetInitialCmos or OK.
    /// </summary>
    public Cmi.CollectionOfICmo FilteredCmos {
        get {
            return m_filteredCmos;
        }
    }
    
    private void ApplyFiltersSummary_HelpRequested(object sender, 
        System.Windows.Forms.HelpEventArgs hlpevent)
    {
        // F1 on the dialog goes to the framework's help with a null argument instead of a
        // dialog-specific value.
        HotfixExtension.Framework.ShowHelp(null);
    }
}
}
