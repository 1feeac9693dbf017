/*
 * Builds a fixed-size, non-resizable dialog with a single Close button around a database summary
 * control that a subclass supplies. The two subclasses only choose the summary: SQLSummary is
 * built from the configuration alone, and OracleSummary from the configuration and the
 * credentials.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	/// <summary>
	/// Shows a farm's knowledge database configuration, read only, in the summary control of its database type.
	/// </summary>
	internal class ViewDBConfiguration : BaseForm
	{
		/// <summary>
		/// Protected, so the dialog can only be created through a subclass that supplies the
		/// summary control.
		/// </summary>
		protected ViewDBConfiguration(CMIExtension extension, Control summary) : base(extension)
		{
			Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ViewDatabaseConfigurationTitle");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 380);

			Button close = new Button();
			close.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CloseButton");
			close.DialogResult = DialogResult.Cancel;
			close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			close.SetBounds(393, 345, 75, 23);

			// The summary takes the area above the Close button, and its anchors size it with the
			// form.
			summary.SetBounds(12, 12, 456, 321);
			summary.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			Controls.Add(summary);
			Controls.Add(close);
			// Close is both the accept and the cancel button, so Enter and Escape both close the
			// dialog with DialogResult.Cancel.
			AcceptButton = close;
			CancelButton = close;
		}
	}

	internal class ViewSQLDBConfiguration : ViewDBConfiguration
	{
		public ViewSQLDBConfiguration(CMIExtension extension, DBConfiguration config)
			: base(extension, new SQLSummary(config))
		{
		}
	}

	internal class ViewOracleDBConfiguration : ViewDBConfiguration
	{
		public ViewOracleDBConfiguration(CMIExtension extension, DBConfiguration config, DBCredentials credentials)
			: base(extension, new OracleSummary(config, credentials))
		{
		}
	}
}
