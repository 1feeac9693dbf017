/*
 * Edits a TraceSettings object in place. OnLoad stores the object and lists every provider whose
 * flags are nonzero, tagging each row with the provider object itself. Add opens AddModules on the
 * whole settings object; Edit opens it in edit mode on a temporary settings object holding the
 * selected providers; Remove zeroes their flags and level. Each path ends by repopulating, so a
 * provider whose flags are 0 drops out of the list. Buttons are enabled from the current settings
 * and selection.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CdfExtension.Resources;

namespace Obrotro.CMI.CdfExtension.Dialog
{
	/// <summary>
	/// Lists the traced providers of a TraceSettings (flags not 0) and lets the user add
	/// providers, edit the class and level of the selected ones, or stop tracing them.
	/// </summary>
	public class TraceProviderPanel : UserControl
	{
		private ListView m_list = new ListView();
		private Button m_add = new Button();
		private Button m_edit = new Button();
		private Button m_remove = new Button();
		private TraceSettings m_settings;

		public TraceProviderPanel()
		{
			m_list.View = View.Details;
			m_list.FullRowSelect = true;
			m_list.HideSelection = false;
			m_list.Columns.Add(Localizer.Load("CDF_DIALOG_BOX_", "$COLUMN_MODULE"), 130, HorizontalAlignment.Left);
			m_list.Columns.Add(Localizer.Load("CDF_DIALOG_BOX_", "$COLUMN_CLASS"), 60, HorizontalAlignment.Left);
			m_list.Columns.Add(Localizer.Load("CDF_DIALOG_BOX_", "$COLUMN_LEVEL"), 50, HorizontalAlignment.Left);
			m_list.Dock = DockStyle.Fill;
			// Every selection change re-evaluates Edit and Remove, which need at least one
			// selected row.
			m_list.SelectedIndexChanged += delegate { UpdateButtons(); };

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.AutoSize = true;
			m_add.Text = Localizer.Load("CDF_DIALOG_BOX_", "$BUTTON_ADD");
			m_edit.Text = Localizer.Load("CDF_DIALOG_BOX_", "$BUTTON_EDIT");
			m_remove.Text = Localizer.Load("CDF_DIALOG_BOX_", "$BUTTON_REMOVE");
			// The handlers read m_settings when clicked, not when they are created, so they see
			// whatever OnLoad stored.
			m_add.Click += delegate { ShowAddModules(m_settings, false); };
			m_edit.Click += delegate { ShowAddModules(SelectedProviders(), true); };
			m_remove.Click += delegate { RemoveSelected(); };
			buttons.Controls.AddRange(new Control[] { m_add, m_edit, m_remove });
			ButtonHandler.CreateButtonGroup(m_add, m_edit, m_remove);

			Controls.Add(m_list);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Shows the providers of settings; the panel edits that object in place.
		/// </summary>
		public void OnLoad(object owner, TraceSettings settings)
		{
			m_settings = settings;
			Populate();
		}

		/// <summary>
		/// A settings object holding the selected providers themselves, so that editing it
		/// edits them.
		/// </summary>
		private TraceSettings SelectedProviders()
		{
			TraceSettings selected = new TraceSettings();
			foreach (ListViewItem item in m_list.SelectedItems)
				selected.AddProvider((TraceSettings.TraceProvider)item.Tag);
			return selected;
		}

		private void ShowAddModules(TraceSettings settings, bool editing)
		{
			using (AddModules dlg = new AddModules(settings))
			{
				dlg.SetEdit(editing);
				dlg.ShowDialog(this);
			}
			// Rebuilds the list from m_settings after the dialog closes, whatever its result, so
			// changed or newly traced providers appear.
			Populate();
		}

		private void RemoveSelected()
		{
			foreach (ListViewItem item in m_list.SelectedItems)
			{
				TraceSettings.TraceProvider provider = (TraceSettings.TraceProvider)item.Tag;
				// Flags of 0 is how the panel marks an untraced provider, so the next Populate
				// leaves this one out.
				provider.m_flags = 0;
				provider.m_level = 0;
			}
			Populate();
		}

		private void Populate()
		{
			m_list.BeginUpdate();
			m_list.Items.Clear();
			if (m_settings != null)
			{
				foreach (DictionaryEntry de in m_settings.TraceProviders)
				{
					TraceSettings.TraceProvider provider = (TraceSettings.TraceProvider)de.Value;
					if (provider.m_flags == 0)
						continue;
					ListViewItem item = new ListViewItem(provider.m_name);
					// Flags are shown in hex and level in decimal; for example, flags 31 and level
					// 4 give 0x1F and 4.
					item.SubItems.Add("0x" + provider.m_flags.ToString("X"));
					item.SubItems.Add(provider.m_level.ToString("D"));
					item.Tag = provider;
					m_list.Items.Add(item);
				}
			}
			m_list.EndUpdate();
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			m_add.Enabled = m_settings != null;
			m_edit.Enabled = m_remove.Enabled = m_list.SelectedItems.Count > 0;
		}
	}
}
