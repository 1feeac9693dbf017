/*
 * A base for property pages that ties validation and saving to how the editor leaves the page.
 * PageValidate calls ValidateInput and, on OK or Apply, UpdateConfiguration, both of which derived
 * pages override. The page can keep a link to its CategoryPage, and PageDataChanged marks it
 * dirty.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

using Obrotro.CMI.WIExt.Forms.Property;

namespace Obrotro.CMI.WIExt.WIForms
{
    public class BasicPropertyPage : PageBase
    {
        private CategoryPage m_CategoryPage;
        private System.ComponentModel.IContainer components;

        public BasicPropertyPage()
        {
            InitializeComponent();
        }

        public BasicPropertyPage(string pageId)
            : base(pageId)
        {
            InitializeComponent();
        }

        /// <summary>
        /// categoryPage.PageID is read in the base call, so a null categoryPage throws before the
        /// body runs.
        /// </summary>
        public BasicPropertyPage(CategoryPage categoryPage, string pageId)
            : base(categoryPage.PageID, pageId)
        {
            InitializeComponent();

            m_CategoryPage = categoryPage;
        }

        /// <summary>
        /// For enOK or enApply, valid input is saved and true is returned, while invalid input
        /// saves nothing and returns false. enKillFocus only validates, and any other navigation
        /// returns false.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool IsSuccess = false;
            switch (navigation)
            {
                case EditorNavigation.enOK:
                case EditorNavigation.enApply:
                    if (ValidateInput())
                    {
                        UpdateConfiguration();
                        IsSuccess = true;
                    }
                    break;
                case EditorNavigation.enKillFocus:
                    IsSuccess = ValidateInput();
                    break;
                default:
                    break;
            }
            return IsSuccess;
        }

        /// <summary>
        /// By default every input is accepted.
        /// </summary>
        protected virtual bool ValidateInput()
        {
            return true;
        }

        protected virtual void UpdateConfiguration()
        { }

        /// <summary>
        /// This stays null unless the constructor that takes a CategoryPage was used.
        /// </summary>
        public CategoryPage Category
        {
            get
            {
                return m_CategoryPage;
            }
        }

        /// <summary>
        /// Meant to be attached to change events of a page's controls.
        /// </summary>
        protected virtual void PageDataChanged(object sender, System.EventArgs e)
        {
            this.IsDirty = true;
        }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BasicPropertyPage
            // 
            this.Name = "BasicPropertyPage";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
