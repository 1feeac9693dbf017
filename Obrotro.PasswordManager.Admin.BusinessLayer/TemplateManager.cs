/*
 * Keeps application templates as definition files in a Templates folder, using the same XML format
 * and file naming as applications, with the template name stored as the definition's name. Saving
 * a template and creating an application from one both go through ApplicationSerializer.Copy, so
 * each direction gives the forms freshly generated guids instead of reusing the source's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;

namespace Obrotro.PasswordManager.Admin.BusinessLayer
{
	/// <summary>
	/// Application templates: definitions saved under a template name, from which new
	/// applications are made.
	/// </summary>
	public interface ITemplateManager
	{
		/// <summary>Names of the templates, sorted.</summary>
		IList<string> ReadAllTemplateNames(IStorageReference sRef);
		void SaveAsTemplate(IStorageReference sRef, IApplication application, string templateName, bool replace);
		void DeleteTemplate(IStorageReference sRef, string templateName);
		/// <summary>Creates the application applicationName from the template; its forms get new guids.</summary>
		IApplication CreateApplicationFromTemplate(IStorageReference sRef, string templateName, string applicationName);
	}

	public class TemplateManager : ITemplateManager
	{
		internal const string TemplatesFolder = "Templates";

		public IList<string> ReadAllTemplateNames(IStorageReference sRef)
		{
			List<string> names = new List<string>();
			// Each file is parsed in full to get its name, because the file name holds only the
			// escaped lower-case form; a single unreadable file makes the whole call throw.
			foreach (string file in Directory.GetFiles(StorageReference.Folder(sRef, TemplatesFolder), "*.xml"))
				names.Add(ApplicationSerializer.Read(file).Name);
			// Names are sorted by current culture ignoring case, the same order
			// ReadAllApplications uses for applications.
			names.Sort(StringComparer.CurrentCultureIgnoreCase);
			return names;
		}

		public void SaveAsTemplate(IStorageReference sRef, IApplication application, string templateName, bool replace)
		{
			string file = ApplicationSerializer.FileOf(StorageReference.Folder(sRef, TemplatesFolder), templateName);
			// The existence check comes before validation, so with replace false a taken name
			// throws EntityAlreadyExistsException even for an invalid definition.
			if (File.Exists(file) && !replace)
				throw new EntityAlreadyExistsException("EntityAlreadyExists.Template");
			// The template copies the passed object, including any unsaved edits, under
			// templateName.
			IApplication template = ApplicationSerializer.Copy(application, templateName);
			ApplicationManager.Validate(template);
			ApplicationSerializer.Write(template, file);
		}

		public void DeleteTemplate(IStorageReference sRef, string templateName)
		{
			string file = ApplicationSerializer.FileOf(StorageReference.Folder(sRef, TemplatesFolder), templateName);
			if (!File.Exists(file))
				throw new EntityNotFoundException("EntityNotFound.Template");
			File.Delete(file);
		}

		public IApplication CreateApplicationFromTemplate(IStorageReference sRef, string templateName, string applicationName)
		{
			string file = ApplicationSerializer.FileOf(StorageReference.Folder(sRef, TemplatesFolder), templateName);
			if (!File.Exists(file))
				throw new EntityNotFoundException("EntityNotFound.Template");
			IApplication application = ApplicationSerializer.Copy(ApplicationSerializer.Read(file), applicationName);
			// CreateApplication validates the new definition and rejects an applicationName that
			// is already in use; no progress is reported.
			new ApplicationManager().CreateApplication(sRef, application, null);
			return application;
		}
	}
}
