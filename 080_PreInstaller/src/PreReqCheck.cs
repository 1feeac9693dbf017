/*
 * Holds the data and logic for one prerequisite check and turns its Status into an icon for
 * display. A PreReqCheck is read from XML through its serialized members (ID, Action, the check
 * method lists), while its display state lives in dependency properties that any thread reads and
 * writes through the object's Dispatcher. Check runs each named method on a CheckHelper by
 * reflection, passing the check itself first, and maps the outcome and any exception to a Status.
 * When a check throws and names a required component, it also builds LinkText from whichever
 * install file, uninstall file or URL is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;

using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

using System.ComponentModel;

namespace PreInstaller
{
    public class PreReqCheck : DependencyObject
    {
        #region Fields

        /// <summary>
        /// Display state is kept in dependency properties so the UI can bind to it and see the
        /// changes that Check makes.
        /// </summary>
        public static readonly DependencyProperty CheckStatusProperty =
            DependencyProperty.Register("CheckStatus", typeof(Status), typeof(PreReqCheck));
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(String), typeof(PreReqCheck));
        public static readonly DependencyProperty ExtendedInformationProperty =
            DependencyProperty.Register("ExtendedInformation", typeof(String), typeof(PreReqCheck));

        /// <summary>
        /// Following are properties required to Download or Install component if check fails.
        /// </summary>
        public static readonly DependencyProperty DownloadURLProperty =
            DependencyProperty.Register("DownloadURL", typeof(String), typeof(PreReqCheck));
        public static readonly DependencyProperty InstructionsURLProperty =
            DependencyProperty.Register("InstructionsURL", typeof(String), typeof(PreReqCheck));
        public static readonly DependencyProperty InstallFileProperty =
            DependencyProperty.Register("InstallFile", typeof(String), typeof(PreReqCheck));
        public static readonly DependencyProperty UninstallFileProperty =
            DependencyProperty.Register("UninstallFile", typeof(String), typeof(PreReqCheck));
        public static readonly DependencyProperty FileArgumentsProperty =
            DependencyProperty.Register("FileArguments", typeof(String), typeof(PreReqCheck));
        public static readonly DependencyProperty LinkTextProperty =
            DependencyProperty.Register("LinkText", typeof(String), typeof(PreReqCheck));
        public static readonly DependencyProperty RequiredComponentTextProperty =
            DependencyProperty.Register("RequiredComponentText", typeof(String), typeof(PreReqCheck));

        private int id;

        private string action = "";

        /// <summary>
        /// Parallel lists: entry j of CheckMethodParams holds the extra arguments for the method
        /// named at entry j of CheckMethodNames. Params must have at least as many entries as
        /// names, or Check throws an out-of-range exception and ends as Failed.
        /// </summary>
        private List<string> checkMethodNames;
        private List<List<object>> checkMethodParams;

        private string getExtendedInformationMethodName = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Every display property except LinkText starts as an empty string and the status starts
        /// as Pending. These assignments go through the Dispatcher, like all later ones.
        /// </summary>
        public PreReqCheck()
        {
            CheckStatus = Status.Pending;
            Message = "";
            ExtendedInformation = "";
            RequiredComponentText = "";
            InstructionsURL = "";
            DownloadURL = "";
            InstallFile = "";
            UninstallFile = "";
            FileArguments = "";
        }

        #endregion

        #region Properties

        /// <summary>
        /// The dependency-backed properties are excluded from XML serialization. Only ID, Action,
        /// the check method lists and GetExtendedInformationMethodName are read from the XML.
        /// </summary>
        [XmlIgnore()]
        public string RequiredComponentText
        {
            // Dispatcher.Invoke runs GetValue/SetValue synchronously on the thread that owns this
            // object. Check runs on worker threads, and a DependencyObject throws when it is
            // touched from any other thread.
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), RequiredComponentTextProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), RequiredComponentTextProperty, value); }
        }
        [XmlIgnore()]
        public string ExtendedInformation
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), ExtendedInformationProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), ExtendedInformationProperty, value); }
        }
        [XmlIgnore()]
        public string DownloadURL
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), DownloadURLProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), DownloadURLProperty, value); }
        }
        [XmlIgnore()]
        public string InstructionsURL
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), InstructionsURLProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), InstructionsURLProperty, value); }
        }
        [XmlIgnore()]
        public string InstallFile
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), InstallFileProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), InstallFileProperty, value); }
        }
        [XmlIgnore()]
        public string UninstallFile
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), UninstallFileProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), UninstallFileProperty, value); }
        }
        [XmlIgnore()]
        public string FileArguments
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), FileArgumentsProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), FileArgumentsProperty, value); }
        }
        [XmlIgnore()]
        public string LinkText
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), LinkTextProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), LinkTextProperty, value); }
        }

        /// <summary>
        /// Stored as an XML attribute. The page matches it against the ids listed in a prerequisite
        /// set.
        /// </summary>
        [XmlAttribute()]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        [XmlElement("Action")]
        public string Action
        {
            get { return action; }
            set { action = value; }
        }
        [XmlIgnore()]
        public string Message
        {
            get { return Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), MessageProperty) as string; }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), MessageProperty, value); }
        }
        [XmlIgnore()]
        public Status CheckStatus
        {
            // An unset Status dependency property yields default(Status), which is Pending, so the
            // unboxing cast does not fail.
            get { return (Status)(Dispatcher.Invoke(DispatcherPriority.Normal, new GetDependencyPropertyDelegate(GetDependencyPropertyDelegateMethod), CheckStatusProperty)); }
            set { Dispatcher.Invoke(DispatcherPriority.Normal, new SetDependencyPropertyDelegate(SetDependencyPropertyDelegateMethod), CheckStatusProperty, value); }
        }
        #endregion

        #region Private/Delegates

        /// <summary>
        /// These delegates let the property accessors pass GetValue and SetValue to
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void SetDependencyPropertyDelegate(DependencyProperty property, object value);
        private void SetDependencyPropertyDelegateMethod(DependencyProperty property, object value)
        {
            SetValue(property, value);
        }

        private delegate object GetDependencyPropertyDelegate(DependencyProperty property);
        private object GetDependencyPropertyDelegateMethod(DependencyProperty property)
        {
            return GetValue(property);
        }

        [XmlArray("CheckMethodNames")]
        public List<string> CheckMethodNames
        {
            get { return checkMethodNames; }
            set { checkMethodNames = value; }
        }

        [XmlArray("CheckMethodParams")]
        public List<List<Object>> CheckMethodParams
        {
            get { return checkMethodParams; }
            set { checkMethodParams = value; }
        }

        [XmlElement("GetExtendedInformationMethodName")]
        public string GetExtendedInformationMethodName
        {
            get { return getExtendedInformationMethodName; }
            set { getExtendedInformationMethodName = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the configured methods in order and leaves the final status in CheckStatus. A
        /// reflected method reports its result by setting CheckStatus on the check passed to it, or
        /// by throwing.
        /// </summary>
        public void Check(CheckHelper checkHelper)
        {
            CheckStatus = Status.Running;
            LinkText = string.Empty;

            try
            {
                // The loop moves to the next method only when the previous one set Succeeded. For
                // example, with names [A, B]: if A leaves the status Running, the loop stops after
                // A, and the step below turns Running into Succeeded, so B never runs.
                for (int j = 0; j < CheckMethodNames.Count; j++)
                {
                    List<object> cmp = new List<object>();
                    // Each reflected method takes this check as its first parameter, followed by
                    // its configured arguments.
                    cmp.Add(this);
                    if (CheckMethodParams[j].Count > 0)
                    {
                        cmp.AddRange(CheckMethodParams[j]);
                    }

                    // Looks up only public instance methods of CheckHelper by name. A name that is
                    // not found is skipped without an invoke, so the status is still Running and
                    // the loop stops there.
                    var method = checkHelper.GetType().GetMethod(CheckMethodNames[j]);

                    if (method != null)
                    {
                        object[] ps = cmp.ToArray();
                        method.Invoke(checkHelper, ps);
                    }

                    if (CheckStatus != Status.Succeeded)
                    {
                        break;
                    }
                }
                // Running can only remain if the last method reached did not set the status, and
                // that case counts as success. A Failed or Warning that a method set without
                // throwing is kept, and then LinkText stays empty.
                if (CheckStatus == Status.Running)
                {
                    CheckStatus = Status.Succeeded;
                }
            }
            catch (Exception ex)
            {
                // MethodInfo.Invoke wraps exceptions thrown inside the method in a
                // TargetInvocationException. The WarningException is therefore looked for in
                // InnerException, and every other exception counts as Failed.
                if (ex.InnerException != null && ex.InnerException is WarningException)
                {
                    CheckStatus = Status.Warning;
                }
                else
                {
                    CheckStatus = Status.Failed;
                }

                // The link hint follows the same priority that the page uses to choose what to
                // launch: an existing install file, then an existing uninstall file, then the
                // download URL, then the instructions URL. The hint is produced only on exceptions
                // and only when a required component is named.
                if (!string.IsNullOrEmpty(RequiredComponentText))
                {
                    if (FileFound(InstallFile))
                    {
                        LinkText = Environment.NewLine + PreInstaller.Properties.Resources.InstallLinkText + " " + RequiredComponentText + ".";
                    }
                    else if (FileFound(UninstallFile))
                    {
                        LinkText = Environment.NewLine + PreInstaller.Properties.Resources.UninstallLinkText + " " + RequiredComponentText + ".";
                    }
                    else if (!string.IsNullOrEmpty(DownloadURL))
                    {
                        LinkText = Environment.NewLine + PreInstaller.Properties.Resources.DownloadLinkText + " " + RequiredComponentText + ".";
                    }
                    else if (!string.IsNullOrEmpty(InstructionsURL))
                    {
                        LinkText = Environment.NewLine + PreInstaller.Properties.Resources.InstructionsLinkText + " " + RequiredComponentText + ".";
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a missing file and for any File.Exists exception, so null or empty
        /// paths just fall through to the next option.
        /// </summary>
        public bool FileFound(string file)
        {
            bool fileFound = false;
            try
            {
                if (System.IO.File.Exists(file))
                {
                    fileFound = true;
                }
            }
            catch (Exception)
            {
                // do nothing
            }

            return fileFound;
        }

        #endregion

        #region Enums

        /// <summary>
        /// Running marks a check in progress, and while any shown check is Running the page
        /// disables Refresh.
        /// </summary>
        public enum Status
        {
            Pending,
            Running,
            Succeeded,
            Warning,
            Failed
        }

        #endregion
    }

    /// <summary>
    /// Maps a check's Status to a packed image resource for binding.
    /// </summary>
    public class PreReqCheckStatusToImageSourceConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PreReqCheck.Status status = (PreReqCheck.Status)value;
            ImageSource result = null;

            // Pending has no case, so it yields a null image and no icon is shown.
            switch (status)
            {
                case PreReqCheck.Status.Failed:
                    result = new BitmapImage(new System.Uri(@"pack://application:,,,/;component\images/Failed.png"));
                    break;
                case PreReqCheck.Status.Warning:
                    result = new BitmapImage(new System.Uri(@"pack://application:,,,/;component\images/Warning.png"));
                    break;
                case PreReqCheck.Status.Succeeded:
                    result = new BitmapImage(new Uri(@"pack://application:,,,/;component\images/Succeeded.png"));
                    break;
                case PreReqCheck.Status.Running:
                    result = new BitmapImage(new Uri(@"pack://application:,,,/;component\images/Running.png"));
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way, so converting back is not supported.
            throw new NotSupportedException();
        }
    }
}
