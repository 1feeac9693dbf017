namespace WFSDesignerLibrary
{
    /// <summary>
    /// Trace ids of the designer library. TraceHelper reads the text of each from the helpers'
    /// resources as EVENTID_&lt;id&gt;.
    /// </summary>
    internal enum MessageCodes
    {
        /// <summary>Event 8307: {0} (the designer's general error).</summary>
        MSG_DUI_GENERALERROR = 8307,
        /// <summary>The workflow project could not be saved under the new name: {0}</summary>
        MSG_DUI_ERROR_WORKFLOWEXPRESS_SAVEASEXCEPTION = 8305,
        /// <summary>The callback channel to the runtime faulted; the subscription is renewed.</summary>
        MSG_DUI_ERROR_CALLBACK_WCF_PROXYFAULTED = 8317,
        /// <summary>Event 11000: {0} (the cmdlets' general error).</summary>
        MSG_CMDLETS_GENERAL_ERROR = 11000,
    }
}
