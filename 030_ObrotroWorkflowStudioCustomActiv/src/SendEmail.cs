/*
 * Sends one email over SMTP from a workflow activity, and checks that activity's settings at
 * design time. Execute first calls ExpandStringProperties on the running activity. It then
 * resolves the host through DNS, builds a MailMessage from the string properties, maps Priority,
 * attaches the listed files that exist and sends the message. Any failure on that path comes back
 * out as a single exception built from ERR_SendEmailActivityFailed. SendEmailValidator checks the
 * port range, the required text, and the address formats of literal (unbound) values. It also
 * checks the fault-handler setup when StopOnError is off. Recipient checking reads the list the
 * same way Execute does, turning semicolons into commas first.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Net;
using System.Net.Mail;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.Common;

//Our custom activity includes.
using User = Obrotro.WorkflowStudio.User;
using CustomActivities = Obrotro.WorkflowStudio.CustomActivities;
using Editors = Obrotro.WorkflowStudio.CustomActivities.Editors;

using Designers = Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    #region Activity Declarations

    /// <summary>
    /// These attributes connect the activity to the designer, toolbox image, localized name and
    /// description, and tree path. The BindingListSerializer stores the Attachments list in
    /// workflow markup, and SendEmailValidator runs whenever the workflow is validated.
    /// </summary>
    [System.ComponentModel.Designer(typeof(Designers.BaseActivityDesigner))]
    [Designers.BaseActivityDesignerAttribute(
        ImageResourceName = "Resources.SendEmail32.png",
        AssemblyType = typeof(SendEmail) )]
    [ToolboxBitmap(typeof(SendEmail), "Resources.SendEmail16.png")]
    [LocDisplayName("ActivityName_SendEmail", typeof(SendEmail))]
    [LocDescription("ActivityDesc_SendEmail", typeof(SendEmail))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl", typeof(SendEmail))]
    [DesignerSerializer(
        typeof(Serializers.BindingListSerializer),
        typeof(WorkflowMarkupSerializer))]
    [ActivityValidator(typeof(SendEmailValidator))]

    public class SendEmail : User.ActivityBase
    {
        #region Constructors

        /// <summary>
        /// InitializeComponent sets the default Name "sendEmail" first. Port then starts at 25, the
        /// standard SMTP port, so a new activity passes the validator's 1 to 65000 port check
        /// before anyone edits it.
        /// </summary>
        public SendEmail()
        {
            //Initialize the actiivty.
            InitializeComponent();

            //Set some defaults.
            this.Port = 25;
        }
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Each of these fields backs a property through GetValue and SetValue, not a private
        /// field. The validator passes these same fields to GlobalUtilities so it can tell a bound
        /// property from a literal value. Priority and Attachments are plain fields and have no
        /// such entry.
        /// </summary>
        public static DependencyProperty FromProperty = DependencyProperty.Register("From", typeof(System.String), typeof(SendEmail));
        public static DependencyProperty RecipientsProperty = DependencyProperty.Register("Recipients", typeof(System.String), typeof(SendEmail));
        public static DependencyProperty CcProperty = DependencyProperty.Register("Cc", typeof(System.String), typeof(SendEmail));
        public static DependencyProperty BccProperty = DependencyProperty.Register("Bcc", typeof(System.String), typeof(SendEmail));
        public static DependencyProperty SubjectProperty = DependencyProperty.Register("Subject", typeof(System.String), typeof(SendEmail));
        public static DependencyProperty BodyProperty = DependencyProperty.Register("Body", typeof(System.String), typeof(SendEmail));
        public static DependencyProperty HostProperty = DependencyProperty.Register("Host", typeof(System.String), typeof(SendEmail));
        /// <summary>
        /// Port is the only property here that is not a string. Its getter unboxes with an Int32
        /// cast, and the constructor gives it a value right away.
        /// </summary>
        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(Int32), typeof(SendEmail));

        #endregion

        #region Local Properties

        //Default Values for Local Properties
        private MessagePriority _priority = MessagePriority.Normal;

        #endregion

        #region Public Properties

        /// <summary>
        /// Priority is kept in an ordinary field that starts at Normal. Execute converts it to
        /// System.Net.Mail.MailPriority. A value other than High, Normal or Low matches no case, so
        /// the message keeps its own default priority.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_MessagePriority", typeof(SendEmail))]
        [LocDescription("PropDesc_MessagePriority", typeof(SendEmail))]
        [LocDefaultValue(typeof(System.String), "MessagePriority_Normal", typeof(SendEmail), ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.EnglishOnly")]
        public MessagePriority Priority
        {
            get
            {
                //Return the priority.
                return _priority;
            }
            set
            {
                //Set the priority.
                _priority = value;
            }
        }

        /// <summary>
        /// Holds the attachment entries that BindingListSerializer writes to markup. Execute reads
        /// each entry's Value as a file path.
        /// </summary>
        BindingList<Editors.FileWithConstructor> _attachments = new BindingList<Editors.FileWithConstructor>();
	
        /// <summary>
        /// Execute reads Count and indexes this list while it runs. Whatever list the setter stores
        /// is the one Execute walks through.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_AttachFiles", typeof(SendEmail))]
        [LocDescription("PropDesc_AttachFiles", typeof(SendEmail))]
        [Editor(typeof(Editors.NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public BindingList<Editors.FileWithConstructor> Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                _attachments = value;
            }
        }

        /// <summary>
        /// Execute trims the sender and passes it to the MailMessage constructor. The validator
        /// requires this value, and it also checks the address format when the property is not
        /// bound.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_From", typeof(SendEmail))]
        [LocDescription("PropDesc_From", typeof(SendEmail))]
        [Editor(typeof(Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        public string From
        {
            get
            {
                return ((string)(base.GetValue(SendEmail.FromProperty)));
            }
            set
            {
                base.SetValue(SendEmail.FromProperty, value);
            }
        }

        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_Recipients", typeof(SendEmail))]
        [LocDescription("PropDesc_Recipients", typeof(SendEmail))]
        [Editor(typeof(Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        public string Recipients
        {
            get
            {
                return ((string)(base.GetValue(SendEmail.RecipientsProperty)));
            }
            set
            {
                base.SetValue(SendEmail.RecipientsProperty, value);
            }
        }

        /// <summary>
        /// This field is optional. Execute adds it only when it is non-empty, and passes it as-is,
        /// without trimming or turning semicolons into commas as it does for Recipients.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_CC", typeof(SendEmail))]
        [LocDescription("PropDesc_CC", typeof(SendEmail))]
        [Editor(typeof(Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        public string Cc
        {
            get
            {
                return ((string)(base.GetValue(SendEmail.CcProperty)));
            }
            set
            {
                base.SetValue(SendEmail.CcProperty, value);
            }
        }

        /// <summary>
        /// Handled the same way as Cc: it is optional, skipped when empty, and passed through
        /// without changes.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_BCC", typeof(SendEmail))]
        [LocDescription("PropDesc_BCC", typeof(SendEmail))]
        [Editor(typeof(Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        public string Bcc
        {
            get
            {
                return ((string)(base.GetValue(SendEmail.BccProperty)));
            }
            set
            {
                base.SetValue(SendEmail.BccProperty, value);
            }
        }

        /// <summary>
        /// Execute trims this value. If it is null, Trim throws, and the outer catch turns that
        /// into the activity's send-failure error.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_Subject", typeof(SendEmail))]
        [LocDescription("PropDesc_Subject", typeof(SendEmail))]
        [Editor(typeof(Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        public string Subject
        {
            get
            {
                return ((string)(base.GetValue(SendEmail.SubjectProperty)));
            }
            set
            {
                base.SetValue(SendEmail.SubjectProperty, value);
            }
        }

        /// <summary>
        /// Trimmed the same way as Subject. The validator requires it to be specified.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_Body", typeof(SendEmail))]
        [LocDescription("PropDesc_Body", typeof(SendEmail))]
        [Editor(typeof(Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        public string Body
        {
            get
            {
                return ((string)(base.GetValue(SendEmail.BodyProperty)));
            }
            set
            {
                base.SetValue(SendEmail.BodyProperty, value);
            }
        }

        /// <summary>
        /// Execute trims the host name and resolves it through DNS before it tries to connect.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_Host", typeof(SendEmail))]
        [LocDescription("PropDesc_Host")]
        [Editor(typeof(Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDefaultValue("")]
        public string Host
        {
            get
            {
                return ((string)(base.GetValue(SendEmail.HostProperty)));
            }
            set
            {
                base.SetValue(SendEmail.HostProperty, value);
            }
        }

        /// <summary>
        /// The validator accepts values from 1 to 65000. The constructor sets the value to 25.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(SendEmail))]
        [LocDisplayName("PropName_Port", typeof(SendEmail))]
        [LocDescription("PropDesc_Port", typeof(SendEmail))]
        [LocDefaultValue(typeof(System.String), "DefaultSMTPPort", typeof(SendEmail), ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.EnglishOnly")]
        public Int32 Port
        {
            get
            {
                return ((Int32)(base.GetValue(SendEmail.PortProperty)));
            }
            set
            {
                base.SetValue(SendEmail.PortProperty, value);
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Runs synchronously. The method returns Closed only after the message has been sent, and
        /// any failure is thrown as an exception instead of being returned as a status. String
        /// expansion happens before the try, so a failure there is not wrapped with the
        /// send-failure message.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //Expand out the properties outside the try catch.
            ExpandStringProperties(executionContext.Activity);

            try
            {
                // The using block disposes the SMTP client once the send finishes or fails.
                using (SmtpClient client = new SmtpClient())
                {

                client.Host = Host.Trim();

                // The DNS lookup turns an unknown host into the specific
                // ERR_CannotResolveSMTPServerName message. That exception is still caught by the
                // outer catch. So for a host "mailx", the final message is
                // ERR_SendEmailActivityFailed formatted with the resolve error's text.
                try
                {
                    //Make sure the host is resolvable.
                    Dns.GetHostEntry(client.Host.ToString());
                }
                catch
                {
                    //Can't resolve the host.
                    throw new Exception(String.Format(
                                        System.Globalization.CultureInfo.CurrentCulture,
                                        Properties.Resources.ERR_CannotResolveSMTPServerName,
                                        client.Host.ToString()));
                }            
                
                // Port is read from the dependency property, which starts at 25 unless it has been
                // changed.
                client.Port = this.Port;
        
                // The attachments are released on their own as well: Mono's MailMessage.Dispose
                // leaves their files open.
                using (MailMessage m = new MailMessage(From.Trim(), Recipients.Trim().Replace(";", ",")))
                using (m.Attachments)
                {
                // Both the null check and the length check are needed because an empty Cc is
                // normal. MailAddressCollection.Add would reject an empty string.
                if ((Cc != null) && (Cc.Length > 0))
                    m.CC.Add(Cc.ToString());
                
                if ((Bcc != null) && (Bcc.Length > 0))
                    m.Bcc.Add(Bcc.ToString());
                
                // Subject and Body are trimmed, so leading and trailing whitespace from the
                // designer or from expansion is not sent.
                m.Subject = Subject.Trim();                  
                m.Body = Body.Trim();
                
                // Converts the activity's own MessagePriority enum to the mail library's enum, one
                // case for each of the three matching names.
                switch(this.Priority)
                {
                    case MessagePriority.High:
                        m.Priority = System.Net.Mail.MailPriority.High;
                        break;
                    case MessagePriority.Normal:
                        m.Priority = System.Net.Mail.MailPriority.Normal;
                        break;
                    case MessagePriority.Low:
                        m.Priority = System.Net.Mail.MailPriority.Low;
                        break;
                }
                
                //Attach all of the files.
                int numAttachments = 0;
                // The loop goes through every entry in Attachments, but only files that
                // GlobalUtilities.FileExists reports as present are attached. Missing paths are
                // skipped without any error, so a message with two listed files and one missing
                // file goes out with one attachment.
                for (int n = 0; n < Attachments.Count; n++)                    
                {
                        // Each entry's Value is trimmed before the existence check, so whitespace
                        // around a path does not stop the file from being found.
                        String filePath = Attachments[n].Value.Trim();

                        if (GlobalUtilities.FileExists(filePath))
                        {
                            //Attach this file.
                            Attachment data = new Attachment(filePath);
                            // The message's Attachments collection now owns this attachment. The
                            // inner using on m.Attachments disposes it along with the message.
                            m.Attachments.Add(data);
                            numAttachments++;
                        }                    
                }
                //Send the message.
                client.Send(m);
                }
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try is rethrown as a new Exception carrying only the
                // original message text inside ERR_SendEmailActivityFailed. The original exception
                // object and its stack trace are not attached.
                throw new Exception(String.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    Properties.Resources.ERR_SendEmailActivityFailed,
                                    e.Message.ToString()));
            }

            // Reached only after client.Send returns, so Closed means the SMTP client accepted the
            // message.
            return ActivityExecutionStatus.Closed;
        }
        #endregion

        #region Serialized Methods

        /// <summary>
        /// Gives the activity its default name. The constructor calls this before it sets Port.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "sendEmail";
        }
        #endregion
    }
    #endregion

    #region Activity Validator
    /// <summary>
    /// Validate key components of the activity.
    /// </summary>
    public class SendEmailValidator : ActivityValidator
    {
        /// <summary>
        /// Returns an empty collection when obj is not a SendEmail, or when the activity has no
        /// Parent, as when it is not placed inside a workflow. All errors below use code 101 with
        /// isWarning set to false, so each one is a blocking error.
        /// </summary>
        public override ValidationErrorCollection Validate(
                                    ValidationManager manager,
                                    object obj)
        {
            //The target object.
            SendEmail activity = obj as SendEmail;

            //We need to pass out the resulting validation errors.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            //Make sure we aren't at the top level.
            if ((activity != null) &&
                (activity.Parent != null))
            {                      
                //Port must be specified and within range.
                if (GlobalUtilities.Int32Validates(activity.Port.ToString(), 1, 65000) == false)
                {
                    // Port is converted to a string because Int32Validates takes text. The range
                    // check is inclusive of 1 and 65000.
                    errors.Add(new ValidationError(
                                 Properties.Resources.VALERR_Port,
                                 101,
                                 false,
                                 EnglishOnly.ActivityProp_Port));
                }

                //The body must be specified.
                if (GlobalUtilities.StringValidates(
                    activity,
                    activity.Body,
                    SendEmail.BodyProperty) == false)
                {
                    errors.Add(new ValidationError(
                                 Properties.Resources.VALERR_Body,
                                 101,
                                 false,
                                 EnglishOnly.ActivityProp_Body));
                }

                //The from must be specified.
                if (GlobalUtilities.StringValidates(
                    activity,
                    activity.From,
                    SendEmail.FromProperty) == false)
                {
                    // StringValidates gets the dependency property as well as the value, so the
                    // check can take a binding into account and not only the literal text.
                    errors.Add(new ValidationError(
                                 Properties.Resources.VALERR_From,
                                 101,
                                 false,
                                 EnglishOnly.ActivityProp_Recipients));
                }

                //The host must be specified.
                if (GlobalUtilities.StringValidates(
                    activity,
                    activity.Host,
                    SendEmail.HostProperty) == false)
                {
                    errors.Add(new ValidationError(
                                 Properties.Resources.VALERR_Host,
                                 101,
                                 false,
                                 EnglishOnly.ActivityProp_Host));
                }
                
                //The recipients must be specified.
                if (GlobalUtilities.StringValidates(
                   activity,
                   activity.Recipients,
                   SendEmail.RecipientsProperty) == false)
                {
                    errors.Add(new ValidationError(
                                 Properties.Resources.VALERR_Recipients,
                                 101,
                                 false,
                                 EnglishOnly.ActivityProp_Recipients));
                }

                //The subject must be specified.
                if (GlobalUtilities.StringValidates(
                    activity,
                    activity.Subject,
                    SendEmail.SubjectProperty) == false)
                {
                    errors.Add(new ValidationError(
                                 Properties.Resources.VALERR_Subject,
                                 101,
                                 false,
                                 EnglishOnly.ActivityProp_Subject));
                }

                //Only validate email if not a binding.
                if (GlobalUtilities.IsValidBinding(activity, SendEmail.FromProperty) == false)
                {
                    // A null sender is reported here as an invalid address, in addition to the
                    // "must be specified" error above. A literal empty or null From can therefore
                    // produce two errors.
                    if ((activity.From == null) ||
                        (GlobalUtilities.IsValidEmailAddress(activity.From.ToString()) == false))
                    {
                        errors.Add(new ValidationError(
                                     Properties.Resources.VALERR_From_Invalid,
                                     101,
                                     false,
                                     EnglishOnly.ActivityProp_Recipients));
                    }
                }

                //Only validate email if not a binding.
                if (GlobalUtilities.IsValidBinding(activity, SendEmail.RecipientsProperty) == false)
                {
                    // A literal recipient list is checked one address at a time, read as Execute
                    // sends it: semicolons are converted to commas first.
                    if ((activity.Recipients == null) ||
                        (RecipientsValid(activity.Recipients.ToString()) == false))
                    {
                        // Reached when the literal list is null, empty after trimming, or not
                        // parsable as a whole by MailAddressCollection.
                        errors.Add(new ValidationError(
                                     Properties.Resources.VALERR_Recipient_Invalid,
                                     101,
                                     false,
                                     EnglishOnly.ActivityProp_Recipients));
                    }
                }

                //Only validate email if not a binding.
                if (GlobalUtilities.IsValidBinding(activity, SendEmail.CcProperty) == false)
                {
                    // Cc is optional, so an empty value passes. A non-empty value goes to
                    // IsValidEmailAddress as one string.
                    if ((activity.Cc != null) &&
                        (activity.Cc.Length > 0) &&
                        (GlobalUtilities.IsValidEmailAddress(activity.Cc.ToString()) == false))
                    {
                        errors.Add(new ValidationError(
                                     Properties.Resources.VALERR_CC_Invalid,
                                     101,
                                     false,
                                     EnglishOnly.ActivityProp_CC));
                    }
                }

                //Only validate email if not a binding.
                if (GlobalUtilities.IsValidBinding(activity, SendEmail.BccProperty) == false)
                {
                    // Follows the same rule as Cc: an empty value is accepted, and a literal
                    // non-empty value must pass IsValidEmailAddress.
                    if ((activity.Bcc != null) &&
                        (activity.Bcc.Length > 0) &&
                        (GlobalUtilities.IsValidEmailAddress(activity.Bcc.ToString()) == false))
                    {
                        errors.Add(new ValidationError(
                                     Properties.Resources.VALERR_BCC_Invalid,
                                     101,
                                     false,
                                     EnglishOnly.ActivityProp_BCC));
                    }
                }         
        
                // Email Operations can often fail. Display an error in that case.
                if (activity.StopOnError == false)
                {
                    // When StopOnError is false, the activity needs a FaultHandlersActivity child
                    // that holds at least one handler. With no such child, the check at the end
                    // adds an error. With an empty one, the check inside the loop adds it. With a
                    // populated one, no error is added. If Activities is null, neither check runs.
                    bool containsFaultHandler = false;

                    if (activity.Activities != null)
                    {
                        // The loop stops at the first FaultHandlersActivity it finds. The
                        // comparison uses the exact type, so a subclass of FaultHandlersActivity
                        // does not count.
                        for (int n = 0; (n < activity.Activities.Count) && (containsFaultHandler == false); n++)
                        {
                            if (activity.Activities[n].GetType() == typeof(FaultHandlersActivity))
                            {
                                //We found a fault handler.
                                containsFaultHandler = true;

                                // The found child is cast to CompositeActivity so its own
                                // Activities, the individual fault handlers, can be counted.
                                CompositeActivity fh = (CompositeActivity)activity.Activities[n];
                                if ((fh.Activities == null) ||
                                    (fh.Activities.Count == 0))
                                {
                                    //There must be at least 1 fault handler if none of the activities are configured.
                                    errors.Add(new ValidationError(
                                                 String.Format(
                                                    System.Globalization.CultureInfo.CurrentCulture,
                                                    Properties.Resources.VALERR_StopOnError,
                                                    GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)),
                                                 101,
                                                 false,
                                                 EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }

                        // Runs only when the loop found no FaultHandlersActivity. It gives the
                        // same StopOnError message that an empty handler set gives.
                        if (containsFaultHandler == false)
                        {
                            //This isn't allowed if you are not stopping on error.
                            errors.Add(new ValidationError(
                                         String.Format(
                                            System.Globalization.CultureInfo.CurrentCulture,
                                            Properties.Resources.VALERR_StopOnError,
                                            GlobalUtilities.GetPropertyDisplayName(activity, EnglishOnly.ActivityProp_StopOnError)),
                                         101,
                                         false,
                                         EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }
            //Return the validation errors.
            return errors;
        }

        // The list is read as Execute's MailMessage reads it, with semicolons turned into commas,
        // so a quoted display name that holds a comma stays one address.
        private static bool RecipientsValid(string recipients)
        {
            try
            {
                new MailAddressCollection().Add(recipients.Trim().Replace(";", ","));
                return true;
            }
            catch
            {
                // Any exception from parsing is treated as an invalid list. The caller then adds
                // the VALERR_Recipient_Invalid error.
                return false;
            }
        }
    }
    #endregion
}
