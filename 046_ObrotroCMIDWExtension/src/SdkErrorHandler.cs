/*
 * Sorts exceptions from SDK calls into connection, server, IMA or unknown cases, reacts to each,
 * and returns an SdkExceptionHandledResult pairing a handled state with a message. Each call is
 * first moved onto the UI thread through the framework's invoker, so the handlers can reset the
 * cursor and show message boxes. Connection failures mark the farm's whole tree unreachable;
 * server and IMA failures show or trace localized messages, depending on showError. An audit log
 * failure code found inside a server exception returns at once with its own state.
 */
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.InterExtensionCommunication.PSE;
using Obrotro.CpsSdk.Exceptions;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension
{ 
    // This class knows how to handle all common errors that come out of the CSPSDK
    // Currently specifically handles AuditLogFailure, Access Denied, and connection exceptions
    // It returns the appropriate result state and localized error message
    internal class SDKErrorHandler
    {
        // Common IMA Errors which we need to do something with
        private const int c_AuditLogFailure = unchecked((int)0x8000003C);
        private const int c_AccessDenied = unchecked((int)0x80000016);
        private DWCmiExtension m_extension;

        internal SDKErrorHandler(DWCmiExtension extension)
        {
            m_extension = extension;
        }

        /// <summary>
        /// Callers using this overload always get the error shown to the user.
        /// </summary>
        internal SdkExceptionHandledResult HandleSdkException(Exception ex)
        {
            return PrivateHandleSdkException(ex, true);
        }

        /// <summary>
        /// Passing showError as false sends messages to the trace instead of a message box;
        /// connection and unknown exceptions ignore the flag.
        /// </summary>
        internal SdkExceptionHandledResult HandleSdkException(Exception ex, bool showError)
        {
            return PrivateHandleSdkException(ex, showError);
        }

        /// <summary>
        /// Has the same signature as PrivateHandleSdkException, so the method can pass itself to
        /// the UI thread invoker.
        /// </summary>
        private delegate SdkExceptionHandledResult HandleSdkExceptionDelegate(Exception ex, bool showError);

        private SdkExceptionHandledResult PrivateHandleSdkException(Exception ex, bool showError)
        {
            // Off the UI thread, the method calls itself again on the UI thread and returns that
            // result, so the code below runs only on the UI thread.
            if (m_extension.Framework.UIThreadInvoker.InvokeRequired)
                return (SdkExceptionHandledResult)m_extension.Framework.UIThreadInvoker.Invoke(new HandleSdkExceptionDelegate(PrivateHandleSdkException), new object[] { ex, showError });

            // Resets any wait cursor before a message box may appear.
            Cursor.Current = Cursors.Default;
            // The first matching type wins, so an exception that matches more than one branch is
            // handled by the earliest one.
            if (ex is ConnectionException)
                return HandleConnectionException(ex as ConnectionException);
            else if (ex is ServerException)
                return HandleServerException(ex as ServerException, showError);
            else if (ex is ImaException)
                return HandleImaException(ex as ImaException, showError);
            else
            {
                DwTrace.WriteLine("SdkErrorHandler: Unknown exception handled");
                DwTrace.Exception(ex);
                // Unknown exceptions are only traced, never shown, and come back with an empty
                // message.
                return new SdkExceptionHandledResult(SdkExceptionHandledState.UnkownException, "");
            }
        }

        private SdkExceptionHandledResult HandleConnectionException(ConnectionException connEx)
        {
            IConnectionService connectionService = m_extension.SdkConnectionService;
            string farmName = connEx.FarmConnection.GetFarm().Name;
            CmoTreeNode parentNode = m_extension.ActiveDiscoveryState.GetFarm(farmName).CmoTreeNode;

            // The connection service is told of the failure only when it reports this farm as
            // newly connected.
            if (connectionService.IsNewFarmConnected(farmName))
                connectionService.OnConnectionFailure(farmName);

            CollectionOfICmo cmosAffected;
            // Marks the farm node and all its descendants unreachable, then notifies the framework
            // once with the whole collection.
            SetUnreachable(parentNode, out cmosAffected);
            m_extension.Framework.NoteCmosChanged(cmosAffected, NotificationFlags.AlarmStateChanged);

            return new SdkExceptionHandledResult(SdkExceptionHandledState.ConnectionExceptionHandled, "");
        }

        private SdkExceptionHandledResult HandleServerException(ServerException srvrEx, bool showError)
        {
            bool accessDenied = false;

            // The inner exception is checked before the per-object exceptions; an audit log
            // failure here ends the method with the audit log result.
            if (srvrEx.InnerException != null)
            {
                if (srvrEx.InnerException is ImaException)
                {
                    if (HandleAuditLogFailure(srvrEx.InnerException as ImaException, showError))
                    {
                        string message = LocalisedString.Load("$AuditLogFailureMessage");
                        return new SdkExceptionHandledResult(SdkExceptionHandledState.AuditLogFailureHandled, message);
                    }
                    else
                    {
                        if ((srvrEx.InnerException as ImaException).ErrorCode == c_AccessDenied)
                            accessDenied = true;
                    }
                }
            }

            // Once accessDenied is set from the inner exception it is never cleared; this block
            // can only set it. It sets the flag only when every object exception is an IMA
            // exception with the access-denied code. For example, 2 denied out of 3 gives
            // numExceptions 2, which is not 3, so the flag is left as it was.
            if (srvrEx.ObjectExceptions != null && srvrEx.ObjectExceptions.Count > 0)
            {
                int numExceptions = 0;
                foreach (Exception sdkException in srvrEx.ObjectExceptions.Values)
                {
                    ImaException imaEx = sdkException as ImaException;
                    if (imaEx != null)
                    {
                        // Any audit log failure among the object exceptions returns at once, so
                        // later entries are not counted.
                        if (HandleAuditLogFailure(imaEx, showError))
                        {
                            string message = LocalisedString.Load("$AuditLogFailureMessage");
                            return new SdkExceptionHandledResult(SdkExceptionHandledState.AuditLogFailureHandled, message);
                        }
                        if (imaEx.ErrorCode == c_AccessDenied)
                            numExceptions++;
                    }
                }

                if (numExceptions == srvrEx.ObjectExceptions.Count)
                    accessDenied = true;
            }

            string infoMessage = "";
            string errorCaption = LocalisedString.Load("$ErrorCaption");
            string errorMessage = "";

            // The access-denied text goes in front of the general server text, so a denied call
            // shows both.
            if (accessDenied)
                infoMessage += LocalisedString.Load("$CpsSdkServerOBDAErrorMessage");

            infoMessage += LocalisedString.Load("$CpsSdkServerErrorMessage");
            errorMessage += srvrEx.Message;

            if (showError)
                m_extension.Framework.ShowErrorMessageBox(infoMessage, errorCaption, errorMessage);
            else
            {
                DwTrace.WriteLine("Server exception handled - silently -> This is not a bug!!!!!!!");
                DwTrace.WriteLine(infoMessage);
                DwTrace.WriteLine(errorMessage);
            }

            // The same info message is returned in both cases; only the state tells access denied
            // apart from other server failures.
            if (accessDenied)
                return new SdkExceptionHandledResult(SdkExceptionHandledState.ObdaFailureHandled, infoMessage);
            else
                return new SdkExceptionHandledResult(SdkExceptionHandledState.ServerExceptionHandled, infoMessage);

        }

        private SdkExceptionHandledResult HandleImaException(ImaException imaException, bool showError)
        {
            // The IMA error code is passed into the localized text, so the user sees which code
            // failed.
            string infoMessage = LocalisedString.Load("$CpsSdkImaErrorMessage", imaException.ErrorCode);
            string errorCaption = LocalisedString.Load("$ErrorCaption");
            string errorMessage = imaException.Message;

            if (showError)
                m_extension.Framework.ShowErrorMessageBox(infoMessage, errorCaption, errorMessage);
            else
            {
                DwTrace.WriteLine("IMA Exception Handled - Silently -> This is not a bug!!!!!!!");
                DwTrace.WriteLine(infoMessage);
                DwTrace.WriteLine(errorMessage);
            }

            return new SdkExceptionHandledResult(SdkExceptionHandledState.ImaExceptionHandled, infoMessage);
        }

        /// <summary>
        /// Returns true only for the audit log failure code, after it has already been shown or
        /// traced here. Callers then return without showing anything more, so this is the only
        /// display for that exception.
        /// </summary>
        private bool HandleAuditLogFailure(ImaException imaEx, bool showError)
        {
            if (imaEx.ErrorCode == c_AuditLogFailure)
            {
                if (showError)
                {
                    string errorMessage = LocalisedString.Load("$AuditLogFailureMessage");
                    string errorCaption = LocalisedString.Load("$ErrorCaption");
                    m_extension.Framework.ShowErrorMessageBox(errorMessage, errorCaption, null);
                }
                else
                    DwTrace.WriteLine("Audit Log Exception Handled - Silently -> This is not a bug!!!!!!!");

                return true;
            }

            return false;
        }

        //Decends through the node children setting all CMOS to Unreachable
        //Begins by setting the passed Node to Unreachable
        private void SetUnreachable(CmoTreeNode node, out CollectionOfICmo cmosAffected)
        {
            // Each call builds a fresh collection holding its own CMO followed by each child's
            // collection, which gives pre-order: a farm with two servers yields farm, server one,
            // server two.
            node.Cmo.AlarmState = AlarmState.Unreachable;
            cmosAffected = new CollectionOfICmo();
            cmosAffected.Add(node.Cmo);

            CollectionOfICmo affected;

            foreach (CmoTreeNode child in node.Children)
            {
                SetUnreachable(child, out affected);
                cmosAffected.AddRange(affected);
            }
        }

    }

    /// <summary>
    /// Immutable pair of the handled state and the message, returned by every handler above; the
    /// message is empty for connection and unknown exceptions.
    /// </summary>
    internal class SdkExceptionHandledResult
    {
        private SdkExceptionHandledState m_result;
        private string m_errorMessage;

        public SdkExceptionHandledResult(SdkExceptionHandledState result, string errorMessage)
        {
            m_errorMessage = errorMessage;
            m_result = result;
        }

        public string ErrorMessage
        {
            get { return m_errorMessage; }
        }

        public SdkExceptionHandledState ExceptionState
        {
            get { return m_result; }
        }
    }
}
