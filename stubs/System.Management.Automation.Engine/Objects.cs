// Stand-in for the Windows PowerShell engine (System.Management.Automation): the objects that cmdlets and
// their host pass between them (error records, credentials, switches, wrapped objects with note properties,
// progress records).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;

namespace System.Management.Automation
{
    public enum ErrorCategory
    {
        NotSpecified, OpenError, CloseError, DeviceError, DeadlockDetected, InvalidArgument, InvalidData, InvalidOperation,
        InvalidResult, InvalidType, MetadataError, NotImplemented, NotInstalled, ObjectNotFound, OperationStopped,
        OperationTimeout, SyntaxError, ParserError, PermissionDenied, ResourceBusy, ResourceExists, ResourceUnavailable,
        ReadError, WriteError, FromStdErr, SecurityError, ProtocolError, ConnectionError, AuthenticationError,
        LimitsExceeded, QuotaExceeded, NotEnabled
    }

    /// <summary>
    /// Only the category is kept here; PowerShell's ErrorCategoryInfo also gives the activity, the
    /// reason and the target's name and type, and its ToString joins them.
    /// </summary>
    public class ErrorCategoryInfo
    {
        internal ErrorCategoryInfo(ErrorCategory category)
        {
            Category = category;
        }

        public ErrorCategory Category { get; private set; }
    }

    public class ErrorDetails
    {
        public ErrorDetails(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class ErrorRecord
    {
        public ErrorRecord(Exception exception, string errorId, ErrorCategory errorCategory, object targetObject)
        {
            if (exception == null)
                throw new ArgumentNullException("exception");
            Exception = exception;
            FullyQualifiedErrorId = errorId ?? string.Empty;
            CategoryInfo = new ErrorCategoryInfo(errorCategory);
            TargetObject = targetObject;
        }

        public Exception Exception { get; private set; }
        public string FullyQualifiedErrorId { get; private set; }
        public ErrorCategoryInfo CategoryInfo { get; private set; }
        public object TargetObject { get; private set; }
        public ErrorDetails ErrorDetails { get; set; }

        /// <summary>The message PowerShell shows: the details' when set, else the exception's, else the exception itself.</summary>
        public override string ToString()
        {
            if (ErrorDetails != null && !string.IsNullOrEmpty(ErrorDetails.Message))
                return ErrorDetails.Message;
            return string.IsNullOrEmpty(Exception.Message) ? Exception.ToString() : Exception.Message;
        }
    }

    public sealed class PSCredential
    {
        public PSCredential(string userName, SecureString password)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException("userName");
            if (password == null)
                throw new ArgumentNullException("password");
            UserName = userName;
            Password = password;
        }

        public string UserName { get; private set; }
        public SecureString Password { get; private set; }

        /// <summary>The user name split at "DOMAIN\user" or "user@domain", with the password in plain text.</summary>
        public NetworkCredential GetNetworkCredential()
        {
            string user = UserName, domain = string.Empty;
            int slash = user.IndexOf('\\');
            int at = user.IndexOf('@');
            if (slash > 0)
            {
                domain = user.Substring(0, slash);
                user = user.Substring(slash + 1);
            }
            else if (at > 0)
            {
                domain = user.Substring(at + 1);
                user = user.Substring(0, at);
            }
            return new NetworkCredential(user, Password, domain);
        }
    }

    public struct SwitchParameter
    {
        private readonly bool isPresent;

        public SwitchParameter(bool isPresent)
        {
            this.isPresent = isPresent;
        }

        public bool IsPresent { get { return isPresent; } }

        public static implicit operator bool(SwitchParameter switchParameter) { return switchParameter.isPresent; }

        public static implicit operator SwitchParameter(bool value) { return new SwitchParameter(value); }

        public static bool operator ==(SwitchParameter first, bool second) { return first.isPresent == second; }

        public static bool operator !=(SwitchParameter first, bool second) { return first.isPresent != second; }

        /// <summary>
        /// A bool gives false here; PowerShell's Equals also compares a bool with IsPresent.
        /// </summary>
        public override bool Equals(object obj) { return obj is SwitchParameter && ((SwitchParameter)obj).isPresent == isPresent; }

        public override int GetHashCode() { return isPresent.GetHashCode(); }

        public override string ToString() { return isPresent.ToString(); }
    }

    /// <summary>An object as the pipeline carries it: the object itself and the note properties added to it.</summary>
    public class PSObject
    {
        /// <summary>
        /// This holds only what was added to it, so a member of the base object itself (a string's
        /// Length, say) is null here; PowerShell's Members also lists the base object's adapted
        /// properties and methods.
        /// </summary>
        private readonly PSMemberInfoCollection<PSMemberInfo> members = new PSMemberInfoCollection<PSMemberInfo>();

        public PSObject(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            BaseObject = obj is PSObject ? ((PSObject)obj).BaseObject : obj;
        }

        public object BaseObject { get; private set; }

