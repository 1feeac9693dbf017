/*
 * Renders the wizard header as an outer div holding a title div and a description div, and keeps
 * the description label so the wizard can change its text later. The title is copied into a new
 * literal at instantiation time, so a HeaderTitle set after that point does not show. The same
 * label object is reused on every instantiation, so SetStepText always reaches the label that was
 * most recently added to the page.
 */
using System.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    public class AspWizardHeaderTemplate : System.Web.UI.ITemplate
    {
        private Label _descriptionLabel = new Label();

        public string HeaderTitle
        {
            get { return _headerTitle;}
            set { _headerTitle = value;}
        }
        private string _headerTitle;

        public void InstantiateIn(System.Web.UI.Control objContainer)
        {
            System.Web.UI.HtmlControls.HtmlGenericControl headerDiv = new System.Web.UI.HtmlControls.HtmlGenericControl("DIV");
            headerDiv.Attributes.Add("class", "AspWizardHeader");

            headerDiv.Controls.Add(RenderTitle());
            headerDiv.Controls.Add(RenderDescription());

            objContainer.Controls.Add(headerDiv);
        }

        private System.Web.UI.Control RenderTitle()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl title = new System.Web.UI.HtmlControls.HtmlGenericControl("DIV");
            title.Attributes.Add("class", "AspWizardHeaderTitle");

            System.Web.UI.WebControls.Literal literal = new System.Web.UI.WebControls.Literal();
            literal.Text = _headerTitle;
            title.Controls.Add(literal);

            return title;
        }

        private System.Web.UI.Control RenderDescription()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl description = new System.Web.UI.HtmlControls.HtmlGenericControl("DIV");
            description.Attributes.Add("class", "AspWizardHeaderDescription");

            _descriptionLabel.ID = "stepDesc";
            description.Controls.Add(_descriptionLabel);

            return description;
        }

        public void SetStepText(string headerText)
        {
            // The label is created with the template and never replaced, so text set before
            // instantiation is kept and is rendered once the label is placed.
            if (null != _descriptionLabel)
            {
                _descriptionLabel.Text = headerText;
            }
        }

    }
}
