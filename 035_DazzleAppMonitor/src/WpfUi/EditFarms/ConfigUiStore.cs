/*
 * Wraps one store's settings as a bindable object for the store editing window, raising
 * PropertyChanged as values change. Each instance either copies its values from an IProvider and
 * keeps that provider in SourceProvider, or starts from a name alone as a store the user is
 * adding. Whether the store is enabled is derived from an admin value and an optional user
 * override. The three setters that touch these values each recompute the effective value and
 * announce only a change to Enabled.
 */
using System.Windows;
using System.Windows.Controls;
using Dazzle.Model;
using System.ComponentModel;
using System.Linq;

namespace Dazzle.AppMonitor.WpfUi.EditFarms
{
    public class ConfigUiStore : INotifyPropertyChanged
    {
        public string Id
        {
            get { return id; }
            set { id = value; OnPropertyChanged("Id"); }
        }
        /// <summary>
        /// The text fields start empty, so a store built from a name alone has an empty Id,
        /// description and URL.
        /// </summary>
        private string id = "";
        public string StoreName 
        {
            get 
            {
                return storeName;
            }
            set 
            { 
                storeName = value;  
                OnPropertyChanged("StoreName"); 
            }
        
        }
        private string storeName = "";
        
        public string Description 
        { 
            get
            {
                return description;
            }
            set 
            { 
                description = value;  
                OnPropertyChanged("Description");
            } 
        }
        private string description = "";

        public string ConfigUrl 
        { 
            get
            {
                return configUrl;
            }
            set
            { 
                configUrl = value; 
                OnPropertyChanged("ConfigUrl");
            } 
        }
        private string configUrl = "";

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool _enabledByAdmin = true;
        /// <summary>
        /// Null means the user has made no choice, and Enabled then follows the admin value.
        /// </summary>
        private bool? _enabledUserOverride = null;

        /// <summary>
        /// Drops an override that equals the admin value, so an override is stored only while it
        /// differs. For example, with the admin at true, setting Enabled to false stores false;
        /// setting it back to true stores true, which matches the admin and becomes null again.
        /// </summary>
        private void FixOverride()
        {
            var user = _enabledUserOverride;
            var admin = _enabledByAdmin;

            if (user == admin && user.HasValue)
            {
                _enabledUserOverride = null;
            }
        }

        /// <summary>
        /// Gets or sets whether this store is enabled
        /// Setting this overrides any enabled state set by the admin.
        /// To revert to the admin's state, set EnabledUserOverride to null
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (_enabledUserOverride != null)
                {
                    return _enabledUserOverride.Value;
                }
                return _enabledByAdmin;
            }
            set
            {
                // Remembers the effective value before the change, so the event fires only if the
                // derived state actually flips.
                var val = this.Enabled;

                // so that we can observe - overrides any value from the provider
                _enabledUserOverride = value;
                FixOverride();

                if (this.Enabled != val)
                {
                    OnPropertyChanged("Enabled");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets whether this store is enabled, according to the server authority
        /// </summary>
        public bool EnabledByAdmin
        {
            get
            {
                return _enabledByAdmin;
            }
            set
            {
                // Only Enabled is announced, since that is the value an admin change can alter;
                // EnabledByAdmin raises no event of its own.
                var enabled = this.Enabled;
                _enabledByAdmin = value;
                FixOverride();
                if (enabled != this.Enabled)
                {
                    OnPropertyChanged("Enabled");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the user's enabled over-ride, or null if this value is reverted to the value from the server
        /// </summary>
        public bool? EnabledUserOverride
        {
            get
            {
                return _enabledUserOverride;
            }
            set
            {
                var enabled = this.Enabled;
                _enabledUserOverride = value;
                FixOverride();
                if (enabled != this.Enabled)
                {
                    OnPropertyChanged("Enabled");
                }
            }
        }

        public IProvider SourceProvider
        {
            get;
            private set;
        }

        public ConfigUiStore(IProvider provider)
        {
            this.SourceProvider = provider;
            this.Id = provider.ID;
            this.ConfigUrl = provider.ConfigURL;
            this.StoreName = provider.FriendlyName;
            // The admin value must be set before the override. If the override were set first, a
            // true override would be compared with the default admin value of true and cleared. A
            // later false admin value would then leave the store disabled.
            this.EnabledByAdmin = provider.EnabledByAdmin;
            this.EnabledUserOverride = provider.EnabledUserOverride;
            this.Description = provider.Description;
         }

        /// <summary>
        /// Used for a new store
        /// </summary>
        /// <param name="name"></param>
        public ConfigUiStore(string name)
        {
            // SourceProvider stays null here, which the window uses to treat the store as new,
            // with no subscriptions to check.
            this.StoreName = name;
        }
        public override string ToString()
        {
            return StoreName;
        }
    }
}
