using System;
using System.Web;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
    /// <summary>
    /// Abstract base class representing delivery methods for delivering reports through subscriptions.
    /// </summary>
    public abstract class DeliverySettingsBase
    {
        /// <summary>
        /// Passing a null description to a constructor makes the subclass Description getters throw
        /// NullReferenceException on Length.
        /// </summary>
        private string _description     = String.Empty;
        private string _format          = String.Empty;

        /// <summary>
        /// Creates an instance using default values.
        /// </summary>
        public DeliverySettingsBase() { }
        /// <summary>
        /// Creates an instance of the object based on the given reporting service report settings.
        /// </summary>
        public DeliverySettingsBase( RPExtensionSettings settings ) : this( settings, String.Empty ) { }
        /// <summary>
        /// Creates an instance of the object based on the given reporting service report settings.
        /// </summary>
        public DeliverySettingsBase( RPExtensionSettings settings, string description )
        {
            // Init is virtual and runs before the subclass constructor body but after the subclass
            // field initializers. Values it reads therefore replace the subclass defaults. Init
            // must not depend on anything a subclass constructor body sets.
            Init( settings );
            // This is set after Init. An empty description lets the subclass build one on first
            // read.
            _description = description;
        }
        
        /// <summary>
        /// Gets or sets the description for this specific report delivery method and its
        /// associated settings.  If not set, a default description will be used.
        /// </summary>
        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Gets or sets the format in which the report is to be delivered.
        /// </summary>
        public virtual string Format
        {
            get { return _format; }
            set { _format = value; }
        }
        /// <summary>
        /// Gets the name of the delivery type that this object provides settings for.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Factory method to create the appropriate type of delivery settings object based on the type
        /// of delivery method identified in the report server settings object having been
        /// passed in.
        /// </summary>
        /// <param name="settings">the settings object gotten from the report server</param>
        /// <returns>the specific type of delivery settings object to manage this delivery's settings</returns>
        public static DeliverySettingsBase Create( RPExtensionSettings settings, string description )
        {
            if ( settings == null ) throw new ArgumentNullException( "settings" );
            // String.Compare is case-sensitive, so the extension name must match exactly. These
            // strings equal the subclass Name values, so the output of GetDeliverySettings comes
            // back through Create as the same type.
            if ( String.Compare( settings.Extension, "Report Server Email" ) == 0 )
                return new EmailDeliverySettings( settings, description );
            if ( String.Compare( settings.Extension, "Report Server FileShare" ) == 0 )
                return new FileShareDeliverySettings( settings, description );

            // Any other delivery extension is rejected with ArgumentException.
            throw new ArgumentException( Web_ReportingServices.subscriptionsUnkDelType + ": " + settings.Extension, "settings" );
        }

        /// <summary>
        /// Creates and returns an RPParameterValue object generated from the given name and value.
        /// </summary>
        protected RPParameterValue CreateParameterValue( string name, string value )
        {
            RPParameterValue parameter = new RPParameterValue();
            parameter.Name = name;
            parameter.Value = value;
            return parameter;
        }
        /// <summary>
        /// Retrieves an array of name-value pairs containing all the parameter values to be passed to the report server
        /// for the current delivery settings.
        /// </summary>
        protected abstract RPParameterValue[] GetParameterValues();
        /// <summary>
        /// Initializes the values of the object to those from the given set of parameters gotten from the report server.
        /// </summary>
        protected abstract void Init( RPExtensionSettings settings );
        /// <summary>
        /// Gets an object which can be passed to the report server to set the delivery method's configuration for 
        /// subscriptions.
        /// </summary>
        public virtual RPExtensionSettings GetDeliverySettings()
        {
            RPExtensionSettings settings = new RPExtensionSettings();
            // Name supplies the same extension string that Create checks.
            settings.Extension = Name;
            settings.ParameterValues = GetParameterValues();
            return settings;
        }
    }

    public class EmailDeliverySettings : DeliverySettingsBase
    {
        private bool _includeLink           = false;
        private bool _includeReport         = true;
        private string _priority            = "NORMAL";
        private string _subject             = "@ReportName " + Web_ReportingServices.subscriptionsExecAt + " @ExecutionTime";
        private string _bcc                 = String.Empty;
        private string _cc                  = String.Empty;
        private string _comment             = String.Empty;
        private string _replyTo             = String.Empty;
        private string _to                  = String.Empty;

        /// <summary>
        /// Constructs an object with default settings.
        /// </summary>
        public EmailDeliverySettings()
        {
            // Only this constructor sets MHTML. Objects built from report server settings keep an
            // empty format unless RenderFormat is present.
            this.Format = "MHTML";
        }
        /// <summary>
        /// Constructs a settings object from an existing set of email settings from the
        /// report server.
        /// </summary>
        /// <param name="settings">the settings gotten from the report server</param>
        public EmailDeliverySettings( RPExtensionSettings settings )
            : base( settings ) { }
        /// <summary>
        /// Constructs a settings object from an existing set of email settings from the
        /// report server and sets its description.
        /// </summary>
        /// <param name="settings">the settings gotten from the report server</param>
        /// <param name="description">the desired description of the settings.. used for display purposes</param>
        public EmailDeliverySettings( RPExtensionSettings settings, string description )
            : base( settings, description ) { }

        /// <summary>
        /// Gets or sets the value to place in the BCC field when sending the email report.
        /// </summary>
        public string Bcc
        {
            get { return _bcc; }
            set { _bcc = value; }
        }
        /// <summary>
        /// Gets or sets the value to place in the CC field when sending the email report.
        /// </summary>
        public string Cc
        {
            get { return _cc; }
            set { _cc = value; }
        }
        /// <summary>
        /// Gets or sets a comment to display in the email body portion of the report.
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        /// <summary>
        /// Gets or sets the description describing these email settings.  If not set manually
        /// this value will be auto-generated from the values of the settings.
        /// </summary>
        public override string Description
        {
            get
            {
                // The description is generated only when empty and is then kept, so later changes
                // to To do not update it. For example, To "a;b" gives the localized prefix
                // followed by ": a, b".
                if ( base.Description.Length == 0 )
                {
                    base.Description = String.Format( Web_ReportingServices.subscriptionsSendEmailTo + ": {0}", To.Replace( ";", ", " ) );
                }
                return base.Description;
            }
            set { base.Description = value; }
        }
        /// <summary>
        /// Gets or sets whether a link to the report is sent along with the report or not.
        /// </summary>
        public bool IncludeLink
        {
            get { return _includeLink; }
            set { _includeLink = value; }
        }
        /// <summary>
        /// Gets or sets whether the report is sent alongside the email or not.
        /// </summary>
        public bool IncludeReport
        {
            get { return _includeReport; }
            set { _includeReport = value; }
        }
        /// <summary>
        /// Gets the name of this delivery type, the same name reported by the report server.
        /// </summary>
        public override string Name
        {
            get { return "Report Server Email"; }
        }
        /// <summary>
        /// Gets or sets the priority with which this email is sent.
        /// </summary>
        public string Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        /// <summary>
        /// Gets or sets the email address to use in the reply to field.
        /// </summary>
        public string ReplyTo
        {
            get { return _replyTo; }
            set { _replyTo = value; }
        }
        /// <summary>
        /// Gets or sets the subject line to use in the email message.
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        /// <summary>
        /// Gets or sets the email addresses to which the email is to be sent.  Addresses should
        /// be delimited by a semicolon.
        /// </summary>
        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        /// <summary>
        /// Returns the list of parameters to pass to the reporting service containing all the
        /// delivery settings.
        /// </summary>
        protected override RPParameterValue[] GetParameterValues()
        {
            // Names and casing must match the report server's email extension. Booleans are sent
            // as "True" or "False" by bool.ToString.
            RPParameterValue[] settings = new RPParameterValue[]
            {
                CreateParameterValue("TO", To),
                CreateParameterValue("CC", Cc),
                CreateParameterValue("BCC", Bcc),
                CreateParameterValue("ReplyTo", ReplyTo),
                CreateParameterValue("IncludeReport", IncludeReport.ToString()),
                CreateParameterValue("RenderFormat", Format),
                CreateParameterValue("Subject", Subject),
                CreateParameterValue("Comment", Comment),
                CreateParameterValue("IncludeLink", IncludeLink.ToString()),
                CreateParameterValue("Priority", Priority)
            };

            return settings;
        }

        /// <summary>
        /// Initializes the object based on the given set of settings provided by the
        /// reporting service.
        /// </summary>
        protected override void Init( RPExtensionSettings settings )
        {
            // With no parameters, the field defaults stay, for example IncludeReport true and
            // Priority "NORMAL".
            if ( settings.ParameterValues == null ) return;
            foreach ( RPParameterValue param in settings.ParameterValues )
            {
                // Names match case-sensitively, and unknown names are ignored.
                switch ( param.Name )
                {
                    case "TO":
                        To = param.Value;
                        break;
                    case "CC":
                        Cc = param.Value;
                        break;
                    case "BCC":
                        Bcc = param.Value;
                        break;
                    case "ReplyTo":
                        ReplyTo = param.Value;
                        break;
                    case "IncludeReport":
                        // Convert.ToBoolean returns false for null and throws FormatException for
                        // text other than "true" or "false".
                        IncludeReport = Convert.ToBoolean( param.Value );
                        break;
                    case "RenderFormat":
                        Format = param.Value;
                        break;
                    case "Subject":
                        Subject = param.Value;
                        break;
                    case "Comment":
                        Comment = param.Value;
                        break;
                    case "IncludeLink":
                        IncludeLink = Convert.ToBoolean( param.Value );
                        break;
                    case "Priority":
                        Priority = param.Value;
                        break;
                }
            }
        }
    }

    public class FileShareDeliverySettings : DeliverySettingsBase
    {
        /// <summary>
        /// These defaults apply when the report server omits a parameter. Format gets no default
        /// unless the parameterless constructor runs.
        /// </summary>
        private bool _addExtension          = true;
        private string _fileName           = String.Empty;
        private string _password            = String.Empty;
        private string _path                = String.Empty;
        private string _userName            = String.Empty;
        private string _writeMode           = String.Empty;
        
        /// <summary>
        /// Constructs a set of delivery settings based on defaults.
        /// </summary>
        public FileShareDeliverySettings()
        {
            // Only this constructor sets XML. Objects built from report server settings keep an
            // empty format unless RENDER_FORMAT is present.
            this.Format = "XML";
        }
        /// <summary>
        /// Constructs an instance of the settings object from an existing set of settings gotten
        /// from the report server for a file share delivery.
        /// </summary>
        public FileShareDeliverySettings( RPExtensionSettings settings )
            : base( settings ) { }
        /// <summary>
        /// Constructs an instance of the settings object from an existing set of settings gotten
        /// from the report server for a file share delivery, setting its description in the process.
        /// </summary>
        public FileShareDeliverySettings( RPExtensionSettings settings, string description )
            : base( settings, description ) { }

        /// <summary>
        /// Gets or sets whether the file extension is to be added to the filename or
        /// included as part of the file name structure that gets built.
        /// </summary>
        public bool AddFileExtension
        {
            get { return _addExtension; }
            set { _addExtension = value; }
        }
        /// <summary>
        /// Gets or sets the description of the object to display it to the user.  If not
        /// set a default description auto-generated from the file name settings will be used.
        /// </summary>
        public override string Description
        {
            get
            {
                if ( base.Description.Length == 0 )
                {
                    // The description is generated once and then kept. For example, Path "P" and
                    // FileName "F" give the localized "save in" word, " P ", the localized "as"
                    // word and " F".
                    base.Description = String.Format( Web_ReportingServices.subscriptionsSaveIn + " {0} " + Web_ReportingServices.subscriptionsAs + " {1}", Path, FileName );
                }
                return base.Description;
            }
            set { base.Description = value; }
        }
        /// <summary>
        /// Gets or sets the filename format to use when creating the report file to be written.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        /// <summary>
        /// Gets the name of the type of report server delivery this object represents.
        /// </summary>
        public override string Name
        {
            get { return "Report Server FileShare"; }
        }
        /// <summary>
        /// Gets or sets the password to use if network file share credentials are required to access
        /// the file share.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// Gets or sets the render path where the reports are to be saved.  Can be a local path, UNC path, or
        /// a HTTP location.
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        /// <summary>
        /// Gets or sets the username to use if network file share credentials are required to access
        /// the file share.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        /// <summary>
        /// Gets or sets how to handle report overwrites.
        /// </summary>
        public string WriteMode
        {
            get { return _writeMode; }
            set { _writeMode = value; }
        }

        /// <summary>
        /// Gets an array of settings for this file share delivery to pass to the report
        /// server to set the delivery settings for a subscription.
        /// </summary>
        protected override RPParameterValue[] GetParameterValues()
        {
            // These upper-case names differ from the email extension's names. FILEEXTN carries
            // AddFileExtension as "True" or "False".
            RPParameterValue[] settings = new RPParameterValue[]
            {
                CreateParameterValue("FILENAME", FileName),
                CreateParameterValue("FILEEXTN", AddFileExtension.ToString()),
                CreateParameterValue("PATH", Path),
                CreateParameterValue("RENDER_FORMAT", Format),
                CreateParameterValue("USERNAME", UserName),
                CreateParameterValue("PASSWORD", Password),
                CreateParameterValue("WRITEMODE", WriteMode)
            };

            return settings;
        }
        /// <summary>
        /// Initialize the settings of this object based on the given report server's file share
        /// setting values.
        /// </summary>
        protected override void Init( RPExtensionSettings settings )
        {
            // With no parameters, the defaults stay, including AddFileExtension true. Unknown
            // names are ignored, and FILEEXTN follows Convert.ToBoolean: null gives false and
            // other text throws FormatException.
            if ( settings.ParameterValues == null ) return;
            foreach ( RPParameterValue param in settings.ParameterValues )
            {
                switch ( param.Name )
                {
                    case "FILENAME":
                        FileName = param.Value;
                        break;
                    case "FILEEXTN":
                        AddFileExtension = Convert.ToBoolean( param.Value );
                        break;
                    case "PATH":
                        Path = param.Value;
                        break;
                    case "RENDER_FORMAT":
                        Format = param.Value;
                        break;
                    case "USERNAME":
                        UserName = param.Value;
                        break;
                    case "PASSWORD":
                        Password = param.Value;
                        break;
                    case "WRITEMODE":
                        WriteMode = param.Value;
                        break;
                }
            }
        }
    }
}
