using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Dazzle.DB;

namespace Dazzle
{
    /// <summary>
    /// Base of the Dazzle model objects: raises PropertyChanged for its properties and writes
    /// itself into the diagnostic dump.
    /// </summary>
    public abstract class ObservableBase : INotifyPropertyChanged, IDbDump
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged whether or not the value changed.
        /// </summary>
        protected void NotifyPropertyChanged_NoCheck(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Stores value in field and raises PropertyChanged, only when the value changes.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        public virtual void DbDumpChild(XmlElement parent, string options)
        {
            DbDumpSelf(parent.AppendChild(GetType().Name), options);
        }

        public virtual void DbDumpSelf(XmlElement e, string options)
        {
            e.SetAttribute("type", GetType().FullName);
        }
    }
}
