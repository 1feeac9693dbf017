/*
 * Keeps install caption settings: a display mode string defaulting to "Auto", a
 * default-client-only flag, optional override text, and caption lists grouped per client platform
 * in a SortedList. Captions are added and removed per platform, and a platform's list is created
 * only on its first add.
 */
using System;
using System.Collections;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Client
{
	/// <summary>
	/// Summary description for InstallCaptionConfiguration.
	/// </summary>
	public class InstallCaptionConfiguration: IInstallCaptionConfiguration
	{
		internal const String defaultShowInstallCaption = "Auto";
		internal const bool defaultShowDefaultClientCaptionOnly = true;

		private String clientInstallOverrideText;
		private String showInstallCaption;
		private SortedList installCaptions = new SortedList();
		private bool showDefaultClientCaptionOnly;

		public InstallCaptionConfiguration()
		{
			showInstallCaption = defaultShowInstallCaption;
			showDefaultClientCaptionOnly = defaultShowDefaultClientCaptionOnly;
		}

		public bool ShowDefaultClientCaptionOnly
		{
			get
			{
				return showDefaultClientCaptionOnly;
			}

			set
			{
				showDefaultClientCaptionOnly = value;
			}
		}

		public String ShowInstallCaption
		{
			get
			{
				return showInstallCaption;
			}

			set
			{
				showInstallCaption = value;
			}
		}

		public String ClientInstallOverrideText
		{
			get
			{
				return clientInstallOverrideText;
			}

			set
			{
				clientInstallOverrideText = value;
			}
		}

		public IEnumerable GetInstallCaptions(ClientPlatform p)
		{
			// A platform without captions yields a fresh empty list that is not stored, so adding
			// to it leaves this configuration unchanged. A platform that has captions returns the
			// stored list itself.
			ArrayList l = (ArrayList)installCaptions[p];
			if (l == null)
				l = new ArrayList();
			return l;
		}

		public void AddInstallCaption(ClientPlatform p, IInstallCaption ic)
		{
			if (ic == null)
				throw new System.ArgumentException("Cannot have null caption");

			ArrayList l = (ArrayList)installCaptions[p];
			if (l == null)
			{
				l = new ArrayList();
				installCaptions.Add(p, l);
			}
			// Duplicates are kept, so the same caption added twice appears twice.
			l.Add(ic);
		}

		public void RemoveInstallCaption(ClientPlatform p, IInstallCaption ic)
		{
			if (ic != null)
			{
				ArrayList l = (ArrayList)installCaptions[p];
				// ArrayList.Remove drops only the first matching entry and does nothing if none
				// matches. A list that becomes empty stays in the SortedList.
				if (l != null)
					l.Remove(ic);
			}
		}
	}
}
