/*
 * Exposes the extension to the console as a navigation entry. Name, localized texts and icons come
 * from constants and resources, and the priority comes from the owning Extension. The task list is
 * rebuilt on each read from two shared task instances, and the main task is the single
 * trace-session list task. The framework object is only stored here, for the console to set and
 * read back.
 */
using System;
using System.Drawing;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CdfExtension.CFC.Tasks;
using Obrotro.CMI.CdfExtension.Resources;

namespace Obrotro.CMI.CdfExtension.Ceo
{
	/// <summary>
	/// The extension's entry in the console's navigation: its main task lists the trace sessions
	/// of every discovered server.
	/// </summary>
	public class CdfCeo : ICeo
	{
		private Extension m_extension;
		private object m_frameworkObject;

		public CdfCeo(Extension extension)
		{
			m_extension = extension;
		}

		public string Name { get { return "CDF"; } }
		public string LocalisedDescription { get { return Localizer.Load("CDF_PRODUCT_", "$DESCRIPTION"); } }
		public ICboType CboType { get { return null; } }
		public CollectionOfICmiTask Tasks
		{
			get
			{
				// A new collection is built on each read, so a caller that adds to it changes
				// nothing here.
				CollectionOfICmiTask tasks = new CollectionOfICmiTask();
				tasks.Add(CollectSystemInfo.Instance);
				tasks.Add(PackageCollectedInfo.Instance);
				return tasks;
			}
		}
		public Image SmallIcon { get { return IconLibrary.GetSmallImage(IconLibrary.IconId.CDF_SNAPIN); } }
		public Image LargeIcon { get { return IconLibrary.GetLargeImage(IconLibrary.IconId.CDF_SNAPIN); } }
		public Image SmallIcon16Colors { get { return SmallIcon; } }
		public Image LargeIcon16Colors { get { return LargeIcon; } }
		public object FrameworkObject { get { return m_frameworkObject; } set { m_frameworkObject = value; } }
		public int Priority { get { return m_extension.Priority; } }
		public string LocalisedNavigationTaskName { get { return Localizer.Load("CDF_PRODUCT_", "$NAME"); } }
		public string LocalisedNavigationTaskDescription { get { return Localizer.Load("CDF_PRODUCT_", "$DESCRIPTION"); } }
		public ICmiTask MainTask { get { return ListTraceSession.Instance; } }
	}
}
