/*
 * Provides small implementations of the model interfaces that a BaseViewModel can be filled with,
 * with no link to a provider or database. Model sets its MainState to a MainState whose members
 * return constants, nulls or freshly built objects. Resource and ProgressInfo carry settable
 * values that raise PropertyChanged, so bound views update when those values are assigned. Their
 * remaining members return null or do nothing. StatusMessage and Provider return fixed values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

namespace Dazzle.AppMonitor.WpfUi.DesignTimeData
{
    /// <summary>
    /// Supplies a MainState at construction so bindings to MainState have an object to read. The
    /// collections come from the BaseViewModel constructor.
    /// </summary>
    public class Model : BaseViewModel
    {
        public Model()
        {
            MainState = new MainState();
        }
    }
    /// <summary>
    /// Name is the only settable member. The explicit IUiProvider.Provider always returns null.
    /// </summary>
    public class Provider : IUiProvider
    {
        public string Name { get; set; }
        Dazzle.Model.IProvider IUiProvider.Provider { get { return null; } }
    }
    /// <summary>
    /// Each setter assigns and raises PropertyChanged every time, even when the value is unchanged.
    /// Identity, provider, category and playlist members return null, so code consuming these
    /// objects must cope with null.
    /// </summary>
    public class Resource : DependencyObject, Dazzle.Model.IResource
    {
        private string _FriendlyName;
        private string _Description;
        private bool _SupportsFallbackFromOffline;
        private bool _SupportsOfflineUse;
        private string _ImageFile16;
        private string _ImageFile32;
        private string _ImageFile48;
        private string _ImageFile256;
        private Dazzle.Model.RecommendedMode _Recommended;
        private Dazzle.Model.SubscriptionState _State;
        private bool _CanSubscribe;
        private bool _CanUnSubscribe;


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion

        #region IResource Members

        public string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; OnPropertyChanged("FriendlyName"); }
        }   

        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        public bool SupportsFallbackFromOffline
        {
            get { return _SupportsFallbackFromOffline; }
            set { _SupportsFallbackFromOffline = value; OnPropertyChanged("SupportsFallbackFromOffline"); }
        }

        /// <summary>
        /// This is the only backing flag that starts true; the other flags start false.
        /// </summary>
        private bool _HaveSuitableClient = true;
        public bool HaveSuitableClient
        {
            get { return _HaveSuitableClient; }
            set { _HaveSuitableClient = value; OnPropertyChanged("HaveSuitableClient"); }
        }

        public bool SupportsOfflineUse
        {
            get { return _SupportsOfflineUse; }
            set { _SupportsOfflineUse = value; OnPropertyChanged("SupportsOfflineUse"); }
        }   

        public string ImageFile16
        {
            get { return _ImageFile16; }
            set { _ImageFile16 = value; OnPropertyChanged("ImageFile16"); }
        }   

        public string ImageFile32
        {
            get { return _ImageFile32; }
            set { _ImageFile32 = value; OnPropertyChanged("ImageFile32"); }
        }  

        public string ImageFile48
        {
            get { return _ImageFile48; }
            set { _ImageFile48 = value; OnPropertyChanged("ImageFile48"); }
        }

        public string ImageFile256
        {
            get { return _ImageFile256; }
            set { _ImageFile256 = value; OnPropertyChanged("ImageFile256"); }
        }   

        public Dazzle.Model.RecommendedMode Recommended
        {
            get { return _Recommended; }
            set { _Recommended = value; OnPropertyChanged("Recommended"); }
        }   

        public Dazzle.Model.SubscriptionState State
        {
            get { return _State; }
            set { _State = value; OnPropertyChanged("State"); }
        }   

        public bool CanSubscribe
        {
            get { return _CanSubscribe; }
            set { _CanSubscribe = value; OnPropertyChanged("CanSubscribe"); }
        }   

        public bool CanUnSubscribe
        {
            get { return _CanUnSubscribe; }
            set { _CanUnSubscribe = value; OnPropertyChanged("CanUnSubscribe"); }
        }   

        public string RID
        {
            get { return null; }
        }

        public Dazzle.Model.IProvider Provider
        {
            get { return null; }
        }

        public OwnedObservableCollection<Dazzle.Model.IResource, string> PublishedCategories
        {
            get { return null; }
        }

        public string SubscriptionWorkflowURL
        {
            get { return null; }
        }

        public OwnedObservableCollection<Dazzle.Model.IResource, string> Playlists
        {
            get { return null; }
        }

        /// <summary>
        /// Starts with its own ProgressInfo, so Progress is not null unless a caller assigns null.
        /// </summary>
        Dazzle.Model.IProgressInfo progressInfo = new ProgressInfo();
        public Dazzle.Model.IProgressInfo Progress
        {
            get { return progressInfo;}
            set { progressInfo = value; OnPropertyChanged("Progress"); }
        }

        /// <summary>
        /// Returns null instead of a merged resource.
        /// </summary>
        public Dazzle.Model.IResource MergeChangesFromServer(Dazzle.Model.IResource newVersion)
        {
            return null;
        }

        public Dazzle.Model.InstallerJob GetInstallTemplate()
        {
            return null;
        }

        /// <summary>
        /// Returns null, so a using block on it disposes nothing, since C# skips Dispose for a null
        /// resource.
        /// </summary>
        public IDisposable PropertyChangeBlock
        {
            get { return null; }
        }

        #endregion

        #region IDbDump Members

        /// <summary>
        /// Writes nothing into the given XML element, and neither does DbDumpChild.
        /// </summary>
        public void DbDumpSelf(System.Xml.XmlElement parent, string options)
        {
        }

        public void DbDumpChild(System.Xml.XmlElement parent, string options)
        {
        }

        #endregion
    }
    /// <summary>
    /// Percentage and InProgress go through ObservableBase.SetProperty, while ErrorType and Job
    /// assign and notify on every set. CancelAllErrors and Retry do nothing.
    /// </summary>
    public class ProgressInfo : ObservableBase, Dazzle.Model.IProgressInfo
    {
        double percentage;

        public double Percentage
        {
            get { return percentage; }
            set { SetProperty(ref percentage, value, "Percentage"); }
        }
        
        bool inProgress;

        public bool InProgress
        {
            get { return inProgress; }
            set { SetProperty(ref inProgress, value, "InProgress"); }
        }

        Dazzle.Model.ProgressErrorType errorType;

        public Dazzle.Model.ProgressErrorType ErrorType
        {
            get { return errorType; }
            set { errorType = value; NotifyPropertyChanged("ErrorType"); }
        }

        public void CancelAllErrors()
        {
        }

        public void Retry()
        {
        }

        Dazzle.Model.JobType job;

        public Dazzle.Model.JobType Job
        {
            get { return job; }
            set { job = value; NotifyPropertyChanged("Job"); }
        }
    }

    /// <summary>
    /// PropertyChanged is declared but never raised, and every getter returns a constant, null or a
    /// new object. Nothing bound to this state therefore changes after it is read.
    /// </summary>
    public class MainState : Dazzle.Model.IGlobalState
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IGlobalState Members

        public ObservableCollection<Dazzle.Model.IProvider> Providers
        {
            get { return null; }
        }

        public ObservableCollection<Dazzle.Model.IResource> Resources
        {
            get { return null; }
        }

        public ObservableCollection<string> PlayListsDirectories
        {
            get { return null; }
        }

        public string DefaultPlayListDirectory
        {
            get { return null; }
        }

        public bool DownloadPaused
        {
            get { return false; }
        }

        public bool HasDownloads
        {
            get { return false; }
        }

        public bool IsRefreshInProgress
        {
            get { return false; }
        }

        public bool SecondaryDialogOpen
        {
            get { return false; }
        }

        /// <summary>
        /// Always Ready, just as the download, refresh and dialog flags are always false.
        /// </summary>
        public Dazzle.Model.UIState CurrentUiState
        {
            get { return Dazzle.Model.UIState.Ready; }
        }

        public Dazzle.Model.IProvider GetProviderById(string pid)
        {
            return null;
        }

        /// <summary>
        /// Null, so any call made through MainState.Dispatcher throws a NullReferenceException.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return null; }
        }

        /// <summary>
        /// Each read builds a new ProgressInfo, and the setter discards its value. Two reads
        /// therefore return different objects, and a change made to one is not seen on the next
        /// read.
        /// </summary>
        public Dazzle.Model.IProgressInfo GlobalProgress
        {
            get { return new ProgressInfo(); }
            set { }
        }

        public Dazzle.Model.IStatusMessage StatusMessage
        {
            // Also new on each read, though every instance reports the same text and the Info
            // type.
            get { return new StatusMessage(); }
        }

        /// <summary>
        /// Returns a new empty list on each call, so a caller may add to it without affecting later
        /// calls.
        /// </summary>
        public IList<Dazzle.Model.IResource> GetResourcesSubscribedButRemovedFromProvider()
        {
            return new List<Dazzle.Model.IResource>();
        }

        public IList<Dazzle.Model.IResource> GetResourcesWithUpdatesAvailable()
        {
            return new List<Dazzle.Model.IResource>();
        }

        public void DbAssertResourceInList(Dazzle.Model.IResource iResource)
        {
        }

        public void DbPauseConsistencyChecks()
        {
        }
        public void DbResumeConsistencyChecks()
        {
        }
        #endregion
    }
    /// <summary>
    /// Implements the StatusMessage property explicitly because C# forbids a member with the same
    /// name as its enclosing type. Code reaches it through an IStatusMessage reference.
    /// </summary>
    public class StatusMessage : Dazzle.Model.IStatusMessage
    {

        #region IStatusMessage Members

        string Dazzle.Model.IStatusMessage.StatusMessage
        {
            get { return "Status Message"; }
        }

        public Dazzle.Model.StatusType StatusType
        {
            get { return Dazzle.Model.StatusType.Info; }
        }

        /// <summary>
        /// FadeOut, FadeInAndPause and PropertyChanged are declared for the interface but never
        /// raised here.
        /// </summary>
        public event Action< Action> FadeOut;

        public event Action<Action, TimeSpan> FadeInAndPause;

        #endregion

        #region IDbDump Members

        public void DbDumpSelf(System.Xml.XmlElement element, string options)
        {
        }

        public void DbDumpChild(System.Xml.XmlElement element, string options)
        {
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IStatusMessage Members


        /// <summary>
        /// Clear and NoteRegistered do nothing.
        /// </summary>
        public void Clear()
        {
        }

        public void NoteRegistered()
        {
        }

        #endregion
    }
}
