/*
 * Describes and validates the server parameter category of a ServerSnapshot report. Validation
 * looks up the remote time zone of the first selected server and stores it in the report's
 * RemoteTZ. Each kind of lookup failure becomes a ValidationError tied to the Server property. The
 * error texts are loaded once by the static constructor from the assembly's localised string
 * resources, and they stay null if those resources cannot be loaded.
 */
using System.Reflection;
using System.Resources;
using System;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Globalisation;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace ServerSnapshot
{
	/// <summary>
	/// server parameters.
	/// </summary>
	/// 
	[
	WizardDescription("ServerCategory_WizardName", "ServerCategory_WizardDescription", StepDescriptionID="ServerCategory_WizardStepDescription"),
	EditorDescription("ServerCategory_EditorName", "ServerCategory_EditorDescription"),
	]
    public class ServerParams : ICategoryDescriptor
    {

        #region ICategoryDescriptor Members

        /// <summary>
        /// Order 30 for this category, against 40 for the details category.
        /// </summary>
        int ICategoryDescriptor.Order
        {
            get { return 30; }
        }

        Obrotro.CMI.ReportCentre.Interface.ValidationError  ICategoryDescriptor.Validate(Obrotro.CMI.ReportCentre.Interface.IReportType toValidate)
        {
            
            ServerSnapshot ss = toValidate as ServerSnapshot;
            if (ss == null)
                return new ValidationError (null, ServerSnapshot.Resources.GetString("ErrorInvalidReportType"));

            ServerSnapshot s = (ServerSnapshot)toValidate;
            SelectedObject[] sos = s.Server.FilteredSelection;
            if (sos.Length>0)
            {
                string serverName = sos[0].Name;
                // Cleared first so that a failed lookup never leaves a previously validated
                // server's time zone on the report.
                s.RemoteTZ = null;
                try
                {
                    s.RemoteTZ = TimeZoneInformation.GetRemoteTimeZone(serverName);
                }
                catch (System.ArgumentException)
                {
                    // An ArgumentException from the lookup is reported as the server being
                    // unavailable.
                    return new ValidationError (TypeDescriptor.GetProperties(s)["Server"], c_NoServer, true);
                }
                catch  (TimeZoneInformation.NotFoundException e)
                {
                    // Access failures are split in two: an inner UnauthorizedAccessException gives
                    // the access-denied text, and any other inner exception gives the general
                    // no-access text. Every other not-found reason is reported as a bad
                    // installation.
                    if (TimeZoneInformation.NotFoundException.Reason.AccessFailure == e.Cause)
                    {
                        if (e.InnerException is System.UnauthorizedAccessException)
                            return new ValidationError (TypeDescriptor.GetProperties(s)["Server"], c_AccessDenied);
                        else
                            return new ValidationError (TypeDescriptor.GetProperties(s)["Server"], c_NoAccess);
                    }
                    else
                    {
                        return new ValidationError (TypeDescriptor.GetProperties(s)["Server"], c_BadServer);
                    }
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    return new ValidationError (TypeDescriptor.GetProperties(s)["Server"], c_BadServer);
                }

            }
            else
            {
                // An empty filtered selection fails at once, without any time zone lookup.
                return new ValidationError (TypeDescriptor.GetProperties(s)["Server"], c_NoSelection);
            }

			// Reached only after a successful lookup, with RemoteTZ left set for the report's data
			// retrieval.
			return null;
        }

        #endregion

        static ServerParams()
        {
            // initialize the properties that are constant across instances

            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            // The base name is the assembly's own name plus .Localisation.LocalisedStrings, so
            // renaming the assembly changes which resources are looked up.
            string resourceBaseString = thisAssembly.GetName().Name + ".Localisation.LocalisedStrings";
            ResourceManager resources = null;

            try { resources = new ResourceManager(resourceBaseString, thisAssembly); }
            catch (MissingManifestResourceException) 
            {
                // Returning early leaves all five message fields null.
                return;
            }

            c_NoServer = GetString(resources, "TimeZone_ServerUnavailable");
            c_BadServer = GetString(resources, "TimeZone_BadMFInstallation");
            c_NoSelection = GetString(resources, "ServerCategory_NoSelection");
            c_NoAccess = GetString(resources, "TimeZone_NoAccess");
            c_AccessDenied = GetString(resources, "TimeZone_AccessDenied");

        }

        /// <summary>
        /// Returns null instead of throwing when the manifest resource is missing, so only that one
        /// message field ends up null.
        /// </summary>
        static string GetString(ResourceManager mgr, string id)
        {
            // Get the phrase
            try 
            {
                string phrase = mgr.GetString(id);
                return phrase;
            }
            catch (MissingManifestResourceException) 
            {
                // The resource is missing...
            }
            return null;
        }

        static string c_NoServer;
        static string c_BadServer;
        static string c_NoSelection;
        static string c_NoAccess;
        static string c_AccessDenied;

    }
}
