/*
 * Supplies a rollover whose control shows company knowledge base information for an alert.
 * GetControl finds the farm CMO for the item: for an IAlert2, it looks up the alert root's name in
 * the extension's discovered farms, and for the two prototype CMO types, it takes their Farm. It
 * then passes the extension, the item and that CMO to a new CompanyKnowledgeRolloverControl; the
 * CMO stays null when no case matches.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers
{
    using System.Windows.Forms;

	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
	using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
	using Obrotro.CMI.KnowledgeBaseExtension.UI;
	using Obrotro.WinFormsControls.Forms;

	class CompanyKnowledgeBaseRollover : IRollOverControl
	{
		private ICmo m_alert;
		private CMIExtension m_extension;
		private string m_name = LocalisedString.Load("KnowledgeCenterExtension_Config_", "$Rollover_CompanyKnowledgeBaseInformation");

		public CompanyKnowledgeBaseRollover(CMIExtension extension, ICmo alert)
		{
			m_extension = extension;
			m_alert = alert;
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
			Cmo cmo = null;

			if (m_alert is IAlert2)
			{
				IAlert2 alert = (IAlert2) m_alert;
				if (alert.AlertRoot != null)
				{
					string name = alert.AlertRoot.Name;
					// The as-cast yields null when the entry is not a CmoTreeNode, which leaves
					// cmo null.
					CmoTreeNode ctn = m_extension.DiscoveredFarms[name] as CmoTreeNode;
					if (ctn != null)
					{
						cmo = ctn.Cmo as Cmo;
					}
				}
			}
			else if (m_alert is CmoTypes.AlertPrototypes.PrototypeWrapperCmo)
			{
				cmo = ((CmoTypes.AlertPrototypes.PrototypeWrapperCmo) m_alert).Farm;
			}
			else if (m_alert is CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo)
			{
				cmo = ((CmoTypes.AlertPrototypes.SmaAlertPrototypeCmo) m_alert).Farm;
			}
			CompanyKnowledgeRolloverControl control = new CompanyKnowledgeRolloverControl();
			control.Initialise(m_extension, m_alert, cmo);

			return control;
		}
	}
}