        public PSMemberInfoCollection<PSMemberInfo> Members { get { return members; } }

        /// <summary>The note properties, then the base object's own public properties.</summary>
        public PSMemberInfoCollection<PSPropertyInfo> Properties
        {
            get
            {
                // Each read builds a new collection, so a note property added through Properties
                // is lost; in PowerShell, Properties.Add adds it to the object.
                PSMemberInfoCollection<PSPropertyInfo> properties = new PSMemberInfoCollection<PSPropertyInfo>();
                foreach (PSPropertyInfo note in members.OfType<PSPropertyInfo>())
                    properties.Add(note);
                foreach (PropertyInfo property in BaseObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (property.CanRead && property.GetIndexParameters().Length == 0 && properties[property.Name] == null)
                        properties.Add(new PSProperty(BaseObject, property));
                return properties;
            }
        }

        public override string ToString() { return BaseObject.ToString(); }
    }

    /// <summary>The object of a property bag that has only note properties.</summary>
    public class PSCustomObject
    {
    }

    public abstract class PSMemberInfo
    {
        public string Name { get; protected set; }
        public abstract object Value { get; set; }
    }

    public abstract class PSPropertyInfo : PSMemberInfo
    {
    }

    /// <summary>A public property of a wrapped object, read and written on the object.</summary>
    public class PSProperty : PSPropertyInfo
    {
        private readonly object baseObject;
        private readonly PropertyInfo property;

        internal PSProperty(object baseObject, PropertyInfo property)
        {
            this.baseObject = baseObject;
            this.property = property;
            Name = property.Name;
        }

        public override object Value
        {
            get { return property.GetValue(baseObject, null); }
            set { property.SetValue(baseObject, value, null); }
        }
    }

    public class PSNoteProperty : PSPropertyInfo
    {
        public PSNoteProperty(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            Name = name;
            Value = value;
        }

        public override object Value { get; set; }
    }

    /// <summary>Members by name, without regard to case; a name may be added once.</summary>
    public class PSMemberInfoCollection<T> : IEnumerable<T> where T : PSMemberInfo
    {
        private readonly List<T> members = new List<T>();

        internal PSMemberInfoCollection() { }

        public T this[string name]
        {
            get { return members.Find(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public void Add(T member)
        {
            if (member == null)
                throw new ArgumentNullException("member");
            if (this[member.Name] != null)
                throw new ExtendedTypeSystemException("The member " + member.Name + " is already present.");
            members.Add(member);
        }

        public IEnumerator<T> GetEnumerator() { return members.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return members.GetEnumerator(); }
    }

    /// <summary>An error of the engine, with the record that PowerShell reports for it.</summary>
    public class RuntimeException : Exception
    {
        private ErrorRecord errorRecord;

        public RuntimeException() { }

        public RuntimeException(string message) : base(message) { }

        public RuntimeException(string message, Exception innerException) : base(message, innerException) { }

        internal RuntimeException(string message, Exception innerException, ErrorRecord errorRecord) : base(message, innerException)
        {
            this.errorRecord = errorRecord;
        }

        public virtual ErrorRecord ErrorRecord
        {
            get { return errorRecord ?? (errorRecord = new ErrorRecord(this, GetType().Name, ErrorCategory.NotSpecified, null)); }
        }
    }

    public class ExtendedTypeSystemException : RuntimeException
    {
        public ExtendedTypeSystemException(string message) : base(message) { }
    }

    /// <summary>A cmdlet stopped the pipeline: it threw, or called ThrowTerminatingError.</summary>
    public class CmdletInvocationException : RuntimeException
    {
        internal CmdletInvocationException(ErrorRecord errorRecord) : base(errorRecord.ToString(), errorRecord.Exception, errorRecord) { }
    }

    /// <summary>The name is no command of the session (script text included: the engine has no script language).</summary>
    public class CommandNotFoundException : RuntimeException
    {
        public CommandNotFoundException(string message) : base(message) { }
    }

    public class ParameterBindingException : RuntimeException
    {
        public ParameterBindingException(string message) : base(message) { }

        public ParameterBindingException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Only the parameterless constructor exists here; PowerShell's PSInvalidOperationException
    /// also takes a message and an inner exception.
    /// </summary>
    public class PSInvalidOperationException : InvalidOperationException
    {
    }

    public class PSArgumentException : ArgumentException
    {
        public PSArgumentException(string message) : base(message) { }
    }

    public class ProgressRecord
    {
        /// <summary>
        /// No argument is checked here; PowerShell's ProgressRecord throws for a negative
        /// activityId and for a null or empty activity or statusDescription.
        /// </summary>
        public ProgressRecord(int activityId, string activity, string statusDescription)
        {
            ActivityId = activityId;
            Activity = activity;
            StatusDescription = statusDescription;
        }

        public int ActivityId { get; private set; }
        public string Activity { get; private set; }
        public string StatusDescription { get; private set; }
    }
}
