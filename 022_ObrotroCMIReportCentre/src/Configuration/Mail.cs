/*
 * Reads the SMTP server setting from the first line of a file kept under the storage root's
 * specifications directory. It also reports whether mailing can be used on the running operating
 * system.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Obrotro.CMI.ReportCentre.Configuration {

	public class Mail {

		/// <summary>
		/// Private constructor to prevent external instantiations.
		/// </summary>
		private Mail () {}

		public static string SMTPServer {
			get {
				string serverconfig = null;
				StreamReader file = null;
				try {
					file = new FileInfo (Path.Combine (Settings.Instance.StorageRoot.SpecificationsRoot, ConfigFileName)).OpenText ();
					string line = file.ReadLine ();
					// Only the first line is checked, and it must be exactly "SMTP_Server_v1="
					// followed by text with no spaces; trailing whitespace is allowed.
					Match match = Regex.Match (line ?? string.Empty, @"^SMTP_Server_v1=(?<serverconfig>\S*)\s*$");
					if (match.Success) {
						serverconfig = match.Groups ["serverconfig"].Value;
					}
				} catch (IOException) {
				} finally {
					if (file != null) {
						file.Close();
					}
				}
				// This is null if the file cannot be read or the line does not match, and an empty
				// string if nothing follows the '='.
				return serverconfig;
			}
		}

		public static string ConfigFileName {
			get {
				return "SMTP.dat";
			}
		}

		public static bool MailingSupported {
			get {
				OperatingSystem os = Environment.OSVersion;
				// Only Windows NT with major version 4 reports false.
				if ((os.Platform == PlatformID.Win32NT) && (os.Version.Major == 4)) {
					return false;
				}
				return true;
			}
		}
	}
}
