/*
 * Supplies a rollover that shows the knowledge base article of an alert or alert prototype as
 * read-only rich text. Each constructor sets just one of the two sources. GetControl reads the
 * article from whichever source is set, puts it in a docked RTF box and wraps that box in a plain
 * UserControl.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers
{
	using System;
    using System.Windows.Forms;

	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
	using Obrotro.WinFormsControls.Forms;


	class ObrotroKnowledgeBaseRollover : IRollOverControl
	{
		private IAlert2 m_alert;
		private IAlertPrototype m_prototype;
		private string m_name = LocalisedString.Load("KnowledgeCenterExtension_Config_", "$Rollover_ObrotroKnowledgeBaseInformation");

		public ObrotroKnowledgeBaseRollover(IAlert2 alert)
		{
			m_alert = alert;
		}

		public ObrotroKnowledgeBaseRollover(IAlertPrototype prototype)
		{
			m_prototype = prototype;
		}

		public string LocalisedName
		{
			get
			{
				return m_name;
			}
		}

		public System.Windows.Forms.UserControl GetControl(ICmiExtension extension)
		{
			System.Windows.Forms.UserControl control = new System.Windows.Forms.UserControl();
			ResultPaneRTFBox resultPaneRTFBox = new ResultPaneRTFBox();

			resultPaneRTFBox.ReadOnly = true;
			resultPaneRTFBox.Dock = DockStyle.Fill;
			string rtf = null;
			if (m_alert != null)
			{
				rtf = m_alert.KnowledgeBaseArticle;
			}
			if (m_prototype != null)
			{
				rtf = m_prototype.KnowledgeBaseArticle;
			}
			// Text that is not valid RTF makes the Rtf setter throw ArgumentException, and a
			// localised malformed-article message is shown instead.
			try
			{
				resultPaneRTFBox.Rtf = rtf;
			}
			catch (ArgumentException)
			{
				resultPaneRTFBox.Rtf = LocalisedString.Load("KnowledgeCenterExtension_Exception_", "$MalformedObrotroRtf");
			}
			control.Controls.Add(resultPaneRTFBox);
			return control;
		}
	}
}
