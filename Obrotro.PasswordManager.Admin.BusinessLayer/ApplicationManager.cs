/*
 * Stores each application definition as one XML file in the Applications folder of a data store,
 * and reads, creates, updates, renames, copies and deletes those files. Every operation finds its
 * file through ApplicationSerializer.FileOf, so the name alone, trimmed and case-folded,
 * identifies a definition and no index is kept. Writes validate first, then check whether the
 * target file exists, report one progress step and only then touch the disk. CopyApplication
 * reuses CreateApplication, and so does TemplateManager, so one validation and duplicate-name
 * check guards every new file.
 */
using System;
using System.IO;
using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Validations;

namespace Obrotro.PasswordManager.Admin.BusinessLayer
{
	/// <summary>
	/// Reads and writes the application definitions of a data store.
	/// </summary>
	public interface IApplicationManager
	{
		/// <summary>
		/// Every application, sorted by name. With continueOnError a definition that can't be read
		/// is skipped, and an EntityEnumerationException carrying the others is thrown at the end.
		/// </summary>
		IApplicationList ReadAllApplications(IStorageReference sRef, bool continueOnError);

		/// <summary>
		/// The application of that name (in any case). With validate, a definition that fails
		/// validation throws ValidationException.
		/// </summary>
		IApplication ReadApplicationByName(IStorageReference sRef, string name, bool validate);

		void CreateApplication(IStorageReference sRef, IApplication application, UpdateProgress progress);
		void UpdateApplication(IStorageReference sRef, IApplication application, UpdateProgress progress);
		void RenameApplication(IStorageReference sRef, IApplication application, string newName, UpdateProgress progress);
		void CopyApplication(IStorageReference sRef, IApplication application, string copyName, UpdateProgress progress);
		void DeleteApplication(IStorageReference sRef, IApplication application, UpdateProgress progress);
	}

	public class ApplicationManager : IApplicationManager
	{
		/// <summary>
		/// Subfolder of the data store that holds the definition files; TemplateManager keeps its
		/// files in the same format under its own folder name.
		/// </summary>
		internal const string ApplicationsFolder = "Applications";

		public IApplicationList ReadAllApplications(IStorageReference sRef, bool continueOnError)
		{
			string folder = StorageReference.Folder(sRef, ApplicationsFolder);
			ApplicationList result = new ApplicationList();
			Exception firstFailure = null;
			// Only files ending in .xml are read, in whatever order the file system returns them;
			// the sort below makes the result independent of that order. An empty folder gives an
			// empty list and no exception.
			string[] files = Directory.GetFiles(folder, "*.xml");
			foreach (string file in files)
			{
				try
				{
					result.Add(ApplicationSerializer.Read(file));
				}
				catch (Exception ex)
				{
					// throw; rethrows the original exception with its stack trace, so without
					// continueOnError the first bad file stops the whole read.
					if (!continueOnError)
						throw;
					// Only the first failure is kept as the inner cause, and later failures are
					// dropped; every failing file is still left out of the list.
					if (firstFailure == null)
						firstFailure = ex;
				}
			}
			// Sorting happens before the failure check, so the partial list inside
			// EntityEnumerationException has the same order as a complete one; for example, Beta,
			// alpha, Gamma come out as alpha, Beta, Gamma.
			result.Sort(delegate(IApplication a, IApplication b) { return string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase); });
			if (firstFailure != null)
				throw new EntityEnumerationException(result, firstFailure);
			return result;
		}

		public IApplication ReadApplicationByName(IStorageReference sRef, string name, bool validate)
		{
			// Because FileOf trims and lower-cases the name, "Mail", " mail " and "MAIL" all
			// resolve to mail.xml.
			string file = ApplicationSerializer.FileOf(StorageReference.Folder(sRef, ApplicationsFolder), name);
			if (!File.Exists(file))
				throw new EntityNotFoundException("EntityNotFound.Application");
			IApplication application = ApplicationSerializer.Read(file);
			// Without validate, a stored definition is returned even if it no longer passes
			// validation; CopyApplication relies on this and leaves the check to
			// CreateApplication.
			if (validate)
				Validate(application);
			return application;
		}

