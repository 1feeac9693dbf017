using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Collections;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Configuration;
using Obrotro.CMI.ReportCentre.Dissemination.Localisation;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
	namespace MailingTo
	{
        [Serializable]
		public class Mailer : Disseminator
		{
            public Mailer( AddressArguments args, Method method, IReportFormat format )
				: base( args, method, format )
            {
			}

			public override Arguments Arguments
			{
				get
				{
					return base.Arguments;
				}
				set
				{
					// Null fails the type test too, so it is rejected here as well.
					if( value is AddressArguments == false )
						throw new ArgumentException( "Mailer arguments must be AddressArguments", "value" );
					base.Arguments = value;
				}
			}

			private AddressArguments AddressArguments
			{
				get
				{
					return Arguments as AddressArguments;
				}
			}

			public override void Disseminate( string reportDirPath, string[] reportFilePaths )
            {
                // Fails before any message is built when mail is not set up.
                if (!Mail.MailingSupported)
                    throw new Exception(LocalisedString.Load("MailToArgs_", "$NotSupported"));

				try
				{
					//Create a new message.
					System.Web.Mail.MailMessage mailMessage = new System.Web.Mail.MailMessage();
                    mailMessage.To = AddressArguments.ToAddresses;	// string delimited by semi-colons or commas
                    mailMessage.Cc = AddressArguments.CcAddresses;	// string delimited by semi-colons or commas
                    mailMessage.Bcc = AddressArguments.BccAddresses;	// string delimited by semi-colons or commas

					mailMessage.From = AddressArguments.FromAddress;		// mail client's address

                    // Now the subject line. Let's see what was specified in the WinForms dialog
                    if (AddressArguments.Subject.Length == 0)
                    {
                        // An empty subject falls back to the report type.
                        mailMessage.Subject = Ambience.ReportType;         // mail subject
                    }
                    else
                    { // Subject was specified in the WinForms dialog
                        mailMessage.Subject = AddressArguments.Subject;
                    }

                    // Now the body
                    StringBuilder sb = new StringBuilder(_loc("$EMailBody", 
                        Ambience.ReportType,
                        Ambience.SpecificationName, 
                        Ambience.UserDomainName, 
                        Ambience.UserName));
                    // The schedule is named only for non-interactive runs.
                    if (!Ambience.IsInteractive)
                        sb.Append( _loc("$EMailSchedule", Ambience.ScheduleName) );

                    sb.Append( _loc("$EMailContact", 
                        Ambience.UserDomainName, 
                        Ambience.UserName) );

                    mailMessage.Body = sb.ToString();       // mail message body

					//Set the SMTP server
					string smtpServer = Mail.SMTPServer;

                    // Only null counts as unconfigured; an empty server name is passed on to
                    // SmtpMail.
                    if (smtpServer == null)
                    {
                        throw new Exception(_loc("$SmtpConfigUndefined"));
				    }
				    // SmtpMail.SmtpServer is static, so it is set immediately before each send.
				    System.Web.Mail.SmtpMail.SmtpServer = smtpServer;

					//Add attachments
					foreach( string reportFilePath in reportFilePaths )
                    {
                        // If reportFilePath is rooted, Path.Combine returns it unchanged and
                        // reportDirPath is ignored.
                        string attachment = Path.Combine(reportDirPath, reportFilePath);
						mailMessage.Attachments.Add( new System.Web.Mail.MailAttachment( attachment ) );
					}

					//Send the message.
					System.Web.Mail.SmtpMail.Send( mailMessage );
				}
				//This exception was added because HttpException has different InnerException properties. This was causing error on send
                catch (System.Web.HttpException exc)
                {
                    // System.Web.Mail surfaces SMTP failures inside an HttpException; when two
                    // levels of inner exception exist, the second one carries the message worth
                    // showing. Otherwise the HttpException itself is wrapped.
                    if (exc.InnerException != null && exc.InnerException.InnerException != null)
                        throw new Exception(exc.InnerException.InnerException.Message, exc.InnerException.InnerException);
                    else
                        throw new Exception(exc.Message, exc);
                }
                catch (Exception exc)
                {
                    // Every other failure is rewrapped with the same message and the original kept
                    // as the inner exception.
                    throw new Exception(exc.Message, exc);
                }
			}
            private string _loc(string id, params object[] parameters) {
                return LocalisedString.Load("MailToArgs_", id, parameters);
            }
		}

        [Serializable]
        public class MailTo : Method, ISerializable
        {
            private MailTo()
			{
			}

            public override string LocalisedName
            {
                get
                {
                    return LocalisedString.Load("MethodName_", "$MailTo");
                }
            }

            public override bool Available
            {
				get
				{
                    return Mail.MailingSupported;
				}
            }

            public override Control CreateControl(Control parent)
            {
                AddressControl control = new AddressControl();
                control.Parent = parent;
                return control;
            }

            public override Disseminator CreateDisseminator(Arguments args, IReportFormat format)
            {
                return new Mailer(args as AddressArguments, this, format);
            }

            public override Disseminator CreateDisseminator(IReportFormat format, Hashtable otherArguments)
            {
                return new Mailer( new AddressArguments( otherArguments), this, format );
            }

			// Prevent copies
			public static MailTo Instance
			{
				get
				{
					return c_Instance;
				}
			}

			/// <summary>
			/// With the private constructor, this is the only MailTo ever created.
			/// </summary>
			private static MailTo c_Instance = new MailTo();

			#region ISerializable members

			// A "MailTo" is serialised by replacing its type with a more stable "surrogate"
			// object that is more amenable to persistence.
			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
			{
				// Only the helper's type is written, with no fields, so nothing about this
				// instance is persisted.
				info.SetType(typeof(SerialisationHelper));
			}

			// This class stores dummy data since (de)serialising a collection of
			// Methods should have no effect whatsoever on the Method's underlying
			// state.
			[Serializable]
			private class SerialisationHelper : IObjectReference
			{
				public object GetRealObject(StreamingContext ctx)
				{
					// Deserialised references resolve to the shared Instance, so deserialising
					// never yields a second MailTo.
					return Instance;
				}
			}

			#endregion ISerializable members
        }
	}

	public interface IArgumentsControl
	{
        Arguments Arguments { get; set; }
    }
}
