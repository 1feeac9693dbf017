using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CdfExtension.Dialog;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.Wizard.Page.StartTraceSession;

namespace Obrotro.CMI.CdfExtension.UI
{
	/// <summary>
	/// Starts a trace session on the chosen servers: pick the settings (a settings file, a
	/// template or new), configure them, confirm.
	/// </summary>
	public class WizStartTraceSession : WizardBase
	{
		private Extension m_extension;
		private CollectionOfICmo m_serverCmos;
		private TraceSettings m_settings;

		public WizStartTraceSession(Extension extension, CollectionOfICmo serverCmos)
		{
			m_extension = extension;
			m_serverCmos = serverCmos;
			m_settings = NewSettings();
			Title = Localizer.Load("CDF_WIZ_START_TRACE_", "$TITLE");
			AddWizardPage(new TraceStart_ChooseMethods());
			AddWizardPage(new TraceStart_ConfigureSettings());
			AddWizardPage(new TraceStart_Confirm());
		}

		public Extension CdfExtension { get { return m_extension; } }

		/// <summary>The servers the session is started on.</summary>
		public CollectionOfICmo ServerCmos { get { return m_serverCmos; } }

		/// <summary>The settings the pages edit and the session starts with.</summary>
		public TraceSettings TraceSettings { get { return m_settings; } }

		/// <summary>
		/// Every known provider, none traced, with the default log settings.
		/// </summary>
		private static TraceSettings NewSettings()
		{
			TraceSettings settings = new TraceSettings();
			settings.MergeProvidersFromSettings(TraceSettings.GlobalTraceProviders);
			settings.ClearAllProvidersSettings();
			return settings;
		}

		/// <summary>
		/// Starts over from new settings and, when a file is named, reads it over them. A file
		/// that can't be read is reported and gives false.
		/// </summary>
		public bool UseSettingFile(string fileName)
		{
			TraceSettings settings = NewSettings();
			if (fileName.Length > 0)
			{
				try
				{
					settings.Load(fileName);
				}
				catch (Exception)
				{
					CtxMsgBox.ShowError(this, "CDF_WIZ_START_TRACE_", "$ERROR_SETTING_FILE", fileName);
					return false;
				}
			}
			m_settings = settings;
			return true;
		}
	}
}