		public void CreateApplication(IStorageReference sRef, IApplication application, UpdateProgress progress)
		{
			// Validation runs before the existence check, so an invalid definition throws
			// ValidationException even when its name is already taken.
			Validate(application);
			string file = ApplicationSerializer.FileOf(StorageReference.Folder(sRef, ApplicationsFolder), application.Name);
			if (File.Exists(file))
				throw new EntityAlreadyExistsException("EntityAlreadyExists.Application");
			// Each call reports exactly one step, before the write.
			ProgressNotification.Report(progress, ProgressType.Creating, application.Name, 1);
			ApplicationSerializer.Write(application, file);
		}

		public void UpdateApplication(IStorageReference sRef, IApplication application, UpdateProgress progress)
		{
			Validate(application);
			// The file is located from application.Name, so an update can't change the name, and a
			// name with no file throws EntityNotFoundException; renaming goes through
			// RenameApplication.
			string file = ApplicationSerializer.FileOf(StorageReference.Folder(sRef, ApplicationsFolder), application.Name);
			if (!File.Exists(file))
				throw new EntityNotFoundException("EntityNotFound.Application");
			ProgressNotification.Report(progress, ProgressType.Updating, application.Name, 1);
			ApplicationSerializer.Write(application, file);
		}

		/// <summary>
		/// A rename that only changes the name's case keeps the same file.
		/// </summary>
		public void RenameApplication(IStorageReference sRef, IApplication application, string newName, UpdateProgress progress)
		{
			string folder = StorageReference.Folder(sRef, ApplicationsFolder);
			string oldFile = ApplicationSerializer.FileOf(folder, application.Name);
			if (!File.Exists(oldFile))
				throw new EntityNotFoundException("EntityNotFound.Application");
			// The stored definition is what gets renamed and written, not the passed object, so
			// unsaved edits on application are not saved by a rename.
			IApplication renamed = ApplicationSerializer.Read(oldFile);
			renamed.Name = newName;
			// The definition is validated under the new name before anything is written, so a
			// rejected name leaves the old file untouched.
			Validate(renamed);
			string newFile = ApplicationSerializer.FileOf(folder, newName);
			// In a case-only rename both names map to the same file, and without the inequality
			// test the duplicate check would find the definition itself and throw.
			if (newFile != oldFile && File.Exists(newFile))
				throw new EntityAlreadyExistsException("EntityAlreadyExists.Application");
			ProgressNotification.Report(progress, ProgressType.Renaming, application.Name, 1);
			// The new file is written before the old one is deleted, so a failure between the two
			// steps leaves both files rather than neither.
			ApplicationSerializer.Write(renamed, newFile);
			if (newFile != oldFile)
				File.Delete(oldFile);
			// The caller's object takes the new name only after the files have been switched, so
			// on any exception it still carries the old name.
			application.Name = newName;
		}

		public void CopyApplication(IStorageReference sRef, IApplication application, string copyName, UpdateProgress progress)
		{
			// A missing source throws EntityNotFoundException first; Copy then gives the stored
			// definition copyName and fresh form guids, and CreateApplication validates it and
			// throws EntityAlreadyExistsException if copyName is taken.
			IApplication copy = ApplicationSerializer.Copy(ReadApplicationByName(sRef, application.Name, false), copyName);
			ProgressNotification.Report(progress, ProgressType.Copying, application.Name, 1);
			// Null progress is passed here, so a copy reports a single Copying step instead of
			// Copying followed by Creating.
			CreateApplication(sRef, copy, null);
		}

		public void DeleteApplication(IStorageReference sRef, IApplication application, UpdateProgress progress)
		{
			string file = ApplicationSerializer.FileOf(StorageReference.Folder(sRef, ApplicationsFolder), application.Name);
			if (!File.Exists(file))
				throw new EntityNotFoundException("EntityNotFound.Application");
			ProgressNotification.Report(progress, ProgressType.Deleting, application.Name, 1);
			File.Delete(file);
		}

		/// <summary>
		/// Shared by the create, update and rename paths and by TemplateManager: all issues the
		/// application records go into one list and are thrown together in a single
		/// ValidationException.
		/// </summary>
		internal static void Validate(IApplication application)
		{
			ValidationIssueList issues = new ValidationIssueList();
			if (!application.Validate(issues))
				throw new ValidationException(issues);
		}
	}
}
