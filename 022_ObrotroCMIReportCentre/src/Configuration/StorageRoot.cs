/*
 * Works out per-user storage directories. Location is chosen from the hint, either local or
 * roaming application data, and the jobs and specifications directories are built under it.
 */
using System;
using System.IO;

namespace Obrotro.CMI.ReportCentre.Configuration {

	public class StorageRoot {
		//	Statics
		protected static string c_ProductDir = @"Obrotro\ReportCenter";
		protected static string c_JobsDir = "DataSets";
		protected static string c_Specifications = "CustomSettings";

		//	Members
		protected string m_Location;
		protected HintType m_Hint = HintType.StaticProfile;

		public enum HintType {
			RoamingProfile,
			StaticProfile
		}

		protected internal StorageRoot ()
		{
			// Computing the location here keeps Location valid under the default StaticProfile
			// hint before any hint is assigned.
			UpdateLocation ();
		}

		public HintType Hint {
			get {
				return m_Hint;
			}
			set {
				m_Hint = value;
				// Location is recalculated on every assignment, so the derived roots follow the
				// new hint.
				UpdateLocation ();
			}
		}

		public string JobsRoot
		{
			get {
				string dirName = c_JobsDir;
				// For example, on a roaming profile on a machine named PC1 this gives
				// Location\DataSets.PC1. A static profile gives Location\DataSets.
				if (Hint == HintType.RoamingProfile) {
				// Add a node marker in the directory name for roaming profiles.
					dirName += "." + Environment.MachineName;
				}
				return Path.Combine (Location, dirName);
			}
		}

		public string SpecificationsRoot
		{
			get {
				return Path.Combine (Location, c_Specifications);
			}
		}

		public string Location
		{
			get {
				return m_Location;
			}
		}

		public static string SpecificationFileName {
			get {
				return "Specification.bin";
			}
		}

		/// <summary>
		/// Both branches append the same product directory, and only the parent special folder
		/// differs.
		/// </summary>
		protected void UpdateLocation ()
		{
			string parentFolder;

			if (Hint == HintType.StaticProfile) {
				parentFolder = Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData);
				m_Location = Path.Combine (parentFolder, c_ProductDir);
			}
			else {
				// can only do the simple thing, don't try to chase up roaming profile.
				parentFolder = Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData);
				m_Location = Path.Combine (parentFolder, c_ProductDir);
			}
		}
	}
}
