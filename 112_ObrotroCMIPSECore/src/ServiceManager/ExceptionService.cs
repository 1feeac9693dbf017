/*
 * Turns exceptions into trace output and into user-facing text, and shows that text in an error
 * box. DumpException writes an exception and its inner chain to Services.Tracer.Main with growing
 * indentation. For a ServerException it also writes each per-object sub-exception.
 * GetExceptionString first dumps, then RealException unwraps wrappers, and GetExceptionStringKey
 * maps the result by type and error code to a resource key. Services.ResString resolves that key
 * with the error code in hex as argument, while a ServerException's per-object failures are
 * described recursively and grouped into one message. DisplayExceptionError moves to the UI thread
 * when needed and puts that text in the box's details.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public class ExceptionService : ServiceBase, IExceptionService
    {
        /// <summary>
        /// No setup is needed, so initialization always reports success.
        /// </summary>
        protected override bool InitializeServiceImp()
        {
            return true;
        }

        protected override void UnloadServiceImp()
        {
            // Nothing to cleanup
        }

        /// <summary>
        /// Brackets the recursive dump with begin and end markers so one dump can be picked out of
        /// the trace.
        /// </summary>
        public void DumpException(Exception e)
        {
            Services.Tracer.Main.Error("===Begin Exception Dump===");
            DumpException(null, null, e);
            Services.Tracer.Main.Error("===End Exception Dump===");
        }

        /// <summary>
        /// Writes the optional prefix header at the current indent, then every exception in the
        /// InnerException chain. For example, a top-level call logs the exception with no indent, a
        /// sub-exception's header also with no indent and its lines at two spaces, and an inner
        /// exception of that sub-exception at four spaces.
        /// </summary>
        private void DumpException(string whitespace, string prefix, Exception e)
        {
            Exception wkr = e;

            if (prefix != null)
            {
                Services.Tracer.Main.Error((whitespace ?? "") + prefix);
            }
            // A null whitespace marks the outermost call, which starts with no indent; nested
            // calls indent two spaces under their header.
            whitespace = whitespace == null ? "" : whitespace + "  ";
            while (wkr != null)
            {
                // COM codes are logged as eight hex digits, e.g. ErrorCode 255 prints as
                // 0x000000ff.
                COMException com = wkr as COMException;
                if (com != null)
                {
                    Services.Tracer.Main.Error(whitespace + "** COM Exception Error Code: 0x" +
                                               com.ErrorCode.ToString("x8", CultureInfo.InvariantCulture));
                }

                // Each failed object is dumped recursively under a header naming its type and
                // name, before the container exception's own text; keys of any other type are
                // labelled with their full type name.
                ServerException se = wkr as ServerException;
                if (se != null && se.ObjectExceptions != null)
                {
                    foreach (KeyValuePair<object, Exception> subException in se.ObjectExceptions)
                    {
                        App a = subException.Key as App;
                        AppFolder af = subException.Key as AppFolder;
                        MonitoringProfile mp = subException.Key as MonitoringProfile;
                        MonitoringProfileFolder mpf = subException.Key as MonitoringProfileFolder;
                        Server s = subException.Key as Server;
                        ServerFolder sf = subException.Key as ServerFolder;
                        Session se2 = subException.Key as Session;

                        if (a != null)
                            DumpException(whitespace, "App failed: " + GetName(a), subException.Value);
                        else if (af != null)
                            DumpException(whitespace, "AppFolder failed: " + GetName(af), subException.Value);
                        else if (mp != null)
                            DumpException(whitespace, "Monitoring Profile failed: " + GetName(mp), subException.Value);
                        else if (mpf != null)
                            DumpException(whitespace, "Monitoring Profile Folder failed: " + GetName(mpf),
                                          subException.Value);
                        else if (s != null)
                            DumpException(whitespace, "Server failed: " + GetName(s), subException.Value);
                        else if (sf != null)
                            DumpException(whitespace, "ServerFolder failed: " + GetName(sf), subException.Value);
                        else if (se2 != null)
                            DumpException(whitespace, "Session failed: " + GetName(se2), subException.Value);
                        else
                            DumpException(whitespace,
                                          "Unknown object (" + subException.Key.GetType().FullName + ") failed",
                                          subException.Value);
                    }
                }

                ImaException ime = wkr as ImaException;
                if (ime != null)
                {
                    Services.Tracer.Main.Error(whitespace + "** IMA Exception Error Code: 0x" +
                                               ime.ErrorCode.ToString("x8", CultureInfo.InvariantCulture));
                }

                // .ToString has a nice way to do this...
                string[] lines = wkr.ToString().Split('\n');
                // Exception.ToString puts type, message and stack trace on separate lines; TrimEnd
                // drops the carriage return left when CRLF text is split on '\n', so each line is
                // logged cleanly at the current indent.
                foreach (string line in lines)
                {
                    // The line goes in as an argument to a "{0}" format rather than as the format
                    // text itself.
                    Services.Tracer.Main.Error("{0}", whitespace + line.TrimEnd());
                }
                // Moving to InnerException keeps the loop going, so the whole chain is logged with
                // a marker and two more spaces of indent per level.
                wkr = wkr.InnerException;
                if (wkr != null)
                {
                    Services.Tracer.Main.Error(whitespace + "===> InnerException:");
                    whitespace += "  ";
                }
            }
        }

        /// <summary>
        /// Singular form, so a ServerException with exactly one failed object is described through
        /// that object's own exception.
        /// </summary>
        public string GetExceptionString(Exception e)
        {
            return GetExceptionString(e, false);
        }

        /// <summary>
        /// Returns localized detail text, or null when no text applies. Every call also dumps e to
        /// the trace, including the recursive calls made for each sub-exception of a
        /// ServerException.
        /// </summary>
        public string GetExceptionString(Exception e, bool plural)
        {
            // dump the exception to Tracer
            DumpException(e);

            // Plural controls whether a single-object ServerException is unwrapped; AddFailure and
            // AddUnknownFailure pass true.
            Exception wkr = RealException(e, plural);

            PseException pe = wkr as PseException;
            if (pe != null)
            {
                // When the flag is set, the PseException's own message is skipped and the messages
                // of its inner chain are returned one per line, each followed by a newline; with
                // no inner exception there is no detail text.
                if (!pe.UseInnerExceptionForDetails)
                {
                    return pe.Message;
                }
                else
                {
                    Exception inner = pe.InnerException;
                    if (inner == null)
                    {
                        // opps
                        return null;
                    }

                    // Add exception messages up the inner exception chain
                    var sb = new StringBuilder();
                    for (; inner != null; inner = inner.InnerException)
                    {
                        sb.AppendLine(inner.Message);
                    }

                    return sb.ToString();
                }
            }
            // The key is null for the COMPLETE code or may carry an empty prefix, and either means
            // there is nothing to show.
            StringKey prefix = GetExceptionStringKey(wkr, plural);
            if (prefix == null || string.IsNullOrEmpty(prefix.Prefix))
            {
                // no string
                return null;
            }

            // The code stays zero for exceptions that are neither COM nor IMA; the ImaException
            // check runs last, so its code is the one used if both apply.
            int errCode = 0;
            COMException co = wkr as COMException;
            if (co != null)
            {
                errCode = co.ErrorCode;
            }

            ImaException ime = wkr as ImaException;
            if (ime != null)
            {
                errCode = ime.ErrorCode;
            }

            // Keys without a subsystem resolve as global strings, others within their subsystem,
            // with the code passed formatted like "0x000000ff". For a ServerException with object
            // failures, the fully built message arrives here as the key's Prefix.
            return prefix.Subsystem == PSESubsystem.Unknown
                       ? Services.ResString.GetGlobal(prefix.Prefix, "0x" + errCode.ToString("x8", CultureInfo.InvariantCulture))
                       : Services.ResString.Get(prefix.Subsystem, prefix.Prefix, "0x" + errCode.ToString("x8", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Chooses the resource key in a fixed order: COM codes first, then codes lifted from IMA
        /// or connection exceptions, then plain .NET exception types, then per-object
        /// ServerException failures, else $Exception_Unknown. String literals returned here become
        /// StringKey values with no subsystem through StringKey's implicit conversion.
        /// </summary>
        private StringKey GetExceptionStringKey(Exception e, bool plural)
        {
            uint err = 0;

            COMException coe = e as COMException;
            // COM codes with bit 0x02000000 set skip the switch below and go to the masked lookup
            // further down; every other COMException returns from the switch, falling back to
            // $Exception_ComUnknown.
            if (coe != null && (coe.ErrorCode & 0x02000000) != 0)
            {
                err = (uint)coe.ErrorCode;
            }
            else if (coe != null)
            {
                switch ((uint)coe.ErrorCode)
                {
                    case CpsSdkException.RPC_S_NOT_LISTENING:
                    case CpsSdkException.HRESULT_FROM_WIN32_RPC_S_NOT_LISTENING:
                    case CpsSdkException.CPS_E_SERVERSTOPPED:
                    case CpsSdkException.CCM_E_IMA_NOT_FOUND:
                    case CpsSdkException.CCM_E_IMA_STOPPED:
                        return "$Exception_NotSupportedByServer";

                    case CpsSdkException.E_OUTOFMEMORY:
                        return "$Exception_OutOfMemory";

                    case CpsSdkException.RPC_S_SERVER_UNAVAILABLE:
                    case CpsSdkException.RPC_S_CALL_CANCELLED:
                        return "$Exception_ServerError";

                    case CpsSdkException.RPC_E_DISCONNECTED:
                    case CpsSdkException.WIN32_ERROR_ACCESS_DENIED:
                        return "$Exception_AccessDenied";

                    case CpsSdkException.WIN32_ERROR_FILE_NOT_FOUND:
                    // The IMA facility value is ORed with a low code number to form the full code
                    // matched here.
                    case CpsSdkException.OBROTRO_FACILITY_IMA | 0x1403:
                    case CpsSdkException.OBROTRO_FACILITY_IMA | 0x1404:
                        return "$Exception_NotFound";

                    case CpsSdkException.WIN32_ERROR_DIR_NOT_EMPTY:
                        return "$Exception_FolderNotEmpty";

                    case CpsSdkException.OBROTRO_FACILITY_IMA | 0x1415:
                    case CpsSdkException.OBROTRO_FACILITY_IMA | 0x1417:
                        return "$Exception_LogWriteFailed";

                    case CpsSdkException.OBROTRO_FACILITY_IMA | 0x2:
                    case CpsSdkException.WIN32_ERROR_BROKEN_PIPE:
                    case CpsSdkException.WIN32_ERROR_NETWORK_UNREACHABLE:
                    case CpsSdkException.WIN32_ERROR_OPERATION_ABORTED:
                    case CpsSdkException.WIN32_ERROR_CONNECTION_ABORTED:
                        return "$Exception_NetworkFailure";

                    case CpsSdkException.WIN32_ERROR_UNEXP_NET_ERR:
                    case CpsSdkException.WIN32_ERROR_NETWORK_BUSY:
                        return "$Exception_DiscoveryServerUnreachable";

                    case CpsSdkException.WIN32_ERROR_DEVICE_DOES_NOT_EXIST:
                    case CpsSdkException.WIN32_ERROR_CONNECTION_INVALID:
                    case CpsSdkException.WIN32_ERROR_NOT_CONNECTED:
                        return "$Exception_DeviceNotReady";

                    default:
                        return "$Exception_ComUnknown";
                }
            }

            // Only non-COM exceptions reach this with err still zero; a ConnectionException
            // contributes a code only when its direct inner exception is a COMException.
            if (err == 0)
            {
                // see if this is a failed create and lift the error code if so

                ImaException ime = e as ImaException;
                if (ime != null)
                {
                    err = (uint)ime.ErrorCode;
                }
                else
                {
                    ConnectionException ce = e as ConnectionException;
                    if (ce != null)
                    {
                        COMException coee = ce.InnerException as COMException;
                        if (coee != null)
                        {
                            err = (uint)coee.ErrorCode;
                        }
                    }
                }
            }

            if (err != 0)
            {
                // strip off any warning/extra bits
                err = err & 0xfe0fffff;

                // The mask clears bits 0x01F00000, e.g. 0x80501234 becomes 0x80001234, so codes
                // differing only in those bits match the same case.
                switch (err)
                {
                    case CpsSdkException.CCM_E_LOG_OPERATION_FAILED:
                        return "$Exception_LogWriteFailed";

                    case CpsSdkException.CCM_E_NETWORK_FAILURE:
                        return "$Exception_NetworkFailure";

                    // COMPLETE yields a null key, which GetExceptionString turns into no text.
                    case CpsSdkException.COMPLETE:
                        return null;

                    case CpsSdkException.CCM_E_TIMEOUT:
                        return "$Exception_Timeout";

                    case CpsSdkException.CCM_W_ALREADY_CONNECTED:
                        // The plural flag picks between the one-server and the several-servers
                        // wording.
                        return plural ? "$Exception_ServersReachable" : "$Exception_ServerReachable";

                    case CpsSdkException.CCM_E_ALREADY_EXISTS:
                        // This is the only key here bound to a subsystem, so it is looked up in
                        // the Folder strings rather than the global ones.
                        return new StringKey("$ErrorCreateFailedDuplicateName", PSESubsystem.Folder);

                    case CpsSdkException.CCM_E_FILE_NOT_FOUND:
                    case CpsSdkException.CCM_E_BOOT_APP:
                        return "$Exception_FileNotFound";

                    case CpsSdkException.CCM_E_ACCESS_DENIED:
                    case CpsSdkException.CCM_E_ENUM_ACCESS_DENIED:
                    case CpsSdkException.CCM_E_PASSWORD_NOT_SET:
                        return "$Exception_AccessDenied";

                    case CpsSdkException.CCM_E_NO_NWCLIENT:
                        return "$Exception_NoNetwareClient";

                    case CpsSdkException.CCM_E_LAST_FULL_ADMINISTRATOR:
                        return "$Exception_LastFullAdmin";

                    case CpsSdkException.CCM_E_NOT_FOUND:
                    case CpsSdkException.CCM_E_IMA_OBJECT_NOT_FOUND:
                    case CpsSdkException.CCM_E_INVALID_PRINTER_NAME:
                    case CpsSdkException.CCM_E_ENUM_ENDED:
                        return "$Exception_NotFound";

                    case CpsSdkException.CCM_E_DB_CONNECT_FAIL:
                        return "$Exception_DBConnectFailure";

                    default:
                        return "$Exception_ComUnknown";
                }
            }

            // Plain .NET exception types are checked only once no COM, IMA or connection code was
            // found.
            OutOfMemoryException oome = e as OutOfMemoryException;
            if (oome != null)
            {
                return "$Exception_OutOfMemory";
            }

            MethodAccessException mae = e as MethodAccessException;
            if (mae != null)
            {
                return "$Exception_AccessDenied";
            }

            InvalidCastException ice = e as InvalidCastException;
            if (ice != null)
            {
                return "$Exception_NotSupportedByServer";
            }

            UnauthorizedAccessException uae = e as UnauthorizedAccessException;
            if (uae != null)
            {
                return "$Exception_AccessDenied";
            }

            // Sub-exceptions are grouped by object type and failure text; objects of unknown type
            // are counted per failure text instead of named.
            ServerException sae = e as ServerException;
            if (sae != null && sae.ObjectExceptions != null)
            {
                // This maps each localized heading to the object names listed under it, while
                // unknownFailureToCount maps a failure text to how many unknown objects hit it.
                var failedTypeToObjectNames = new Dictionary<string, List<string>>();
                var unknownFailureToCount = new Dictionary<string, int>();

                foreach (KeyValuePair<object, Exception> subException in sae.ObjectExceptions)
                {
                    App a = subException.Key as App;
                    AppFolder af = subException.Key as AppFolder;
                    MonitoringProfile mp = subException.Key as MonitoringProfile;
                    MonitoringProfileFolder mpf = subException.Key as MonitoringProfileFolder;
                    Server s = subException.Key as Server;
                    ServerFolder sf = subException.Key as ServerFolder;
                    Session se2 = subException.Key as Session;

                    if (a != null)
                        AddFailure(failedTypeToObjectNames, "Apps", subException.Value, GetName(a));
                    else if (af != null)
                        AddFailure(failedTypeToObjectNames, "AppFolders", subException.Value, GetName(af));
                    else if (mp != null)
                        AddFailure(failedTypeToObjectNames, "MonitoringProfiles", subException.Value, GetName(mp));
                    else if (mpf != null)
                        AddFailure(failedTypeToObjectNames, "MonitoringProfileFolders", subException.Value,
                                     GetName(mpf));
                    else if (s != null)
                        AddFailure(failedTypeToObjectNames, "Servers", subException.Value, GetName(s));
                    else if (sf != null)
                        AddFailure(failedTypeToObjectNames, "ServerFolders", subException.Value, GetName(sf));
                    else if (se2 != null)
                        AddFailure(failedTypeToObjectNames, "Sessions", subException.Value, GetName(se2));
                    else
                        AddUnknownFailure(unknownFailureToCount, subException.Value);
                }

                // build message similar to  _Processing new CPS sdk exceptions_

                var msg = new StringBuilder();
                // The output is the global header and a blank line, then each heading with its
                // objects indented four spaces, then one line per unknown failure text with its
                // count.
                msg.Append(Services.ResString.GetGlobal("$Exception_CollectionFailed"));
                msg.Append("\n");

                foreach (var failedReason in failedTypeToObjectNames.Keys)
                {
                    msg.Append("\n");
                    msg.Append(failedReason);
                    msg.Append("\n");

                    List<string> objectNames = failedTypeToObjectNames[failedReason];

                    foreach (string objectName in objectNames)
                    {
                        msg.Append("    ");
                        msg.Append(objectName);
                        msg.Append("\n");
                    }
                }

                foreach (var unknownFailure in unknownFailureToCount.Keys)
                {
                    msg.Append("\n");
                    msg.Append(Services.ResString.GetGlobal("$Exception_CollectionFailed_Unknown",
                                                            unknownFailureToCount[unknownFailure], unknownFailure));
                }

                // The built text is returned in place of a resource key.
                return msg.ToString();
            }

            return "$Exception_Unknown";
        }

        /// <summary>
        /// Resolves e through GetExceptionString in plural mode, falling back to the generic
        /// operation-failed text, and builds the heading from the resource
        /// "$Exception_CollectionFailed_" + objectTypeKey with that text as argument. Objects with
        /// equal headings share one entry, e.g. two servers failing with the same text give one
        /// heading with two names.
        /// </summary>
        private void AddFailure(IDictionary<string, List<string>> dict, string objectTypeKey, Exception e, string objectName)
        {
            string errorMessage = GetExceptionString(e, true) ?? Services.ResString.GetGlobal("$Exception_OperationFailed");
            string failedReason = Services.ResString.GetGlobal("$Exception_CollectionFailed_" + objectTypeKey, errorMessage);

            List<string> objectNames;
            if (!dict.TryGetValue(failedReason, out objectNames))
            {
                objectNames = new List<string>();
                dict.Add(failedReason, objectNames);
            }

            objectNames.Add(objectName);
        }

        /// <summary>
        /// Counts unknown-type failures by message; e.g. three such objects failing with identical
        /// text leave a count of 3 under that text.
        /// </summary>
        private void AddUnknownFailure(IDictionary<string, int> dict, Exception e)
        {
            string errorMessage = GetExceptionString(e, true) ?? Services.ResString.GetGlobal("$Exception_OperationFailed");
            int count;
            if (!dict.TryGetValue(errorMessage, out count))
            {
                count = 0;
            }

            dict[errorMessage] = ++count;
        }

        /// <summary>
        /// Null or empty names show as the localized $Unknown text in parentheses.
        /// </summary>
        private static string GetName(string name)
        {
            return !String.IsNullOrEmpty(name) ? name : "(" + Services.ResString.GetGlobal("$Unknown") + ")";
        }

        /// <summary>
        /// Any exception thrown while reading Name falls back to the unknown placeholder, so naming
        /// an object never stops the message from being built.
        /// </summary>
        private static string GetName(App cpsObj)
        {
            try { return GetName(cpsObj.Name); }
            catch { return GetName((string)null); }
        }

        private static string GetName(AppFolder cpsObj)
        {
            try { return GetName(cpsObj.Name); }
            catch { return GetName((string)null); }
        }

        private static string GetName(MonitoringProfile cpsObj)
        {
            try { return GetName(cpsObj.Name); }
            catch { return GetName((string)null); }
        }

        private static string GetName(MonitoringProfileFolder cpsObj)
        {
            try { return GetName(cpsObj.Name); }
            catch { return GetName((string)null); }
        }

        private static string GetName(Server cpsObj)
        {
            try { return GetName(cpsObj.Name); }
            catch { return GetName((string)null); }
        }

        private static string GetName(ServerFolder cpsObj)
        {
            try { return GetName(cpsObj.Name); }
            catch { return GetName((string)null); }
        }

        /// <summary>
        /// Sessions are named "ServerName # SessionId"; if that throws, Name is tried, then the
        /// unknown placeholder.
        /// </summary>
        private static string GetName(Session cpsObj)
        {
            try { return cpsObj.ServerName + " # " + cpsObj.SessionId; }
            catch { try { return GetName(cpsObj.Name); } catch { return GetName((string)null); } }
        }

        /// <summary>
        /// Strips wrappers until none applies: a TargetInvocationException with an inner exception
        /// is replaced by that inner exception, and in singular mode a ServerException with exactly
        /// one object failure is replaced by that object's exception. The loop repeats, so a
        /// TargetInvocationException around a one-object ServerException whose object failed with a
        /// COMException ends at that COMException.
        /// </summary>
        private static Exception RealException(Exception e, bool plural)
        {
            bool retry;
            do
            {
                retry = false;
                var ite = e as System.Reflection.TargetInvocationException;
                if (ite != null && ite.InnerException != null)
                {
                    e = ite.InnerException;
                    retry = true;
                }
                else if (!plural)
                {
                    var se = e as ServerException;
                    if (se != null && se.ObjectExceptions != null && se.ObjectExceptions.Count == 1)
                    {
                        // Looping over a one-entry collection just takes its only value.
                        foreach (Exception e1 in se.ObjectExceptions.Values)
                        {
                            e = e1;
                        }
                        retry = true;
                    }
                }
            } while (retry);

            // A ServerException without object failures stands for its inner exception when that
            // is an ImaException.
            ServerException se1 = e as ServerException;
            if (se1 != null && se1.ObjectExceptions == null)
            {
                ImaException ex = se1.InnerException as ImaException;
                if (ex != null)
                    return ex;
            }

            return e;
        }

        /// <summary>
        /// Matches the private overload's signature so that call can be marshalled through
        /// ISynchronizeInvoke.Invoke.
        /// </summary>
        private delegate void DisplayExceptionErrorInvoke(IWin32Window parent, ISynchronizeInvoke invoker, Exception e,
                                                          String errorText, String errorTitle);

        /// <summary>
        /// The control serves both as owner window and as the thread invoker.
        /// </summary>
        public void DisplayExceptionError(Control parent, Exception e, String errorText, String errorTitle)
        {
            DisplayExceptionError(parent, parent, e, errorText, errorTitle);
        }

        /// <summary>
        /// Uses the extension's main window as owner and its UiThreadHelper to reach the UI thread.
        /// </summary>
        public void DisplayExceptionError(Obrotro.CMI.PSE.Core.Extension.CMIExtension extension, Exception e, String errorText,
                                          String errorTitle)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            DisplayExceptionError(extension.MainWindow, extension.UiThreadHelper, e, errorText, errorTitle);
        }

        /// <summary>
        /// No invoker is given, so the box is shown on the calling thread.
        /// </summary>
        public void DisplayExceptionError(IWin32Window handle, Exception e, String errorText, String errorTitle)
        {
            DisplayExceptionError(handle, null, e, errorText, errorTitle);
        }

        private void DisplayExceptionError(IWin32Window parent, ISynchronizeInvoke invoker, Exception e,
                                           String errorText, String errorTitle)
        {
            // e is checked before any marshalling, so a null exception throws on the caller's
            // thread.
            if (e == null) throw new ArgumentNullException("e");

            // Invoke blocks until the UI thread has run the call; the re-entry passes a null
            // invoker so it goes straight to showing the box.
            if (invoker != null && invoker.InvokeRequired)
            {
                invoker.Invoke(new DisplayExceptionErrorInvoke(DisplayExceptionError),
                               new object[] {parent, null, e, errorText, errorTitle});
            }
            else
            {
                // For a PseException flagged to use inner details, its own message becomes the
                // main text, while the details hold the inner chain's messages from
                // GetExceptionString.
                var pe = e as PseException;
                if (pe != null && pe.UseInnerExceptionForDetails)
                {
                    errorText = pe.Message;
                }

                // Details are built here, so showing the box also writes the exception dump to the
                // trace.
                CtxMessageBox.Show(new CtxMessageBoxOptions(errorText, errorTitle)
                {
                    Buttons = CtxButton.OK,
                    Details = GetExceptionString(e),
                    Icon = MessageBoxIcon.Error,
                    Parent = parent,
                    StartPosition = FormStartPosition.CenterParent
                });
            }
        }
    }
}
